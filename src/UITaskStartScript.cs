/*
 * Adds a UITaskRoot component to this game object when Unity calls Awake.
 */
using UnityEngine;

public class UITaskStartScript : MonoBehaviour
{
	private void Awake(){
	    base.gameObject.AddComponent<UITaskRoot>();
	}
}
