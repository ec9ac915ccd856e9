/*
 * Registers this GameObject as MBRootModelPanelBack when it wakes.
 */
using UnityEngine;

public class MBModelPanelBackStartScript : MonoBehaviour
{
    void Awake()
    {
        ActivityControllers.PrefabRegistry.Register("MBRootModelPanelBack", this.gameObject);
    }
}
