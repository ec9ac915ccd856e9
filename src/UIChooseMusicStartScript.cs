/*
 * Adds a UIChooseMusicRoot component to its own GameObject when the object awakens.
 */
using UnityEngine;


public class UIChooseMusicStartScript : MonoBehaviour
{
	private void Awake()
	{
		gameObject.AddComponent<UIChooseMusicRoot>();
	}
}
