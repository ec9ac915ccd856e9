/*
 * Invite picker root. It builds the invite dialog, binds its role list, filter checkboxes and
 * buttons, and registers with the invite controller, which supplies role lists, titles and filter
 * settings. The selection is kept here as two parallel lists, role ids and names, which rows read
 * to set their checkboxes. The invite button sends both as arrays to NotifySelection and hides the
 * dialog. The hall and friends tabs call the controller's StartRoutine and Name, and the gender
 * boxes set its gender filter.
 */
using UnityEngine;
using System;
using Metadata;
using System.Collections.Generic;
using ActivityControllers;

public class UIInviteRoot : MBRootBase
{
	private UIListView _list;
	private InviteController _controller;

	private UICheckbox _checkHall;			// 大厅
	private UICheckbox _checkFriends;		// 好友
	private UICheckbox _checkBoy;			// 男性
	private UICheckbox _checkGirl;			// 女性
	private UICheckbox _checkAllGender;
	private UILabel _title;
	private UILabel _buttonName;

	/// <summary>
	/// When false, at most one role stays selected.
	/// </summary>
	private bool _mutisel = true;		// 是否多选
	private List<long> _selected = new List<long>();
	private List<string> _nameSelected = new List<string>();
	
	private MBDlgBase _dlg;
	protected override void OnPreInit()
	{
		// Both the dialog and the controller are fetched here because OnPostInit uses both.
		_dlg = CreateDialog<MBDlgBase>("dialog_invite").GetComponent<MBDlgBase>();
		_controller = UIControllerManager.GetUIController<InviteController>("UIInviteController");
	}
	
	protected override void OnPostInit()
	{
		_list = _dlg.GetDlgItem<UIListView>("list_role");
		_list.Controller = this;
		_list.SetPrefabType<UIInviteListItem>("item_role");
		_list.DefaultItemType = "item_role";
		_checkBoy = _dlg.GetDlgItem<UICheckbox>("checkbox_boy");
		_checkGirl = _dlg.GetDlgItem<UICheckbox>("checkbox_girl");
		_checkHall = _dlg.GetDlgItem<UICheckbox>("Check_hall");
		_checkFriends = _dlg.GetDlgItem<UICheckbox>("Check_friends");
		_checkAllGender = _dlg.GetDlgItem<UICheckbox>("checkbox_all");
		_title = _dlg.GetDlgItem<UILabel>("Label_title");
		// The invite button's caption, which SetStrings retitles.
		_buttonName = _dlg.GetDlgItem("button_inviteAll").transform.Find("Label").GetComponent<UILabel>();

		_dlg.GetEventHandler("button_inviteAll").onClick = delegate(GameObject go)
		{
			// ToArray copies both lists, so clearing them when the dialog hides does not change
			// what was sent.
			_controller.NotifySelection(_selected.ToArray(), _nameSelected.ToArray());
			_dlg.Show(false);
		};
		_dlg.GetEventHandler("Check_hall").onClick = delegate(GameObject go)
		{
			_controller.StartRoutine();
		};
		_dlg.GetEventHandler("Check_friends").onClick = delegate(GameObject go)
		{
			_controller.Name();
		};
		_dlg.GetEventHandler("checkbox_girl").onClick = delegate(GameObject go)
		{
			_controller.SetGenderFilter(Gender.Female);
		};
		_dlg.GetEventHandler("checkbox_boy").onClick = delegate(GameObject go)
		{
			_controller.SetGenderFilter(Gender.Male);
		};
		_dlg.GetEventHandler("checkbox_all").onClick = delegate(GameObject go)
		{
			_controller.SetGenderFilter(Gender.Both);
		};
		_dlg.GetEventHandler("button_cancel").onClick = delegate(GameObject go)
		{
			Show(false);
		};
		// Clears the selection on every hide, so reopening the dialog starts with nothing
		// selected.
		_dlg.EventDialogHide += delegate(MBDlgBase dlg)
		{
			Selected.Clear();
			NameSelected.Clear();
		};
		_controller.SetInviteRoot(this);
	}
	
	public void SetStrings(InviteTitleConfig titles)
	{
		if (titles != null)
		{
			_title.text = titles.title;
			_buttonName.text = titles.buttonName;
		}
	}
	
