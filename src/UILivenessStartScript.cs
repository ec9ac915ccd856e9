/*
 * Adds a UILivenessRoot component to this GameObject when Unity calls Awake.
 */
using UnityEngine;

public class UILivenessStartScript : MonoBehaviour {

	void Awake()
	{
        gameObject.AddComponent<UILivenessRoot>();
	}
}
