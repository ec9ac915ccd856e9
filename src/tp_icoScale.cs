/*
 * Component holding one scale factor, also active in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode()][AddComponentMenu("ArtCode/ico Scale")]
public class tp_icoScale : MonoBehaviour {
    public float icoScale = 1.0f;
}
