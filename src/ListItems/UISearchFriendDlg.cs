/*
 * Runs a two-tab friend dialog: a find-friend tab with five filter lists, and a meet tab whose
 * panels follow FriendMatchManager's match state. OnPostInit resolves every widget by path, fills
 * the lists from FriendCenterConfig and attaches the handlers. OnShowDialog reopens the tab stored
 * through SetAllowMatch, shows the meet tab only from display level 20, and sets the meet-room
 * button. The tab checkboxes write that flag back, and SetMeetUIByMeetState picks the meet,
 * waiting, matching or my-meet layout for a state. Photos are requested in UpdateMyMeetUI and
 * applied in UpdatePhoto, and TextItemData at the end is the row payload for the text lists.
 */
using UnityEngine;

using ActivityControllers;
using ListItems;
using DanceGame;
using Gameplay;

/// <summary>
/// Every widget field is filled once in OnPostInit, and the handlers, page switches and timer
/// helpers below read those fields, so they assume that setup has already run.
/// </summary>
public class UISearchFriendDlg : MBDlgBase
{
    //find friend
    GameObject _subdialogFindFriend;

    //meet
    GameObject _subdialogMeet;

    //my meet
    GameObject _subdialogMyMeet;

    /// <summary>
    /// Tab checkboxes whose checked state mirrors FriendMatchManager's allow-match flag:
    /// OnShowDialog sets them from it and the onChecked handlers write it back.
    /// </summary>
    UICheckbox _checkboxSearchFriend;
    UICheckbox _checkboxMeet;

    UIImageButton _buttonCancel;

    UIImageButton _buttonConfirm;

    /// <summary>
    /// Filter lists for the find-friend tab. onButtonSearchFriend turns the position of each list's
    /// first highlighted row into the filter value, so each value follows the order of the matching
    /// FriendCenterConfig array.
    /// </summary>
    UIListView _listviewCity;
    UIListView _listviewGender;
    UIListView _listviewMarry;
    UIListView _listviewAge;
    UIListView _listviewVip;

    UIButton _buttonMeet;

    /// <summary>
    /// Labels of the meet page; SetMeetUIByMeetState finds the same paths again itself and does not
    /// read these fields.
    /// </summary>
    UILabel _labelWaitStartMeet;
    UILabel _labelNextMeetLeftTime;
    UILabel _labelStartMeet;
    UILabel _labelSearchMeet;

    UIListView _listviewMeetGender;

    UIImageButton _buttonInteraction;
    UIImageButton _buttonMeetRoom;

    UIImageButton _buttonCancelMeet;

    //my meet
    UILabel _labelName;
    UILabel _labelAge;
    UILabel _labelCity;
    UISprite _spriteGender;
    UITexture _textureHead;


    /// <summary>
    /// Widgets are looked up before RegisterEvent because the handlers are attached to the objects
    /// found there.
    /// </summary>
    protected override void OnPostInit()
    {
        InitUIComponent();

        RegisterEvent();
    }

    void InitUIComponent()
    {
        // Paths are relative to the dialog's transform; if a path is not found, transform.Find
        // returns null and reading .gameObject throws during init.
        _subdialogFindFriend = transform.Find(@"content/content_findFriend").gameObject;
        _subdialogMeet = transform.Find(@"content/content_meet").gameObject;
        _subdialogMyMeet = transform.Find(@"content/content_honeyMoon").gameObject;

        _checkboxSearchFriend = GetDlgItem<UICheckbox>("Check_findFriend");
        _checkboxMeet = GetDlgItem<UICheckbox>("Check_meet");

        _buttonCancel = GetDlgItem<UIImageButton>("Button_cancel");

        // Each sub-init also fills its lists from FriendCenterConfig, so the config has to be
        // available before the dialog initialises.
        InitFindFriendUIComponent();
        InitMeetUIComponent();
        InitMyMeetUIComponent();
    }

