using UnityEngine;
using Rallefen.UI;
using Rallefen.Net;
using Rallefen.Logic;

public class UIRankStartScript: UnityEngine.MonoBehaviour
{
    private void Awake()
    {
        // Each instance adds its own root; AddComponent never checks whether one already exists.
        this.gameObject.AddComponent<UIRankRoot>();
    }
}
