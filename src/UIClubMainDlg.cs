/*
 * Keeps the main club screen in step with the shared ClubController, which pushes changes through
 * the public Update, Add and Del methods. OnPostInit finds the widgets, wires their handlers and
 * fetches the controller. _RefreshDisplay works out the mode from the all-clubs checkbox, then
 * redraws the club info, the club list and the member list. Each list update hides its group when
 * the mode does not match, but still rebuilds it. Showing the dialog starts the controller's fetch
 * loop. Hiding it stops the loop and clears the page cache.
 */
using System;
using UnityEngine;


/// <summary>
/// Main club screen. A pair of checkboxes switches between the all-clubs list and the member list
/// of one club; _currentShow is derived from the checkbox each refresh.
/// </summary>
public class UIClubMainDlg : MBDlgBase
{
    private float lastRefresh;
    private UIImageButton Button_close;
    private UIImageButton Button_award;
    private UIImageButton Button_manage;
    private UIImageButton Button_create;
    private UIImageButton Button_search;
    private UIImageButton Button_sign;
    private UIImageButton Button_contribute;
    private UICtrlGroup ctrlgroup_associationInfo;
    private UICtrlGroup ctrlgroup_associationList;
    private UICtrlGroup ctrlgroup_playerList;
    private UICtrlGroup ctrlgroup_myInfo;
    private UIInput Input_Announce;
    private UILabel Label_levelNumber;
    private UILabel Label_people;
    private UILabel Label_peopleSlash;
    private UILabel Label_peopleMax;
    private UILabel Label_nameShort;
    private UILabel Label_name;
    private UILabel Label_president;
    private UILabel Label_myContribute;
    private UILabel Label_myPosition;
    private UILabel Label_applyNumber;
    private GameObject goApplyNumber;
    private GameObject Button_usedName;
    private UIListView list_playerList;
    private UIListView list_associationList;
    /// <summary>
    /// The shared controller, assigned at the end of OnPostInit. Every update and handler below
    /// reads it from this field.
    /// </summary>
    private ActivityControllers.ClubController _controller;
    private UISlider Slider_contribute;
    private UILabel Label_currentContribute;
    private UILabel Label_nextLevelContribute;
    private UITexture Texture_Badge;
    private UICheckbox Checkbox_allAssociations;
    private UICheckbox Checkbox_myAssociation;

    /// <summary>
    /// Written only by _RefreshDisplay. The public UpdateClubInfo, UpdateClubList and
    /// UpdateApplyList paths reuse the last mode worked out there and do not recheck the checkbox.
    /// </summary>
    private ShowMode _currentShow;
    /// <summary>
    /// Kept so the next _UpdateClubInfo can release the previous loader before it makes a new one.
    /// </summary>
    private App.Layout.TextureLoader _currentClubBadge;

    public UIClubMainDlg()
    {
    }

