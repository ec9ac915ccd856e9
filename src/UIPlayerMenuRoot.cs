/*
 * Pop-up menu of actions on another player. OnPreInit fetches PlayerMenuController and creates the
 * dialog. OnPostInit binds the widgets, publishes Instance and registers with the controller;
 * OnRelease and OnDestroy undo the registration. Show stores the target's id and name, shows the
 * name label for the target's gender and rebuilds the button list. It walks the configured Visible
 * entries in order and adds a MenuButtonData only when that entry's friend, room, club or world
 * conditions hold. A Close button always comes last. Each action reads the stored id and name when
 * clicked and then hides the menu.
 */
using UnityEngine;
using LANRAREL;
using System.Collections.Generic;
using Metadata;
using DanceGame;
using Activities;
using ActivityControllers;
using ListItems;
using Gameplay;

public class UIPlayerMenuRoot : MBRootBase
{
    /// <summary>
    /// Dialog name passed to CreateDialog in _CreateDlgChat.
    /// </summary>
    public const string DialogName = "dialog_playerMenu";
    /// <summary>
    /// Told about this root on post-init and told null on release and destroy, so it does not keep
    /// a destroyed root.
    /// </summary>
    private PlayerMenuController _controller;
    /// <summary>
    /// Target of the current menu; the button actions read this field and playername at click time,
    /// not when the list was built.
    /// </summary>
    private long playerid;
    private string playername;
    #region Singleton
    public static UIPlayerMenuRoot Instance{ get; private set; }
    #endregion
    #region UI
    private MBDlgBase _dlg;
    private UILabel Label_nameBoy;
    private UILabel Label_nameGirl;
    private UIListView list_button;
    #endregion
    #region Data
    /// <summary>
    /// Menu configuration read when the object is created: the button captions and the Visible list
    /// that sets which buttons are considered and in what order.
    /// </summary>
    private Metadata.PlayerMenu _PlayerMenuConfig = Metadata.Config.Item<Metadata.PlayerMenu>();
    #endregion
    #region 
    void OnDestroy()
    {
        _controller.SetPlayerMenuRoot(null);
    }
    #endregion
    #region MBRootBase overrides
    protected override void OnPreInit()
    {
        // The controller is fetched before the dialog is created because OnDestroy and OnRelease
        // use it without a null check.
        _controller = UIControllerManager.GetUIController<PlayerMenuController>("UIPlayerMenuController");

        _CreateUIDialog();
    }

    protected override void OnPostInit()
    {
        _InitUIComponent();
        _RegisterEvent();

        // Instance is published only after the widgets are bound, so outside callers never reach a
        // root with unset labels or list.
        Instance = this;
        _controller.SetPlayerMenuRoot(this);
    }

    protected override void OnRelease()
    {
        Instance = null;
        _controller.SetPlayerMenuRoot(null);
    }
    #endregion

    #region public
    /// <summary>
    /// Returns false without showing anything when the dialog was not created or the id is the
    /// local player's own; otherwise it opens the dialog modally and returns true.
    /// </summary>
    public bool Show(long id, Metadata.Gender gender, string name)
    {
        if (_dlg != null && id != LocalPlayer.GetInstance().GetId())
        {
            _dlg.DoModal();

            playername = name;
            playerid = id;
            // A gender other than Female or Male sets neither name text and, through the two calls
            // below, hides both labels.
            switch (gender)
            {
                case Gender.Female:
                    Label_nameGirl.text = name;
                    break;
                case Gender.Male:
                    Label_nameBoy.text = name;
                    break;
            }
            NGUITools.SetActive(Label_nameGirl.gameObject, gender == Metadata.Gender.Female);
            NGUITools.SetActive(Label_nameBoy.gameObject, gender == Metadata.Gender.Male);
            // The list is rebuilt after the stored id and name change, because UpdateUI reads both
            // fields.
            UpdateUI();
            return true;
        }
        return false;
    }

    public void Hide()
    {
        // Does nothing when the dialog could not be created.
        if (_dlg != null)
        {
            _dlg.Show(false);
        }
    }
    #endregion

