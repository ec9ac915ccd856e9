/*
 * When its GameObject wakes, adds a UIRankRoot component to that same object.
 */
using UnityEngine;

public class UIRankStartScript: UnityEngine.MonoBehaviour
{
    private void Awake()
    {
        this.gameObject.AddComponent<UIRankRoot>();
    }
}
