using UnityEngine;
using DanceGame;
using ListItems;

/// <summary>
/// One player row of the social list, made from a relation or a recent contact. Rows of one
/// player are matched by UID; Ctrl is the list row showing it.
/// </summary>
internal class FriendItem : ListItemData
{
	public long UID;
	public string Name;
	public int Level;
	public Metadata.Gender Gender;
	public int Server;
	public bool IsOnline;
	public string ServerInfo;
	public Texture2D Texture;
	public ListItemProxy Ctrl;

	public FriendItem(SocialPlayer player)
	{
		UID = player.RoleId;
		Name = player.Name;
		Level = player.Level;
		Gender = (Metadata.Gender)player.Gender;
		Server = player.Server;
		IsOnline = player.IsOnline;
	}

	public FriendItem(RecentContact contact)
	{
		UID = contact.RoleId;
		Name = contact.Name;
		Level = contact.Level;
		Server = contact.Server;
	}

	/// <summary>
	/// Redraws the rows showing this player.
	/// </summary>
	public void ItemFresh()
	{
		Refresh();
	}
}