    /// <summary>
    /// Lookup order matters. Button_manage, ctrlgroup_associationInfo and Slider_contribute must be
    /// found before the children looked up through their transforms. _RegisterEvent runs after all
    /// lookups because it attaches to those widgets. The handlers read _controller when clicked,
    /// not when registered.
    /// </summary>
    protected override void OnPostInit()
    {
        this.Button_close = base.GetDlgItem<UIImageButton>("Button_close");
        this.Button_award = base.GetDlgItem<UIImageButton>("Button_award");
        this.Button_manage = base.GetDlgItem<UIImageButton>("Button_manage");
        this.goApplyNumber = this.Button_manage.transform.Find("applyNumber").gameObject;
        this.Button_create = base.GetDlgItem<UIImageButton>("Button_create");
        this.Button_search = base.GetDlgItem<UIImageButton>("Button_search");
        this.Button_sign = base.GetDlgItem<UIImageButton>("Button_sign");
        this.Button_contribute = base.GetDlgItem<UIImageButton>("Button_contribute");
        this.Checkbox_allAssociations = base.GetDlgItem<UICheckbox>("Checkbox_allAssociations");
        this.Checkbox_myAssociation = base.GetDlgItem<UICheckbox>("Checkbox_myAssociation");
        this.ctrlgroup_associationInfo = base.GetDlgItem<UICtrlGroup>("ctrlgroup_associationInfo");
        this.Button_usedName = this.ctrlgroup_associationInfo.transform.Find("Button_usedName").gameObject;
        this.ctrlgroup_associationList = base.GetDlgItem<UICtrlGroup>("ctrlgroup_associationList");
        this.ctrlgroup_playerList = base.GetDlgItem<UICtrlGroup>("ctrlgroup_playerList");
        this.ctrlgroup_myInfo = base.GetDlgItem<UICtrlGroup>("ctrlgroup_associationInfo/ctrlgroup_myInfo");
        this.Input_Announce = base.GetDlgItem<UIInput>("ctrlgroup_associationInfo/Input");
        this.Label_levelNumber = base.GetDlgItem<UILabel>("ctrlgroup_associationInfo/Label_levelNumber");
        this.Label_people = base.GetDlgItem<UILabel>("ctrlgroup_associationInfo/Label_people");
        this.Label_peopleSlash = base.GetDlgItem<UILabel>("ctrlgroup_associationInfo/Label_peopleSlash");
        this.Label_peopleMax = base.GetDlgItem<UILabel>("ctrlgroup_associationInfo/Label_peopleMax");
        this.Label_nameShort = base.GetDlgItem<UILabel>("ctrlgroup_associationInfo/Label_nameShort");
        this.Label_name = base.GetDlgItem<UILabel>("ctrlgroup_associationInfo/Label_name");
        this.Label_president = base.GetDlgItem<UILabel>("ctrlgroup_associationInfo/Label_president");
        this.Label_myContribute = base.GetDlgItem<UILabel>("ctrlgroup_associationInfo/ctrlgroup_myInfo/Label_myContribute");
        this.Label_myPosition = base.GetDlgItem<UILabel>("ctrlgroup_associationInfo/ctrlgroup_myInfo/Label_myPosition");
        this.Label_applyNumber = this.Button_manage.transform.GetComponentNull<UILabel>("applyNumber/Label_number");
        this.list_playerList = base.GetDlgItem<UIListView>("ctrlgroup_playerList/list_playerList");
        // Pairs the "item_player" item type with UIClubMemberListItem rows, so AddItem and
        // InsertItem calls without an explicit type build member rows.
        this.list_playerList.DefaultItemType = "item_player";
        this.list_playerList.SetPrefabType<UIClubMemberListItem>("item_player");
        this.list_associationList = base.GetDlgItem<UIListView>("ctrlgroup_associationList/list_associationList");
        this.list_associationList.DefaultItemType = "item_association";
        // Club rows use UIClubListItem. That class caches ids into the AssociationListData that
        // _UpdateClubList creates.
        this.list_associationList.SetPrefabType<UIClubListItem>("item_association");
        this.Slider_contribute = base.GetDlgItem<UISlider>("ctrlgroup_associationInfo/Progress_experience");
        this.Slider_contribute.Init();
        this.Label_currentContribute = this.Slider_contribute.transform.GetComponentNull<UILabel>("Label_expNow");
        this.Label_nextLevelContribute = this.Slider_contribute.transform.GetComponentNull<UILabel>("Label_expTotal");
        this.Texture_Badge = base.GetDlgItem<UITexture>("ctrlgroup_associationInfo/Texture_medal");
        this._RegisterEvent();
        this.RecieveBackButtonMessage = true;
        this._controller = UIControllerManager.GetUIController<ActivityControllers.ClubController>("UIClubMainController");
    }

    /// <summary>
    /// _UpdateClubInfo already reaches _UpdateButtonStatus through _UpdateMyTitle, so the button
    /// state is applied again here. Neither call changes _currentShow.
    /// </summary>
    public void UpdateClubInfo()
    {
        this._UpdateClubInfo();
        this._UpdateButtonStatus();
    }