    void InitFindFriendUIComponent()
    {
        _buttonConfirm = GetDlgItem<UIImageButton>(@"content/content_findFriend/Button_findFriends");

        // Each filter list builds rows of type item_info with UITextItem, which shows the Text of
        // the TextItemData added in InitItems.
        _listviewCity = GetDlgItem<UIDynamicListView>(@"content/content_findFriend/subdialog_city/list_info");
        _listviewCity.DefaultItemType = "item_info";
        _listviewCity.SetPrefabType<UITextItem>("item_info");

        _listviewGender = GetDlgItem<UIDynamicListView>(@"content/content_findFriend/subdialog_gender/list_info");
        _listviewGender.DefaultItemType = "item_info";
        _listviewGender.SetPrefabType<UITextItem>("item_info");

        _listviewMarry = GetDlgItem<UIDynamicListView>(@"content/content_findFriend/subdialog_marriage/list_info");
        _listviewMarry.DefaultItemType = "item_info";
        _listviewMarry.SetPrefabType<UITextItem>("item_info");

        _listviewAge = GetDlgItem<UIDynamicListView>(@"content/content_findFriend/subdialog_old/list_info");
        _listviewAge.DefaultItemType = "item_info";
        _listviewAge.SetPrefabType<UITextItem>("item_info");

        _listviewVip = GetDlgItem<UIDynamicListView>(@"content/content_findFriend/subdialog_vip/list_info");
        _listviewVip.DefaultItemType = "item_info";
        _listviewVip.SetPrefabType<UITextItem>("item_info");

        InitAllItems();
    }

    void InitMeetUIComponent()
    {
        // Meet button; onButtonMeet gives it a different action depending on the current match
        // state.
        _buttonMeet = GetDlgItem<UIButton>(@"content/content_meet/Button_appointment");

        _labelWaitStartMeet = GetDlgItem<UILabel>(@"content/content_meet/ctrlgroup_lable/Label_1");
        _labelNextMeetLeftTime = GetDlgItem<UILabel>(@"content/content_meet/ctrlgroup_lable/Label_2");
        _labelStartMeet = GetDlgItem<UILabel>(@"content/content_meet/ctrlgroup_lable/Label_3");
        _labelSearchMeet = GetDlgItem<UILabel>(@"content/content_meet/ctrlgroup_lable/Label_4");

        _listviewMeetGender = GetDlgItem<UIDynamicListView>(@"content/content_meet/ctrlgroup_sex/listDynamic_sex");
        _listviewMeetGender.DefaultItemType = "item_sex";
        _listviewMeetGender.SetPrefabType<UITextItem>("item_sex");

        // Fills the meet gender list without highlighting any row; onButtonMeet applies a gender
        // filter only when some row is highlighted.
        InitMeetGenderItems();

    }

    void InitMyMeetUIComponent()
    {
        // Buttons and labels of the my-meet panel, which UpdateMyMeetUI fills from the current
        // match.
        _buttonInteraction = GetDlgItem<UIImageButton>(@"content/content_honeyMoon/content/Button_alternately");
        _buttonMeetRoom = GetDlgItem<UIImageButton>(@"content/content_honeyMoon/content/Button_meetRoom");

        _buttonCancelMeet = GetDlgItem<UIImageButton>(@"content/content_honeyMoon/content/Button_cancelMeet");

        _labelName = GetDlgItem<UILabel>(@"content/content_honeyMoon/content/Label_name");
        _labelAge = GetDlgItem<UILabel>(@"content/content_honeyMoon/content/Label_age");
        _labelCity = GetDlgItem<UILabel>(@"content/content_honeyMoon/content/Label_city");
        _spriteGender = GetDlgItem<UISprite>(@"content/content_honeyMoon/content/Sprite");
        _textureHead = GetDlgItem<UITexture>(@"content/content_honeyMoon/content/Texture");
    }

    /// <summary>
    /// Enables or disables only the Background and Label_meetRoom children of the meet-room button
    /// through UIHelper; OnShowDialog passes false while the current world is a WaitRoom or
    /// PlayRoom.
    /// </summary>
    public void EnableMeetRoomButton(bool enable)
    {
        UIHelper.SetChildWidgetsEnabled(_buttonMeetRoom.gameObject, enable, new string[] { "Background", "Label_meetRoom" });
    }

