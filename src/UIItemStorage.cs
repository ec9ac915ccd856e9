using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of item slots, addressed by index; a slot never filled holds nothing.
/// </summary>
public class UIItemStorage : MonoBehaviour
{
	List<InvGameItem> mItems = new List<InvGameItem>();

	public InvGameItem GetItem (int slot)
	{
		return (slot >= 0 && slot < mItems.Count) ? mItems[slot] : null;
	}

	/// <summary>
	/// Puts the item in the slot and returns the one that was there; a negative slot takes nothing
	/// and hands the item back.
	/// </summary>
	public InvGameItem Replace (int slot, InvGameItem item)
	{
		if (slot < 0)
			return item;
		while (mItems.Count <= slot)
			mItems.Add(null);
		InvGameItem prev = mItems[slot];
		mItems[slot] = item;
		return prev;
	}
}
