using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of controls inside a dialog. The dialog reaches the objects below it as "group/child":
/// the group keeps its own name table of them, filled when the dialog registers it, and a nested
/// group is reached the same way ("group/inner/child").
/// </summary>
public class UICtrlGroup : MonoBehaviour
{
	private Dictionary<string, GameObject> _ctrlTable = new Dictionary<string, GameObject>();

	/// <summary>
	/// Loads the controls below the group; the first of a name wins, as in the dialog's table.
	/// </summary>
	public void Init(string dlgName)
	{
		_ctrlTable.Clear();
		foreach (KeyValuePair<System.Type, GameObject> ctrl in DialogControlScanner.GetComponentsInChildren(gameObject))
		{
			if (_ctrlTable.ContainsKey(ctrl.Value.name))
				continue;
			_ctrlTable.Add(ctrl.Value.name, ctrl.Value);
			if (ctrl.Key == typeof(UICtrlGroup))
				ctrl.Value.GetComponent<UICtrlGroup>().Init(dlgName);
		}
	}

	public GameObject Get(string name)
	{
		int pos = name.IndexOf('/');
		if (pos > 0)
		{
			UICtrlGroup group = Get<UICtrlGroup>(name.Substring(0, pos));
			return group == null ? null : group.Get(name.Substring(pos + 1));
		}
		GameObject result = null;
		_ctrlTable.TryGetValue(name, out result);
		return result;
	}

	public T Get<T>(string name) where T : Component
	{
		GameObject go = Get(name);
		return go == null ? null : go.GetComponent<T>();
	}

	public void Show(bool isShow)
	{
		NGUITools.SetActive(gameObject, isShow);
	}
}
