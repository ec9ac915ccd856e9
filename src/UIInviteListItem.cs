/*
 * Shows one role row of the invite list: the level, the name in the boy or girl label by gender,
 * and a checkbox. The checkbox state comes from the invite root's Selected list, reached through
 * Parent.Controller. Clicking the checkbox toggles the role in the root and then refreshes the
 * row's data.
 */
using UnityEngine;
using System;
using Metadata;
using DanceGame;
using ActivityControllers;

public class UIInviteListItem : UIListItemBase
{
	UILabel _labelLevel;
	UILabel _labelNameBoy;
	UILabel _labelNameGirl;
	UICheckbox _check;

	void FindCtrl()
	{
		if (_labelNameBoy == null)
		{
			_labelNameBoy = transform.Find("Label_nameBoy").GetComponent<UILabel>();
			_labelNameGirl = transform.Find("Label_nameGirl").GetComponent<UILabel>();
			_labelLevel = transform.Find("Label_lvNumber").GetComponent<UILabel>();
			_check = transform.Find("checkbox").GetComponent<UICheckbox>();
			UIEventListener.Get(transform.Find("checkbox").gameObject).onClick = delegate(GameObject go)
			{
				var invite = Parent.Controller as UIInviteRoot;
				invite.OnSelectItem(this.Proxy.GetItemData() as InviteRoleEntry);
				this.Proxy.GetItemData().Refresh();
			};
		}
	}
	
	protected override void OnUpdateItem(ListItemData d)
	{
		FindCtrl();
		InviteRoleEntry data = d as InviteRoleEntry;
		if (data != null)
		{
			_labelLevel.text = data.Level.ToString();
			// Any gender other than Female, including Both, uses the boy label.
			if (data.Gender == Gender.Female)
			{
				_labelNameGirl.text = data.Name;
				_labelNameGirl.gameObject.SetActiveDeeply(true);
				_labelNameBoy.gameObject.SetActiveDeeply(false);
			}
			else 
			{
				_labelNameBoy.text = data.Name;
				_labelNameBoy.gameObject.SetActiveDeeply(true);
				_labelNameGirl.gameObject.SetActiveDeeply(false);
			}
			// The box is checked only when the role id is in the root's selection. With no parent
			// it is cleared.
			bool xnCheck = false;
			if (Parent != null)
			{
				var invite = Parent.Controller as UIInviteRoot;
				if (invite.Selected.Contains(data.RoleId))
				{
					xnCheck = true;
				}
			}
			_check.isChecked = xnCheck;
		}
	}
	
}
