/*
 * Drives the waiting-room camera that orbits the local player. Start keeps the component disabled
 * until the scene has loaded, then creates _anchor and publishes Instance. Each LateUpdate feeds
 * non-joystick touches into a TouchInput, applies pinch zoom to _distance, and copies the camera
 * pose onto _anchor. It then rotates _anchor around TargetPosition by the pan delta and pulls the
 * result in front of background or ground geometry before copying it back to the camera.
 */
using UnityEngine;
using System.Collections;
using ActivityControllers;
using Gameplay;
using ListItems;

[RequireComponent(typeof(Camera))]
internal class MBCameraWaiting : MonoBehaviour {
	#region __Public__ 属性, 系统函数
	/// <summary>
	/// 获取target 应该所处的位置, 因为现在英雄的位置是角色脚底Position，这里加个参数为了显示方便
	/// </summary>
	public Vector3 TargetPosition {
		get {
			if (null == LocalPlayer.GetInstance().GetGameObject())
				return Vector3.zero;
			// The bound parent's position is used only when it exists and is not marked dirty;
			// either way the point is raised by _height.
			if (LocalPlayer.GetInstance().BindParent() != null && !LocalPlayer.GetInstance().BindParent().PositionDirty()) {
				return LocalPlayer.GetInstance().BindParent().GetPosition() + Vector3.up * _height;
			}
			return LocalPlayer.GetInstance().GetPosition() + Vector3.up * _height;
		}
	}
	public static MBCameraWaiting Instance { get; set; }
	#endregion

	#region

	const float max_distance = 70f;
	const float min_distance = 15f;
	const float scroll_speed = 4000f;
	private Transform _anchor;
	private float _distance = 15f;
	private float _height = 14f;

	private TouchInput controller = new TouchInput();

	private float _radius = 1.5f;

	#endregion
	private IEnumerator Start() {
		enabled = false;
		yield return StartCoroutine(SceneLoader.WaitForLoad(Application.loadedLevelName, WaitRoomWorld.Instance().StateId()));
		_anchor = new GameObject ().transform;
		Instance = this;
		enabled = true;
	}

	void LateUpdate() {
		ShopController shop = UIControllerProvider.GetShop();
		bool IsShopReady = shop.IsReady();
		ItemBagController itemBag = UIControllerProvider.GetItemBag();
		bool IsItemBagShown = itemBag.IsBagDialogShown();
		RankController rank = UIControllerProvider.GetRank();
		bool IsRankOpen = rank.Name();
		PersonalInfoController personalInfo = UIControllerProvider.GetPersonalInfo();
		bool IsPersonalInfoVisible = personalInfo.IsOtherInfoVisible() || personalInfo.IsSelfInfoVisible();
		SocialController social = UIControllerProvider.GetSocial();
		bool IsSocialVisible = social.IsSocialVisible();
		BabyInfoController babyInfo = UIControllerProvider.GetBabyInfo();
		bool IsBabyInfoOpen = babyInfo.Name();

		// Camera work stops entirely while there is no player object, any checked UI controller
		// reports open, the focus type is None, or the loading UI is open.
		if (null == LocalPlayer.GetInstance().GetGameObject() || IsShopReady || IsItemBagShown || IsRankOpen || IsPersonalInfoVisible || IsSocialVisible || IsBabyInfoOpen ||
			FocusHelper.FocusType == FocusHelper.FocusType2.None || MBLoadingUIRoot.Instance.Opened)
			return;

		if (UIWaitingRoomJoyStick.Instance.IsJoystickDown ()) {
			transform.position = TargetPosition - transform.forward * _distance;
			_anchor.position = transform.position;
		}

		// The order matters: state is reset, this frame's touches are fed in, then
		// controller.Update runs before zoomDelta and panDelta are read below.
		controller.Reset ();
		for (int i = 0; i < Input.touchCount; i++) {
			Touch t = Input.touches [i];
			// The joystick's finger is skipped so moving the character does not also orbit or zoom
			// the camera.
			if (t.fingerId == UIWaitingRoomJoyStick.Instance.CurrentFingerID)
				continue; 
			switch (t.phase) {
			case TouchPhase.Began:
				controller.OnTouchBegan (t.fingerId, t);
				break;
			case TouchPhase.Ended:
				controller.OnTouchEnded (t.fingerId, t);
				break;
			case TouchPhase.Canceled:
				controller.OnTouchEnded (t.fingerId, t);
				break;
			case TouchPhase.Moved:
				controller.OnTouchMoved(t.fingerId, t);
				break;
			default:
				break;
			}
		}
		
		controller.Update ();
		
		float delta = controller.zoomDelta;
		_distance -= delta * scroll_speed * Time.smoothDeltaTime;
		// Pinch zoom keeps the camera between 15 and 70 units from TargetPosition along its
		// current forward direction.
		_distance = Mathf.Clamp (_distance, min_distance, max_distance);
		transform.position = TargetPosition - transform.forward * _distance;
		
		_anchor.position = transform.position;
		// _anchor acts as a scratch copy so rotations are applied before the collision check
		// writes the final pose to the camera.
		_anchor.rotation = transform.rotation;
		
        if (controller .CurrentState () != null && controller .CurrentState ()is SingleTouchState) {
			if (Mathf.Abs (controller .panDelta.y) >= 0.001f) {
				// Vertical pan orbits around the world up axis; RotateAround also turns _anchor so
				// it keeps facing the target.
				_anchor.RotateAround (TargetPosition, Vector3.up, controller .panDelta.y);
			}
			if (Mathf.Abs (controller .panDelta.x) >= 0.001f) {
				float hAngle = Vector3.Angle (transform.forward, Vector3.up);
				// Pitch is limited so the angle between forward and up stays within 40–160
				// degrees, e.g. at 100 degrees a pan of 70 is cut to 60.
				float angle = Mathf.Clamp (hAngle + controller .panDelta.x, 40, 160) - hAngle;
				_anchor.RotateAround (TargetPosition, _anchor.right, angle);
			}
		}
		
		Vector3 position;
		_ScaleDistance (TargetPosition, _anchor.position, out position);
		transform.position = position;
		transform.rotation = _anchor.rotation;
	}
	
	bool _IsObjectHover() {
		// Make sure our camera has hover objects...
		bool bHovers = (null != UICamera.hoveredObject);
		return bHovers;
	}

	#region __Public__
	public void SetWithTargetPosition(Vector3 position) {
		Vector3 target = position + Vector3.up * _height;
		// Places the camera along its current forward at _distance from a point _height above
		// position, without changing its rotation.
		transform.position = target - transform.forward * _distance;
	}

	#endregion

	#region __Private__

	void _ScaleDistance(Vector3 target, Vector3 currentPosition, out Vector3 finalPosition) {
		RaycastHit hitInfo;
		bool bHited = Physics.Linecast(target, currentPosition, out hitInfo, (1 << LayerMask.NameToLayer("Background1")) | (1 << LayerMask.NameToLayer("Ground")));
		if (!bHited) {
			finalPosition = currentPosition;
		}
		else {
			Vector3 dir = (currentPosition - target).normalized;
			// A blocked line of sight pulls the camera to the hit distance minus twice _radius,
			// e.g. a hit 10 units from the target places the camera 7 units away.
			finalPosition = target + dir * (hitInfo.distance - _radius * 2);
		}
	}
	#endregion
}
