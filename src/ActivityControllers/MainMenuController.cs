/*
 * Drives a main-menu overlay made of a left slide-out list of menu entries, a right slide-out list
 * of character actions, a task-guide button and a player picker for actions aimed at another
 * player. SetupMainMenu_Left wires the dialogs, builds both lists and registers them with
 * ListItemBindingRegistry; until it runs, most show, hide and state methods return without effect.
 * Left entries come from the MainMenu config and are cached in the static ActionsSpand, with
 * handlers looked up in the static sItemCommands, so the cache outlives a controller instance
 * until BackToLogin clears it. Clicking an action runs OnActions, which either starts it at once
 * or, for an interactive action, opens the social list and finishes in
 * NotifyInteractiveActionOneSelected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using App.Layout;
using DanceGame;
using Gameplay;
using ListItems;

namespace ActivityControllers
{
    public partial class MainMenuController : ControllerBase
    {
        public static string[] DianxinPakcageName = { "", "laohu", "lt", "91", "360", "uc", "xiaomi", "wdj", "dangle", "bddk" };

        /// <summary>
        /// Dialog and widget fields stay null until SetupMainMenu_Left or SetupMainMenu_Social
        /// assigns them, which is why most methods below null-check them first.
        /// </summary>
        private MBDlgBase dlg_左栏菜单;
        private MBDlgBase dlg_右栏菜单;
        private MBDlgBase dlg_任务活动;
        private MBDlgBase dlg_社交列表;
        private UIButton item_任务按钮;
        private GameObject item_任务按钮_已完成;
        private GameObject item_任务按钮_新任务;
        private GameObject item_任务按钮_进行中;
        private UIListView list_左栏;
        private UIListView list_右栏;
        private UIListView list_社交列表;
        private TweenPosition popregion_左栏菜单;
        private TweenPosition popregion_右栏弹出菜单;
        /// <summary>
        /// Chooses the template set that fills the right list: true uses single templates and false
        /// uses interactive ones. It starts true and is changed through MeunMenuForward, which
        /// rebuilds the list.
        /// </summary>
        private bool _bDancingMode = true;
        /// <summary>
        /// RefreshCommandButtons passes this flag to _pUIMainMeunRoot.SetActionState together with
        /// the current popup state.
        /// </summary>
        private bool _bActionState;
        private UIMainMenuRoot _pUIMainMeunRoot;
        /// <summary>
        /// Read and written only through IdExecuteIndex, whose setter accepts only positive values,
        /// so this stays above zero.
        /// </summary>
        private int _wndIndex = 2;
        private Metadata.NonDanceActionInteractiveTemplate _selectedRadioActionItem;
        /// <summary>
        /// Condition list handed to DialogManager when ShowActionMenu registers the action menu's
        /// visibility rule; the constructor seeds it with HasActiveBackHandler.
        /// </summary>
        public List<DialogManager.Condition2> ActionsBuyArray = new List<DialogManager.Condition2>();
        /// <summary>
        /// Static dispatch table from menu item type to click handler, shared by all instances and
        /// filled by UIMainMenu_AddGuide.
        /// </summary>
        private static Dictionary<Metadata.MainMenu.ItemType, ConnectionOptions.OnCommand> sItemCommands = new Dictionary<Metadata.MainMenu.ItemType, ConnectionOptions.OnCommand>();
        /// <summary>
        /// Static cache of the left-menu entries; null means SetupMainMenu_Items must rebuild it
        /// from config.
        /// </summary>
        private static ConnectionOptions[] ActionsSpand = null;
        private static Dictionary<string, bool> m_DlgReleaseTrack = new Dictionary<string, bool>();

        public MainMenuController()
            : base("UIMainMenuController")
        {
            // The dictionary is static and Dictionary.Add throws ArgumentException on a duplicate
            // key, so clearing first lets a second controller instance be constructed without
            // failing.
            m_DlgReleaseTrack.Clear();
            m_DlgReleaseTrack.Add("dialog_chat", true);
            // Both subscriptions go on shared events and keep this instance referenced;
            // Unsubscribe removes exactly these two.
            FocusHelper.onFocusTypeChanged += OnBeginDance;
            _bDancingMode = true;
            NonDanceActionManager.Instance().Refreshed += SyncCommonActionNumSync;
            ActionsBuyArray.Add(new DialogManager.Condition2(DialogManager.Instance().HasActiveBackHandler));
        }

        /// <summary>
        /// Detaches the handlers added in the constructor. Without it the focus helper and the
        /// action manager keep invoking this instance after it is discarded.
        /// </summary>
        public override void Unsubscribe()
        {
            FocusHelper.onFocusTypeChanged -= OnBeginDance;
            NonDanceActionManager.Instance().Refreshed -= SyncCommonActionNumSync;
        }

        /// <summary>
        /// Redraws every item of the right list, but only when the list exists and is active. It
        /// runs through SyncCommonActionNumSync whenever NonDanceActionManager raises Refreshed.
        /// </summary>
        private void HiLightRenewItemGlitter()
        {
            if (null != list_右栏 && list_右栏.gameObject.activeSelf)
            {
                foreach (ListItemProxy item in list_右栏)
                    item.RefreshItemUI();
            }
        }

        /// <summary>
        /// Callback for the visibility rule registered in ShowActionMenu. A true argument hides
        /// dlg_右栏菜单; false shows it again and also collapses the action popup if it was open.
        /// </summary>
        private void HideOtherControllerPanel(bool state)
        {
            if (state)
                dlg_右栏菜单.Show(false);
            else
            {
                dlg_右栏菜单.Show(true);
                if (ActionMenuShow)
                    ActionMenuHide();
            }
        }

        /// <summary>
        /// Focus-change handler. Outside a PlayRoom world, when focus turns to Dance, both
        /// slide-outs are collapsed; inside a PlayRoom nothing changes.
        /// </summary>
        private void OnBeginDance()
        {
            if (WorldBase.Current().WorldType() != Metadata.WorldType.PlayRoom)
                if (FocusHelper.FocusType == FocusHelper.FocusType2.Dance)
                {
                    MainMenuHide();
                    ActionMenuHide();
                }
        }

        public override IEnumerator CreateRoutine()
        {
            return DialogManager.Instance().EnsureUI(typeof(UIMainMenuRoot));
        }

        /// <summary>
        /// Needs _pUIMainMeunRoot, which SetupMainMenu_Left assigns; the three parts are switched
        /// left dialog first, then the action dialog, then dlg_任务活动.
        /// </summary>
        public void ShowMainMenu(bool state)
        {
            if (null != _pUIMainMeunRoot)
            {
                ShowMainMenu_Left(state);
                ShowActionMenu(state);
                ShowMainMenu_Right(state);
            }
        }

        public void ShowMainMenu_Right(bool state)
        {
            if (null != dlg_任务活动)
                dlg_任务活动.Show(state);
        }

        /// <summary>
        /// After toggling, IsReady refreshes the task badge; when hiding, IsReady sees the dialog
        /// hidden and leaves the badges as they were.
        /// </summary>
        public void ShowMainMenu_Left(bool state)
        {
            if (null != dlg_左栏菜单)
            {
                dlg_左栏菜单.Show(state);
                IsReady();
            }
        }

        /// <summary>
        /// Hides the base member with new and does not report readiness: it picks which task badge
        /// is shown, in the priority Completed, then NewTask, then InProgress. Example: one
        /// completed task and one in progress show only the completed badge. With no task in any of
        /// the three states the whole button is hidden, and nothing changes while dlg_左栏菜单 is
        /// hidden.
        /// </summary>
        public new void IsReady()
        {
            if (dlg_左栏菜单.IsShow())
            {
                if (TaskManager.Instance.GetTasks().Values.Any(e => e.State == TaskState2.Completed))
                {
                    NGUITools.SetActive(item_任务按钮.gameObject, true);
                    NGUITools.SetActive(item_任务按钮_已完成, true);
                    NGUITools.SetActive(item_任务按钮_新任务, false);
                    NGUITools.SetActive(item_任务按钮_进行中, false);
                }
                else if (TaskManager.Instance.GetTasks().Values.Any(e => e.State == TaskState2.NewTask))
                {
                    NGUITools.SetActive(item_任务按钮.gameObject, true);
                    NGUITools.SetActive(item_任务按钮_已完成, false);
                    NGUITools.SetActive(item_任务按钮_新任务, true);
                    NGUITools.SetActive(item_任务按钮_进行中, false);
                }
                else if (TaskManager.Instance.GetTasks().Values.Any(e => e.State == TaskState2.InProgress))
                {
                    NGUITools.SetActive(item_任务按钮.gameObject, true);
                    NGUITools.SetActive(item_任务按钮_已完成, false);
                    NGUITools.SetActive(item_任务按钮_新任务, false);
                    NGUITools.SetActive(item_任务按钮_进行中, true);
                }
                else
                {
                    NGUITools.SetActive(item_任务按钮.gameObject, false);
                    NGUITools.SetActive(item_任务按钮_已完成, false);
                    NGUITools.SetActive(item_任务按钮_新任务, false);
                    NGUITools.SetActive(item_任务按钮_进行中, false);
                }
            }
        }

        /// <summary>
        /// Showing registers the rule under the key "MainMenu.ActionMenu" with ActionsBuyArray and
        /// HideOtherControllerPanel; hiding unregisters the same key. Both paths then push the
        /// popup state to the root.
        /// </summary>
        public void ShowActionMenu(bool state)
        {
            if (null != dlg_右栏菜单)
            {
                dlg_右栏菜单.Show(state);
                if (state)
                    DialogManager.Instance().RegisterVisibilityRule("MainMenu.ActionMenu", ActionsBuyArray, new DialogManager.VisibilityChangedHandler(HideOtherControllerPanel));
                else
                    DialogManager.Instance().UnregisterVisibilityRule("MainMenu.ActionMenu");
                RefreshCommandButtons();
            }
        }

        /// <summary>
        /// The dialogs and lists must be assigned before SetupActionMenu_Items and
        /// SetupMainMenu_Items run, because both skip filling when their list field is null. Ready
        /// mirrors whether a root was passed in.
        /// </summary>
        public void SetupMainMenu_Left(MBDlgBase dlgLeftMenu, MBDlgBase dlgRightMenu, MBDlgBase dlgAcitivty, UIMainMenuRoot pUIMainMenu)
        {
            dlgLeftMenu.Root.LifeTime = -1f;
            dlg_左栏菜单 = dlgLeftMenu;
            list_左栏 = dlg_左栏菜单.GetDlgItem<UIListView>("listDynamic_left");
            list_左栏.SetPrefabType<UIMenuListItem>("item_left");
            list_左栏.DefaultItemType = "item_left";
            popregion_左栏菜单 = list_左栏.GetComponent<TweenPosition>();

            dlg_右栏菜单 = dlgRightMenu;
            list_右栏 = dlg_右栏菜单.GetDlgItem<UIListView>("listDynamic_right");
            list_右栏.SetPrefabType<UIMenuListItem>("item_right");
            list_右栏.DefaultItemType = "item_right";
            // The right tween sits on the list's parent while the left tween sits on the list
            // itself; MainMenuShow and ActionMenuShow read the position of those same transforms.
            popregion_右栏弹出菜单 = list_右栏.transform.parent.GetComponent<TweenPosition>();

            _pUIMainMeunRoot = pUIMainMenu;
            if (_pUIMainMeunRoot == null)
            {
                Ready = false;
            }
            else
            {
                Ready = true;
            }
            SetupActionMenu_Items();
            SetupMainMenu_Items();
            dlg_任务活动 = dlgAcitivty;

            // These click handlers only notify PlayerGuideManager; the panels themselves are slid
            // by the buttons, which MainMenuSwitchLeft and MainMenuSwitchRight trigger directly.
            dlg_左栏菜单.GetEventHandler("ImageButton_left").onClick += SpandMenuHide;
            dlg_右栏菜单.GetEventHandler("ImageButton_right").onClick += SpandActionMenuHide;

            item_任务按钮 = dlg_左栏菜单.GetDlgItem<UIButton>("ctrlgroup_taskGuide/Button_taskGuide");
            // Assigning with = replaces any click listener already on this object's
            // UIEventListener rather than adding to it.
            UIEventListener.Get(item_任务按钮.gameObject).onClick = OnTaskGuideClick;
            item_任务按钮_已完成 = dlg_左栏菜单.GetDlgItem("ctrlgroup_taskGuide/ctrlgroup_completed");
            item_任务按钮_新任务 = dlg_左栏菜单.GetDlgItem("ctrlgroup_taskGuide/ctrlgroup_newTask");
            item_任务按钮_进行中 = dlg_左栏菜单.GetDlgItem("ctrlgroup_taskGuide/ctrlgroup_inProgress");

            // The predicates let guide steps locate an entry in each list; MatchMenuItem and
            // MatchActionItem compare the guide's id against the entry's model.
            ListItemBindingRegistry.Instance().RegisterBinding("MainMenu", list_左栏, new ListItemBindingRegistry.ItemMatchPredicate(MatchMenuItem), null, null);
            ListItemBindingRegistry.Instance().RegisterBinding("ActionMenu", list_右栏, new ListItemBindingRegistry.ItemMatchPredicate(MatchActionItem), null, null);
        }

        /// <summary>
        /// With a null dialog, list_社交列表 stays unset and SetupActionMenu_Player_State, which
        /// requires dlg_社交列表, never opens a picker.
        /// </summary>
        public void SetupMainMenu_Social(MBDlgBase dlgSocial)
        {
            dlg_社交列表 = dlgSocial;
            if (null != dlg_社交列表)
            {
                list_社交列表 = dlg_社交列表.GetDlgItem<UIListView>("list_socialCategory");
                list_社交列表.SetPrefabType<UIRoomPlayerList>("item_detail");
                list_社交列表.DefaultItemType = "item_detail";
                // Hiding the dialog empties the list so the next opening rebuilds it from the
                // current room.
                dlg_社交列表.EventDialogHide += SocialDlgHide;
            }
        }

        /// <summary>
        /// Handles the back key as a chain that stops at the first taker: top-zone dialogs, then
        /// normal-zone dialogs, each asked through BackButtonHandler until one returns true. If
        /// none takes it, any open slide-out is collapsed, both in the same press when both are
        /// open, and only when nothing reacted does the quit prompt appear.
        /// </summary>
        public void BackButtonKeyHandler()
        {
            bool beback = false;
            foreach (MBDlgBase one in DialogManager.Instance().GetZoneDialogs(MBDialog.DialogZone.Top))
            {
                if (!one.BackButtonHandler())
                    continue;
                else
                {
                    beback = true;
                    break;
                }
            }
            if (beback == false)
            {
                foreach (MBDlgBase one in DialogManager.Instance().GetZoneDialogs(MBDialog.DialogZone.Normal))
                {
                    if (!one.BackButtonHandler())
                        continue;
                    else
                    {
                        beback = true;
                        break;
                    }
                }
            }
            if (beback == false)
            {
                if (MainMenuShow)
                {
                    MainMenuSwitchLeft();
                    beback = true;
                }
                if (ActionMenuShow)
                {
                    MainMenuSwitchRight();
                    beback = true;
                }
            }

            if (!beback)
            {
                OnQuitGameButtonClick();
            }
        }

        /// <summary>
        /// Re-pushes the state on every call so the root's buttons track the popup even while its
        /// tween is moving it.
        /// </summary>
        public void Update()
        {
            RefreshCommandButtons();
        }

        public void HandleOnDancing()
        {
            LocalPlayer.GetInstance().SetControlEnabled(false, true);
        }

        /// <summary>
        /// Stores the flag and pushes it to the root immediately together with the current popup
        /// state.
        /// </summary>
        public void SetMainMenu(bool state)
        {
            _bActionState = state;
            RefreshCommandButtons();
        }

        public void SetMenuVisible(bool state)
        {
            ShowMainMenu(state);
        }

        /// <summary>
        /// Inverted wrapper: DisableMenu(true) hides all three parts, DisableMenu(false) shows
        /// them.
        /// </summary>
        public void DisableMenu(bool disable)
        {
            ShowMainMenu(!disable);
        }

        private void RefreshCommandButtons()
        {
            if (null != _pUIMainMeunRoot)
            {
                _pUIMainMeunRoot.SetActionState(_bActionState, ActionMenuShow);
            }
        }

        /// <summary>
        /// Rebuilds the picker from scratch: room players from NoteRegistry, then lookers tagged
        /// with the Leader role, skipping the local player in both. Example: three room players
        /// including yourself plus one looker give three rows.
        /// </summary>
        private void SetupSocialList()
        {
            if (null != list_社交列表)
            {
                list_社交列表.RemoveAll();
                foreach (RankPlayer player in NoteRegistry.GetInstance().GetPlayers())
                {
                    if (LocalPlayer.GetInstance().GetId() != player.Id)
                    {
                        var tmp = new RoomPlayerData { PlayerId = player.Id, PlayerName = player.Name };
                        list_社交列表.AddItem(tmp);
                    }
                }
                foreach (RankPlayer player in LookerManager.GetInstance().GetLookers())
                {
                    if (LocalPlayer.GetInstance().GetId() != player.Id)
                    {
                        var tmp = new RoomPlayerData { PlayerId = player.Id, PlayerName = player.Name, Role = RoomPlayerData.PlayerRole.Leader };
                        list_社交列表.AddItem(tmp);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the requested state differs from the dialog's visibility. Opening
        /// rebuilds the list and shows it modally when it has at least one row; an empty list shows
        /// the no-player message instead and the dialog stays hidden.
        /// </summary>
        private void SetupActionMenu_Player_State(bool state)
        {
            if (null != dlg_社交列表 && dlg_社交列表.IsShow() != state)
            {
                if (!state)
                {
                    dlg_社交列表.Show(false);
                }
                else
                {
                    SetupSocialList();
                    if (null != list_社交列表 && list_社交列表.Length > 0)
                        dlg_社交列表.DoModal();
                    else
                        SysMessageController.Popup(NonDanceActionManager.Instance().GetMsgConfig().error_no_player_in_room, PopupMessage.MessageBoxStyle.Default, true);
                }
            }
        }

        /// <summary>
        /// Shows a confirm popup; onSwitch runs only when OK is pressed and ignores the popup's
        /// context. A null onSwitch gives a popup that does nothing on OK.
        /// </summary>
        private void ShowConfirm(string text, SwitchAction onSwitch)
        {
            PopupMessage msg = SysMessageController.Popup(text, PopupMessage.MessageBoxStyle.Confirm);
            if (onSwitch != null)
            {
                msg.OnOk = context => onSwitch();
            }
        }

        /// <summary>
        /// Only Offline takes the offline path; every other network state is treated as online.
        /// </summary>
        public void OnQuitGameButtonClick()
        {
            if (Game.Instance.NetworkState == LANRAREL.NetworkState.Offline)
            {
                OfflineQuit();
                return;
            }
            OnlineQuit();
        }

        /// <summary>
        /// Online: a wait-room world offers going back to the hall, a play room offers logging out.
        /// The wait room is checked first, and with neither instance present no popup appears.
        /// </summary>
        private void OnlineQuit()
        {
            if (WaitRoomWorld.Instance != null)
                ShowConfirm(ErrorMessages.Instance().CommonStrings.switch_to_waithall, BackToWaitHall);
            else if (PlayRoomScene.Instance != null)
                ShowConfirm(ErrorMessages.Instance().CommonStrings.switch_to_login, BackToLogin);
        }

        /// <summary>
        /// Offline differs from online only in the play-room case, where confirming quits the
        /// application.
        /// </summary>
        private void OfflineQuit()
        {
            if (WaitRoomWorld.Instance != null)
                ShowConfirm(ErrorMessages.Instance().CommonStrings.switch_to_waithall, BackToWaitHall);
            else if (PlayRoomScene.Instance != null)
                ShowConfirm(ErrorMessages.Instance().CommonStrings.quit_game, QuitGame);
        }

        /// <summary>
        /// Rebuilds the right list for the current mode. Each entry carries its template as
        /// SwitchModel, OnActions as handler and Kind Action, so MatchActionItem can find it by
        /// template id.
        /// </summary>
        private void SetupActionMenu_Items()
        {
            if (null != list_右栏)
            {
                list_右栏.RemoveAll();
                if (_bDancingMode)
                {
                    foreach (Metadata.NonDanceActionSingleTemplate template in NonDanceActionManager.Instance().GetSingleTemplates())
                    {
                        var tmp = new ConnectionTask
                        {
                            Options = new ConnectionOptions
                            {
                                Name = template.command,
                                SwitchModel = template,
                                ActionHandler = OnActions,
                                IconUrl = template.icon_path,
                                Kind = MenuActionKind.Action,
                            }
                        };
                        list_右栏.AddItem<ConnectionRangeBehaviour>(tmp);
                    }
                    ListItemBindingRegistry.Instance().ReleaseListView(list_右栏);
                }
                else
                {
                    // Each set is indexed by the local player's gender as an integer, with slot
                    // index+2 as a fallback. Example: gender value 1 with templates[1] null and
                    // templates[3] set uses templates[3]; both null skips the set. Templates with
                    // need_tool are left out as well.
                    foreach (Metadata.NonDanceActionInteractiveTemplate[] templates in NonDanceActionManager.Instance().GetInteractiveTemplateSets())
                    {
                        int index = (int)LocalPlayer.GetInstance().CurrentGender();
                        if (templates[index] == null && templates[index + 2] == null)
                            continue;
                        if (templates[index] == null)
                            index += 2;
                        if (templates[index].need_tool)
                            continue;
                        var tmp = new ConnectionTask
                        {
                            Options = new ConnectionOptions
                            {
                                Name = templates[index].command,
                                SwitchModel = templates[index],
                                ActionHandler = OnActions,
                                IconUrl = templates[index].icon_path,
                                Kind = MenuActionKind.Action,
                            }
                        };
                        list_右栏.AddItem<ConnectionRangeBehaviour>(tmp);
                    }
                    UnityEngine.Debug.Log("Interactive Action: " + list_右栏.Length);
                    ListItemBindingRegistry.Instance().ReleaseListView(list_右栏);
                }
                list_右栏.MoveToItem(0, -1f, 0f);
                RefreshCommandButtons();
            }
        }

        /// <summary>
        /// The cache is built once when null and then copied into the left list on every call; the
        /// cache is built even if list_左栏 is null.
        /// </summary>
        private void SetupMainMenu_Items()
        {
            // Null on first use or after BackToLogin, so both the dispatch table and the entries
            // are rebuilt from current config and network state.
            if (ActionsSpand == null)
            {
                UIMainMenu_AddGuide();
                UIMainMenu_UpdateItems();
            }
            if (null != list_左栏)
            {
                list_左栏.RemoveAll();
                foreach (var item in ActionsSpand)
                {
                    var tmp = new ConnectionTask { Options = item };
                    list_左栏.AddItem(tmp);
                }
                ListItemBindingRegistry.Instance().ReleaseListView(list_左栏);
            }
        }

        private void SyncCommonActionNumSync()
        {
            HiLightRenewItemGlitter();
        }

        /// <summary>
        /// Toggle pattern used by most openers: the same entry opens the view when hidden and
        /// closes it when shown by passing the negation of the current state.
        /// </summary>
        private static void OpenPackageUIDlg(object Context)
        {
            ItemBagController itemBag = UIControllerManager.GetUIController<ItemBagController>("UIItemBagController");
            itemBag.SetBagShown(!itemBag.IsBagDialogShown());
        }

        private static void OpenShopUIDlg(object Context)
        {
            ShopController shopBag = UIControllerManager.GetUIController<ShopController>("UIShopController");
            shopBag.SetShopOpen(!shopBag.IsReady());
        }

        /// <summary>
        /// Shows or hides the rank view with the negation of rank.Name(), always on the
        /// LineFriendStagePoint table.
        /// </summary>
        private static void OpenAchievementUIDlg(object Context)
        {
            RankController rank = UIControllerManager.GetUIController<RankController>("UIRankController");
            UnityEngine.Debug.Log("****Get Line friend*****");
            rank.ShowRank(!rank.Name(), RankManager.RankTable.LineFriendStagePoint);
        }

        private static void OnInteractiveFriendOpen(object Context)
        {
            SocialController social = UIControllerManager.GetUIController<SocialController>("UISocialController");
            social.OpenSocial(!social.IsSocialVisible());
        }

        /// <summary>
        /// When the social controller is not ready it logs a millisecond timestamp and requests the
        /// platform friend list with arguments 1 and 10; otherwise it only calls social.Name().
        /// </summary>
        private static void OnLineFriendOpen(object Context)
        {
            SocialController social = UIControllerManager.GetUIController<SocialController>("UISocialController");
            if (!social.IsReady())
            {
                DebugLog.LogFormat("UIMainMenuController：OnLineFriendOpen---start FetchPlatformFriendList time:{0}", (DateTime.Now - DateTime.Parse("1970-1-1")).TotalMilliseconds.ToString());

                ApiManager.PlatformApi.FetchPlatformFriendList(1, 10);
            }
            else
            {
                social.Name();
            }
        }

        private static void OnTaskOpen(object Context)
        {
            TaskController task = UIControllerManager.GetUIController<TaskController>("UITaskController");
            task.ShowTask(!task.isVisible, 0);
        }

        /// <summary>
        /// When the own info panel is not visible it calls SetLoverId with the local player's own
        /// id; otherwise it hides the panel.
        /// </summary>
        private static void OnPersonalInfoOpen(object Context)
        {
            PersonalInfoController pi = UIControllerManager.GetUIController<PersonalInfoController>("UIPersonalInfoController");
            if (!pi.IsSelfInfoVisible())
            {
                pi.SetLoverId(LocalPlayer.GetInstance().GetId());
            }
            else
            {
                pi.HideInfo();
            }
        }

        /// <summary>
        /// Three outcomes: a LoverId of 0 shows the no-lover hint; a nonzero LoverId with Stamp 0
        /// sends RequestMarry for the local player; otherwise the personal info view opens.
        /// </summary>
        private static void OnMarryOpen(object Context)
        {
            if (LocalPlayer.GetInstance().LoverId() == 0L)
            {
                Metadata.PersonalInfoString personalInfoString = Metadata.Config.Item<Metadata.PersonalInfoString>();
                SysMessageController.Popup(personalInfoString.textNoLoverHint);
            }
            else
            {
                if (((Player)LocalPlayer.GetInstance()).Stamp() == 0L)
                {
                    CoupleInfoController coupleController = UIControllerManager.GetUIController<CoupleInfoController>("UICoupleController");

                    if (null != coupleController)
                        coupleController.RequestMarry(LocalPlayer.GetInstance().GetId(), false);
                    return;
                }
                else
                {
                    PersonalInfoController persionalInfo = UIControllerManager.GetUIController<PersonalInfoController>("UIPersonalInfoController");
                    if (null != persionalInfo)
                        persionalInfo.OpenPersonalInfo();
                }
            }
        }

        private static void OnOptionOpen(object Context)
        {
            SystemSettingsController sysOption = UIControllerManager.GetUIController<SystemSettingsController>("UISystemSettingController");
            sysOption.ShowSettings(!sysOption.IsVisible);
        }

        /// <summary>
        /// Toggles the mail view using the negation of mail.IsReady() as the new visibility.
        /// </summary>
        private static void OnMailOpen(object Context)
        {
            MailController mail = UIControllerManager.GetUIController<MailController>("UIMailController");

            mail.SetMailVisible(!mail.IsReady());
        }

        private static void OnVIPUIDlg(object Context)
        {
            VipController vip = UIControllerManager.GetUIController<VipController>("UIVIPController");

            vip.SetVipVisible(!vip.Name());
        }

        private static void OnActivity(object Context)
        {
            ActivityMainController activity = UIControllerManager.GetUIController<ActivityMainController>("UIActivityMainController");
            activity.StartRoutine();
        }

        private static void OnGameHelperOpen(object Context)
        {
            GameHelperController helper = UIControllerProvider.GetGameHelper();
            helper.SetDialogVisible(true);
        }

        public static void ShareGame()
        {
            OnShareOpen(null);
        }

        /// <summary>
        /// No platform offers sharing, so the button shows the not-yet-available hint.
        /// </summary>
        private static void OnShareOpen(object Context)
        {
            SysMessageController.Popup(Metadata.Config.Item<Metadata.CommonString>().develop_hint);
        }

        /// <summary>
        /// Dispatches on the runtime type of Context through as-casts. A single template starts at
        /// once; an interactive template goes through the restrict check; anything else, including
        /// null, does nothing and shows no popup because errMessage stays empty.
        /// </summary>
        private static void OnActions(object Context)
        {
            Metadata.NonDanceActionSingleTemplate item = Context as Metadata.NonDanceActionSingleTemplate;
            Metadata.NonDanceActionInteractiveTemplate InteractiveItem = Context as Metadata.NonDanceActionInteractiveTemplate;
            // Per-template counts from the action manager; OnActions treats a missing entry the
            // same as a count of zero.
            Dictionary<Metadata.Template, int> _actionItemIndex = NonDanceActionManager.Instance().GetRestrictCache();
            string errMessage = string.Empty;
            if (item != null)
            {
                // 一般的单个动作指令
                NonDanceActionManager.Instance().TryStart(item, out errMessage);
                MainMenuController main = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
                if (null != main)
                {
                    if (main.ActionMenuShow)
                        main.MainMenuSwitchRight();
                }
            }
            else if (InteractiveItem != null)
            {
                // 交互动作指令
                var tmpres = true;
                // Example: a count of 0 for the template opens fast-buy for its action_restrict
                // and the action does not start, so the player picker is never opened.
                if (!_actionItemIndex.ContainsKey(InteractiveItem) || _actionItemIndex[InteractiveItem] <= 0)
                {
                    // 执行auto buy operation
                    UnityEngine.Debug.Log("~~~~~~~~~~~~~~~~~~~~~~Quick Buy : " + InteractiveItem.action_restrict);
                    QuickBuyEquip(InteractiveItem.action_restrict);
                    tmpres = false;
                }

                if (tmpres)
                {
                    MainMenuController main = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
                    if (null != main)
                    {
                        // No TryStart happens on this path, so errMessage stays empty; starting
                        // and its error popup wait for NotifyInteractiveActionOneSelected.
                        main.SetActionMode(InteractiveItem);

                        if (main.ActionMenuShow)
                            main.MainMenuSwitchRight();
                    }
                }
            }

            // In practice only the single-action path can fill errMessage.
            if (!String.IsNullOrEmpty(errMessage))
                SysMessageController.Popup(errMessage, PopupMessage.MessageBoxStyle.Default);
        }

        /// <summary>
        /// An id of zero or below, an unknown id or a null equip_id does nothing; otherwise only
        /// the first equipment id is offered for fast-buy.
        /// </summary>
        private static void QuickBuyEquip(int mid)
        {
            if (mid > 0)
            {
                Metadata.NonDanceActionRestrictTemplate template = Metadata.Template.GetValue(mid) as Metadata.NonDanceActionRestrictTemplate;
                if (null != template)
                {
                    if (null != template.equip_id)
                    {
                        FastBuyController.OpenFastBuy(template.equip_id[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the template for NotifyInteractiveActionOneSelected to read back, then opens the
        /// player picker.
        /// </summary>
        private void SetActionMode(Metadata.NonDanceActionInteractiveTemplate template)
        {
            this.SelectedRadioActionItem = template;
            this.SetupActionMenu_Player_State(true);
        }

        /// <summary>
        /// Runs after a player is chosen in the picker. An id that ItemRegistry cannot find leaves
        /// the previous selection unchanged and the start is still attempted; the picker closes
        /// before the attempt.
        /// </summary>
        public void NotifyInteractiveActionOneSelected(Int64 playerRoleID)
        {
            // TryStart's out parameter overwrites this initial text, so the popup shows whatever
            // TryStart reports.
            string strerr = NonDanceActionManager.Instance().GetMsgConfig().error_no_selected_player;

            Player player = ItemRegistry.GetInstance().FindById(playerRoleID);
            if (null != player)
                LocalPlayer.GetInstance().SetSelectedPlayer(player);

            SetupActionMenu_Player_State(false);

            NonDanceActionManager.Instance().TryStart(SelectedRadioActionItem, out strerr);

            if (!string.IsNullOrEmpty(strerr))
                SysMessageController.Popup(strerr, PopupMessage.MessageBoxStyle.Default);
        }

        private static void OnClubOpen(object Context)
        {
            ClubController club = UIControllerProvider.GetClubMain();
            club.ToggleMain(true);
        }

        private static void OnFriendCenterOpen(object Context)
        {
            FriendCenterController fcenter = UIControllerManager.GetUIController<FriendCenterController>("UIFriendCenterController");
            if (null != fcenter)
            {
                fcenter.StartRoutine();
            }
        }

        private static void OnFroomOpen(object Context)
        {
            PlatformObject.GetInstance().ShowCommunity();
        }

        private static void OnBugFeedback(object Context)
        {
            UIBugFeedBackRoot.ShowUp();
        }

        /// <summary>
        /// Short-circuit: StartRoutine is called only when Name() returns false, and either one
        /// returning true hides everything instead of opening progress.
        /// </summary>
        private static void CareerClicked(object Context)
        {
            ChapterController ui = UIControllerManager.GetUIController<ChapterController>("UIChapterController");

            if (ui.Name() || ui.StartRoutine())
            {
                ui.HideAll();
            }
            else
            {
                ui.OpenProgress(-1, -1, -1);
            }
        }

        private static void OnTopic(object context)
        {
            TopicLotteryController topic = UIControllerManager.GetUIController<TopicLotteryController>("UITopicLotteryController");
            if (null != topic)
            {
                topic.StartRoutine();
            }
        }

        /// <summary>
        /// Fallback for menu items with no registered command, so every entry built from config has
        /// a non-null ActionHandler.
        /// </summary>
        private static void OnNullAction(object context)
        {
        }

        /// <summary>
        /// Shows the lock hint only in a wait room whose room kind is not StarTouch; everywhere
        /// else it opens the arena or, when the arena or star view is already showing, calls
        /// StartRoutine instead.
        /// </summary>
        private static void StarClicked(object Context)
        {
            if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom && RoomState.GetInstance().GetRoomKind() != Gameplay.PlayerRole.StarTouch)
            {
                Metadata.StarCraftConfig starCraft = Metadata.Config.Item<Metadata.StarCraftConfig>();
                SysMessageController.Popup(starCraft.arena_star_lock_hint);
            }
            else
            {
                StarArenaController starArena = UIControllerManager.GetUIController<StarArenaController>("UIStarArenaController");
                if (starArena.IsArenaShowing() || starArena.IsStarShowing())
                {
                    starArena.StartRoutine();
                }
                else
                {
                    starArena.OpenArena(true);
                }
            }
        }

        /// <summary>
        /// Clears first because Dictionary.Add throws on a duplicate key and this runs again after
        /// BackToLogin resets the cache. Each item type is registered once.
        /// </summary>
        private static void UIMainMenu_AddGuide()
        {
            sItemCommands.Clear();
            sItemCommands.Add(Metadata.MainMenu.ItemType.Activity, OnActivity);
            sItemCommands.Add(Metadata.MainMenu.ItemType.Career, CareerClicked);
            sItemCommands.Add(Metadata.MainMenu.ItemType.ErrorFeedback, OnBugFeedback);
            sItemCommands.Add(Metadata.MainMenu.ItemType.Forum, OnFroomOpen);
            sItemCommands.Add(Metadata.MainMenu.ItemType.ItemBag, OpenPackageUIDlg);
            sItemCommands.Add(Metadata.MainMenu.ItemType.Mail, OnMailOpen);
            sItemCommands.Add(Metadata.MainMenu.ItemType.Option, OnOptionOpen);
            sItemCommands.Add(Metadata.MainMenu.ItemType.PersonalInfo, OnPersonalInfoOpen);
            sItemCommands.Add(Metadata.MainMenu.ItemType.Marry, OnMarryOpen);
            sItemCommands.Add(Metadata.MainMenu.ItemType.Rank, OpenAchievementUIDlg);
            sItemCommands.Add(Metadata.MainMenu.ItemType.Shop, OpenShopUIDlg);
            sItemCommands.Add(Metadata.MainMenu.ItemType.Social, OnInteractiveFriendOpen);
            sItemCommands.Add(Metadata.MainMenu.ItemType.LineFriend, OnLineFriendOpen);
            sItemCommands.Add(Metadata.MainMenu.ItemType.Task, OnTaskOpen);
            sItemCommands.Add(Metadata.MainMenu.ItemType.VIP, OnVIPUIDlg);
            sItemCommands.Add(Metadata.MainMenu.ItemType.Share, OnShareOpen);
            sItemCommands.Add(Metadata.MainMenu.ItemType.Club, OnClubOpen);
            sItemCommands.Add(Metadata.MainMenu.ItemType.FriendCenter, OnFriendCenterOpen);
            sItemCommands.Add(Metadata.MainMenu.ItemType.GameHelper, OnGameHelperOpen);
            sItemCommands.Add(Metadata.MainMenu.ItemType.StarCraft, StarClicked);
            sItemCommands.Add(Metadata.MainMenu.ItemType.Reserved2, OnTopic);
        }

        /// <summary>
        /// Only RemoteConntected and Offline produce entries; any other network state leaves
        /// ActionsSpand as an empty array and the left list empty.
        /// </summary>
        private static void UIMainMenu_UpdateItems()
        {
            List<ConnectionOptions> actionList = new List<ConnectionOptions>();
            Metadata.MainMenu config = Metadata.Config.Item<Metadata.MainMenu>();

            switch (Game.Instance.NetworkState)
            {
                case LANRAREL.NetworkState.RemoteConntected:
                    for (int i = 0; i < config.items.Length; i++)
                    {
                        if (config.items[i].type == Metadata.MainMenu.ItemType.LineFriend)
                        {
                            // The LineFriend entry is dropped when PlatformSys is 0 and
                            // FriendActionHelper.IsLineAccountBound() returns false.
                            if (ApiManager.PlatformApi.PlatformSys == 0 && !FriendActionHelper.IsLineAccountBound())
                            {
                                continue;
                            }
                        }

                        if (config.items[i].type == Metadata.MainMenu.ItemType.VIP)
                        {
                            // The VIP entry appears only when LocalPlayer.IsVipSystemOpen() is true.
                            if (!LocalPlayer.IsVipSystemOpen()) continue;
                        }

                        // SwitchModel holds the boxed item type and Kind is not set, so it keeps
                        // the enum default Menu (0); MatchMenuItem therefore compares guide ids
                        // against the item type value.
                        ConnectionOptions item = new ConnectionOptions()
                        {
                            ActionHandler = sItemCommands.ContainsKey(config.items[i].type) ? sItemCommands[config.items[i].type] : new ConnectionOptions.OnCommand(OnNullAction),
                            IconUrl = config.items[i].sprite,
                            Name = config.items[i].name,
                            SwitchModel = config.items[i].type,
                        };
                        actionList.Add(item);
                    }
                    break;
                case LANRAREL.NetworkState.Offline:
                    // The offline list comes from itemsOffline and applies neither the LineFriend
                    // nor the VIP filter.
                    for (int i = 0; i != config.itemsOffline.Length; ++i)
                    {
                        ConnectionOptions item = new ConnectionOptions()
                        {
                            ActionHandler = sItemCommands.ContainsKey(config.itemsOffline[i].type) ? sItemCommands[config.itemsOffline[i].type] : new ConnectionOptions.OnCommand(OnNullAction),
                            IconUrl = config.itemsOffline[i].sprite,
                            Name = config.itemsOffline[i].name,
                            SwitchModel = config.itemsOffline[i].type,
                        };
                        actionList.Add(item);
                    }
                    break;
            }

            ActionsSpand = actionList.ToArray();
        }

        /// <summary>
        /// Setting a new value rebuilds the right list; setting the current value does nothing.
        /// Example: false while true swaps to the interactive templates.
        /// </summary>
        public bool MeunMenuForward
        {
            get
            {
                return _bDancingMode;
            }
            set
            {
                if (_bDancingMode != value)
                {
                    _bDancingMode = value;
                    SetupActionMenu_Items();
                }
            }
        }

        /// <summary>
        /// Example: setting 3 stores 3, while setting 0 or a negative value keeps the old index and
        /// collapses the action popup.
        /// </summary>
        public int IdExecuteIndex
        {
            get
            {
                return _wndIndex;
            }
            set
            {
                if (value > 0)
                {
                    _wndIndex = value;
                }
                else
                    this.ActionMenuHide();
            }
        }

        public Metadata.NonDanceActionInteractiveTemplate SelectedRadioActionItem
        {
            get
            {
                return _selectedRadioActionItem;
            }
            private set
            {
                _selectedRadioActionItem = value;
            }
        }

        /// <summary>
        /// The switch toggles, so it is sent only when the left menu is shown; calling it while
        /// hidden leaves it hidden.
        /// </summary>
        public void MainMenuHide()
        {
            if (MainMenuShow)
                MainMenuSwitchLeft();
        }

        /// <summary>
        /// Same guard for the right popup, since MainMenuSwitchRight toggles rather than closes.
        /// </summary>
        public void ActionMenuHide()
        {
            if (ActionMenuShow)
                MainMenuSwitchRight();
        }

        /// <summary>
        /// Simulates a tap by sending OnClick to the button's components, so its own handlers slide
        /// the panel; DontRequireReceiver avoids a Unity error when nothing handles the message.
        /// </summary>
        public void MainMenuSwitchLeft()
        {
            if (null != dlg_左栏菜单)
            {
                dlg_左栏菜单.GetDlgItem("ImageButton_left").SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// The root receives the state the popup will reach after the toggle, computed as
        /// !ActionMenuShow before the tween starts moving the panel.
        /// </summary>
        public void MainMenuSwitchRight()
        {
            if (null != dlg_右栏菜单)
            {
                _pUIMainMeunRoot.SetActionState(_bActionState, !ActionMenuShow);

                UIButtonTween btnTween = dlg_右栏菜单.GetDlgItem<UIButtonTween>("ImageButton_right");
                if (null != btnTween)
                {
                    UnityEngine.Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~SwitchActionPopup");
                    btnTween.Play(true);
                }
            }
        }

        /// <summary>
        /// Shown when the tween is running in Reverse, or the tween is idle and the list sits right
        /// of x = 400. Example: idle with the list at x = 450 gives true, at x = 0 false; no root
        /// always gives false.
        /// </summary>
        public bool MainMenuShow
        {
            get
            {
                if (null == _pUIMainMeunRoot)
                    return false;
                return popregion_左栏菜单.enabled && popregion_左栏菜单.direction == PlayDirection.Reverse ||
                  !popregion_左栏菜单.enabled && list_左栏.transform.localPosition.x > 400f;
            }
        }

        /// <summary>
        /// Same idea for the right popup, measured on the list's parent: idle at x &lt;= -300
        /// counts as shown. An inactive list is never shown.
        /// </summary>
        public bool ActionMenuShow
        {
            get
            {
                if (null == _pUIMainMeunRoot)
                    return false;
                return list_右栏.gameObject.activeInHierarchy && popregion_右栏弹出菜单.enabled && popregion_右栏弹出菜单.direction == PlayDirection.Reverse ||
                  (list_右栏.gameObject.activeInHierarchy && !popregion_右栏弹出菜单.enabled && list_右栏.transform.parent.localPosition.x <= -300f);
            }
        }

        private static void SpandMenuHide(GameObject go)
        {
            PlayerGuideManager.Instance().TryTriggerEvent("SpandMenu");
        }

        private static void SpandActionMenuHide(GameObject go)
        {
            PlayerGuideManager.Instance().TryTriggerEvent("SpandActionMenu");
        }

        /// <summary>
        /// Opens the task view at the key of the first completed task in dictionary order, else the
        /// first new task, else with 0.
        /// </summary>
        private static void OnTaskGuideClick(GameObject go)
        {
            TaskController task = UIControllerManager.GetUIController<TaskController>("UITaskController");
            if (TaskManager.Instance.GetTasks().Values.Any(e => e.State == TaskState2.Completed))
            {
                task.ShowTask(true, TaskManager.Instance.GetTasks().FirstOrDefault(e => e.Value.State == TaskState2.Completed).Key);
            }
            else if (TaskManager.Instance.GetTasks().Values.Any(e => e.State == TaskState2.NewTask))
            {
                task.ShowTask(true, TaskManager.Instance.GetTasks().FirstOrDefault(e => e.Value.State == TaskState2.NewTask).Key);
            }
            else
            {
                task.ShowTask(true, 0);
            }
        }

        /// <summary>
        /// Menu entries with a model are matched by item type value; everything else falls back to
        /// the index of the data's first proxy.
        /// </summary>
        private static bool MatchMenuItem(ListItemData data, Metadata.PlayerGuideStep.ListItemGlitter.SeachType searchType, int id)
        {
            ConnectionTask task = data as ConnectionTask;
            if (task != null && task.Options.Kind == MenuActionKind.Menu && task.Options.SwitchModel != null)
                return id == (int)task.Options.SwitchModel;
            return id == data.GetProxies()[0].GetItemIndex();
        }

        /// <summary>
        /// Action entries are matched by template id; entries of another kind or without a model
        /// fall back to the first proxy's index.
        /// </summary>
        private static bool MatchActionItem(ListItemData data, Metadata.PlayerGuideStep.ListItemGlitter.SeachType searchType, int id)
        {
            ConnectionTask task = data as ConnectionTask;
            if (task != null && task.Options.Kind == MenuActionKind.Action && task.Options.SwitchModel != null)
                return id == (task.Options.SwitchModel as Metadata.Template).id;
            return id == data.GetProxies()[0].GetItemIndex();
        }

        private void SocialDlgHide(MBDlgBase dlg)
        {
            if (null != list_社交列表 && list_社交列表.Length > 0)
            {
                list_社交列表.RemoveAll();
            }
        }

        private static void BackToWaitHall()
        {
            WaitRoomWorld.ResumeDance();
            UIControllerManager.GetUIController<HallRoomPage>("UIWaitHallController").IsWaitingRefresh(true);
        }

        /// <summary>
        /// Clearing ActionsSpand makes the next SetupMainMenu_Items rebuild the entries and the
        /// dispatch table for the network state after login.
        /// </summary>
        private static void BackToLogin()
        {
            NetworkSession.Instance().Logout();
            LoginWorldState.Enter(true);
            ActionsSpand = null;
        }

        private static void QuitGame()
        {
            Application.Quit();
        }

        /// <summary>
        /// Data for one list entry: SwitchModel holds a template for actions or an item type for
        /// menu entries, and ActionHandler is the click callback.
        /// </summary>
        public class ConnectionOptions
        {
            public delegate void OnCommand(object Context);
            public object SwitchModel;
            public OnCommand ActionHandler;
            public string IconUrl;
            public string Name;
            public MenuActionKind Kind;
        }

        public enum MenuActionKind
        {
            Menu = 0,
            Action = 1,
        }

        /// <summary>
        /// Callback shape for ShowConfirm, used by BackToWaitHall, BackToLogin and QuitGame.
        /// </summary>
        private delegate void SwitchAction();
    }
}
