using UnityEngine;

/// <summary>
/// Add this script to a GameObject with a Collider to equip (or replace) a random item on click.
/// Typically the same object would need the UIEquipmentSlot script to show the equipped item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	/// <summary>
	/// Equipment to equip the items on. Should be in the same parent.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// Trigger this event on click.
	/// </summary>

	void OnClick ()
	{
		// Without equipment a click does nothing.
		if (equipment == null) return;

		// Fetch the first database... Ideally you would have a drop-down of databases here to choose from instead.
		var list = InvDatabase.list[0].items;
		// An empty first database equips nothing, but InvDatabase.list must hold at least one
		// database.
		if (list.Count == 0) return;

		// Quality max value
		int maxQValue = 12;

		// Create a new item from a random item on the databse
		int index = Random.Range(0, list.Count);
		InvBaseItem baseItem = list[index];
		// The list index, not any ID stored on baseItem, is passed as the item ID.
		InvGameItem item = new InvGameItem(index, baseItem);

		// Some random quality and level
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQValue);
		// Quality is 0 to 11, because the int maximum of Random.Range is excluded.
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Equip it
		equipment.Equip(item);
	}
}
