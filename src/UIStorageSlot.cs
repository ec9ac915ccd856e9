using UnityEngine;

/// <summary>
/// Extended UI item slot that accesses items in a storage.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// Storage that contains the items.
	/// </summary>

	public UIItemStorage storage;

	/// <summary>
	/// Index of the item within storage.items or inventory array that this slot will be accessing.
	/// </summary>

	public int slot = 0;

	/// <summary>
	/// Get the item from the currently observed storage.
	/// </summary>

	override protected InvGameItem observedItem
	{
		get
		{
			// slot is the index passed to storage. With no storage the slot shows nothing.
			return (storage != null) ? storage.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Replace the item within the storage slot.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// With no storage the given item is returned, so the caller keeps it.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
