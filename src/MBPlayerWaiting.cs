/*
 * Sets up the local player in the wait room once its scene, items, camera and position are ready,
 * then drives the player's per-frame tick. Start runs as a coroutine with the component disabled,
 * so Update does nothing until setup has finished and turns it back on. OnDestroy looks the player
 * up again if it was never set.
 */
using App.Layout;
using DanceGame;
using Gameplay;
using LANRAREL;
using System.Collections;
using UnityEngine;

internal class MBPlayerWaiting : MonoBehaviour
{
	private LocalPlayer player;

	private IEnumerator Start()
	{
		enabled = false;

		yield return StartCoroutine(SceneLoader.WaitForLoad(Game.Instance.waitRoom, WaitRoomWorld.Instance().StateId()));

		player = ItemRegistry.GetInstance().GetHolder();
		while(!player.ActiveController().AreItemsReady())
		{
			yield return null;
		}

		while(null == MBCameraWaiting.Instance)
		{
			yield return null;
		}

		// 解决玩家下落问题，一直等到玩家的Y值不为NaN
		Vector3 pos = player.BaseOffset();
		while(FloatUtil.IsUnset(pos))
		{
			yield return null;
			pos = player.BaseOffset();
		}
		DebugLog.Log("MBPlayerWaiting pos: {0}", player.BaseOffset());
		MBCameraWaiting.Instance.SetWithTargetPosition(pos);

		WaitRoomWorld room = WaitRoomWorld.Instance();
		room.SetEntryIndex(SpawnPoints.BaseHeight());

		// Faces the player at 180 degrees yaw, which matches the direction byte sent in the stop
		// command below.
		Quaternion rot = Quaternion.Euler(0, 180f, 0);
		player.EnterWorld(pos, rot, Metadata.WorldType.WaitRoom);
		player.GetGameObject().AddComponent<MBPlayer>();
		player.AddFootShadow();

		player.GetBody().useConeFriction = false;
		player.GetBody().useGravity = true;

		player.Rig().StopAll();
		player.Rig().SetWrapMode("walk", WrapMode.Loop);
		player.Rig().SetWrapMode("stand", WrapMode.Loop);

		PlayerStopMove stopMove = new PlayerStopMove();
		// Keeps the high four bits of the flags and replaces the low four with 3; for example 0xA7
		// becomes 0xA3.
		player.ActionFlags((byte)(player.ActionFlags() & 0xF0));
		player.ActionFlags((byte)(player.ActionFlags() | 3));
		stopMove.dest = 1;
		stopMove.stamp = player.NextMoveStamp();
		stopMove.info.x = pos.x;
		stopMove.info.y = pos.y;
		stopMove.info.z = pos.z;
		stopMove.info.move_mode = player.ActionFlags();
		stopMove.info.roleid = player.GetId();
		stopMove.info.speed = 0;
		stopMove.info.dir = SceneNode.ToAngleByte(180);

		// Sends the server a stop at the spawn position with zero speed, using the flags just set.
		ProtocolSender.SendCommand(stopMove);

		BabyController activeBaby = player.RigLink();
		if(null != activeBaby)
		{
			RequestSender.SendBabyGet(activeBaby.BabyId(), ((EntityBase)activeBaby).GetId(), BabyRequestType.b);
		}
		enabled = true;
	}

	private void Update()
	{
		if(player == null)
		{
			player = ItemRegistry.GetInstance().GetHolder();
			if(player == null)
			{
				return;
			}
		}

		if(null == MBCameraWaiting.Instance || null == player.Rig())
		{
			return;
		}

		// Unscaled real time is passed, so the tick keeps advancing even when Time.timeScale
		// changes.
		float time = Time.realtimeSinceStartup;

		player.UpdateTick(time);

		BabyController baby = player.RigLink();
		if(null != baby)
		{
			baby.ToAngleByte(time);
		}
	}

	private void OnDestroy()
	{
		if(player == null)
		{
			DebugLog.Log("player is null");
			player = ItemRegistry.GetInstance().GetHolder();
			if(player == null)
			{
				return;
			}
		}
		player.GetRight();
	}
}
