/*
 * On Awake, adds a UIItemBagRoot component to this same GameObject.
 */
using UnityEngine;

public class UIBagStartScript : MonoBehaviour {

	void Awake () {
		gameObject.AddComponent<UIItemBagRoot>();
	}
}
