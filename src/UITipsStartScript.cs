/*
 * Adds a UIHintRoot component to this GameObject when Unity calls Awake.
 */
using UnityEngine;

public class UITipsStartScript : MonoBehaviour {

	void Awake () {
        gameObject.AddComponent<UIHintRoot>();
	}
}
