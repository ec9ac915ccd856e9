/*
 * Attaches a UIActivityRoot component to this same GameObject when it wakes.
 */
using UnityEngine;

/// <summary>
/// 活动的入口节点
/// </summary>
public class UIActivityStartScript : MonoBehaviour
{
    private void Awake()
    {
        // Called from Awake, so the root is added before this object's Start runs.
        gameObject.AddComponent<UIActivityRoot>();
    }
}
