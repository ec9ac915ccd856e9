using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds the controls of a dialog: every object below its root, depth first, each with its kind.
/// A UICtrlGroup counts as one control of kind UICtrlGroup; the objects below it are reached
/// through the group ("group/child"), so the scan does not enter it.
/// </summary>
public static class DialogControlScanner
{
	public static List<KeyValuePair<System.Type, GameObject>> GetComponentsInChildren(GameObject root)
	{
		List<KeyValuePair<System.Type, GameObject>> controls = new List<KeyValuePair<System.Type, GameObject>>();
		_Scan(root.transform, controls);
		return controls;
	}

	static void _Scan(Transform parent, List<KeyValuePair<System.Type, GameObject>> controls)
	{
		foreach (Transform child in parent)
		{
			bool isGroup = null != child.GetComponent<UICtrlGroup>();
			controls.Add(new KeyValuePair<System.Type, GameObject>(isGroup ? typeof(UICtrlGroup) : typeof(GameObject), child.gameObject));
			if (!isGroup)
				_Scan(child, controls);
		}
	}
}
