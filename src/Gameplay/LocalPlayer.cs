/*
 * Drives the player's own avatar in the waiting room. While PositionDirty is false, each OnTick
 * steers from input: a short tap on the ground (cast against the plane at the avatar's height),
 * arrow keys, or the joystick turned relative to the waiting camera. While it is true, OnTick
 * clears any target and zeroes the motor instead. At most every 0.3 seconds, the low four bits of
 * actionFlags choose a PlayerMove (mode 1) or PlayerStopMove (mode 3) message, each stamped from
 * one shared counter. The class also holds currency, invitation and selection state.
 */
using System;
using System.Collections.Generic;
using LANRAREL;
using Metadata;
using LANRAREL.Rpcdata;
using App.Layout;
using ActivityControllers;
using Config = Metadata.Config;

namespace Gameplay
{
	/// <summary>
	/// Local avatar in the waiting room: turns tap, arrow-key and joystick input into motor
	/// directions and reports moves and stops to the server. Only the most recently built instance
	/// is reachable through GetInstance.
	/// </summary>
	internal class LocalPlayer : Player
	{
		private BabyController rigLink;

		private bool firstCashAdded;

		/// <summary>
		/// Checked only by tap-target walking in UpdateMovement; keys and the joystick still steer
		/// while it is set.
		/// </summary>
		protected bool movementLocked;

		/// <summary>
		/// True while walking to a tapped ground point held in mainOffset; every set also shows or
		/// hides the target marker.
		/// </summary>
		private bool movingToTarget;

		/// <summary>
		/// Impulse strength for the Space-key jump in GetRotation.
		/// </summary>
		private float jumpForce;

		/// <summary>
		/// Time of the last sync window; OnTick compares the tick time against it to throttle
		/// messages to one per 0.3 seconds.
		/// </summary>
		private float lastSyncTime;

		/// <summary>
		/// Time.time of the last left-button press, used by IsGroundClicked to tell a short tap
		/// from a hold.
		/// </summary>
		private float mouseDownTime;

		/// <summary>
		/// Counter stamped on each outgoing move or stop message through NextMoveStamp.
		/// </summary>
		protected ushort moveStamp;

		private int luckyPoints = 0;

		private int rMoney = 0;

		private int bindingMoney = 0;

		private int gameCoin = 0;

		private long experience = 0L;

		private long loverId = 0L;

		private long saveTicks = 0L;

		private bool hasAuth = false;

		/// <summary>
		/// One-bit mask for the "Player" layer, so a tap on another avatar is not taken as a ground
		/// tap.
		/// </summary>
		private int playerLayerMask;

		/// <summary>
		/// Ray of the last accepted tap, kept so TryPickGroundTarget can intersect it after
		/// IsGroundClicked returns.
		/// </summary>
		private UnityEngine.Ray clickRay;

		private Player selectedPlayer;

		private sbyte invitationMask;

		private string invitationCode;

		private int invitationReward;

		private static LocalPlayer instance;

		/// <summary>
		/// Added lazily by OnTick to the avatar's game object the first time the position is not
		/// dirty.
		/// </summary>
		private FreeMovementMotor movementMotor;

		/// <summary>
		/// Created empty in the constructor; PendingIds returns this same list, so callers edit it
		/// in place.
		/// </summary>
		private List<int> pendingIds;

		private int inputSequence;

		public LocalPlayer(string name, Metadata.Gender roleGender) : base(name, roleGender, PlayerRole.c)
		{
			SetInstance(this);
			// NameToLayer gives a layer index and the shift turns it into a mask, e.g. layer 8
			// gives 256.
			this.playerLayerMask = 1 << UnityEngine.LayerMask.NameToLayer("Player");
			this.SetPendingIds(new List<int>());
		}

		public BabyController RigLink()
		{
			return this.rigLink;
		}

		/// <summary>
		/// A repeat of the current link is ignored; a null link or one without a game object clears
		/// the field.
		/// </summary>
		public void RigLink(BabyController link)
		{
			if (this.rigLink == link)
			{
				return;
			}
			if (link != null && link.GetGameObject() != null)
			{
				this.rigLink = link;
			}
			else
			{
				this.rigLink = null;
			}
		}