	/// <summary>
	/// Adds the role when its id or its name is not yet selected. In single-select mode the
	/// previous pick is dropped first and every row refreshed, so picking B after A leaves [B].
	/// When both are present, multi-select removes them, while single-select keeps the pick.
	/// </summary>
	public void OnSelectItem(InviteRoleEntry data)
	{
		if (!_selected.Contains(data.RoleId)||!_nameSelected.Contains(data.Name))
		{
			if (!_mutisel)
			{
				_selected.Clear();
				_nameSelected.Clear();
				for (int i = 0; i < _list.Length; i++)
				{
					_list[i].RefreshItemUI();
				}
			}
			_selected.Add(data.RoleId);
			_nameSelected.Add(data.Name);
		}
		else
		{
			if (_mutisel)
			{
				_selected.Remove(data.RoleId);
				_nameSelected.Remove(data.Name);
			}
		}
	}
	
	// 设置男女主界面
	public void SetFilterVisible(Gender gender, bool visible)
	{
		switch (gender)
		{
		case Gender.Both:
			_checkAllGender.gameObject.SetActiveDeeply(visible);
			break;
		case Gender.Female:
			_checkGirl.gameObject.SetActiveDeeply(visible);
			break;
		case Gender.Male:
			_checkBoy.gameObject.SetActiveDeeply(visible);
			break;
		}
	}
	
	// 设置大厅好友界面
	public void SetFilterVisible(InviteController.InviteTab filterType, bool visible)
	{
		switch (filterType)
		{
		case InviteController.InviteTab.Local:
			_checkFriends.gameObject.SetActiveDeeply(visible);
			break;
		case InviteController.InviteTab.Remote:
			_checkHall.gameObject.SetActiveDeeply(visible);
			break;
		}
	}
	
	// 启用多选,不可选多人时自动缩减已选定为第一个元素
	public void EnableMutiSelect(bool sel)
	{
		// Trimming keeps only the first entry of each list, so ids [5, 8, 9] become [5]. Every row
		// is refreshed in either mode.
		_mutisel = sel;
		if (!_mutisel)
		{
			while (_selected.Count > 1)
			{
				_selected.RemoveAt(1);
			}
			while (_nameSelected.Count > 1)
			{
				_nameSelected.RemoveAt(1);
			}
		}
		for (int i = 0; i < _list.Length; i++)
		{
			_list[i].RefreshItemUI();
		}
	}
	
	/// <summary>
	/// Exactly one gender box ends up checked for Male, Female or Both. Any tab other than Local
	/// checks the hall box.
	/// </summary>
	public void SetFilterType(Gender filterGender, InviteController.InviteTab filterType)
	{
		if (filterGender == Gender.Both)
		{
			_checkAllGender.isChecked = true;
		}
		else
		{
			_checkAllGender.Reset();
		}
		
		if (filterGender == Gender.Female)
		{
			_checkGirl.isChecked = true;
		}
		else
		{
			_checkGirl.Reset();
		}
		
		if (filterGender == Gender.Male)
		{
			_checkBoy.isChecked = true;
		}
		else
		{
			_checkBoy.Reset();
		}
		
		if (filterType == InviteController.InviteTab.Local)
		{
			_checkFriends.isChecked = true;
			_checkHall.isChecked = false;
		}
		else
		{
			_checkFriends.isChecked = false;
			_checkHall.isChecked = true;
		}
	}
	
	public void Show(bool bShow)
	{
		if (bShow)
		{
			_dlg.DoModal();
		}
		else
		{
			_dlg.Show(false);
		}
	}
	
	public void SetRoleList(InviteRoleEntry[] datas)
	{
		_list.RemoveAll();
		for (int i = 0; i < datas.Length; i++)
		{
			_list.AddItem(datas[i]);
		}
	}
	
	/// <summary>
	/// Returns the live list, not a copy, so rows and the hide handler read and change the same
	/// selection.
	/// </summary>
	public List<long> Selected
	{
		get{ return _selected;}
	}
	
	public List<string> NameSelected
	{
		get{ return _nameSelected;}
	}
}
