/*
 * Club root that creates the club dialogs once and gives the club controller one entry point to
 * show, hide and refresh them. OnPreInit builds eleven dialogs; OnPostInit wires the title
 * editor's confirm event and the search box, then fetches the shared controller and binds this
 * root to it. Most public methods forward to one or more dialogs, and the title editor is shared
 * by club creation and title editing, with its IsReset flag deciding in OnEditTitle where the
 * confirmed names go.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Metadata;

using ActivityControllers;

using LANRAREL;

/// <summary>
/// 帮派界面
/// </summary>
public class UIClubRoot : MBRootBase
{
    private UIInput Input_clubNameToSearch;

    protected override void OnPreInit()
    {
        _mainDlg = CreateDialog<UIClubMainDlg>("dialog_association").GetComponent<UIClubMainDlg>();
        _dlgTitleEdit = CreateDialog<UIClubTitleEditDlg>("dialog_editPosition").GetComponent<UIClubTitleEditDlg>();
        _createDlg = CreateDialog<UIClubCreateDlg>("dialog_createAssociation").GetComponent<UIClubCreateDlg>();
        _dlgRenameClub = CreateDialog<UIClubRenameDlg>("dialog_editName").GetComponent<UIClubRenameDlg>();
        _dlgHornRecruit = CreateDialog<UIClubHornRecruitDlg>("dialog_hornRecruit").GetComponent<UIClubHornRecruitDlg>();
        _dlgClubSearch = CreateDialog<MBDlgBase>("dialog_searchAssociation").GetComponent<MBDlgBase>();
        _dlgUsedName = CreateDialog<UIClubUsedNameDlg>("dialog_usedNames").GetComponent<UIClubUsedNameDlg>();
        _dlgAward = CreateDialog<UIClubAwardDlg>("dialog_associationAward").GetComponent<UIClubAwardDlg>();
        _dlgContribute = CreateDialog<UIClubContributeDlg>("dialog_contribute").GetComponent<UIClubContributeDlg>();
        _dlgApplyManage = CreateDialog<UIClubApplyManageDlg>("dialog_manageApply").GetComponent<UIClubApplyManageDlg>();
	    _dlgManageDlg = CreateDialog<UIClubManageDlg>("dialog_manageButtonList").GetComponent<UIClubManageDlg>();
    }

    protected override void OnPostInit()
    {
        _dlgTitleEdit.onConfirmTitleEdit += OnEditTitle;

        Input_clubNameToSearch = _dlgClubSearch.GetDlgItem<UIInput>("Input");
        // Each change normalises the text through the controller and writes it back only when it
        // differs, then enables the search button's Background and Label only when the box is
        // non-empty.
        UIEventListener.Get(Input_clubNameToSearch.gameObject).onInputChanged = (GameObject go, UIInput input) =>
            {
                var text = _controller.ToDisplayString(Input_clubNameToSearch.text);
                if (text != Input_clubNameToSearch.text)
                    Input_clubNameToSearch.text = text;
                UIHelper.SetChildWidgetsEnabled(_dlgClubSearch.GetDlgItem("Button_search"), !string.IsNullOrEmpty(Input_clubNameToSearch.text), new string[] { "Background", "Label" });
            };
        _dlgClubSearch.GetEventHandler("Button_search").onClick = OnSearchClub;

        // The search box handler above reads _controller only when typing happens, which is after
        // this assignment.
        _controller = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
        _controller.BindRoot(this);
    }

	/// <summary>
	/// 显示可编辑的职务界面
	/// </summary>
	public void ShowEditTitleInCreate(string[] predefine)
	{
		// Slot i of predefine becomes title i+1; null or empty slots are skipped, so {"A", "",
		// "C"} gives 1 to A and 3 to C.
		var titleDict = new Dictionary<ClubTitle, string>();
		for (int i = 0; i < predefine.Length; ++i)
		{
			if (!string.IsNullOrEmpty(predefine[i]))
			{
				titleDict.Add((ClubTitle)(i + 1), predefine[i]);
			}
		}
		// False routes the confirmed names back to the create dialog in OnEditTitle.
		_dlgTitleEdit.IsReset = false;
		_dlgTitleEdit.ShowUp(titleDict);
	}

	public void ShowManageOperations(bool? show)
	{
		// A null argument toggles the manage list based on whether it is showing now.
		if ( ! show.HasValue )
			show = !_dlgManageDlg.IsShow();

		if ( show.Value )
			_dlgManageDlg.DoModal();
		else
			_dlgManageDlg.Show(false);
	}

	public void ShowApplyManage(bool show)
	{
		if ( show )
			_dlgApplyManage.DoModal();
		else
			_dlgApplyManage.Show(false);
	}

	/// <summary>
	/// 显示可编辑的职务界面
	/// </summary>
	public void ShowEditTitleInEdit(Dictionary<ClubTitle, string> custom, bool show)
	{
		if (show)
		{
			// True makes OnEditTitle save the edited names through the controller.
			_dlgTitleEdit.IsReset = true;
			_dlgTitleEdit.ShowUp(custom);
		}
		else
			_dlgTitleEdit.Show(false);
	}

	/// <summary>
	/// 显示主列表
	/// </summary>
	public void ShowMain(bool show, bool myClub)
	{
        _mainDlg.Show(show);
        // The layout is set only when showing; myClub picks the own-club view over the all-clubs
        // view.
        if (show) _mainDlg.SetLayout(myClub ? UIClubMainDlg.ShowMode.MyAssociation : UIClubMainDlg.ShowMode.AllAssociations);
	}

	/// <summary>
	/// 显示创建帮派
	/// </summary>
	public void ShowCreate(bool show)
	{
		if (show)
		{
			_createDlg.DoModal();
		}
		else
		{
			_createDlg.Show(false);
		}
	}

	public bool IsShowMain()
	{
		return _mainDlg.IsShow();
	}

	public void AddMember(int index)
	{
		_mainDlg.AddMember(index);
	}

	public void DelMember(int index)
	{
		_mainDlg.DelMember(index);
	}

	public void UpdateApplyHistory()
	{
		// Apply records appear in three dialogs, so all three are refreshed together.
		_mainDlg.UpdateApplyList();
	    _dlgApplyManage.RefreshList();
	    _dlgManageDlg.UpdateApplyList();
	}

	/// <summary>
	/// 道具数量变化响应
	/// </summary>
	public void OnItemCountChange()
	{
		// Only a visible horn recruit dialog is told about item count changes.
		if (_dlgHornRecruit != null && _dlgHornRecruit.IsShow())
		{
			_dlgHornRecruit.OnItemChange();
		}
	}

	public void ShowRenameClub(bool show)
	{
		if (show) { _dlgRenameClub.DoModal(); }
		else { _dlgRenameClub.Show(false); }
	}

	public void ShowHornRecruit(bool interserver)
	{
		// Set before DoModal so the dialog already has the mode when it opens.
		_dlgHornRecruit.Interserver = interserver;
		_dlgHornRecruit.DoModal();
	}

	public void HideHornRecruit()
	{
		_dlgHornRecruit.Show(false);
	}



	public void ShowContribute(bool show)
	{
		if (show) { _dlgContribute.DoModal(); }
		else { _dlgContribute.Show(false); }
	}

	public void ShowSearchClub(bool show)
	{
		if (show) 
		{ 
			_dlgClubSearch.DoModal();
			// The search box is emptied on every opening.
			Input_clubNameToSearch.text = string.Empty;
		}
		else { _dlgClubSearch.Show(false); }
	}

	public void ShowUsedName()
	{
		_dlgUsedName.DoModal();
	}

	public void ShowAward()
	{
		_dlgAward.DoModal();
	}

	public void UpdateUsedName()
	{
		_mainDlg.UpdateUsedName();
		_dlgUsedName.UpdateUsedName();
	}

	/// <summary>
	/// 联盟信息改变
	/// </summary>
	public void UpdateClubInList(int index)
	{
		_mainDlg.UpdateClubListItem(index);
	}

	/// <summary>
	/// 定位到联盟列表中的某个联盟
	/// </summary>
	public void SelectInClubList(int index)
	{
		_mainDlg.SelectInClubList(index);
	}

	/// <summary>
	/// 刷新联盟列表
	/// </summary>
	public void UpdateClubList()
	{
		_mainDlg.UpdateClubList();
	}

	/// <summary>
	/// 刷新成员列表
	/// </summary>
	public void UpdateMemberList()
	{
		_mainDlg.UpdateMemberList();
	}

	public void UpdateClubInfo()
	{
		_dlgAward.UpdateUI();
		_mainDlg.UpdateClubInfo();
	}

	public void UpdateHostInfo()
	{
		// Host changes refresh club info, the host's own title in the manage list and the award
		// dialog.
		_mainDlg.UpdateClubInfo();
        _dlgManageDlg.UpdateMyTitle();
        _dlgAward.UpdateUI();
	}

	///////UI EVENTS/////////////////////////////
	private void OnSearchClub(GameObject go)
	{
		var clubName = Input_clubNameToSearch.text;
		_controller.SearchClub(clubName);
	}

	private void OnEditTitle(Dictionary<ClubTitle, string> titles)
	{
		if (_dlgTitleEdit.IsReset)
		{
			_controller.SaveTitles(titles);
		}
		else
		{
			// One slot per title from 1 upward, one fewer than the enum's member count; titles
			// missing from the dictionary stay null, so {1: "A", 3: "C"} with three slots gives
			// ["A", null, "C"], which ShowEditTitleInCreate reads back as the same two titles.
			string[] titleArr = new string[Enum.GetValues(typeof(ClubTitle)).Length - 1];
			for (int i = 0; i < titleArr.Length; ++i)
			{
				if (titles.ContainsKey((ClubTitle)(i + 1)))
				{
					titleArr[i] = titles[(ClubTitle)(i + 1)];
				}
			}
			_createDlg.SetTitles(titleArr);
			// Only the create path hides the editor here; the save path leaves it open.
			_dlgTitleEdit.Show(false);
		}
	}

	///////CONTROLLER////////////////
	private UIClubMainDlg _mainDlg;

	private UIClubCreateDlg _createDlg;

	private UIClubTitleEditDlg _dlgTitleEdit;
	
	private MBDlgBase _dlgNameEdit;

	private MBDlgBase _dlgClubSearch;

	private UIClubRenameDlg _dlgRenameClub;

	private ClubController _controller;

	private UIClubHornRecruitDlg _dlgHornRecruit;

	private UIClubUsedNameDlg _dlgUsedName;

	private UIClubAwardDlg	_dlgAward;

	private UIClubContributeDlg _dlgContribute;

    private UIClubApplyManageDlg _dlgApplyManage;

    private UIClubManageDlg _dlgManageDlg;
}