    public void UpdateClubList()
    {
        this._UpdateClubList();
    }

    public void UpdateClubListItem(int index)
    {
        // Both ends of the range are checked here. Only that one row is redrawn, and the list
        // layout is left as it is.
        if (index >= 0 && index < this.list_associationList.Length)
        {
            this.list_associationList[index].RefreshItemUI();
        }
    }

    public void UpdateUsedName()
    {
        // Uses the same rule as the end of _UpdateButtonStatus, so the two stay consistent.
        NGUITools.SetActive(this.Button_usedName, this._controller.GetFormerNames().Count > 0);
    }

    /// <summary>
    /// An out-of-range index is ignored. Negative indices are not checked here.
    /// </summary>
    public void SelectInClubList(int index)
    {
        if (this.list_associationList.Length > 0 && index < this.list_associationList.Length)
        {
            DanceGame.ListItemProxy item = this.list_associationList[index];
            // Scrolls the clip panel to the row and keeps the position inside it. Then it selects
            // through the same SelectClubByIndex call that a row's checkbox click uses.
            this.list_associationList.MoveToItem(item.GetItemIndex(), 2f, 0f);
            this.list_associationList.RestrictPosInClipPanel(true, true, true, false);
            this._controller.SelectClubByIndex(index);
        }
    }

    public void UpdateMemberList()
    {
        this._UpdateMemberList();
    }

    public void OnClickManageButton(GameObject go)
    {
        (base.Root as UIClubRoot).ShowManageOperations(null);
    }

    public void AddMember(int index)
    {
        // Rows mirror controller.Members by position, so Members must already hold the new member
        // at index when this runs.
        this.list_playerList.InsertItem(this._controller.Members[index], index);
    }

    public void DelMember(int index)
    {
        // Uses the same index space as Members. The row at index is removed straight away.
        this.list_playerList.RemoveAtOnce(index);
    }

    /// <summary>
    /// Starts the controller's fetch loop while shown and scrolls the club list back to the top.
    /// </summary>
    protected override void OnShowDialog()
    {
        // The display is refreshed before the fetch loop starts, so the first frame shows the
        // controller's current data.
        this._RefreshDisplay();
        if (this._controller != null)
        {
            this._controller.SetFetchLoop(true);
        }

        // Move is relative, so moving by minus the current y brings y to 0. Example: y = 120 moves
        // by -120 and ends at the top.
        this.list_associationList.Move(0f, -this.list_associationList.Position.y);
    }

    /// <summary>
    /// Stops fetching and drops the page cache, so reopening starts from fresh pages.
    /// </summary>
    protected override void OnHideDialog()
    {
        if (this._controller != null)
        {
            this._controller.SetFetchLoop(false);
            this._controller.ClearPageCache();
        }
    }

    /// <summary>
    /// If the all-clubs box is already checked, setting it again may not raise onChecked, so the
    /// first page is requested and rows refreshed here directly.
    /// </summary>
    public void SetLayout(ShowMode status)
    {
        if (status == ShowMode.AllAssociations)
        {
            if (this.Checkbox_allAssociations.isChecked)
            {
                this._controller.RequestFirstPage();
                foreach (DanceGame.ListItemProxy item in this.list_associationList)
                    item.Refresh();
            }
            // If the box was unchecked, this raises the onChecked handler, which requests the
            // first page and runs _RefreshDisplay.
            this.Checkbox_allAssociations.isChecked = true;
        }
        else
        {
            // Raises the my-club handler, which points the controller at the player's club before
            // it refreshes.
            this.Checkbox_myAssociation.isChecked = true;
        }
    }

    public void UpdateApplyList()
    {
        this._UpdateButtonStatus();
    }

