// Stand-in for the UI widget library's inventory example InvDatabase: the item kinds of the enabled databases.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	/// <summary>The enabled databases.</summary>
	public static readonly List<InvDatabase> list = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	/// <summary>The item kind with this id in any enabled database, or null.</summary>
	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id) return item;
		return null;
	}
}
