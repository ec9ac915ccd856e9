/*
 * Holds five level-numbered arrays of GameObjects set in the Inspector, with no behaviour of its
 * own.
 */
using UnityEngine;

public class MBHierarchy2 : MonoBehaviour
{
    public GameObject[] Level0GameObjects;
    public GameObject[] Level1GameObjects;
    public GameObject[] Level2GameObjects;
    public GameObject[] Level3GameObjects;
    public GameObject[] Level4GameObjects;
}
