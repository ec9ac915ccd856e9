/*
 * Holds effect objects set in the editor, one array per gender.
 */
using UnityEngine;



public class MBPlayerGfxConfig : MonoBehaviour

{
    public GameObject[] MaleGfxItems;
    public GameObject[] FemaleGfxItems;
}
