using UnityEngine;
using DanceGame;
using ActivityControllers;

/// <summary>
/// One row of the activity list: the activity's name and icon, a mark while it has an award to
/// claim and a highlight while it is the selected one; a tap selects it.
/// </summary>
public class UIActivityListItem : UIListItemBase
{
	UILabel _labelName;
	UISprite _spriteIcon;
	GameObject _goClaimable;
	GameObject _goSelected;
	bool _firstUpdate = true;

	void OnClickItem(GameObject go)
	{
		ActivityEntry entry = Proxy != null ? Proxy.GetItemData() as ActivityEntry : null;
		if (entry != null)
			UIControllerManager.GetUIController<ActivityMainController>("UIActivityMainController").SelectActivityItem(entry.activity);
	}

	protected override void OnUpdateItem(ListItemData data)
	{
		if (_firstUpdate)
		{
			_labelName = transform.GetChildComponent<UILabel>("Label_activityName");
			_spriteIcon = transform.GetChildComponent<UISprite>("Sprite_icon");
			Transform t = transform.Find("Sprite_new");
			_goClaimable = t != null ? t.gameObject : null;
			t = transform.Find("Sprite_select");
			_goSelected = t != null ? t.gameObject : null;
			UIEventListener.Get(gameObject).onClick = OnClickItem;
			_firstUpdate = false;
		}
		ActivityEntry entry = data as ActivityEntry;
		if (entry == null || entry.activity == null)
			return;
		if (_labelName != null)
			_labelName.text = entry.activity.Template.name;
		if (_spriteIcon != null)
			_spriteIcon.spriteName = entry.activity.Template.button_icon;
		if (_goClaimable != null)
			NGUITools.SetActive(_goClaimable, entry.activity.GetState() == Activities.AwardEntry.AwardState.Completed);
		if (_goSelected != null)
			NGUITools.SetActive(_goSelected, Proxy != null && Proxy.IsHighlighted());
	}
}
