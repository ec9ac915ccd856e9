/*
 * A follow camera that tracks the player chosen by the dance processor. Each LateUpdate it eases
 * toward a point cameraDistance ahead along the player's bip parent's forward, at a fixed height
 * above the player's starting ground level, turning only about Y to face the bip. Camera-animation
 * messages disable it, stop messages re-enable it, and OnEnable snaps it straight to the target.
 */
using System;
using UnityEngine;

using DanceGame;
using App.Layout;
using Gameplay;
using Metadata;

[RequireComponent(typeof(Camera))]
class MBStarCameraFollower : MonoBehaviour
{
	private Transform _transform;
	private Transform _bipTransform;
	public float cameraDistance = 35f;
	public float cameraHeightAbovePlayer = 10.5f;
	public float cameraSpeed = 5f;
    /// <summary>
    /// In touch mode, this replaces both the default and the configured distance.
    /// </summary>
    public static float StarTouchCameraDistance = 30f;
	private float _initialPlayerHight;

	void Awake()
	{
		this._transform = base.transform;
		DanceProcessorBase processor = DanceProcessorBase.GetInstance();
		processor.AddPlayerListener(new Action<Player>(this._OnLookAtPlayerChanged));
		StarDanceProcessorConfig config = Config.Item<StarDanceProcessorConfig>();
		if (config != null)
		{
			this.cameraDistance = config.cameraDistance;
			this.cameraHeightAbovePlayer = config.cameraHeightAboveBip;
			this.cameraSpeed = config.cameraSpeed;
			DebugLog.Info("cameraDistance={0}, cameraHeightAboveBip={1}, cameraSpeed={2}", this.cameraDistance.ToString(), this.cameraHeightAbovePlayer.ToString(), this.cameraSpeed.ToString());
		}
        if (GameModeRules.GetInstance().IsTouch())
        {
            cameraDistance = StarTouchCameraDistance;
        }
	}

	void OnDestroy()
	{
		DanceProcessorBase processor = DanceProcessorBase.GetInstance();
		if (processor != null)
		{
			// A new delegate removes the registered one because delegate equality compares target
			// and method.
			processor.RemovePlayerListener(new Action<Player>(this._OnLookAtPlayerChanged));
		}
	}

	private void _OnLookAtPlayerChanged(Player player)
	{
		// The bip is stored before the null check, so when the game object is missing, the
		// following continues with the previously stored height.
		this._bipTransform = player.BipTransform;
		if (player.GetGameObject() == null)
			return;

		this._initialPlayerHight = player.GetGameObject().transform.position.y;
		this.ChangeImmediately();
	}

	private void LateUpdate()
	{
		if (null == this._bipTransform)
		{
			return;
		}
		Vector3 position = this._transform.position;
		Vector3 cameraDstPosition = this._GetDstPosition();
		Quaternion rotation = this._transform.rotation;
		Vector3 vector = this._bipTransform.position - cameraDstPosition;
		// Y is zeroed so the camera only yaws and never pitches toward the bip.
		Quaternion q = Quaternion.LookRotation(new Vector3(vector.x, 0f, vector.z));
		// The blend factor is speed times frame time: 5 × 0.02 = 0.1 moves the camera 10% of the
		// remaining gap each frame. Lerp clamps values above 1.
		float d = this.cameraSpeed * Time.deltaTime;
		this._transform.position = Vector3.Lerp(position, cameraDstPosition, d);
		this._transform.rotation = Quaternion.Slerp(rotation, q, d);
	}

	private void OnEnable()
	{
		this.ChangeImmediately();
	}

	private Vector3 _GetDstPosition()
	{
		// Uses the parent's forward, so the bip must have a parent. The height comes from the
		// player's starting y rather than the bip's current y.
		Vector3 vector = this._bipTransform.position + this._bipTransform.parent.forward * this.cameraDistance;
		return new Vector3(vector.x, this._initialPlayerHight + this.cameraHeightAbovePlayer, vector.z);
	}

	private void ChangeImmediately()
	{
		if (null == this._bipTransform)
		{
			return;
		}
		Vector3 position = this._GetDstPosition();
		Vector3 vector = this._bipTransform.position - position;
		Quaternion rotation = Quaternion.LookRotation(new Vector3(vector.x, 0f, vector.z));
		this._transform.position = position;
		this._transform.rotation = rotation;
	}

	private void _OnAnimationStart(CameraAnimationType type)
	{
		enabled = false;
	}

	private void _OnAnimationStop()
	{
		enabled = true;
	}

	private void _OnCameraShowTimeStop()
	{
		enabled = true;
	}
}
