/*
 * Adds a UISysNotificationRoot component to this GameObject as soon as Unity wakes this script.
 */
using UnityEngine;

public class UISysNotificationStartScript : MonoBehaviour
{
	private void Awake()
	{
        gameObject.AddComponent<UISysNotificationRoot>();
	}
}
