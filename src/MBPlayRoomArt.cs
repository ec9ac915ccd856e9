/*
 * Attaches camera-animation and play-room behaviours by type name on Awake.
 */
using UnityEngine;

public class MBPlayRoomArt : MonoBehaviour
{
	private void Awake()
	{
		base.gameObject.AddComponent("MBCameraAnimation");
		base.gameObject.AddComponent("MBPlayRoom");
	}
}
