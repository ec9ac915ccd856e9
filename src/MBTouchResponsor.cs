using UnityEngine;

/// <summary>
/// A touch effect: a press puts the effect under the finger and shows it; with trackTouch it
/// follows the finger while it is held. hideDelta seconds after the release it is hidden, or at
/// once with stopParticle.
/// </summary>
public class MBTouchResponsor : MonoBehaviour
{
	public bool trackTouch;
	public bool stopParticle;
	public float hideDelta;

	float _hideTime = -1f;

	void Update()
	{
		if (Input.GetMouseButtonDown(0) || (trackTouch && Input.GetMouseButton(0)))
		{
			_MoveTo(Input.mousePosition);
			if (Input.GetMouseButtonDown(0))
				_Show(true);
			_hideTime = -1f;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			_hideTime = Time.time + (stopParticle ? 0f : hideDelta);
		}
		if (_hideTime >= 0f && Time.time >= _hideTime)
		{
			_Show(false);
			_hideTime = -1f;
		}
	}

	void _MoveTo(Vector3 screenPosition)
	{
		Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
		if (null == cam)
			return;
		Vector3 position = cam.ScreenToWorldPoint(screenPosition);
		position.z = transform.position.z;
		transform.position = position;
	}

	void _Show(bool show)
	{
		foreach (Transform child in transform)
			child.gameObject.SetActiveDeeply(show);
	}
}
