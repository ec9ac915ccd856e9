using UnityEngine;

/// <summary>
/// Widget bounds and the frame-rate independent springs the lists move by.
/// </summary>
public static class BoundsUtility
{
	/// <summary>
	/// The box enclosing every widget at or below child, in root's local space; a zero box at
	/// child's position when there is none. A widget spans one unit around its pivot offset,
	/// scaled by its transform.
	/// </summary>
	public static Bounds RelativeWidgetBounds(Transform root, Transform child)
	{
		UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0)
			return new Bounds(root.InverseTransformPoint(child.position), Vector3.zero);
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		foreach (UIWidget widget in widgets)
		{
			Vector2 offset = widget.pivotOffset;
			for (int x = -1; x < 2; x += 2)
			{
				for (int y = -1; y < 2; y += 2)
				{
					Vector3 corner = new Vector3(offset.x + x * 0.5f, offset.y + y * 0.5f, 0f);
					corner = root.InverseTransformPoint(widget.transform.TransformPoint(corner));
					min = Vector3.Min(min, corner);
					max = Vector3.Max(max, corner);
				}
			}
		}
		Bounds bounds = new Bounds(min, Vector3.zero);
		bounds.Encapsulate(max);
		return bounds;
	}

	/// <summary>
	/// Moves from toward to by the share 1 - e^(-strength * deltaTime) of the way, so the
	/// distance left shrinks at the same rate whatever the frame rate.
	/// </summary>
	public static Vector2 SpringLerp(Vector2 from, Vector2 to, float strength, float deltaTime)
	{
		return Vector2.Lerp(from, to, 1f - Mathf.Exp(-strength * deltaTime));
	}

	/// <summary>
	/// Slows velocity by e^(-strength * deltaTime) and returns the distance it covers meanwhile.
	/// </summary>
	public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
	{
		float keep = Mathf.Exp(-strength * deltaTime);
		Vector3 moved = strength > 0f ? velocity * ((1f - keep) / strength) : velocity * deltaTime;
		velocity *= keep;
		return moved;
	}
}