		public static bool IsVipSystemOpen()
		{
			return Metadata.Config.Item<Metadata.VIPConfig>().open_vip_system;
		}

		public override void GetRight()
		{
			// After the base handling the selection is cleared, which also hides the old
			// selection's highlight.
			base.GetRight();
			this.SetSelectedPlayer(null);
		}

		protected override void OnTick(float time)
		{
			// The active state ticks before any early return, so it still advances while the model
			// is missing or loading is shown.
			if (this.activeState != null)
			{
				this.activeState.Tick();
			}
			// Nothing below runs until the model exists and the loading UI is closed, so no
			// movement is sent during loading.
			if (null == this.characterController.ModelRoot() || MBLoadingUIRoot.Instance.Opened)
			{
				return;
			}
			// Input drives the avatar here; the motor direction is zeroed first, so it stands
			// still unless TryPickGroundTarget or UpdateMovement sets a new one this tick.
			if (!this.PositionDirty())
			{
				if (null == this.MovementMotor())
				{
					// The motor is added once and takes the current speed; later changes reach it
					// through MoveSpeed(float).
					this.SetMovementMotor(this.GetGameObject().AddComponent<FreeMovementMotor>());
					this.MovementMotor().WalkingSpeed = this.MoveSpeed();
				}
				this.MovementMotor().MovementDirection = UnityEngine.Vector3.zero;
				this.TryPickGroundTarget();
				this.UpdateMovement();
			}
			else
			{
				// Called for its side effect of keeping mouseDownTime current while the position
				// is dirty; the result is not used.
				this.IsGroundClicked();
				// A running state is stopped when there is no new tap and no walk key;
				// GetCurrentPosition may itself pick a ground target.
				if (this.activeState != null && this.activeState.IsRunning() && !this.GetCurrentPosition())
				{
					this.StopMoving();
				}
				this.SetMovingToTarget(false);
				base.ToWorldDirection(this.GetPosition());
				if (null != this.MovementMotor())
				{
					this.MovementMotor().FaceDirection = this.GetTransform().forward;
					this.MovementMotor().MovementDirection = UnityEngine.Vector3.zero;
				}
			}
			// With lastSyncTime 9.8, a tick at 10.0 returns early and one at 10.2 goes on and
			// stores 10.2.
			if (time - this.lastSyncTime < 0.3f)
			{
				return;
			}
			this.lastSyncTime = time;
			// While the position is dirty the timer still resets, but no message goes out.
			if (!this.PositionDirty())
			{
				this.SendMoveState();
			}
		}

		/// <summary>
		/// Sets the display name and the session's role id, and replaces characterController with a
		/// new AvatarBuilder loaded with the equipment.
		/// </summary>
		public void InitFromRoleInfo(GRoleInfo info)
		{
			this.SetDisplayName(info.name.ToString());
			base.SetId(SessionController.GetInstance().GetRoleId());
			AvatarBuilder builder = new AvatarBuilder(this.gender);
			builder.LoadInventory(info.equipment);
			this.characterController = builder;
		}

		public void InitFromBriefInfo(global::LANRAREL.Rpcdata.PlayerBriefInfo info)
		{
			// Same as InitFromRoleInfo, but the brief info and equipment are first copied into
			// HostPlayerData.Current.
			global::ActivityControllers.HostPlayerData.Current.ApplyBriefInfo(info);
			global::ActivityControllers.HostPlayerData.Current.SetEquipment(info.equipment);
			this.SetDisplayName(info.name.ToString());
			base.SetId(SessionController.GetInstance().GetRoleId());
			AvatarBuilder builder = new AvatarBuilder(this.gender);
			builder.LoadInventory(info.equipment);
			this.characterController = builder;
		}

