using UnityEngine;

/// <summary>
/// Places its object at a point of the screen: relativeOffset is the share of the screen's width
/// and height from its bottom-left corner, pixelOffset is added in pixels. The point is found
/// through uiCamera, or the camera that draws the object's layer.
/// </summary>
public class UIXYAnchor : MonoBehaviour
{
	public Camera uiCamera;
	public Vector2 relativeOffset = new Vector2(0.5f, 0.5f);
	public Vector2 pixelOffset;

	void Start()
	{
		ResetPosition();
	}

	/// <summary>
	/// The world position the object belongs at; its own position when no camera draws it.
	/// </summary>
	public Vector3 GetDecentPosition()
	{
		Camera cam = null != uiCamera ? uiCamera : NGUITools.FindCameraForLayer(gameObject.layer);
		if (null == cam)
			return transform.position;
		Vector3 position = cam.ScreenToWorldPoint(new Vector3(Screen.width * relativeOffset.x + pixelOffset.x, Screen.height * relativeOffset.y + pixelOffset.y, 0f));
		position.z = transform.position.z;
		return position;
	}

	public void ResetPosition()
	{
		transform.position = GetDecentPosition();
	}
}
