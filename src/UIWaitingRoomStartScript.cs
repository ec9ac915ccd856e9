using UnityEngine;

public class UIWaitingRoomStartScript : MonoBehaviour
{

	// Use this for initialization

    void Awake()
    {
        // Added in Awake, so the root exists before any Start runs.
        gameObject.AddComponent<UIWaitingRoomRoot>();

	}
}