		private void SendMoveState()
		{
			// The low four bits hold the move mode; higher bits such as jump bit 16 ride along in
			// move_mode. For example, flags 19 give mode 3 and send move_mode 19. Modes other than
			// 1 and 3 send nothing.
			int moveMode = this.actionFlags & 15;
			if (moveMode != 1)
			{
				if (moveMode != 2)
				{
					if (moveMode == 3)
					{
						UnityEngine.Vector3 delta = this.GetPosition() - this.BaseOffset();
						// A stop is skipped while the avatar is within about 0.03 units (0.001
						// squared) of BaseOffset.
						if (delta.sqrMagnitude < 0.001f)
						{
							return;
						}
						PlayerStopMove playerStopMove = new PlayerStopMove();
						playerStopMove.dest = 1;
						// Each message takes the next stamp in sequence; NextMoveStamp increments it
						// on every call.
						playerStopMove.stamp = this.NextMoveStamp();
						playerStopMove.info.x = this.GetPosition().x;
						playerStopMove.info.y = this.GetPosition().y;
						playerStopMove.info.z = this.GetPosition().z;
						playerStopMove.info.move_mode = this.actionFlags;
						playerStopMove.info.roleid = base.GetId();
						playerStopMove.info.speed = 0;
						playerStopMove.info.dir = SceneNode.ToAngleByte(this.GetGameObject().transform.eulerAngles.y);
						ProtocolSender.SendCommand(playerStopMove);
						base.SetUp(this.GetPosition());
					}
				}
			}
			else
			{
				PlayerMove playerMove = new PlayerMove();
				playerMove.dest = 1;
				playerMove.stamp = this.NextMoveStamp();
				playerMove.info.move_mode = this.actionFlags;
				playerMove.info.roleid = base.GetId();
				playerMove.info.speed = 0;
				// Here the heading byte from the y euler angle goes in use_time, while the stop
				// message puts it in dir.
				playerMove.info.use_time = SceneNode.ToAngleByte(this.GetGameObject().transform.eulerAngles.y);
				playerMove.info.x = this.GetPosition().x;
				playerMove.info.y = this.GetPosition().y;
				playerMove.info.z = this.GetPosition().z;
				ProtocolSender.SendCommand(playerMove);
			}
		}

