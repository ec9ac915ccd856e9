using UnityEngine;

/// <summary>
/// Base of a slot that shows one item: the subclass says which item it observes and how the item
/// in it is swapped for another.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour
{
	abstract protected InvGameItem observedItem { get; }

	abstract protected InvGameItem Replace (InvGameItem item);
}
