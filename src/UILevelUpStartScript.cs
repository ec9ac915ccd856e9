/*
 * Adds a UILevelupHintRoot component to this GameObject when Unity calls Awake.
 */
using UnityEngine;

public class UILevelUpStartScript : MonoBehaviour 
{
	void Awake () 
	{
		gameObject.AddComponent<UILevelupHintRoot>();
	}
}
