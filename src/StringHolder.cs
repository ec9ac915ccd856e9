/*
 * A ScriptableObject asset holding a serializable array of strings.
 */
using UnityEngine;

public class StringHolder : ScriptableObject
{
    public string[] content;
}