    private void _RegisterEvent()
    {
        UIEventListener.Get(this.Button_create.gameObject).onClick = (GameObject go) => { this._controller.StartRoutine(); };

        // The submitted text goes to the controller unchanged. The field only accepts input while
        // CanEditClubSettings holds (see _UpdateClubInfo).
        this.Input_Announce.onSubmit = (string inputString) => { this._controller.SetClubAnnounce(inputString); };

        this.GetEventHandler("Button_search").onClick = (GameObject go) => { (base.Root as UIClubRoot).ShowSearchClub(true); };

        this.GetEventHandler("Checkbox_allAssociations").onChecked = (GameObject go, bool state) =>
        {
            // Only the box that turns on does any work. An unchecked state is ignored, so one
            // switch runs one refresh.
            if (state)
            {
                this._controller.RequestFirstPage();
                this._RefreshDisplay();
            }
        };

        this.GetEventHandler("Checkbox_myAssociation").onChecked = (GameObject go, bool state) =>
        {
            if (state)
            {
                // The current club is set first, so the info panel and member list built by
                // _RefreshDisplay read that club.
                this._controller.SetCurrentClub(this._controller.GetPlayerId());
                this._RefreshDisplay();
            }
        };

        this.GetEventHandler("Button_contribute").onClick = (GameObject go) =>
        {
            // A null reason means the action is allowed. Any other string is shown as a popup and
            // the contribute dialog is not opened.
            string reason = this._controller.GetContributeBlockReason();
            if (reason != null)
            {
                ListItems.SysMessageController.Popup(reason);
            }
            else
            {
                (base.Root as UIClubRoot).ShowContribute(true);
            }
        };

        this.GetEventHandler("Button_sign").onClick = (GameObject go) =>
        {
            // Same rule as contribute: a non-null reason blocks the action and is shown. Otherwise
            // everything is reloaded through ReloadAll.
            string reason = this._controller.GetCooldownReason();
            if (reason != null)
            {
                ListItems.SysMessageController.Popup(reason);
            }
            else
            {
                this._controller.ReloadAll();
            }
        };

        // Clicking the president's name on the info panel opens the controller's menu for that
        // member.
        UIEventListener.Get(this.Label_president.gameObject).onClick = (GameObject go) => { this._controller.OpenMasterMenu(); };

        UIEventListener.Get(this.Button_manage.gameObject).onClick = this.OnClickManageButton;
        UIEventListener.Get(this.Button_usedName).onClick = (GameObject go) => { (base.Root as UIClubRoot).ShowUsedName(); };

        UIEventListener.Get(this.Button_award.gameObject).onClick = (GameObject go) => { (base.Root as UIClubRoot).ShowAward(); };
    }

    /// <summary>
    /// _currentShow must be set before the updates below, since they use it to choose visible
    /// groups and buttons.
    /// </summary>
    private void _RefreshDisplay()
    {
        // Only the all-clubs box is read. When it is unchecked, including when neither box is
        // checked, the mode is MyAssociation.
        this._currentShow = this.Checkbox_allAssociations.isChecked ? ShowMode.AllAssociations : ShowMode.MyAssociation;
        this._UpdateClubInfo();
        this._UpdateClubList();
        this._UpdateMemberList();
    }

