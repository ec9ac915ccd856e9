using UnityEngine;

public class UIFriendCenterStartScript : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // Awake runs once per instance, so this adds one root controller.
        this.gameObject.AddComponent<UIFriendCenterRoot>();
	}

}
