/*
 * When its GameObject wakes, adds a UIRechargeRoot component to that same object.
 */
using UnityEngine;

public class UIRechargeStartScript: UnityEngine.MonoBehaviour
{
    private void Awake()
    {
        this.gameObject.AddComponent<UIRechargeRoot>();
    }
}
