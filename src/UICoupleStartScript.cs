/*
 * Adds a UICoupleRoot to its own game object during Awake, before Start runs.
 */
using UnityEngine;

public class UICoupleStartScript : MonoBehaviour {

    void Awake()
    {
        gameObject.AddComponent<UICoupleRoot>();
    }
}