    private void _UpdateClubInfo()
    {
        this.Label_name.text = this._controller.GetClubName();
        this.Label_nameShort.text = this._controller.GetClubDescription();
        this.Label_levelNumber.text = this._controller.GetClubLevel().ToString();
        this.Label_people.text = this._controller.GetClubScore().ToString();
        this.Label_peopleMax.text = this._controller.GetClubRank().ToString();
        this.Label_currentContribute.text = this._controller.GetClubMemberCount().ToString();
        this.Label_nextLevelContribute.text = this._controller.GetNextLevelMemberLimit().ToString();
        // The fraction of progress between the current and next level limits, clamped at 0 below.
        // Example: current 20, next 40, count 30 gives 10/20 = 0.5. A next limit not above the
        // current one shows full and avoids dividing by zero.
        this.Slider_contribute.sliderValue = this._controller.GetNextLevelMemberLimit() <= this._controller.GetCurrentLevelMemberLimit() ? 1f : Mathf.Max(0, this._controller.GetClubMemberCount() - this._controller.GetCurrentLevelMemberLimit()) / (float)(this._controller.GetNextLevelMemberLimit() - this._controller.GetCurrentLevelMemberLimit());
        this.Label_myContribute.text = this._controller.GetClubExperience().ToString();
        this.Label_president.color = this._controller.GetGenderColor(this._controller.GetMasterGender());
        this.Label_president.text = this._controller.GetMasterName();
        // Releases the previous badge loader before replacing it so each refresh holds one loader.
        if (this._currentClubBadge != null)
        {
            this._currentClubBadge.Release();
        }

        // The loader is built from GetClubNotice. The render condition always returns true, so the
        // texture is applied as soon as it is ready.
        this._currentClubBadge = new App.Layout.TextureLoader(this._controller.GetClubNotice());
        this._currentClubBadge.ApplyWhenReady(this.Texture_Badge, new App.Layout.TextureLoader.RenderCondition(() => { return true; }));
        this.Input_Announce.text = this._controller.GetClubSummary();
        // Edit permission is re-read on every refresh, so the announce field turns on or off as
        // rights change.
        this.Input_Announce.enabled = this._controller.CanEditClubSettings();
        this.Input_Announce.defaultText = this._controller.GetDefaultAnnounce();
        // The player's own contribution and position block shows only while IsCurrentClubSelected
        // holds.
        NGUITools.SetActive(this.ctrlgroup_myInfo.gameObject, this._controller.IsCurrentClubSelected());
        this._UpdateMyTitle();
    }

    private void _UpdateMyTitle()
    {
        this.Label_myPosition.text = this._controller.GetClubTagline();
        this._UpdateButtonStatus();
    }

    private void _UpdateButtonStatus()
    {
        // Each string names a child under the button whose widgets follow the enabled flag.
        // Children not listed keep their state.
        ActivityControllers.UIHelper.SetChildWidgetsEnabled(this.Button_create.gameObject, this._controller.IsInAnyClub(), new string[]
        {
            "Background",
            "Label"
        });
        ActivityControllers.UIHelper.SetChildWidgetsEnabled(this.Button_manage.gameObject, this._controller.GetManageOperations().Length > 0, new string[]
        {
            "Background",
            "Label",
            "applyNumber/Label_number"
        });
        ActivityControllers.UIHelper.SetChildWidgetsEnabled(this.Button_sign.gameObject, this._controller.CanApplyToJoin(), new string[]
        {
            "Background",
            "Label",
            "Label_signed"
        });
        ActivityControllers.UIHelper.SetChildWidgetsEnabled(this.Checkbox_myAssociation.gameObject, this._controller.IsNotInAnyClub(), new string[]
        {
            "Label"
        });
        // Label and Label_signed are exclusive: IsApplyClosed picks which one shows.
        NGUITools.SetActive(this.Button_sign.transform.Find("Label").gameObject, !this._controller.IsApplyClosed());
        NGUITools.SetActive(this.Button_sign.transform.Find("Label_signed").gameObject, this._controller.IsApplyClosed());
        // Award, contribute, manage and sign show only in MyAssociation mode while IsNotInAnyClub
        // is true. Create shows only in AllAssociations mode while it is false. Search depends on
        // the mode alone.
        NGUITools.SetActive(this.Button_award.gameObject, this._controller.IsNotInAnyClub() && this._currentShow == ShowMode.MyAssociation);
        NGUITools.SetActive(this.Button_contribute.gameObject, this._controller.IsNotInAnyClub() && this._currentShow == ShowMode.MyAssociation);
        NGUITools.SetActive(this.Button_create.gameObject, !this._controller.IsNotInAnyClub() && this._currentShow == ShowMode.AllAssociations);
        NGUITools.SetActive(this.Button_manage.gameObject, this._controller.IsNotInAnyClub() && this._currentShow == ShowMode.MyAssociation);
        NGUITools.SetActive(this.Button_sign.gameObject, this._controller.IsNotInAnyClub() && this._currentShow == ShowMode.MyAssociation);
        NGUITools.SetActive(this.Button_search.gameObject, this._currentShow == ShowMode.AllAssociations);
        // The apply-number badge shows only once the controller is ready and the count is
        // positive. The label text below is set either way.
        NGUITools.SetActive(this.goApplyNumber, this._controller.IsReady() && this._controller.GetPendingApplyCount() > 0);
        NGUITools.SetActive(this.Button_usedName, this._controller.GetFormerNames().Count > 0);
        this.Label_applyNumber.text = this._controller.GetPendingApplyCount().ToString();
    }