    void RegisterEvent()
    {
        // Both tab handlers act only on the checked transition, so the event for the tab being
        // unchecked does nothing.
        UIEventListener.Get(_checkboxSearchFriend.gameObject).onChecked += (GameObject go, bool ischecked) =>
        {
            if (ischecked)
            {
                // Stores the chosen tab in FriendMatchManager so that OnShowDialog reopens on it
                // next time.
                FriendMatchManager.GetInstance().SetAllowMatch(true);

                NGUITools.SetActive(_subdialogFindFriend, true);
                NGUITools.SetActive(_subdialogMeet, false);
                NGUITools.SetActive(_subdialogMyMeet, false);

                // Resets every filter list to its first row each time this tab is selected, so
                // earlier choices do not carry over.
                ControlAllItems();
            }
        };

        UIEventListener.Get(_checkboxMeet.gameObject).onChecked += (GameObject go, bool ischecked) =>
        {
            if (ischecked)
            {
                // Only the find-friend panel is hidden here; which of the meet and my-meet panels
                // shows is left to SetMeetUIByMeetState for the current state.
                FriendMatchManager.GetInstance().SetAllowMatch(false);

                NGUITools.SetActive(_subdialogFindFriend, false);

                //init meet UI
                SwitchToMeetPage(FriendMatchManager.GetInstance().GetState());
            }
        };

        //cancel
        GetEventHandler("Button_cancel").onClick += onButtonCancel;

        RegisterEvent4FindFriend();
        RegisterEvent4Meet();
        RegisterEvent4MyMeet();
    }

    void RegisterEvent4FindFriend()
    {
        UIEventListener.Get(_buttonConfirm.gameObject).onClick += onButtonSearchFriend;
    }

    void RegisterEvent4Meet()
    {
        UIEventListener.Get(_buttonMeet.gameObject).onClick += onButtonMeet;
    }

    void RegisterEvent4MyMeet()
    {
        UIEventListener.Get(_buttonInteraction.gameObject).onClick += onButtonInteraction;
        UIEventListener.Get(_buttonMeetRoom.gameObject).onClick += onButtonMeetRoom;

        UIEventListener.Get(_buttonCancelMeet.gameObject).onClick += onButtonCancelMeet;
    }

    /// <summary>
    /// Hides the dialog without changing any match state or filter.
    /// </summary>
    void onButtonCancel(GameObject go)
    {
        Show(false);
    }

    /// <summary>
    /// For each list that has a highlight, writes the index of its first highlighted row, cast to
    /// byte, into the matching field of the filter returned by GetFilter; a list with nothing
    /// highlighted leaves its field untouched. For example, highlighting the third age row sets Age
    /// to 2. The search request is then sent and the dialog closes.
    /// </summary>
    void onButtonSearchFriend(GameObject go)
    {
        FriendMatchManager.MatchFilter searchCondition = FriendMatchManager.GetInstance().GetFilter();

        if (_listviewCity.HighlightItems.Length > 0)
        {
            ListItemProxy item = _listviewCity.HighlightItems[0];
            searchCondition.CityCode = (byte)item.GetItemIndex();
        }

        if (_listviewGender.HighlightItems.Length > 0)
        {
            ListItemProxy item = _listviewGender.HighlightItems[0];
            searchCondition.Gender = (byte)item.GetItemIndex();
        }

        if (_listviewMarry.HighlightItems.Length > 0)
        {
            ListItemProxy item = _listviewMarry.HighlightItems[0];
            searchCondition.Marriage = (byte)item.GetItemIndex();
        }

        if (_listviewAge.HighlightItems.Length > 0)
        {
            ListItemProxy item = _listviewAge.HighlightItems[0];
            searchCondition.Age = (byte)item.GetItemIndex();
        }

        if (_listviewVip.HighlightItems.Length > 0)
        {
            ListItemProxy item = _listviewVip.HighlightItems[0];
            searchCondition.Vip = (byte)item.GetItemIndex();
        }

        FriendMatchManager.GetInstance().SendFindQualifiedFriends();

        Show(false);
    }

