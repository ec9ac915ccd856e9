/*
 * Attaches a UIScoreListRoot component to this GameObject in Awake, which Unity runs before Start.
 */
using UnityEngine;


public class UIScoreListStartScript : MonoBehaviour {
	
	void Awake () {
		gameObject.AddComponent<UIScoreListRoot> ();

	}

	
	
}
