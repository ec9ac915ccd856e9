/*
 * Play-room behaviour: waits for the current room to load, re-enables background downloads when
 * destroyed, and lets players or spectators press Alt+V to play the next visitor animation.
 */
using System.Collections;
using DanceGame;
using Gameplay;
using UnityEngine;

public class MBPlayRoom : MonoBehaviour
{
	private IEnumerator Start()
	{
		CurrentRoom playRoom = CurrentRoom.GetInstance();
		while (!playRoom.IsLoaded())
		{
			yield return null;
		}
		yield break;
	}

	private void OnDestroy()
	{
		Game.IsBackgroundDownloadEnabled = true;
	}

	private void LateUpdate()
	{
		if (RoomState.GetInstance().GetRoomKind() == PlayerRole.Player || RoomState.GetInstance().GetRoomKind() == PlayerRole.Spectator)
		{
			if (Input.GetKeyDown(KeyCode.V))
			{
				if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
				{
					AnimationClipProvider.GetInstance().PlayNextVisitorAnimation();
				}
			}
		}
	}
}
