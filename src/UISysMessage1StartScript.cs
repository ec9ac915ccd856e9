/*
 * Adds a UISysMessage1Root component to this GameObject as soon as Unity wakes this script.
 */
using UnityEngine;

public class UISysMessage1StartScript : MonoBehaviour
{
	private void Awake()
	{
		gameObject.AddComponent<UISysMessage1Root>();
	}
}
