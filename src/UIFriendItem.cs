using UnityEngine;
using DanceGame;
using ListItems;
using ActivityControllers;

/// <summary>
/// One player row of the social list: head photo, name, level, status line and an online mark; a
/// tap opens the player menu. A missing photo shows the gender default and is asked for; it comes
/// back through UISocialRoot.SetImage.
/// </summary>
internal class UIFriendItem : UIListItemBase
{
	UILabel _labelName, _labelLevel, _labelStatus;
	UITexture _textureHead;
	GameObject _goOnline;
	FriendItem _item;
	bool _firstUpdate = true;

	void OnClickItem(GameObject go)
	{
		if (_item != null)
			UIControllerManager.GetUIController<SocialController>("UISocialController").ForwardSocialEvent(_item.UID, _item.Gender, _item.Name);
	}

	protected override void OnUpdateItem(ListItemData data)
	{
		if (_firstUpdate)
		{
			_labelName = transform.GetChildComponent<UILabel>("Label_playerName");
			_labelLevel = transform.GetChildComponent<UILabel>("Label_level");
			_labelStatus = transform.GetChildComponent<UILabel>("Label_status");
			_textureHead = transform.GetChildComponent<UITexture>("Texture_headImage");
			Transform t = transform.Find("Sprite_online");
			_goOnline = t != null ? t.gameObject : null;
			UIEventListener.Get(gameObject).onClick = OnClickItem;
			_firstUpdate = false;
		}
		_item = data as FriendItem;
		if (_item == null)
			return;
		if (_labelName != null)
			_labelName.text = _item.Name;
		if (_labelLevel != null)
			_labelLevel.text = _item.Level.ToString();
		if (_labelStatus != null)
			_labelStatus.text = _item.ServerInfo ?? string.Empty;
		if (_goOnline != null)
			NGUITools.SetActive(_goOnline, _item.IsOnline);
		if (_textureHead != null)
		{
			if (PhotoCache.Instance.boyPhotoTexture == null || PhotoCache.Instance.girlTexture == null)
				PhotoCache.Instance.LoadDefaultPhotos();
			_textureHead.mainTexture = _item.Texture != null ? _item.Texture : (_item.Gender == Metadata.Gender.Female ? PhotoCache.Instance.girlTexture : PhotoCache.Instance.boyPhotoTexture);
			_textureHead.MarkAsChanged();
			if (_item.Texture == null)
				PhotoCache.Instance.QueryFacePhoto(_item.Server, _item.UID, true, false);
		}
	}
}