		public void GetRotation()
		{
			// On a Space press with no jump in progress, pushes the body up and sets flagged and
			// bit 16; MBPlayer clears flagged on the next collision.
			if (!this.flagged && null != this.GetBody())
			{
				if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Space))
				{
					this.GetBody().AddForce(UnityEngine.Vector3.up * this.jumpForce, UnityEngine.ForceMode.Impulse);
					this.flagged = true;
					this.actionFlags |= 16;
				}
			}
		}

		private void StopMoving()
		{
			this.HasBody();
			// Keeps the high four bits and sets mode 3, e.g. flags 17 become 19, so the next sync
			// sends a stop.
			this.actionFlags &= 240;
			this.actionFlags |= 3;
		}

		private void UpdateMovement()
		{
			// No steering in GameCameraFocus; the motor keeps the zero direction OnTick gave it.
			if (FocusHelper.FocusType == FocusHelper.FocusType2.GameCameraFocus)
			{
				return;
			}
			if (this.IsMovingToTarget() && !this.movementLocked)
			{
				UnityEngine.Vector3 offset = this.MainOffset();
				// The target takes the avatar's own height, so only horizontal distance counts
				// toward the 0.5 arrival radius.
				UnityEngine.Vector3 target = new UnityEngine.Vector3(offset.x, this.GetPosition().y, this.MainOffset().z);
				float distance = UnityEngine.Vector3.Distance(target, this.GetPosition());
				if (distance < 0.5f)
				{
					this.SetMovingToTarget(false);
					// Mask 243 clears bits 4 and 8 but keeps bits 1 and 2 of the mode.
					this.actionFlags &= 243;
				}
				else
				{
					this.GetTransform();
					UnityEngine.Vector3 direction = (target - this.GetPosition()).normalized;
					this.MovementMotor().FaceDirection = direction;
					this.MovementMotor().MovementDirection = direction;
					this.actionFlags &= 241;
					if (this.activeState != null)
					{
						this.ApplyBipRotation();
					}
				}
			}
			else if (!UIWaitingRoomJoyStick.Instance.IsJoystickDown() && !WalkKeys.IsVerticalHeld() && !WalkKeys.IsHorizontalHeld())
			{
				// Also reached when a target is set but movement is locked, so a lock with no
				// input stops the avatar.
				this.StopMoving();
			}
			else
			{
				// Degrees clockwise from camera forward seen from above: up 0, right 90, down 180,
				// diagonals ±45 and ±135. Up wins over down and left over right.
				float angle = 0f;
				if (WalkKeys.IsUpHeld())
				{
					if (WalkKeys.IsLeftHeld())
					{
						angle = -45f;
					}
					else if (WalkKeys.IsRightHeld())
					{
						angle = 45f;
					}
					else
					{
						angle = 0f;
					}
				}
				else if (WalkKeys.IsDownHeld())
				{
					if (WalkKeys.IsLeftHeld())
					{
						angle = -135f;
					}
					else if (WalkKeys.IsRightHeld())
					{
						angle = 135f;
					}
					else
					{
						angle = 180f;
					}
				}
				else if (WalkKeys.IsLeftHeld())
				{
					angle = -90f;
				}
				else if (WalkKeys.IsRightHeld())
				{
					angle = 90f;
				}
				if (UIWaitingRoomJoyStick.Instance.IsJoystickDown())
				{
					UnityEngine.Vector2 position = UIWaitingRoomJoyStick.Instance.Position;
					// The joystick overrides the keys. Atan2(x, y) measures from the stick's up
					// axis, so (0,1) gives 0 and (1,0) gives 90; 57.29578 converts radians to
					// degrees.
					angle = UnityEngine.Mathf.Atan2(position.x, position.y) * 57.29578f;
				}
				UnityEngine.Vector3 cameraForward = MBCameraWaiting.Instance.transform.forward;
				// Camera forward is flattened onto the ground and normalized, then turned about
				// world up, so "up" always walks away from the camera.
				UnityEngine.Vector3 flatForward = new UnityEngine.Vector3(cameraForward.x, 0f, cameraForward.z);
				flatForward = flatForward.normalized;
				UnityEngine.Vector3 moveDirection = UnityEngine.Quaternion.AngleAxis(angle, UnityEngine.Vector3.up) * flatForward;
				this.MovementMotor().FaceDirection = moveDirection;
				this.MovementMotor().MovementDirection = moveDirection;
				if (this.activeState != null)
				{
					this.ApplyBipRotation();
				}
				this.GetTransform();
				this.actionFlags &= 241;
				// Manual steering cancels any tap target and hides its marker.
				this.SetMovingToTarget(false);
			}
		}

		public bool GetCurrentPosition()
		{
			// True on a fresh ground tap (which also starts walking to it) or while a walk key is
			// held.
			return this.TryPickGroundTarget() || WalkKeys.IsHorizontalHeld() || WalkKeys.IsVerticalHeld();
		}

		public int GetMoneyAmount(Metadata.MoneyType type)
		{
			// Any type other than the four handled falls back to R money; RAll is R plus binding
			// money.
			if (type == Metadata.MoneyType.GameCoin)
			{
				return this.GameCoinAmount();
			}
			if (type == Metadata.MoneyType.R)
			{
				return this.RMoney();
			}
			if (type == Metadata.MoneyType.RAll)
			{
				return this.RMoney() + this.BindingMoney();
			}
			if (type != Metadata.MoneyType.RBinding)
			{
				return this.RMoney();
			}
			return this.BindingMoney();
		}

		public bool PackIds(int rCost, int coinCost, int bindingCost)
		{
			// Coin and R costs must each be covered, and binding cost by binding money alone or by
			// the combined pool. E.g. R 100, binding 20, costs R 50 and binding 40: 40 exceeds 20,
			// but 90 is at most 120, so the result is true.
			return coinCost <= this.GameCoinAmount() && rCost <= this.RMoney() && (bindingCost <= this.BindingMoney() || rCost + bindingCost <= this.BindingMoney() + this.RMoney());
		}

		private void ApplyBipRotation()
		{
			// Reverse flips the facing; Left turns it 90 degrees about the vertical, e.g. (0,0,1)
			// becomes (-1,0,0). None and other values leave it as is.
			switch (this.activeState.BipRotation())
			{
			case Metadata.BipRoationType.None:
				break;
			case Metadata.BipRoationType.Reverse:
				this.MovementMotor().FaceDirection = -this.MovementMotor().FaceDirection;
				break;
			case Metadata.BipRoationType.Left:
				this.MovementMotor().FaceDirection = new UnityEngine.Vector3(-this.MovementMotor().FaceDirection.z, this.MovementMotor().FaceDirection.y, this.MovementMotor().FaceDirection.x);
				break;
			}
		}

		private bool TryPickGroundTarget()
		{
			// A held walk key cancels the target, and taps over a UI object are ignored. Only a
			// ground tap this frame returns true, storing the hit in mainOffset and starting
			// target walking.
			if (WalkKeys.IsVerticalHeld() || WalkKeys.IsHorizontalHeld())
			{
				this.SetMovingToTarget(false);
				return false;
			}
			if (null != UICamera.hoveredObject)
			{
				return false;
			}
			if (!this.IsGroundClicked())
			{
				return false;
			}
			float y = this.GetPosition().y;
			float y2 = this.clickRay.origin.y;
			// Intersects the tap ray with the horizontal plane at the avatar's height: origin y
			// 10, avatar y 0, direction y -0.5 give distance 20. A horizontal ray divides by zero
			// and is rejected below.
			float rayDistance = (y - y2) / this.clickRay.direction.y;
			if (global::App.Layout.FloatUtil.IsNaNOrInfinity(rayDistance))
			{
				return false;
			}
			UnityEngine.Vector3 hitPoint = this.clickRay.origin + this.clickRay.direction * rayDistance;
			UnityEngine.Vector3 offset = hitPoint - this.GetPosition();
			offset.y = 0f;
			this.mainOffset = hitPoint;
			this.SetMovingToTarget(true);
			return true;
		}

		private void ShowTargetMarker(bool show)
		{
			if (global::ActivityControllers.CommonPrefabs.Instance.Marker != null)
			{
				if (show)
				{
					global::ActivityControllers.CommonPrefabs.Instance.Marker.transform.position = this.mainOffset;
					// Switching off before on reactivates the marker at its new spot even when it
					// is already shown.
					global::ActivityControllers.CommonPrefabs.Instance.Marker.SetActive(false);
					global::ActivityControllers.CommonPrefabs.Instance.Marker.SetActive(true);
				}
				else
				{
					global::ActivityControllers.CommonPrefabs.Instance.Marker.SetActive(false);
				}
			}
		}

		private bool IsGroundClicked()
		{
			// A tap is a left-button release within 0.3 seconds of the press: pressed at 5.0, a
			// release at 5.2 counts and one at 5.4 does not.
			if (UnityEngine.Input.GetMouseButtonDown(0))
			{
				this.mouseDownTime = UnityEngine.Time.time;
			}
			float upTime = 0f;
			bool isClick = false;
			if (UnityEngine.Input.GetMouseButtonUp(0))
			{
				upTime = UnityEngine.Time.time;
				if (UnityEngine.Mathf.Abs(upTime - this.mouseDownTime) < 0.3f)
				{
					isClick = true;
				}
			}
			else
			{
				return false;
			}
			if (!isClick)
			{
				return false;
			}
			if (null == MBCameraWaiting.Instance)
			{
				return false;
			}
			this.clickRay = MBCameraWaiting.Instance.camera.ScreenPointToRay(new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, 0f));
			UnityEngine.RaycastHit raycastHit;
			// A tap on another avatar on the Player layer is not a ground tap; hitting nothing or
			// the own avatar passes.
			if (UnityEngine.Physics.Raycast(this.clickRay, out raycastHit, float.PositiveInfinity, this.playerLayerMask) && raycastHit.transform.gameObject != this.GetGameObject())
			{
				return false;
			}
			return isClick;
		}

		public void ResetMoveStamp()
		{
			this.moveStamp = 0;
		}

		public bool MovingFlag()
		{
			return this.IsMovingToTarget();
		}

		public void SetMovingFlag(bool value)
		{
			this.SetMovingToTarget(value);
		}

		public ushort NextMoveStamp()
		{
			// Returns the current stamp, then increments it; in C#'s default unchecked context the
			// ushort wraps from 65535 to 0.
			ushort result = this.moveStamp;
			this.moveStamp += 1;
			return result;
		}

		public bool MovementLocked()
		{
			return this.movementLocked;
		}

		public void SetMovementLocked(bool value)
		{
			this.movementLocked = value;
		}

		public override float MoveSpeed()
		{
			return base.MoveSpeed();
		}

		public override void MoveSpeed(float speed)
		{
			// Also updates the motor if it exists; a motor created later reads MoveSpeed() in
			// OnTick.
			base.MoveSpeed(speed);
			if (null != this.MovementMotor())
			{
				this.MovementMotor().WalkingSpeed = speed;
			}
		}

		public void SetMallPending(bool value)
		{
			this.mallPending = value;
		}

		public int LuckyPoints()
		{
			return this.luckyPoints;
		}

		public void SetLuckyPoints(int value)
		{
			this.luckyPoints = value;
		}

		public int RMoney()
		{
			return this.rMoney;
		}

		public void SetRMoney(int value)
		{
			this.rMoney = value;
		}

		public int BindingMoney()
		{
			return this.bindingMoney;
		}

		public void SetBindingMoney(int value)
		{
			this.bindingMoney = value;
		}

		public int GameCoinAmount()
		{
			return this.gameCoin;
		}

		public void SetGameCoinAmount(int value)
		{
			this.gameCoin = value;
		}

		public long Experience()
		{
			return this.experience;
		}

		public void SetExperience(long value)
		{
			this.experience = value;
		}

		public long LoverId()
		{
			return this.loverId;
		}

		public void SetLoverId(long value)
		{
			this.loverId = value;
		}

		public long SaveTicks()
		{
			return this.saveTicks;
		}

		public void SetSaveTicks(long value)
		{
			this.saveTicks = value;
		}

		public bool HasAuth()
		{
			return this.hasAuth;
		}

		public void SetHasAuth(bool value)
		{
			this.hasAuth = value;
		}

		public sbyte InvitationMask()
		{
			return this.invitationMask;
		}

		public void SetInvitationMask(sbyte value)
		{
			this.invitationMask = value;
		}

		public string InvitationCode()
		{
			return this.invitationCode;
		}

		public void SetInvitationCode(string value)
		{
			this.invitationCode = value;
		}

		public int InvitationReward()
		{
			return this.invitationReward;
		}

		public void SetInvitationReward(int value)
		{
			this.invitationReward = value;
		}

		public bool IsFirstCashAdded()
		{
			return this.firstCashAdded;
		}

		public void SetFirstCashAdded(bool value)
		{
			// The UI is refreshed even when the value is unchanged; recharge shows only while
			// no first cash is added.
			if (this.firstCashAdded != value)
			{
				this.firstCashAdded = value;
			}
			global::ListItems.NavigationPresenter uicontroller = UIControllerManager.GetUIController<global::ListItems.NavigationPresenter>("UINavigationPageController");
			if (uicontroller != null)
			{
				uicontroller.SetRechargeState(!this.firstCashAdded);
			}
		}

		public static LocalPlayer GetInstance()
		{
			return LocalPlayer.instance;
		}

		public static void SetInstance(LocalPlayer player)
		{
			LocalPlayer.instance = player;
		}

		public FreeMovementMotor MovementMotor()
		{
			return this.movementMotor;
		}

		public void SetMovementMotor(FreeMovementMotor motor)
		{
			this.movementMotor = motor;
		}

		private bool IsMovingToTarget()
		{
			return this.movingToTarget;
		}

		private void SetMovingToTarget(bool value)
		{
			if (this.movingToTarget != value)
			{
				this.movingToTarget = value;
			}
			// The marker is shown or hidden on every call, even when the flag does not change.
			this.ShowTargetMarker(value);
		}

		public Player SelectedPlayer()
		{
			return this.selectedPlayer;
		}

		public void SetSelectedPlayer(Player player)
		{
			// The current selection and the own avatar are ignored; the old highlight is hidden
			// before switching, and a player without a game object clears the selection.
			if (this.selectedPlayer == player || player == this)
			{
				return;
			}
			if (this.selectedPlayer != null)
			{
				this.selectedPlayer.HideGfx(PlayerGfxType.PlayerSelected);
			}
			if (player != null && player.GetGameObject() != null)
			{
				this.selectedPlayer = player;
				this.selectedPlayer.ShowGfx(PlayerGfxType.PlayerSelected);
			}
			else
			{
				this.selectedPlayer = null;
			}
		}

		public List<int> PendingIds()
		{
			return this.pendingIds;
		}

		private void SetPendingIds(List<int> ids)
		{
			this.pendingIds = ids;
		}

		public int InputSequence()
		{
			return this.inputSequence;
		}

		public void SetInputSequence(int value)
		{
			this.inputSequence = value;
		}
	}
}