    /// <summary>
    /// One button, three behaviours by state: in InMeetTime it applies the gender choice and opens
    /// the mood input, in Matching it sends a leave with reason PartnerLeave, and in any other
    /// state it does nothing.
    /// </summary>
    void onButtonMeet(GameObject go)
    {
        FriendMatchManager.MatchState meetState = FriendMatchManager.GetInstance().GetState();

        //if in "random meet state"
        if (meetState == FriendMatchManager.MatchState.InMeetTime)
        {
            if (_listviewMeetGender.HighlightItems.Length > 0)
            {
                ListItemProxy item = _listviewMeetGender.HighlightItems[0];
                // The gender filter is the highlighted row index, so the second row gives 1.
                FriendMatchManager.GetInstance().SetGenderFilter((byte)item.GetItemIndex());
            }

            // The controller is looked up by name on each click; if it is not found, the click
            // ends after setting the filter.
            FriendCenterController sc = UIControllerManager.GetUIController<FriendCenterController>("UIFriendCenterController");
            if (null != sc)
            {
                sc.ShowMeetMoodInput();
            }
        }
        else if (meetState == FriendMatchManager.MatchState.Matching)
        {
            FriendMatchManager.GetInstance().SendDatingLeave(FriendMatchManager.LeaveReason.PartnerLeave);
        }

    }

    /// <summary>
    /// Forwards the current match's role id, gender (cast through int to Metadata.Gender) and name
    /// to SocialController; nothing happens when there is no current match.
    /// </summary>
    void onButtonInteraction(GameObject go)
    {
        FriendMatchManager.CurrentMatch item = FriendMatchManager.GetInstance().GetCurrentMatch();

        if (null != item)
        {
            SocialController sc = UIControllerManager.GetUIController<SocialController>("UISocialController");
            sc.ForwardSocialEvent(item.roleId, (Metadata.Gender)(int)item.gender, item.name);
        }
    }

    /// <summary>
    /// Asks FriendCenterController to show the create-meet-room view, and does nothing if that
    /// controller is not found.
    /// </summary>
    void onButtonMeetRoom(GameObject go)
    {
        FriendCenterController sc = UIControllerManager.GetUIController<FriendCenterController>("UIFriendCenterController");
        if (null != sc)
        {
            sc.ShowCreateMeetRoom();
        }
    }

    /// <summary>
    /// Asks for confirmation with the configured cancelMeetHint text. Only OK sends the leave
    /// request, with reason Timeout, and the empty OnCancel handler takes no action. If the config
    /// or the popup is null, nothing is shown or sent.
    /// </summary>
    void onButtonCancelMeet(GameObject go)
    {
        Metadata.FriendCenterConfig config = Metadata.Config.Item<Metadata.FriendCenterConfig>();
        if (null != config)
        {
            PopupMessage md = SysMessageController.Popup(config.cancelMeetHint, PopupMessage.MessageBoxStyle.Confirm);
            if (null != md)
            {
                md.OnOk += delegate(MessageContext userdata)
                {
                    FriendMatchManager.GetInstance().SendDatingLeave(FriendMatchManager.LeaveReason.Timeout);
                };
                md.OnCancel += delegate(MessageContext userdata)
                {
                };
            }
        }
    }

    /// <summary>
    /// Fills the five filter lists from FriendCenterConfig in a fixed pairing: city, gender,
    /// marriage, age, VIP.
    /// </summary>
    void InitAllItems()
    {
        Metadata.FriendCenterConfig config = Metadata.Config.Item<Metadata.FriendCenterConfig>();

        string[] itemcity = config.itemsCity;
        string[] itemgender = config.itemsGender;
        string[] itemmarry = config.itemsMarry;
        string[] itemage = config.itemsAge;
        string[] itemvip = config.itemsVip;

        InitItems(_listviewCity, itemcity);
        InitItems(_listviewGender, itemgender);
        InitItems(_listviewMarry, itemmarry);
        InitItems(_listviewAge, itemage);
        InitItems(_listviewVip, itemvip);
    }

