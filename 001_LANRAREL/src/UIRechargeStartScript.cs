using UnityEngine;
using Rallefen.UI;
using Rallefen.Net;
using Rallefen.Logic;

public class UIRechargeStartScript: UnityEngine.MonoBehaviour
{
    private void Awake()
    {
        // Awake runs once per instance, so each instance adds exactly one recharge root.
        this.gameObject.AddComponent<UIRechargeRoot>();
    }
}
