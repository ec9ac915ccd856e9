/*
 * Moves and rotates a remote player each tick, toward the target position returned by
 * MainOffset(), guided by the bits in actionFlags. OnTick branches on PositionDirty(). When the
 * position is clean, the low four bits of actionFlags choose idle, turn, move or landing handling,
 * and bit 0x10 sets flagged. When it is dirty, OnTick runs the active move state, syncs the
 * rotations and forces the low bits to 3. SetupRoomComponents replaces the MonoBehaviours on the
 * player's GameObject with the list that the static constructor maps to a room. The SpecialName
 * accessors read and write the private rotation, flag and time fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using App.Layout;

namespace Gameplay
{
/// <summary>
/// 其他玩家的控制类
/// </summary>
internal class ElsePlayerController : Player {
	/// <summary>
	/// The 0.35-second stale-update window that UpdateIdle checks.
	/// </summary>
	public const float StuckTimeout = 0.35f;

	public ElsePlayerController(string name, Metadata.Gender gender) : base(name, gender, PlayerRole.Other) {
		resetRequested = false;
		waiting = false;
	}
	/// <summary>
	/// Throws KeyNotFoundException for unknown rooms; index 1 has no component list, so the play
	/// room adds no components.
	/// </summary>
	public void SetupRoomComponents(string room) {
		if (null == this.GetTransform()) {
			return;
		}
		// 清理老组件
		GetRight();
		// 装入表现类, 表现类依据需求加载组件和脚本(组件会被释放时释放脚本, 脚本则不会被释放)
		foreach (string str in roomComponents[roomIndices[room]] ?? new string[0]) {
			GetGameObject().AddComponent(str);
		}
		// Sent after all components are added, so each new component that defines SetElsePlayer
		// receives this controller. DontRequireReceiver stops Unity from reporting an error when
		// no component handles the message.
		GetGameObject().SendMessage("SetElsePlayer", this, SendMessageOptions.DontRequireReceiver);
	}

	public override void GetRight() {
		// Destroys every MonoBehaviour on the GameObject. Unity's Destroy takes effect at the end
		// of the frame, not immediately.
		var coms = GetGameObject().GetComponents<MonoBehaviour>();
		foreach (var com in coms) {
			UnityEngine.Object.Destroy(com);
		}
	}

	/// <summary>
	/// When the position is clean, the cast on the first line sends baseRotation to the SceneNode
	/// SetRotation. This class's own SetRotation only stores targetRotation.
	/// </summary>
	protected override void OnTick(float deltaTime) {
		// 静止下的行为
		if (!PositionDirty()) {
			((SceneNode)this).SetRotation(GetBody());
			// For example, actionFlags 0x13 gives state 3 (move), and UpdateFlaggedState sets
			// flagged to true.
			byte state = (byte)(actionFlags & 0x0f);
			UpdateFlaggedState();
			UpdateDirection(state);
			switch (state) {
				// 静止
				case 1: {
						UpdateIdle();
						UpdateFlaggedAction();
					}
					break;
				// 旋转
				case 2: {
						UpdateTurn();
						UpdateFlaggedAction();
					}
					break;
				// 移动
				case 3: {
						UpdateMove();
						UpdateFlaggedAction();
					}
					break;
				// 跳跃落地
				case 4: {
						// Landing snaps straight to the target and skips UpdateFlaggedAction.
						UpdateLanding();
					}
					break;
				default: {
						HasBody();
					}
					break;
			}
			SetUp(this.GetPosition());
		} else {// move_method
			// In this branch baseRotation takes the current rotation, and targetRotation is then
			// set from it.
			if (activeState != null && activeState.IsRunning()) {
				UpdateMove();
			}
			base.ToWorldDirection(this.GetPosition());
			SetBaseRotation(this.GetRotation());
			SetRotation(GetBody());
			// Keeps the high bits and sets the low four bits to 3. For example, 0x11 becomes 0x13,
			// so the next clean tick is handled as a move.
			actionFlags = (byte)(actionFlags & 0xf0);
			actionFlags = (byte)(actionFlags | 0x03u);
		}
		if (activeState != null) {
			activeState.Tick();
		}
	}

	private void UpdateIdle() {
		// wrapmode is Loop.
		if (Rig().WrapMode != WrapMode.Loop) {
			// play it and all remains are stoped.
			Rig().WrapMode = WrapMode.Loop;
		}
		if (FloatUtil.IsZero(moveDistance)) {
			HasBody();
			return;
		}
		// A remaining distance under 0.5 units counts as arrived.
		if (moveDistance < 0.5f) {
			HasBody();
			return;
		}
		GetTransform();
		float t = UnityEngine.Time.smoothDeltaTime * MoveSpeed();
		// When the target is more than 10000 units away, or more than StuckTimeout seconds have
		// passed since HeadNubTransform(), the player snaps to the target instead of stepping
		// toward it. HeadNubTransform() returns lastUpdateTime.
		if (moveDistance > 10000f) {
			this.SetPosition(MainOffset());
		} else if (UnityEngine.Time.time - HeadNubTransform() > StuckTimeout) {
			this.SetPosition(MainOffset());
		} else {
			// Steps along the direction cached by UpdateDirection, scaled by smoothDeltaTime times
			// MoveSpeed().
			this.Translate2(moveDirection * t, true);
		}
	}

	private void UpdateTurn() {
		if (FloatUtil.IsZero(moveDistance)) {
			return;
		}
		float t = UnityEngine.Time.smoothDeltaTime * MoveSpeed();
		this.Translate2(moveDirection * t, true);
	}

	private void UpdateFlaggedAction() {
		if (!flagged) {
			return;
		}
	}

	private void UpdateDirection(byte state) {
		// In the move state, UpdateMove computes its own offset, so the cached direction and
		// distance are left as they were.
		if (state == 3) {
			return;
		}
		// When the target equals Defaults.MaxVector, the previous direction and distance are kept.
		if (MainOffset() == Defaults.MaxVector) {
			return;
		}
		// For example, a target minus position of (3, 0, 4) gives a distance of 5 and a direction
		// of (0.6, 0, 0.8). The magnitude is taken before normalizing.
		moveDirection = MainOffset() - this.GetPosition();
		moveDistance = moveDirection.magnitude;
		moveDirection.Normalize();
	}

	private void UpdateMove() {
		// wrapmode is Loop.
		if (Rig().WrapMode != WrapMode.Loop) {
			// play it and all remains are stoped.
			Rig().WrapMode = WrapMode.Loop;
		}
		HasBody();
		// Copies targetRotation into baseRotation.
		SetBaseRotation(GetLocalToWorldMatrix());
		if (MainOffset() == Defaults.MaxVector) {
			return;
		}
		var offset = MainOffset() - this.GetPosition();
		var distance = offset.magnitude;
		if (distance < 0.5f) {
			base.ToWorldDirection(this.GetPosition());
			return;
		}
		GetTransform();
		var t = UnityEngine.Time.smoothDeltaTime * MoveSpeed();
		// Clamps the step so the player stops on the target. For example, with a distance of 0.6
		// and t = 0.016 * 50 = 0.8, it moves 0.6.
		if (distance > t) {
			distance = t;
		}
		this.Translate2(offset.normalized * distance, true);
	}

	private void UpdateLanding() {
		HasBody();
		this.SetPosition(MainOffset());
	}

	private void UpdateFlaggedState() {
		// Bit 0x10 of actionFlags.
		flagged = !(0 == (actionFlags & 0x10));
	}

	[System.Runtime.CompilerServices.SpecialName]
	public UnityEngine.Quaternion GetLocalToWorldMatrix() {
		return targetRotation;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetRotation(UnityEngine.Quaternion rotation) {
		targetRotation = rotation;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public UnityEngine.Quaternion GetBody() {
		return baseRotation;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetBaseRotation(UnityEngine.Quaternion rotation) {
		baseRotation = rotation;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public UnityEngine.Quaternion GetCurrentPosition() {
		return savedRotation;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetSavedRotation(UnityEngine.Quaternion rotation) {
		savedRotation = rotation;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool HasTransform() {
		return resetRequested;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void ResetPlayer(bool value) {
		resetRequested = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool SpineTransform() {
		return waiting;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetWaiting(bool value) {
		waiting = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float HeadNubTransform() {
		return lastUpdateTime;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void MoveSpeed(float value) {
		lastUpdateTime = value;
	}

	/// <summary>
	/// Maps waitRoom to index 0 and playRoom to index 1, and leaves roomComponents[1] null.
	/// Game.Instance is read when the class is first used, so it must exist by then.
	/// </summary>
	static ElsePlayerController() {
		roomIndices = new Dictionary<string, int>();
		roomComponents = new string[2][];
		roomIndices.Add(Game.Instance.waitRoom, 0);
		roomIndices.Add(Game.Instance.playRoom, 1);
		roomComponents[0] = new string[] { "MBElsePlayerWait" };
	}

	private UnityEngine.Quaternion baseRotation = UnityEngine.Quaternion.identity;

	private UnityEngine.Vector3 moveDirection = UnityEngine.Vector3.forward;

	private float moveDistance;

	private static Dictionary<string, int> roomIndices;

	private static string[][] roomComponents;

	private UnityEngine.Quaternion targetRotation = UnityEngine.Quaternion.identity;

	private UnityEngine.Quaternion savedRotation = UnityEngine.Quaternion.identity;

	private bool resetRequested;

	private bool waiting;

	private float lastUpdateTime;
}
}