    /// <summary>
    /// Clears the list first, so calling this again replaces the rows instead of appending. A null
    /// array leaves the list empty, and rows keep array order, so row index equals array index.
    /// </summary>
    void InitItems(UIListView listview, string[] items)
    {
        listview.RemoveAll();

        if (null != items)
        {
            for (int i = 0; i < items.Length; i++)
            {
                string content = items[i];

                listview.AddItem(new TextItemData(content));
            }
        }
    }

    void ControlAllItems()
    {
        ControlItems(_listviewCity);
        ControlItems(_listviewGender);
        ControlItems(_listviewMarry);
        ControlItems(_listviewAge);
        ControlItems(_listviewVip);
    }

    /// <summary>
    /// Clears highlights by removing element 0 of a freshly read HighlightItems until none remain,
    /// then highlights the first row and calls OnControlOver. It expects the list to hold at least
    /// one row for listview[0].
    /// </summary>
    void ControlItems(UIListView listview)
    {
        while (listview.HighlightItems.Length > 0)
        {
            listview.RemoveHighLightItem(listview.HighlightItems[0]);
        }
        listview.AddHighLightItem(listview[0]);

        listview.OnControlOver();
    }

    /// <summary>
    /// Same fill pattern as InitItems, applied to the meet gender list from itemsMeetGender; a null
    /// array leaves the list empty.
    /// </summary>
    void InitMeetGenderItems()
    {
        Metadata.FriendCenterConfig config = Metadata.Config.Item<Metadata.FriendCenterConfig>();

        _listviewMeetGender.RemoveAll();
        string[] itemgender = config.itemsMeetGender;
        if (null != itemgender)
        {
            for (int i = 0; i < itemgender.Length; i++)
            {
                string content = itemgender[i];

                _listviewMeetGender.AddItem(new TextItemData(content));
            }
        }
    }

    /// <summary>
    /// Same reset as ControlItems for the meet gender list: clear every highlight, highlight row 0,
    /// then call OnControlOver.
    /// </summary>
    void ControlMeetGenderItems()
    {
        while (_listviewMeetGender.HighlightItems.Length > 0)
        {
            _listviewMeetGender.RemoveHighLightItem(_listviewMeetGender.HighlightItems[0]);
        }

        _listviewMeetGender.AddHighLightItem(_listviewMeetGender[0]);

        _listviewMeetGender.OnControlOver();
    }

    /// <summary>
    /// Public entry point for redrawing the meet tab from a match state; it passes the state
    /// straight to SetMeetUIByMeetState.
    /// </summary>
    public void SwitchToMeetPage(FriendMatchManager.MatchState state)
    {
        SetMeetUIByMeetState(state);
    }

