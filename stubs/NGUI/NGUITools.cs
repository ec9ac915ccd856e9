// Stand-in for the UI widget library's NGUITools: the object, layer, camera and sound helpers the scripts call.
using UnityEngine;

public static class NGUITools
{
	/// <summary>The UI sound volume, 0 to 1, as the settings set it.</summary>
	public static float soundVolume = 1f;

	public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f); }

	/// <summary>Audio is silent here: nothing plays and no source is made.</summary>
	public static AudioSource PlaySound(AudioClip clip, float volume) { return null; }

	/// <summary>A random integer from min to max, both included.</summary>
	public static int RandomRange(int min, int max)
	{
		if (min >= max) return min;
		return Random.Range(min, max + 1);
	}

	/// <summary>The first camera that draws the layer.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (Camera cam in Camera.allCameras)
			if ((cam.cullingMask & mask) != 0) return cam;
		return null;
	}

	/// <summary>Gives the object a box collider over its widget, with the widget's pivot.</summary>
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		if (go == null) return null;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		UIWidget widget = go.GetComponent<UIWidget>();
		Vector2 offset = widget != null ? widget.pivotOffset : Vector2.zero;
		box.center = new Vector3(offset.x, offset.y, 0f);
		box.size = new Vector3(1f, 1f, 0f);
		return box;
	}

	/// <summary>The component T on the object or the nearest of its parents.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	public static void SetActiveSelf(GameObject go, bool state)
	{
		if (go != null && go.activeSelf != state) go.SetActive(state);
	}

	/// <summary>Sets the state of each child of the object, not of the object itself.</summary>
	public static void SetActiveChildren(GameObject go, bool state)
	{
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i) t.GetChild(i).gameObject.SetActive(state);
	}

	/// <summary>Puts the object and all under it on the layer.</summary>
	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
	}
}
