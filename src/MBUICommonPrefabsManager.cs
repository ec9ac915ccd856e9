/*
 * Registers this GameObject as UICommonPrefabsInitScript with the prefab registry on Awake.
 */
using UnityEngine;

/// <summary>
/// 为UI公用资源提供一个挂载均GameObject.
/// </summary>
class MBUICommonPrefabsManager : MonoBehaviour
{
    public void Awake()
    {
        ActivityControllers.PrefabRegistry.Register("UICommonPrefabsInitScript", this.transform.gameObject);
    }
}
