/*
 * Adds a UIChatRoot component to this GameObject during Unity's Awake.
 */
using UnityEngine;

public class UIChatStartScript : MonoBehaviour
{
    void Awake()
    {
        this.gameObject.AddComponent<UIChatRoot>();
    }
}
