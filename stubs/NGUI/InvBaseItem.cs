// Stand-in for the UI widget library's inventory example InvBaseItem: an item kind kept in an InvDatabase.
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None }

	public int id;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}
