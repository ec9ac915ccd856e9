using UnityEngine;

public class UIPlayRoomStartScript : MonoBehaviour
{

    // Use this for initialization

    void Awake()
    {

        // Added in Awake so the root exists before any Start call.
        gameObject.AddComponent<UIPlayRoomRoot>();
    }
}
