/*
 * On Awake, adds a UIInviteRoot component to this same GameObject.
 */
using UnityEngine;

public class UIInviteStartScript : MonoBehaviour {
	void Awake () {
		gameObject.AddComponent<UIInviteRoot>();
	}
}
