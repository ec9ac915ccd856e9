using UnityEngine;
using DanceGame;
using ListItems;

/// <summary>
/// The header row of a social category: its title and head count, and a checkbox that folds the
/// category's player rows away or shows them again.
/// </summary>
internal class UIGroupItem : UIListItemBase
{
	UICheckbox _checkbox;
	UILabel _labelTitle;
	ItemGroup _group;

	protected override void OnUpdateItem(ListItemData data)
	{
		if (_checkbox == null)
		{
			_checkbox = transform.GetChildComponent<UICheckbox>("Checkbox_category");
			_labelTitle = transform.GetChildComponent<UILabel>("Label_category");
			if (_checkbox != null)
				UIEventListener.Get(_checkbox.gameObject).onChecked = OnChecked;
		}
		_group = data as ItemGroup;
		if (_group == null || _labelTitle == null)
			return;
		Metadata.SocialString words = FriendActionHelper.GetUIString();
		int type = (int)_group.Type;
		string title = words.groupTitle != null && type < words.groupTitle.Length ? words.groupTitle[type] : _group.Type.ToString();
		_labelTitle.text = title + (string.IsNullOrEmpty(words.formatGroupNum) ? string.Empty : string.Format(words.formatGroupNum, _group.ItemCount()));
	}

	void OnChecked(GameObject go, bool state)
	{
		if (_group == null)
			return;
		foreach (FriendItem item in _group)
		{
			if (item.Ctrl != null)
				item.Ctrl.SetVisible(state);
		}
	}
}
