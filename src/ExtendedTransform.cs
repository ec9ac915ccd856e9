using UnityEngine;

public static class ExtendedTransform
{
	/// <summary>
	/// First transform named name below t, searched depth first; t itself is not matched.
	/// </summary>
	public static Transform GetChildByName(this Transform t, string name)
	{
		if (null == t)
			return null;
		foreach (Transform child in t)
		{
			if (child.name == name)
				return child;
			Transform found = GetChildByName(child, name);
			if (null != found)
				return found;
		}
		return null;
	}

	/// <summary>
	/// The T on the first object named name below c, or null when either is missing.
	/// </summary>
	public static T GetChildComponent<T>(this Component c, string name) where T : Component
	{
		Transform child = null == c ? null : GetChildByName(c.transform, name);
		return null == child ? null : child.GetComponent<T>();
	}

	public static void SetLocalPositionX(this Transform t, float x)
	{
		Vector3 p = t.localPosition;
		p.x = x;
		t.localPosition = p;
	}

	public static void SetLocalPositionY(this Transform t, float y)
	{
		Vector3 p = t.localPosition;
		p.y = y;
		t.localPosition = p;
	}

	public static void SetLocalScaleX(this Transform t, float x)
	{
		Vector3 s = t.localScale;
		s.x = x;
		t.localScale = s;
	}

	public static void SetLocalScaleY(this Transform t, float y)
	{
		Vector3 s = t.localScale;
		s.y = y;
		t.localScale = s;
	}

	/// <summary>
	/// t takes the local position, rotation and scale of source.
	/// </summary>
	public static void SetLocalTransform(this Transform t, Transform source)
	{
		t.localPosition = source.localPosition;
		t.localRotation = source.localRotation;
		t.localScale = source.localScale;
	}
}
