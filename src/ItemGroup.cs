using System.Collections;
using System.Collections.Generic;
using DanceGame;
using SocialCategory = ListItems.SocialPlayer.SocialCategory;

/// <summary>
/// One category of the social list: its header row, and the players under it in row order.
/// A player stands at most once in a group.
/// </summary>
internal class ItemGroup : ListItemData, IEnumerable<FriendItem>
{
	public readonly SocialCategory Type;
	private readonly List<FriendItem> items = new List<FriendItem>();

	public ItemGroup(SocialCategory type)
	{
		Type = type;
	}

	public int ItemCount()
	{
		return items.Count;
	}

	/// <summary>
	/// The position of the group's row of that player, or -1.
	/// </summary>
	public int Index(FriendItem item)
	{
		return items.FindIndex(i => i.UID == item.UID);
	}

	/// <summary>
	/// Appends the player and gives its position; a player already in the group is refused (-1).
	/// </summary>
	public int Add(FriendItem item)
	{
		if (Index(item) != -1)
			return -1;
		items.Add(item);
		return items.Count - 1;
	}

	/// <summary>
	/// Takes the player out and gives the position it had, or -1 when it was not there.
	/// </summary>
	public int Remove(FriendItem item)
	{
		int i = Index(item);
		if (i != -1)
			items.RemoveAt(i);
		return i;
	}

	public void Clear()
	{
		items.Clear();
	}

	public IEnumerator<FriendItem> GetEnumerator()
	{
		return items.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return items.GetEnumerator();
	}
}
