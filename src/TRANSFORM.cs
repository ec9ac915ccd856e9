/*
 * Serializable grouping of a position, rotation and scale, each a VECTOR3.
 */
using UnityEngine;
using Metadata;

[System.Serializable]
public class TRANSFORM {
    public VECTOR3 Position;
    public VECTOR3 Rotation;
    public VECTOR3 Scale;
}