    #region private
    private void UpdateUI()
    {
        // Clears the previous target's buttons before adding new ones.
        list_button.RemoveAll();
        // Powers of the local player's own club title, kept as a set so each club case can test
        // one operation with Contains.
        HashSet<Metadata.ClubOperation> ops = new HashSet<ClubOperation>(PlayerIdMapper.Instance().GetTitlePowers(PlayerIdMapper.Instance().GetSelfTitle()));
        // clubID and clubPosition start at -1 before FindMember fills them by reference; member
        // stays null when the target has no record, which the invite and recommend cases require.
        long clubID = -1L;
        int clubPosition = -1;
        LANRAREL.Rpcdata.MemberInfo member = PlayerIdMapper.Instance().FindMember(playerid, ref clubID, ref clubPosition);

        // Makes the target the local player's selected player, using whatever FindById returns for
        // the id.
        LocalPlayer.GetInstance().SetSelectedPlayer(ItemRegistry.GetInstance().FindById(playerid));

        // With no Visible list, the loop is skipped and only the Close button is added.
        if (_PlayerMenuConfig.Visible != null)
        {
            Metadata.PopList.RelaionshipType Ship = FriendActionHelper.GetFriendShipByID(playerid);
            UnityEngine.Debug.Log("Ship = " + Ship);
           
            foreach (PlayerMenuVisible i in _PlayerMenuConfig.Visible)
            {
                switch (i)
                {
                    case PlayerMenuVisible.Attention://关注
                        // Attention is offered for attentionMe, blackList and stranger, and cancel
                        // for myAttention or the enum's zero value; any other relationship gets
                        // neither button.
                        if (Ship == Metadata.PopList.RelaionshipType.attentionMe || Ship == Metadata.PopList.RelaionshipType.blackList || Ship == Metadata.PopList.RelaionshipType.stranger)
                        {
                            list_button.AddItem(new MenuButtonData(_PlayerMenuConfig.Attention, () =>
                            {
                                FriendActionHelper.Attention(playerid);
                                Hide();
                            }));
                        }
                        else if (Ship == Metadata.PopList.RelaionshipType.myAttention || Ship == 0)
                        {
                            list_button.AddItem(new MenuButtonData(_PlayerMenuConfig.DelAttention, () =>
                            {
                                FriendActionHelper.CancelAttention(playerid);
                                Hide();
                            }));
                        }
                        break;
                    case PlayerMenuVisible.ChatWith://私聊
                        list_button.AddItem(new MenuButtonData(_PlayerMenuConfig.ChatWith, () =>
                        {
                            // The whisper input does not show in button mode, so the chat is opened
                            // to mini mode before the whisper target is set.
                            if (UIChatRoot.Instance.Mode == ActivityControllers.ChatMode.BUTTON)
                            {
                                UIChatRoot.Instance.Mode = ActivityControllers.ChatMode.MINI;
                            }
                            UIChatRoot.Instance.SetWhisper(playername);
                            Hide();
                            // After the whisper is set, the menu is hidden and the zone dialogs up
                            // to MaxZoneIndex are closed. The club, chapter and arena menus are
                            // then collapsed where their controllers exist.
                            DialogManager.Instance().CloseZoneDialogs(DialogManager.Instance().MaxZoneIndex);

                            /*点击私聊收起Club菜单*/
                            ClubController mainController = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
                            if (mainController != null)
                            {
                                mainController.ToggleMain(false);
                            }

                            /*点击私聊收起chapter的菜单*/
                            ChapterController chapterController = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
                            if (chapterController != null)
                            {
                                chapterController.HideAll();
                            }
                            StarArenaController staController = UIControllerManager.GetUIController<StarArenaController>("UIStarArenaController");
                            if (staController != null)
                            {
                                staController.StartRoutine();
                            }
     
                        }));
                        break;
                    case PlayerMenuVisible.Demise://禅让
                        // Offered only while the room phase is neither StarLobby nor StarIOS, both
                        // registries exist, the local player's record has layout 3, and the target
                        // has a record in NoteRegistry.
                        if (NoteRegistry.GetInstance() != null && RoomState.GetInstance() != null && RoomState.GetInstance().GetPlayPhase() != RoomMode.StarLobby && RoomState.GetInstance().GetPlayPhase() != RoomMode.StarIOS)
                        {
                            RankPlayer myRoleResult = NoteRegistry.GetInstance().FindPlayer(LocalPlayer.GetInstance().GetId());
                            if (myRoleResult != null && myRoleResult.layout == 3)
                            {
                                RankPlayer playerRoleResult = NoteRegistry.GetInstance().FindPlayer(playerid);
                                if (playerRoleResult != null)
                                {
                                    list_button.AddItem(new MenuButtonData(_PlayerMenuConfig.Demise, () =>
                                    {
                                        // The room operation carries the target id in argument1.
                                        ProtocolSender.SendCommand(new LANRAREL.RoomOperate() { oper = 21, argument1 = playerid });
                                        Hide();
                                    }));
                                }
                            }
                        }
                        break;
                    case PlayerMenuVisible.DelPlayer://请离
                        if (NoteRegistry.GetInstance() != null)
                        {
                            // Same layout check on the local player as the previous case, but with
                            // no phase check; the target only has to be found in ItemRegistry.
                            RankPlayer roleResult = NoteRegistry.GetInstance().FindPlayer(LocalPlayer.GetInstance().GetId());
                            if (roleResult != null && roleResult.layout == 3)
                            {
                                Player playerRoleResult = ItemRegistry.GetInstance().FindById(playerid);
                                if (playerRoleResult != null)
                                {
                                    list_button.AddItem(new MenuButtonData(_PlayerMenuConfig.DelPlayer, () =>
                                    {
                                        RequestSender.SendKickOut(playerid);
                                        Hide();
                                    }));
                                }
                            }
                        }
                        break;
                    case PlayerMenuVisible.Detail://详细资料
                        list_button.AddItem(new MenuButtonData(_PlayerMenuConfig.Detail, () =>
                        {
                            // Unlike the chat action, the chapter controller here is used without
                            // a null check.
                            UIControllerManager.GetUIController<ChapterController>("UIChapterController").HideAll();

                            StarArenaController staController = UIControllerManager.GetUIController<StarArenaController>("UIStarArenaController");
                            if (staController != null)
                            {
                                staController.StartRoutine();
                            }

                            PersonalInfoController ctr = UIControllerManager.GetUIController<PersonalInfoController>("UIPersonalInfoController");
                            // Passes the target id to the personal-info controller through
                            // SetLoverId before the menu hides.
                            ctr.SetLoverId(playerid);

                            Hide();
                        }));
                        break;
                    case PlayerMenuVisible.Lover:
                        // The lover request is offered only while LoverId returns 0.
                        if (LocalPlayer.GetInstance().LoverId() == 0L)
                        {
                            list_button.AddItem(new MenuButtonData(_PlayerMenuConfig.Lover, () =>
                            {
                                CoupleManager.Instance().ApplyForLoverRelation(playerid);
                                Hide();
                            }));
                        }
                        break;
                    case PlayerMenuVisible.MakeClubMaster://社长
                        // Each club case requires the matching power in ops and the target being
                        // in the local player's own club with a member record. This one also needs
                        // the target's title to equal 2.
                        if (ops.Contains(ClubOperation.SetMaster) && clubID == PlayerIdMapper.Instance().GetFactionId() && member != null && member.title == 2)
                        {
                            list_button.AddItem(new MenuButtonData(_PlayerMenuConfig.MakeClubMaster, () =>
                           {
                               // The request is sent, and the menu hidden, only from OnOk. Opening
                               // the confirmation leaves the menu up, and nothing here hides it
                               // when the popup is closed another way.
                               PopupMessage data = SysMessageController.Popup(string.Format(PlayerIdMapper.Instance().GetStrings().promptConfirm, playername, PlayerIdMapper.Instance().GetTitleName(ClubTitle.Master, PlayerIdMapper.Instance().GetFactionId())), PopupMessage.MessageBoxStyle.Confirm);
                               data.OnOk = (userdata) =>
                               {
                                   RequestSender.SendFactionAbdicate(1, playerid);
                                   Hide();
                               };
                           }));
                        }
                        break;
                    case PlayerMenuVisible.MakeClubMember:
                        // The title comparison is numeric: with an own title of 1, a target with
                        // title 2 gets the button, but a target with title 3 never does because of
                        // the != 3 test.
                        if (ops.Contains(ClubOperation.SetMember) && clubID == PlayerIdMapper.Instance().GetFactionId() && member != null && member.title != 3 && member.title > (int)PlayerIdMapper.Instance().GetSelfTitle())
                        {
                            list_button.AddItem(new MenuButtonData(_PlayerMenuConfig.MakeClubMember, () =>
                            {
                                PopupMessage data = SysMessageController.Popup(string.Format(PlayerIdMapper.Instance().GetStrings().depromptConfirm, playername, PlayerIdMapper.Instance().GetTitleName(ClubTitle.Member, PlayerIdMapper.Instance().GetFactionId())), PopupMessage.MessageBoxStyle.Confirm);
                                data.OnOk = (userdata) =>
                                {
                                    // Sends the target id with appointment value 3.
                                    RequestSender.SendFactionAppoint(playerid, 3);
                                    Hide();
                                };
                            }));
                        }
                        break;
                    case PlayerMenuVisible.MakeClubMinister:
                        // Offered for a target whose title is 3 or more, and sends appointment
                        // value 2 after confirmation.
                        if (ops.Contains(ClubOperation.SetMinister) && clubID == PlayerIdMapper.Instance().GetFactionId() && member != null && member.title >= 3)
                        {
                            list_button.AddItem(new MenuButtonData(_PlayerMenuConfig.MakeClubMinister, () =>
                           {
                               PopupMessage data = SysMessageController.Popup(string.Format(PlayerIdMapper.Instance().GetStrings().promptConfirm, playername, PlayerIdMapper.Instance().GetTitleName(ClubTitle.Minister, PlayerIdMapper.Instance().GetFactionId())), PopupMessage.MessageBoxStyle.Confirm);
                               data.OnOk = (userdata) =>
                               {
                                   RequestSender.SendFactionAppoint(playerid, 2);
                                   Hide();
                               };
                           }));
                        }
                        break;
                    case PlayerMenuVisible.ExpelMember://开除
                        // Needs the Fire power and a target whose title value is greater than the
                        // local player's own. The prompt is formatted with the target's name only.
                        if (ops.Contains(ClubOperation.Fire) && clubID == PlayerIdMapper.Instance().GetFactionId() && member != null && member.title > (int)PlayerIdMapper.Instance().GetSelfTitle())
                        {
                            list_button.AddItem(new MenuButtonData(_PlayerMenuConfig.ExpelMember, () =>
                           {
                               PopupMessage data = SysMessageController.Popup(string.Format(PlayerIdMapper.Instance().GetStrings().dismisssConfirm, playername), PopupMessage.MessageBoxStyle.Confirm);
                               data.OnOk = (userdata) =>
                               {
                                   RequestSender.SendFactionExpel(playerid);
                                   Hide();
                               };
                           }));
                        }
                        break;
                    case PlayerMenuVisible.ClubInvite://邀请入星团
                        // Invite and recommend are offered only when the local player has a club,
                        // the target is not in that club and has no member record.
                        if (!PlayerIdMapper.IsNoFaction(PlayerIdMapper.Instance().GetFactionId()) && clubID != PlayerIdMapper.Instance().GetFactionId() && ops.Contains(ClubOperation.Invite) && member == null)
                        {
                            list_button.AddItem(new MenuButtonData(_PlayerMenuConfig.ClubInvite, () =>
                            {
                                // Passes both the stored id and name, with the value 2, to the
                                // invite request.
                                RequestSender.SendFactionInvite(playerid, playername, 2);
                                Hide();
                            }));
                        }
                        break;
                    case PlayerMenuVisible.ClubRecommend:
                        // Same conditions as the invite case, except that it needs the Recommend
                        // power.
                        if (!PlayerIdMapper.IsNoFaction(PlayerIdMapper.Instance().GetFactionId()) && clubID != PlayerIdMapper.Instance().GetFactionId() && ops.Contains(ClubOperation.Recommend) && member == null)
                        {
                            list_button.AddItem(new MenuButtonData(_PlayerMenuConfig.ClubRecommend, () =>
                           {
                               RequestSender.SendFactionRecommend(playerid);
                               Hide();
                           }));
                        }
                        break;
                    case PlayerMenuVisible.FindTA://寻找他
                        // Because && binds tighter than ||, in a RoleCreateRoom world the button
                        // is always added. In a WaitRoom world it is added only when the target is
                        // neither in NoteRegistry nor found by LookerManager.
                        if (WorldBase.Current().WorldType() == Metadata.WorldType.RoleCreateRoom ||
                            WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom
                            && NoteRegistry.GetInstance().FindPlayer(playerid) == null
                            && LookerManager.Instance().Find(playerid) == null)
                        {
                            list_button.AddItem(new MenuButtonData(_PlayerMenuConfig.FindTA, () =>
                            {
                                // The reply handler ignores replies for another role id. A room id
                                // of 0 shows a system message by its id; any other id enters that
                                // room without a password.
                                FriendActionHelper.FindTheOtherSide(playerid, (LANRAREL.GetPlayerPosition_Re msg) =>
                                {
                                    if (msg.dstroleid == playerid)
                                    {
                                        if (msg.roomid != 0)
                                        {
                                            RequestSender.EnterRoomWithoutPassword(msg.roomid);
                                        }
                                        else
                                        {
                                            SysMessageController.PopupById(1444);
                                        }
                                    }
                                });
                                // Hides right after sending the request, so the reply arrives with
                                // the menu closed.
                                Hide();
                            }));
                        }
                        break;
                    case PlayerMenuVisible.RideTogather:
                        if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom)
                        {
                            // The action found here is stored when the list is built; a later
                            // click starts that stored action, not a fresh lookup.
                            NonDanceActionInteractiveTemplate temp = NonDanceActionManager.Instance().FindDisplayedItemAction();
                            if (temp != null)
                            {
                                list_button.AddItem(new MenuButtonData(_PlayerMenuConfig.RideTogather, () =>
                               {
                                    string errmsg = string.Empty;
                                   // TryStart reports failure through errmsg; a non-empty message
                                   // is shown in a popup, and the menu is hidden either way.
                                   NonDanceActionManager.Instance().TryStart(temp, out errmsg);
                                   if (!string.IsNullOrEmpty(errmsg))
                                   {
                                       SysMessageController.Popup(errmsg);
                                   }
                                   Hide();
                               }));
                            }
                        }
                        break;
                }
            }
        }
        // Added after the loop and outside the Visible check, so every menu ends with a Close
        // button.
        list_button.AddItem(new MenuButtonData(_PlayerMenuConfig.Close, () =>
        {
            Hide();
        }));
    }
    private void _CreateUIDialog()
    {
        _CreateDlgChat();
    }

    private void _CreateDlgChat()
    {
        // When CreateDialog returns null, _dlg stays null; Show then returns false and Hide does
        // nothing.
        GameObject dlg = CreateDialog<MBDlgBase>(DialogName);
        if (dlg != null)
        {
            _dlg = dlg.GetComponent<MBDlgBase>();
        }
    }

    private void _InitUIComponent()
    {
        _InitDlgChat();
    }

    private void _InitDlgChat()
    {
        if (_dlg != null)
        {
            Label_nameBoy = _dlg.GetDlgItem<UILabel>("Label_nameBoy");
            Label_nameGirl = _dlg.GetDlgItem<UILabel>("Label_nameGirl");
            list_button = _dlg.transform.GetChildComponent<UIListView>("list_button");
            // Setting the default item type and its prefab type makes every MenuButtonData added
            // to this list render through UIInfoItem.
            list_button.DefaultItemType = "item_button";
            list_button.SetPrefabType<UIInfoItem>("item_button");
        }
    }

    private void _RegisterEvent()
    {
    }

    private void OnClickBack(GameObject go)
    {
    }
    #endregion
}
