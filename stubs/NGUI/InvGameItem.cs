// Stand-in for the UI widget library's inventory example InvGameItem: one item of a kind, with its quality and level.
using UnityEngine;

public class InvGameItem
{
	public enum Quality { }

	public Quality quality;
	public int itemLevel;
	readonly InvBaseItem mBaseItem;

	public InvGameItem(int id, InvBaseItem bi)
	{
		mBaseItem = bi;
	}

	public InvBaseItem baseItem { get { return mBaseItem; } }
}
