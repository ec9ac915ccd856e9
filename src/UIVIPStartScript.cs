/*
 * Adds a UIVIPRoot component to this game object during Awake.
 */
using UnityEngine;

public class UIVIPStartScript : MonoBehaviour
{
    void Awake()
    {
        gameObject.AddComponent<UIVIPRoot>();
    }

}
