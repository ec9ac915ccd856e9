using UnityEngine;

/// <summary>
/// An easy way to create an equipment slot that will show the equipped item's icon.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Get the observed item.
	/// </summary>

	override protected InvGameItem observedItem
	{
		get
		{
			// With no equipment the slot shows no item.
			return (equipment != null) ? equipment.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Convenience function that swaps the equipped item with the replacement.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// With no equipment the given item is handed back unchanged, so nothing is swapped.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
