/*
 * When this object wakes, attaches a UIRoleCreateRoomRoot component to its GameObject.
 */
using UnityEngine;


public class UIRoleCreateRoomStartScript : MonoBehaviour
{
    void Awake()
    {
        this.gameObject.AddComponent<UIRoleCreateRoomRoot>();
    }
}
