/*
 * Adds a UISocialRoot component to its own GameObject during Awake.
 */
using UnityEngine;

public class UISocialStartScript : MonoBehaviour
{
    void Awake()
    {
        gameObject.AddComponent<UISocialRoot>();
    }
}
