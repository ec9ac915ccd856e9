/*
 * Attaches three waiting-room behaviours to its object by type name on Awake.
 */
using UnityEngine;

public class MBWaitRoomArt : MonoBehaviour
{
	private void Awake()
	{
		base.gameObject.AddComponent("MBCameraWaiting");
		base.gameObject.AddComponent("MBPlayerWaiting");
		base.gameObject.AddComponent("MBElsePlayerWaiting");
	}
}
