// Stand-in for the UI widget library's inventory example InvGameItem: one item of a kind, with its quality and level.
using UnityEngine;

public class InvGameItem
{
	public enum Quality { }

	public Quality quality;
	public int itemLevel = 1;
	readonly int mBaseItemID;
	readonly InvBaseItem mBaseItem;

	public InvGameItem(int id, InvBaseItem bi)
	{
		mBaseItemID = id;
		mBaseItem = bi;
	}

	public int baseItemID { get { return mBaseItemID; } }
	public InvBaseItem baseItem { get { return mBaseItem; } }
}
