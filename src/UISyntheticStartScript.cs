/*
 * Adds a UISyntheticRoot component to this GameObject as soon as Unity wakes this script.
 */
using UnityEngine;

public class UISyntheticStartScript : MonoBehaviour
{
	private void Awake()
	{
		gameObject.AddComponent<UISyntheticRoot>();
	}
}
