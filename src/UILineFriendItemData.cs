using UnityEngine;
using DanceGame;
using ListItems;

/// <summary>
/// One row of the platform friend list. A friend with roles in the game counts as online there;
/// the head image is filled in once its download arrives.
/// </summary>
public class UILineFriendItemData : ListItemData
{
	public string lineId;
	public string roleName;
	public string headUrl;
	public Texture2D headImage;
	public bool bOnline;
	public bool IsFriend;
	public long onlineTime;
	public bool bSend;

	public UILineFriendItemData(LineFriendInfo2 info)
	{
		lineId = info.LineId;
		roleName = info.LineName ?? string.Empty;
		headUrl = info.HeadImageUrl ?? string.Empty;
		bOnline = info.Roles != null && info.Roles.Count > 0;
		IsFriend = info.IsVisible;
		onlineTime = info.LastOnlineTime;
	}
}
