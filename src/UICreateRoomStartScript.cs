/*
 * Adds a UICreateRoomRoot to its own game object during Awake, before Start runs.
 */
using UnityEngine;

public class UICreateRoomStartScript : MonoBehaviour {
    void Awake()
    {
        gameObject.AddComponent<UICreateRoomRoot>();
    }
}
