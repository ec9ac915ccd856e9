using UnityEngine;

/// <summary>
/// Sample script showing how you can create a new item and equip it on start.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// Item ID to equip.
	/// </summary>

	public int[] itemIDs;

	/// <summary>
	/// Create some items and equip them.
	/// </summary>

	void Start ()
	{
		// With no IDs nothing is equipped, but the script is still destroyed.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Add an InvEquipment component to be able to equip items
			InvEquipment equipment = GetComponent<InvEquipment>();
			// Reuses an existing InvEquipment so it is not added twice.
			if (equipment == null) equipment = gameObject.AddComponent<InvEquipment>();

			// Quality max value
			int maxQValue = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				// Find the base item
				int itemid = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(itemid);

				// Unknown IDs are logged and skipped. Random.Range excludes the int maximum, so
				// quality is 0 to 11.
				if (baseItem != null)
				{
					// Create a new item
					InvGameItem item = new InvGameItem(itemid, baseItem);

					// Some random quality and level
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQValue);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

					// Equip it
					equipment.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemid);
			}
		}
		// Removes the script once Start has run, so the setup happens only once.
		Destroy(this);
	}
}