    /// <summary>
    /// Looks up the sex group, the labels and the gender hint dialog by path on every call, then
    /// toggles them by state. Idle shows the meet panel with the waiting labels and starts the
    /// wait-start timer. InMeetTime shows the sex choice and Label_2. Matching shows the sex
    /// choice, Label_3 and the hint dialog. Attended switches to the my-meet panel, fills it and
    /// starts the meeting timer. Any other state changes nothing.
    /// </summary>
    void SetMeetUIByMeetState(FriendMatchManager.MatchState state)
    {
        UICtrlGroup ctrlGroupSex = GetDlgItem<UICtrlGroup>(@"content/content_meet/ctrlgroup_sex");

        UILabel label1 = GetDlgItem<UILabel>(@"content/content_meet/ctrlgroup_lable/Label_1");//等待开始本次匹配
        UILabel label1time = GetDlgItem<UILabel>(@"content/content_meet/ctrlgroup_lable/Label_1time");//等待开始本次匹配[倒计时]
        UILabel label2 = GetDlgItem<UILabel>(@"content/content_meet/ctrlgroup_lable/Label_2");//下次匹配时间
        UILabel label3 = GetDlgItem<UILabel>(@"content/content_meet/ctrlgroup_lable/Label_3");//发起匹配
        GameObject chooseGendeHint = transform.Find(@"content/content_meet/Button_appointment/p_dialog/dialog").gameObject;//性别提示对话框

        switch (state)
        {
            case FriendMatchManager.MatchState.Idle:
                {
                    NGUITools.SetActive(_subdialogMeet, true);
                    NGUITools.SetActive(_subdialogMyMeet, false);

                    //sex
                    NGUITools.SetActive(ctrlGroupSex.gameObject, false);

                    //labels
                    NGUITools.SetActive(label1.gameObject, true);
                    NGUITools.SetActive(label1time.gameObject, true);
                    NGUITools.SetActive(label2.gameObject, false);
                    NGUITools.SetActive(label3.gameObject, false);

                    //choose gender hint
                    NGUITools.SetActive(chooseGendeHint, false);

                    MeetWaitStartTimerTrigger();//开始匹配倒计时
                    break;
                }

            case FriendMatchManager.MatchState.InMeetTime:
                {
                    NGUITools.SetActive(_subdialogMeet, true);
                    NGUITools.SetActive(_subdialogMyMeet, false);

                    //sex
                    NGUITools.SetActive(ctrlGroupSex.gameObject, true);

                    //labels
                    NGUITools.SetActive(label1.gameObject, false);
                    NGUITools.SetActive(label1time.gameObject, false);
                    NGUITools.SetActive(label2.gameObject, true);
                    NGUITools.SetActive(label3.gameObject, false);

                    //choose gender hint
                    NGUITools.SetActive(chooseGendeHint, false);
                    break;
                }

            case FriendMatchManager.MatchState.Matching:
                {
                    NGUITools.SetActive(_subdialogMeet, true);
                    NGUITools.SetActive(_subdialogMyMeet, false);

                    //sex
                    NGUITools.SetActive(ctrlGroupSex.gameObject, true);

                    //labels
                    NGUITools.SetActive(label1.gameObject, false);
                    NGUITools.SetActive(label1time.gameObject, false);
                    NGUITools.SetActive(label2.gameObject, false);
                    NGUITools.SetActive(label3.gameObject, true);

                    //choose gender tip
                    NGUITools.SetActive(chooseGendeHint, true);
                    break;
                }

            case FriendMatchManager.MatchState.Attended:
                {
                    NGUITools.SetActive(_subdialogMeet, false);
                    NGUITools.SetActive(_subdialogMyMeet, true);

                    // Fills name, age, city, gender and head from GetCurrentMatch; if there is no
                    // current match, the previous values stay on screen.
                    UpdateMyMeetUI();

                    //start timer
                    MeetingTimerTrigger();

                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Reopens on the tab recorded through SetAllowMatch: the find-friend tab resets its filters,
    /// and the meet tab is rebuilt from the current match state.
    /// </summary>
    protected override void OnShowDialog()
    {
        if (FriendMatchManager.GetInstance().GetAllowMatch())
        {
            _checkboxSearchFriend.isChecked = true;
            _checkboxMeet.isChecked = false;

            ControlAllItems();
        }
        else
        {
            _checkboxSearchFriend.isChecked = false;
            _checkboxMeet.isChecked = true;

            //init meet UI
            SwitchToMeetPage(FriendMatchManager.GetInstance().GetState());
        }

        //20 level, open meet entry
        if (LocalPlayer.GetInstance().DisplayLevel() >= 20)
        {
            // The meet tab is shown only at display level 20 or above. At level 19 it is hidden
            // even when it was the last chosen tab and was checked above.
            NGUITools.SetActive(_checkboxMeet.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(_checkboxMeet.gameObject, false);
        }

        //update meet room button state
        EnableMeetRoomButton(WorldBase.Current().WorldType() != Metadata.WorldType.WaitRoom && WorldBase.Current().WorldType() != Metadata.WorldType.PlayRoom);
    }

    /// <summary>
    /// Loads the default boy and girl textures if either is missing, then shows the current match:
    /// gender 0 gets the boy texture and sprite, and any other value gets the girl ones.
    /// QueryFacePhoto then requests the real photo, and UpdatePhoto swaps it in when it is passed
    /// to this dialog.
    /// </summary>
    void UpdateMyMeetUI()
    {
        if (null == PhotoCache.Instance.boyPhotoTexture || null == PhotoCache.Instance.girlTexture)
        {
            PhotoCache.Instance.LoadDefaultPhotos();
        }

        FriendMatchManager.CurrentMatch data = FriendMatchManager.GetInstance().GetCurrentMatch();

        if (null != data)
        {
            _labelName.text = data.name;
            _labelAge.text = data.age;
            _labelCity.text = data.city;
            if (0 == data.gender)
            {
                _textureHead.mainTexture = PhotoCache.Instance.boyPhotoTexture;
                _spriteGender.spriteName = "common_sprite_a141";//man
            }
            else
            {
                _textureHead.mainTexture = PhotoCache.Instance.girlTexture;
                _spriteGender.spriteName = "common_sprite_a140";//woman
            }

            _textureHead.color = Color.white;

            //load photo texture
            PhotoCache.Instance.QueryFacePhoto(data.serverId, data.roleId, true, false);
        }
    }

    /// <summary>
    /// Applies a photo only when serverID and roleID both equal the current match and the photo is
    /// the small one; a large photo for the same role is ignored. A null texture falls back to the
    /// default for the match's gender. Alpha is reset to 1, and MarkAsChanged flags the widget for
    /// redraw.
    /// </summary>
    public void UpdatePhoto(int serverID, long roleID, Texture2D texture, bool issmall)
    {
        FriendMatchManager.CurrentMatch data = FriendMatchManager.GetInstance().GetCurrentMatch();

        if (null != data && data.serverId == serverID && data.roleId == roleID)
        {
            if (_textureHead != null && issmall)
            {
                _textureHead.alpha = 1;
                _textureHead.mainTexture = texture ?? (data.gender == 0 ? PhotoCache.Instance.boyPhotoTexture : PhotoCache.Instance.girlTexture);
                _textureHead.MarkAsChanged();
            }
        }
    }

    /// <summary>
    /// Reuses an existing MBMeetingTimer by calling Trigger on it. On first use it only attaches
    /// the component and does not call Trigger.
    /// </summary>
    void MeetingTimerTrigger()
    {
        GameObject go = transform.Find(@"content/content_honeyMoon/ctrlgroup_countDown").gameObject;

        if (null != go.GetComponent<MBMeetingTimer>())
        {
            go.GetComponent<MBMeetingTimer>().Trigger();
        }
        else
        {
            go.AddComponent<MBMeetingTimer>();
        }
    }

    /// <summary>
    /// Stops the meeting timer if one was ever attached; otherwise it does nothing.
    /// </summary>
    public void MeetingTimerStop()
    {
        GameObject go = transform.Find(@"content/content_honeyMoon/ctrlgroup_countDown").gameObject;

        if (null != go.GetComponent<MBMeetingTimer>())
        {
            go.GetComponent<MBMeetingTimer>().Stop();
        }
    }

    /// <summary>
    /// Same attach-or-trigger pattern as MeetingTimerTrigger, applied to the wait-start timer on
    /// the label group.
    /// </summary>
    void MeetWaitStartTimerTrigger()
    {
        GameObject go = transform.Find(@"content/content_meet/ctrlgroup_lable").gameObject;

        if (null != go.GetComponent<MBMeetWaitStartTimer>())
        {
            go.GetComponent<MBMeetWaitStartTimer>().Trigger();
        }
        else
        {
            go.AddComponent<MBMeetWaitStartTimer>();
        }
    }

    /// <summary>
    /// Stops the wait-start timer if one exists; before the first trigger there is nothing to stop.
    /// </summary>
    public void MeetWaitStartTimerStop()
    {
        GameObject go = transform.Find(@"content/content_meet/ctrlgroup_lable").gameObject;

        if (null != go.GetComponent<MBMeetWaitStartTimer>())
        {
            go.GetComponent<MBMeetWaitStartTimer>().Stop();
        }
    }

}

namespace ListItems
{
    /// <summary>
    /// Row payload shown by UITextItem. SortOrder stays 0 unless the two-argument constructor sets
    /// it.
    /// </summary>
    public class TextItemData : DanceGame.ListItemData
    {
        public string Text;
        public int SortOrder = 0;

        public TextItemData(string context)
        {
            this.Text = context;
        }
        public TextItemData(string context, int index)
        {
            this.Text = context;
            this.SortOrder = index;
        }
    }
}
