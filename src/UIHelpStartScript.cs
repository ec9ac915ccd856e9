using UnityEngine;

public class UIHelpStartScript : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		// Awake runs once when the object loads, so the helper root exists before this object's
		// Start calls.
		gameObject.AddComponent<UIGameHelperRoot>();
	}
}
