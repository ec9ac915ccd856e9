using UnityEngine;

public static class ExtendedGameObject
{
	/// <summary>
	/// First object named name below go, searched depth first; go itself is not matched.
	/// </summary>
	public static GameObject GetChildByName(this GameObject go, string name)
	{
		if (null == go)
			return null;
		Transform child = ExtendedTransform.GetChildByName(go.transform, name);
		return null == child ? null : child.gameObject;
	}

	/// <summary>
	/// The T on the object at path below go (Transform.Find), or null when either is missing.
	/// </summary>
	public static T GetComponentNull<T>(this Transform go, string path) where T : Component
	{
		Transform child = null == go ? null : go.Find(path);
		return null == child ? null : child.GetComponent<T>();
	}

	public static T GetComponentNull<T>(this GameObject go, string path) where T : Component
	{
		return null == go ? null : GetComponentNull<T>(go.transform, path);
	}

	/// <summary>
	/// The direct children named by names, in that order; a name with no child gives null.
	/// </summary>
	public static GameObject[] GetDirectChildren(this GameObject go, string[] names)
	{
		GameObject[] children = new GameObject[names.Length];
		foreach (Transform child in go.transform)
		{
			int i = System.Array.IndexOf(names, child.name);
			if (i >= 0 && null == children[i])
				children[i] = child.gameObject;
		}
		return children;
	}

	/// <summary>
	/// Sets the object and every object below it active or inactive.
	/// </summary>
	public static void SetActiveDeeply(this GameObject go, bool active)
	{
		if (null == go)
			return;
		go.SetActive(active);
		foreach (Transform child in go.transform)
			SetActiveDeeply(child.gameObject, active);
	}

	public static bool GetActive(this GameObject go)
	{
		return null != go && go.activeInHierarchy;
	}

	/// <summary>
	/// "Parent/Child/Name": the names from the scene root down to go.
	/// </summary>
	public static string GetPath(this GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; null != t; t = t.parent)
			path = t.name + "/" + path;
		return path;
	}

	/// <summary>
	/// A copy of go under the same parent, with its name and local position, rotation and scale.
	/// </summary>
	public static GameObject Clone(this GameObject go)
	{
		GameObject clone = Object.Instantiate(go);
		clone.name = go.name;
		clone.transform.parent = go.transform.parent;
		ExtendedTransform.SetLocalTransform(clone.transform, go.transform);
		return clone;
	}

	/// <summary>
	/// The T already on go, or a new one.
	/// </summary>
	public static T SetDefaultComponent<T>(this GameObject go) where T : Component
	{
		T component = go.GetComponent<T>();
		return null != component ? component : go.AddComponent<T>();
	}

	public static void SetLayerRecursively(this GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
			SetLayerRecursively(child.gameObject, layer);
	}

	public static void SetLayerRecursively(this GameObject go, string layerName)
	{
		SetLayerRecursively(go, LayerMask.NameToLayer(layerName));
	}

	/// <summary>
	/// Every material slot of every renderer at or below go takes material.
	/// </summary>
	public static void ReplaceMaterials(this GameObject go, Material material)
	{
		foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
		{
			Material[] materials = new Material[renderer.sharedMaterials.Length];
			for (int i = 0; i < materials.Length; ++i)
				materials[i] = material;
			renderer.sharedMaterials = materials;
		}
	}

	/// <summary>
	/// Copies the local pose of every object below model onto the object at the same place below
	/// go; both hierarchies must have the same shape, where they differ the extra children are left.
	/// </summary>
	public static void SynchronizeShape(this GameObject go, GameObject model)
	{
		_SynchronizeShape(go.transform, model.transform);
	}

	static void _SynchronizeShape(Transform target, Transform source)
	{
		int count = Mathf.Min(target.childCount, source.childCount);
		for (int i = 0; i < count; ++i)
		{
			Transform t = target.GetChild(i);
			Transform s = source.GetChild(i);
			ExtendedTransform.SetLocalTransform(t, s);
			_SynchronizeShape(t, s);
		}
	}
}
