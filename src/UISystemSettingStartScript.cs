/*
 * Adds a UISystemSettingRoot component to this object when Unity calls Awake.
 */
using UnityEngine;

public class UISystemSettingStartScript : MonoBehaviour
{
    void Awake()
    {
        this.gameObject.AddComponent<UISystemSettingRoot>();
    }
}
