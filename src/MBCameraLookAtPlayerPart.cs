/*
 * Orbits a camera in to a preset viewpoint around Target and then back out. Update picks a height
 * and horizontal distance from WatchLocation and calls _MoveCamera each frame. When the camera
 * arrives, _MoveCamera sets _isMoveBack and records the time. Update then waits two seconds and
 * drives toward the location-0 view, and a second arrival destroys the component. Update does
 * nothing unless Target is set and WatchLocation is within 0 to 4.
 */
using UnityEngine;

internal class MBCameraLookAtPlayerPart : MonoBehaviour {
	public Transform Target { get; set; }
	public int WatchLocation { get; set; }
	public bool IsBaby { get; set; }

	private bool _isMoveBack;
	private float _destinationTime;
	private float _speedHeight = 3;
	private float _speedDistance = 20;
	private float _babyCoeff = 0.55f;

	void Update() {
		if (WatchLocation < 0 || WatchLocation > 4
		    || null == Target)
			return;

		if (!_isMoveBack) {
			_MoveCamera(_GetCameraHeight(WatchLocation), _GetCameraDistance(WatchLocation));
		}
		else if (Time.time - _destinationTime > 2f) {
			_MoveCamera(12.05795f, 28.24f);
		}
	}

	void _MoveCamera(float height, float finalDistance) {
		// 当前方向和目标的距离
		Vector3 direction = Target.position - transform.position;
		direction.y = 0;
		float distance = Mathf.Sqrt(Vector3.Dot(direction, direction));
		// 接近就停止
		if (Mathf.Abs(distance - finalDistance) < 1f
		    && Mathf.Abs (transform.position.y - height) <= 0.5f) {
			if (!_isMoveBack) {
				_isMoveBack = true;
				_destinationTime = Time.time;
				return;
			}
			else {
				Destroy(this);
				return;
			}
		}

		// 当前离目标的高度还比较大 则进行高度调整
		float currentHeight = 0f;
		if (Mathf.Abs(transform.position.y - height) > 0.5f)
			currentHeight = (height - transform.position.y) * _speedHeight * Time.deltaTime + transform.position.y;
		else
			currentHeight = height;

		// 调整Camera的rotation
		float percentHeight = 0.3f;

		// 当前和目标比较接近 或者 防止鬼畜 则不进行调整
		float currentDistance = 0f;
		if (Mathf.Abs(distance - finalDistance) < 1f)
			currentDistance = finalDistance;
		else {
			float signDir = finalDistance > distance ? 1f : -1f;
			// Distance changes linearly at 20 units per second, e.g. going from 28.24 toward 15 at
			// deltaTime 0.02 gives 27.84.
			currentDistance = distance + signDir * _speedDistance * Time.deltaTime;
		}

		Vector3 dir = transform.position - Target.position;
		dir.y = 0;
		dir = dir.normalized;
		Vector3 currentPosition = Target.position + dir * currentDistance;
		currentPosition.y = currentHeight;
		transform.position = currentPosition;

		float forceAngle = Quaternion.FromToRotation(Vector3.forward, dir).eulerAngles.y;
		// A fixed yaw offset of atan(0.4), about 21.8 degrees, is added after the 180-degree turn
		// that faces Target; pitch stays fixed.
		float currentAngle = Mathf.Atan(1 - percentHeight * 2) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.Euler(5.202879f, forceAngle + 180 + currentAngle, 0);
	}

	float _GetCameraHeight(int watchLocation) {
		float height = 0f;
		switch (watchLocation) {
		case 0:
			height = 12.05795f;
			break;
		case 1:
			height = 15.5f;
			break;
		case 2:
			height = 10f;
			break;
		case 3:
			height = 6.5f;
			break;
		case 4:
			height = 3f;
			break;
		default:
			height = 0f;
			break;
		}
		// Every view except location 0 is lowered for a baby, e.g. location 1 gives 15.5 × 0.55 =
		// 8.525.
		if (watchLocation != 0 && IsBaby)
			height *= _babyCoeff;

		return height;
	}

	float _GetCameraDistance(int watchLocation) {
		if (watchLocation == 0)
			return 28.24f;
		else
			return 15f;
	}
}
