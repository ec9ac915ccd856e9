/*
 * On Awake, adds a UIItemQuickUseRoot component to this same GameObject.
 */
using UnityEngine;

public class UIItemQuickUseStartScript : MonoBehaviour {

	void Awake () {
		gameObject.AddComponent<UIItemQuickUseRoot>();
	}
}