    private void _UpdateClubList()
    {
        // The list is rebuilt even while its group is hidden, so it is current when the mode
        // switches.
        NGUITools.SetActive(this.ctrlgroup_associationList.gameObject, this._currentShow == ShowMode.AllAssociations);
        // Grows the list to the controller's total with placeholder rows whose data is fetched
        // when scrolled near. Then it shrinks from the end so lower indices stay stable.
        for (int i = this.list_associationList.Length; i < this._controller.GetTotalClubCount(); i++)
        {
            // Each new row carries only its position. ClubId stays 0 until the row's OnUpdateItem
            // finds a controller entry and caches its id. Example: Length 3 and total 5 adds rows
            // 3 and 4.
            this.list_associationList.AddItem<ListItems.ClubRangeBinder>(new AssociationListData()
            {
                Index = i
            });
        }

        // Removes rows from the end down. Example: Length 5 and total 2 removes rows 4, 3 and 2,
        // and rows 0 and 1 keep their indices.
        for (int j = this.list_associationList.Length - 1; j >= this._controller.GetTotalClubCount(); j--)
        {
            this.list_associationList.RemoveAtOnce(j);
        }

        // The layout is recomputed for the new length before every row refreshes, so each row
        // redraws at its final position.
        this.list_associationList.RefreshLayout(false);
        this.list_associationList.CheckSpringListBack();
        foreach (DanceGame.ListItemProxy item in this.list_associationList)
            item.Refresh();
    }

    private void _UpdateMemberList()
    {
        NGUITools.SetActive(this.ctrlgroup_playerList.gameObject, this._currentShow == ShowMode.MyAssociation);
        // Saves the scroll offset before the rebuild and restores it clamped to the new content
        // size, so a shorter list does not leave the view past its end.
        Vector2 position = this.list_playerList.Position;
        // A full rebuild from Members on each call. The incremental path is AddMember and
        // DelMember.
        this.list_playerList.RemoveAll();
        for (int i = 0; i < this._controller.Members.Count; i++)
        {
            this.list_playerList.AddItem(this._controller.Members[i]);
        }

        // The saved y is clamped between minus the clip height and the new content height, then
        // moved relative to the current position. Example: saved 300 with content 200 clamps to
        // 200. If y is 0 after the rebuild, the list moves by 200.
        this.list_playerList.Move(0f, Mathf.Clamp(position.y, -this.list_playerList.GetClipRect().w, this.list_playerList.Size.y) - this.list_playerList.Position.y);
        this.list_playerList.CheckSpringListBack();
    }

    public class AssociationListData : DanceGame.ListItemData
    {
        /// <summary>
        /// The row's position in the club list, set when the row is created.
        /// </summary>
        public int Index;
        /// <summary>
        /// Stays 0 until a row sees a controller entry. ClickApply only uses it when it is
        /// positive.
        /// </summary>
        public long ClubId;
    }

    public enum ShowMode
    {
        /// <summary>
        /// The first member, so it is the value of _currentShow before the first _RefreshDisplay.
        /// </summary>
        MyAssociation,
        AllAssociations
    }
}
