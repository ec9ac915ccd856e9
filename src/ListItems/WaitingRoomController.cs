/*
 * Drives the waiting-room screen by linking room state, the player and looker registries, the
 * stage and buff managers and many sibling UI controllers. The constructor subscribes to registry
 * and manager events and registers a message bus reply handler. CreateRoutine then fetches the
 * sibling controllers and yields the root UI load, and views hand themselves in through
 * SetRoomRoot, SetPlayerList, SetLookerList, SetJoyStick and SetBuffDialog. ShowRoom lays the
 * dialogs out by play phase and requests the room logic id, and the reply updates roomLogicId. The
 * event handlers null-check the optional views, while ShowRoom and several click handlers expect
 * them to be set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Metadata;
using UnityEngine;
using LANRAREL;
using LANRAREL.IO;
using LANRAREL.Rpcdata;
using DanceGame;
using Activities;
using ActivityControllers;
using Gameplay;
using App.Layout;
namespace ListItems
{
    public class WaitingRoomController : ControllerBase
    {
        /// <summary>
        /// Holds one slot per buff key from 0 to 99, null where no buff of that key is active.
        /// StartRoutine hands out this same list, and RefreshCurrentBuffs rewrites it in place.
        /// </summary>
        private List<TextStyle> currentBuffs = null;
        private UIWaitingRoomBuffDlg buffDialog = null;
        public Transform blessButton;
        public Transform proposalButton;
        /// <summary>
        /// Conditions for the joystick visibility rule registered in ShowRoom; the constructor
        /// seeds the list with the dialog manager's back-handler check.
        /// </summary>
        public List<DialogManager.Condition2> joystickTargets = null;
        /// <summary>
        /// Set by MarkTobeHost and consumed by the next ShowRoom, which shows the host popup once
        /// and then clears the flag.
        /// </summary>
        private bool pendingHostNotice = false;
        private UIWaitingRoomRoot roomRoot = null;
        private ChooseMusicController chooseMusicController = null;
        private DanceSceneController danceSceneController = null;
        private UIWaitingRoomPlayerList playerList = null;
        private UIWaitingRoomLookerList lookerList = null;
        private UIWaitingRoomJoyStick joyStick = null;
        private ChatRoomController chatController = null;
        private MainMenuController mainMenuController = null;
        private ShopController shopController = null;
        private ItemBagController itemBagController = null;
        private RankController rankController = null;
        private SocialController socialController = null;
        private TaskController taskController = null;
        private PersonalInfoController personalInfoController = null;
        private BabyInfoController babyInfoController = null;
        private CoupleInfoController coupleInfoController = null;
        private SystemSettingsController systemSettingsController = null;
        private MailController mailController = null;
        private InviteController inviteController = null;
        private SysNotificationController sysNotificationController = null;
        private VipController vipController = null;
        private RechargeController rechargeController = null;
        private ShopController2 shoppingCartController = null;
        private ActivityMainController activityMainController = null;
        private StarArenaController starArenaController = null;
        private PlayRecord playRecord = null;
        /// <summary>
        /// Stays 0 until a logic id reply for the current round arrives.
        /// </summary>
        private int roomLogicId=0;
        /// <summary>
        /// Nonzero while a subchapter countdown is running. While set, it pauses the chapter and
        /// arena energy refreshes and feeds GetCountdownRemaining; OnSubchapterBegin sets it and
        /// ShowRoom resets it to 0.
        /// </summary>
        private  long subchapterBeginTime = 0;
        /// <summary>
        /// Static, so the invite handler is built once and every instance reuses the same delegate
        /// in ConfigureRoomHandlers.
        /// </summary>
        private static InviteController.RoleSelectedHandler inviteSelectedHandler;

        /// <summary>
        /// Subscribes before any view exists, which is why the registry handlers null-check
        /// playerList and lookerList. OnArenaEnergyChanged is attached to both BuffManager and
        /// StageManager, so a stage refresh runs both the chapter and the arena energy handlers.
        /// </summary>
        public WaitingRoomController(string name)
            : base(name)
        {
            joystickTargets=new List<DialogManager.Condition2>();
            playRecord = new PlayRecord();
            currentBuffs = new List<TextStyle>();
            // Fetched here, unlike the other sibling controllers, so it is available even before
            // CreateRoutine runs.
            danceSceneController = UIControllerProvider.GetCreateDanceScene();
            joystickTargets.Add(new DialogManager.Condition2(DialogManager.Instance().HasActiveBackHandler));
            NoteRegistry.GetInstance().PlayerAdded += OnPlayerAdded;
            NoteRegistry.GetInstance().PlayerRemoved += OnPlayerRemoved;
            NoteRegistry.GetInstance().PlayerRefreshed += OnPlayerRefresh;
            LookerManager.GetInstance().PlayerAdded += OnLookerAdded;
            LookerManager.GetInstance().PlayerRemoved += OnLookerRemoved;
            LookerManager.GetInstance().PlayerRefreshed += OnLookerListRefresh;
            StageManager.GetInstance().AddDataRefreshedListener(OnChapterEnergyChanged);
            BuffManager.GetInstance().AddValueChangedListener(OnArenaEnergyChanged);
            StageManager.GetInstance().AddDataRefreshedListener(OnArenaEnergyChanged);
            MessageBus.Register(name, 1408, 3000, OnRoomLogicIdReceived);
        }

        /// <summary>
        /// Returns the live buff list, so callers see later refreshes without calling again.
        /// </summary>
        public List<TextStyle> StartRoutine()
        {
            return currentBuffs;
        }

        /// <summary>
        /// Rebuilds the buff slots, then redraws the buff dialog when one has been set.
        /// </summary>
        public void Name()
        {
            RefreshCurrentBuffs();
            if (buffDialog != null)
            {
                buffDialog.RefreshUI();
            }
        }

        public void SetBuffDialog(UIWaitingRoomBuffDlg dialog)
        {
            buffDialog = dialog;
        }

        /// <summary>
        /// Needs SetBuffDialog first; it shows the dialog and then fills it.
        /// </summary>
        private void ShowBuffDialog()
        {
            buffDialog.Show(true);
            Name();
        }

        /// <summary>
        /// For each buff key from 0 to 99, takes the slot's previous TextStyle out. If NoteStore
        /// has buffs for that key, it reuses that object (releasing its old icon loader) or makes a
        /// new one, then writes it back; keys with no buffs end as null. For example, two buffs
        /// with remain 30 and 45 give FontSize 75. On an empty list each pass appends, so the list
        /// always ends with at least 100 entries.
        /// </summary>
        private void RefreshCurrentBuffs()
        {
            for (int index = 0; index < 100; index++)
            {
                List<Buff> buffs;
                // A fresh stack each pass, so it holds at most the one style taken from this
                // index.
                Stack<TextStyle> reusable = new Stack<TextStyle>();
                TextStyle style = null;
                if (currentBuffs.Count > index && currentBuffs[index] != null)
                {
                    reusable.Push(currentBuffs[index]);
                    // Cleared now so the slot ends null when this key has no buffs.
                    currentBuffs[index] = null;
                }
                if (NoteStore.GetInstance().buffsByType.TryGetValue((BuffKey)index, out buffs) && buffs.Count > 0)
                {
                    if (reusable.Count > 0)
                    {
                        style = reusable.Pop();
                        if (style.Style != null)
                        {
                            // The reused style's old loader is released before a new one replaces
                            // it below.
                            style.Style.Release();
                        }
                    }
                    else
                    {
                        style = new TextStyle();
                    }
                    // FontSize here carries the summed remain values of every buff under this key.
                    style.FontSize = 0;
                    foreach (Buff buff in buffs)
                    {
                        style.FontSize += buff.remain;
                    }

                    // Text, icon and color come from the first buff's template only; the other
                    // buffs only add to the total.
                    BuffTemplate template = Template.GetValue(buffs[0].itemid) as BuffTemplate;
                    if (template != null)
                    {
                        StringBuilder description = new StringBuilder(template.description);
                        style.Text = description.ToString();
                        style.Style = new TextureLoader(template.boy_icon_name);
                        style.TextColor = ColorHelper.ToColor(template.name_color);
                    }
                    else
                    {
                        style.Text = "no desc";
                        // Set to null so the next refresh has no loader to release for this slot.
                        style.Style = null;
                    }
                }
                if (style != null)
                {
                    Debug.Log("_RefreshCurrentBuffs --> add buff:" + index + ", desc:" + style.Text);
                }
                // Indices are visited in order, so when the list is short, Add lands exactly at
                // index.
                if (currentBuffs.Count > index)
                {
                    currentBuffs[index] = style;
                }
                else
                {
                    currentBuffs.Add(style);
                }
            }
        }

        /// <summary>
        /// Acts only in the RoomMode.b phase and only when the title dialog exists; the number goes
        /// into the label under the wish-number subdialog.
        /// </summary>
        public void SetWishNumber(int number)
        {
            bool isWedding = RoomState.GetInstance().GetPlayPhase() == RoomMode.b;
            if (isWedding && null != roomRoot && null != roomRoot.GetDialog("dialog_title"))
            {
                roomRoot.GetDialog("dialog_title").transform.Find("subdialog_wishNumber/Label_timeNumber1").GetComponent<UILabel>().text = number.ToString();
            }
        }

        /// <summary>
        /// Click handler for the blessing button; it sends a room operation command with fixed
        /// operation and argument values.
        /// </summary>
        private void SendBlessing(GameObject sender)
        {
            ProtocolSender.SendCommand(new RoomOperate { oper = 23, argument1 = 1489 });
        }

        /// <summary>
        /// Click handler for the proposal button; it proposes to the local player's LoverId.
        /// </summary>
        private void SendProposal(GameObject sender)
        {
            FriendActionHelper.ProposeMarriage(LocalPlayer.GetInstance().LoverId());
        }

        /// <summary>
        /// The flag is inverted: true hides the marry dialog and false shows it.
        /// </summary>
        public void SetMarryDialogVisible(bool hidden)
        {
            roomRoot.GetDialog("dialog_marry").Show(!hidden);
        }

        /// <summary>
        /// Hides the marry dialog outside the RoomMode.b phase. It also hides it when the local
        /// player has a positive Stamp and either the room kind is PlayerRole.c or that Stamp
        /// equals the first timestamp. Otherwise it shows the dialog and leaves exactly one of the
        /// blessing and proposal buttons active.
        /// </summary>
        private void UpdateMarryButtons()
        {
            if (RoomState.GetInstance().GetPlayPhase() != RoomMode.b)
            {
                roomRoot.GetDialog("dialog_marry").Show(false);
                return;
            }
            if (LocalPlayer.GetInstance() != null && ((Player)LocalPlayer.GetInstance()).Stamp() > 0)
            {
                if (RoomState.GetInstance().GetRoomKind() == PlayerRole.c || ((Player)LocalPlayer.GetInstance()).Stamp() == WaitRoomWorld.GetFirstTimestamp())
                {
                    roomRoot.GetDialog("dialog_marry").Show(false);
                    return;
                }
            }
            roomRoot.GetDialog("dialog_marry").Show(true);
            // The button transforms are looked up again on every call and kept in the public
            // fields.
            blessButton = roomRoot.transform.Find("dialog_marry/subdialog_marry/Button_blessing");
            proposalButton = roomRoot.transform.Find("dialog_marry/subdialog_marry/Button_proposal");
            // With LoverId equal to 0, only blessing is offered. Otherwise proposal is
            // offered to the PlayerRole.c role, or when LoverId matches the first timestamp.
            if (LocalPlayer.GetInstance() != null && LocalPlayer.GetInstance().LoverId() == 0)
            {
                NGUITools.SetActive(proposalButton.gameObject, false);
                NGUITools.SetActive(blessButton.gameObject, true);
                // onClick is assigned, not added, in every branch, so each call replaces the
                // previous handler and repeated refreshes do not stack clicks.
                UIEventListener.Get(blessButton.gameObject).onClick = SendBlessing;
            }
            else
            {
                if (RoomState.GetInstance().GetRoomKind() == PlayerRole.c)
                {
                    NGUITools.SetActive(blessButton.gameObject, false);
                    NGUITools.SetActive(proposalButton.gameObject, true);
                    UIEventListener.Get(proposalButton.gameObject).onClick = SendProposal;
                }
                else
                {
                    long trueAnswerOpenId = WaitRoomWorld.GetFirstTimestamp();
                    if (LocalPlayer.GetInstance().LoverId() == trueAnswerOpenId)
                    {
                        NGUITools.SetActive(blessButton.gameObject, false);
                        NGUITools.SetActive(proposalButton.gameObject, true);
                        UIEventListener.Get(proposalButton.gameObject).onClick = SendProposal;
                    }
                    else
                    {
                        NGUITools.SetActive(proposalButton.gameObject, false);
                        NGUITools.SetActive(blessButton.gameObject, true);
                        UIEventListener.Get(blessButton.gameObject).onClick = SendBlessing;
                    }
                }
            }
        }

        /// <summary>
        /// Detaches the registry, looker, stage and buff listeners added in the constructor, using
        /// the same method groups so the delegates compare equal and are removed.
        /// </summary>
        public override void Unsubscribe()
        {
            NoteRegistry.GetInstance().PlayerAdded -= OnPlayerAdded;
            NoteRegistry.GetInstance().PlayerRemoved -= OnPlayerRemoved;
            NoteRegistry.GetInstance().PlayerRefreshed -= OnPlayerRefresh;
            LookerManager.GetInstance().PlayerAdded -= OnLookerAdded;
            LookerManager.GetInstance().PlayerRemoved -= OnLookerRemoved;
            LookerManager.GetInstance().PlayerRefreshed -= OnLookerListRefresh;
            StageManager.GetInstance().RemoveDataRefreshedListener(OnChapterEnergyChanged);
            BuffManager.GetInstance().RemoveValueChangedListener(OnArenaEnergyChanged);
            StageManager.GetInstance().RemoveDataRefreshedListener(OnArenaEnergyChanged);
        }

        /// <summary>
        /// Fills the sibling controller fields that ShowRoom and the click handlers use, so it must
        /// run before them. The topic lottery and star tutorial lookups are made without keeping
        /// the result. The returned enumerator comes from EnsureUI for the root dialog, so the
        /// caller drives that load.
        /// </summary>
        public override System.Collections.IEnumerator CreateRoutine()
        {
            chatController = UIControllerProvider.GetChat();
            mainMenuController = UIControllerProvider.GetMainMenu();
            shopController = UIControllerProvider.GetShop();
            itemBagController = UIControllerProvider.GetItemBag();
            rankController = UIControllerProvider.GetRank();
            socialController = UIControllerProvider.GetSocial();
            taskController = UIControllerProvider.GetTask();
            chooseMusicController = UIControllerProvider.GetChooseMusic();
            personalInfoController = UIControllerProvider.GetPersonalInfo();
            babyInfoController = UIControllerProvider.GetBabyInfo();
            coupleInfoController = UIControllerProvider.GetCouple();
            systemSettingsController = UIControllerProvider.GetSystemSetting();
            mailController = UIControllerProvider.GetMail();
            inviteController = UIControllerProvider.GetInvite();
            sysNotificationController = UIControllerProvider.GetSysNotification();
            vipController = UIControllerProvider.GetVip();
            rechargeController = UIControllerProvider.GetRecharge();
            shoppingCartController = UIControllerProvider.GetShoppingCart();
            activityMainController = UIControllerProvider.GetActivityMain();
            starArenaController = UIControllerProvider.GetStarArena();
            UIControllerProvider.GetTopicLottery();
            UIControllerProvider.GetStarTutorial();
            if (chatController != null)
            {
                chatController.ShowOfflineUI();
            }
            return DialogManager.Instance().EnsureUI(typeof(UIWaitingRoomRoot));
        }

        /// <summary>
        /// Forwards to the root only once SetRoomRoot has supplied it, as does ShowAllUI.
        /// </summary>
        public void SetGameMode(string mode)
        {
            if (roomRoot != null)
            {
                roomRoot.SetGameMode(mode);
            }
        }

        public void ShowAllUI(bool show)
        {
            if (roomRoot != null)
            {
                roomRoot.ShowAll(show);
            }
        }

        /// <summary>
        /// Needs roomRoot, playerList, mainMenuController and chatController already set. It shows
        /// the title, start and buff dialogs, adds the wedding widgets in RoomMode.b and the meet
        /// dialog in RoomMode.e, and makes the joystick visible with its visibility rule. It then
        /// shows the player list by network state, requests the room logic id, and finally clears
        /// the countdown and shows any pending host notice.
        /// </summary>
        public void ShowRoom()
        {
            roomRoot.GetDialog("dialog_title").Show(true);
            roomRoot.GetDialog("dialog_start").Show(true);
            ShowBuffDialog();
            bool isWedding = (RoomState.GetInstance().GetPlayPhase() == RoomMode.b);
            if (isWedding)
            {
                UpdateMarryButtons();
                if (null != roomRoot)
                {
                    roomRoot.ButtonSwitchShow(false);
                }
                // In the wedding phase the countdown and wish-number widgets are shown and primed;
                // in other phases both are hidden.
                NGUITools.SetActive(roomRoot.GetDialog("dialog_title").transform.Find("subdialog_timeNumber").gameObject,true);
                GameObject timeNumber =roomRoot.GetDialog("dialog_title").transform.Find("subdialog_timeNumber").gameObject;
                // The first show adds the countdown component; later shows restart the existing
                // one through Trigger.
                if (null != timeNumber.GetComponent<MBMarryRoomCountDown>())
                {
                    timeNumber.GetComponent<MBMarryRoomCountDown>().Trigger();
                }
                else
                {
                    timeNumber.AddComponent<MBMarryRoomCountDown>();
                }
                NGUITools.SetActive(roomRoot.GetDialog("dialog_title").transform.Find("subdialog_wishNumber").gameObject, true);
                // The wish number is filled only when room info is available; otherwise the label
                // keeps its last text.
                RoomWedInfoNotify wedInfo = WaitRoomWorld.Instance().RoomInfo();
                if (null != wedInfo)
                {
                    SetWishNumber(wedInfo.total_bless_value);
                }
            }
            else
            {
                NGUITools.SetActive(roomRoot.GetDialog("dialog_title").transform.Find("subdialog_timeNumber").gameObject, false);
                NGUITools.SetActive(roomRoot.GetDialog("dialog_title").transform.Find("subdialog_wishNumber").gameObject, false);
            }
            bool isMeeting = RoomState.GetInstance().GetPlayPhase() == RoomMode.e;
            if (isMeeting)
            {
                if (null != roomRoot)
                {
                    roomRoot.GetDialog("dialog_meet").Show(true);
                    roomRoot.ButtonSwitchShow(false);
                }
            }
            else if (null != roomRoot)
            {
                roomRoot.GetDialog("dialog_meet").Show(false);
            }
            roomRoot.GetDialog("dialog_joystick").Show(true);
            DialogManager.Instance().RegisterVisibilityRule("WaitingRoom.Joystick", joystickTargets, OnJoystickVisibilityChanged);
            mainMenuController.ShowMainMenu(true);
            chatController.ShowChatDialog(ChatMode.BUTTON);
            // Network states other than Offline and Online leave the player list as it is.
            if (Game.Instance.NetworkState == NetworkState.Offline)
            {
                playerList.Show(false);
            }
            else if (Game.Instance.NetworkState == NetworkState.Online)
            {
                playerList.Show(true);
                playerList.RefreshList();
            }
            // The reply is handled by OnRoomLogicIdReceived, which accepts it only if its room id
            // still matches this round.
            RequestSender.SendGetRoomLogicIdById(RoomState.GetInstance().GetRound());
            roomRoot.UpdateUI();
            // With auto-ready on, acts as if the proposal button were clicked, which plays the
            // dance.
            if (SystemSettings.isAutoReady)
            {
                OnProposalClicked(null);
            }
            ChapterController chapterController = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
            chapterController.IsReady();
            if (chatController != null)
            {
                chatController.ShowOfflineUI();
            }
            // Resetting to 0 re-enables the chapter and arena energy refreshes paused by a
            // subchapter countdown.
            subchapterBeginTime = 0;
            // Shows the host popup deferred by MarkTobeHost, once.
            if (pendingHostNotice == true)
            {
                SysMessageController.Popup(Config.Item<WaitRoomString>().tobeHost1);
                pendingHostNotice = false;
            }
        }

        /// <summary>
        /// Registry events can fire before the player list view is set, so each forward is
        /// null-guarded.
        /// </summary>
        private void OnPlayerAdded(long playerId)
        {
            if (playerList != null)
            {
                playerList.AddPlayer(playerId);
            }
        }

        private void OnPlayerRemoved(long playerId)
        {
            if (playerList != null)
            {
                playerList.DelPlayer(playerId);
            }
        }

        public void OnPlayerRefresh(long playerId)
        {
            if (playerList != null)
            {
                playerList.RefreshListItem(playerId);
            }

            // Casts LocalPlayer.GetInstance() and calls GetId without a null check, so these
            // handlers assume a local player exists.
            Player uuidplayer = LocalPlayer.GetInstance();
            if (playerId == uuidplayer.GetId())
            {
                RefreshRoomUI();
            }
        }

        /// <summary>
        /// A looker joining or leaving updates both the player list's looker display and the looker
        /// list. When the event concerns the local player, RefreshRoomUI redraws the whole room as
        /// well.
        /// </summary>
        private void OnLookerAdded(long playerId)
        {
            if (playerList != null)
            {
                playerList.RefreshLooker();
            }
            if (lookerList != null)
            {
                lookerList.Refresh();
            }

            Player uuidplayer = LocalPlayer.GetInstance();
            if (playerId == uuidplayer.GetId())
            {
                RefreshRoomUI();
            }
        }

        private void OnLookerRemoved(long playerId)
        {
            if (playerList != null)
            {
                playerList.RefreshLooker();
            }
            if (lookerList != null)
            {
                lookerList.Refresh();
            }

            Player uuidplayer = LocalPlayer.GetInstance();
            if (playerId == uuidplayer.GetId())
            {
                RefreshRoomUI();
            }
        }

        /// <summary>
        /// Only the looker list is refreshed here, even when the event concerns the local player.
        /// </summary>
        public void OnLookerListRefresh(long playerId)
        {
            if (null != lookerList)
            {
                lookerList.Refresh();
            }
        }

        public void RefreshPlayerItem(long playerId)
        {
            if (playerList != null)
            {
                playerList.RefreshListItem(playerId);
            }
        }

        /// <summary>
        /// Skipped while a countdown is running (subchapterBeginTime above 0) or before the root
        /// exists; OnArenaEnergyChanged below follows the same rule.
        /// </summary>
        private void OnChapterEnergyChanged(int value)
        {
            if (subchapterBeginTime<=0 && roomRoot != null)
            {
                roomRoot.UpdateChapterEnergy();
            }
        }

        private void OnArenaEnergyChanged(int value)
        {
            if (subchapterBeginTime<=0 && roomRoot != null)
            { 
                roomRoot.UpdateArenaEnergyAndBuff();
            }
        }

        /// <summary>
        /// Acts as a toggle. In chapter mode it cancels the stage and switches the mode to
        /// StarTouch; otherwise it hands off to the chapter controller.
        /// </summary>
        public void StartChapterMode()
        {
            if (IsChapterMode())
            {
                GameMode mode = global::Metadata.GameMode.StarTouch;

                RequestSender.SendCancelStage();
                RequestSender.SendChooseMode(mode);
            }
            else
            {
                ChapterController chapterController = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
                chapterController.SetProgress(-1, -1, -1);
            }
        }

        /// <summary>
        /// The same toggle for the star arena: in the result phase it cancels the stage selection
        /// and switches to StarTouch; otherwise it opens the arena controller.
        /// </summary>
        public void StartArenaMode()
        {
            if (IsStarMode())
            {
                GameMode mode = global::Metadata.GameMode.StarTouch;
                RequestSender.SendCancelStageSelection();
                RequestSender.SendChooseMode(mode);
            }
            else
            {
                StarArenaController arenaController = UIControllerManager.GetUIController<StarArenaController>("UIStarArenaController");
                arenaController.OpenArenaAt(-1);
            }
        }

        /// <summary>
        /// This and EnterStarArena open their view at the stage or arena id currently held by the
        /// manager.
        /// </summary>
        public void EnterChapter()
        {
            ChapterController chapterController = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
            chapterController.OpenProgress(-1, -1, StageManager.GetInstance().GetCurrentStageId());
        }

        public void EnterStarArena()
        {
            StarArenaController arenaController = UIControllerManager.GetUIController<StarArenaController>("UIStarArenaController");
            arenaController.OpenStarView(ArenaManager.GetInstance().CurrentArenaId);
        }

        /// <summary>
        /// Redraws the root and the player list and calls Name on the music and dance controllers.
        /// It always asks the server for the room logic id again, even when no view is set.
        /// </summary>
        public void RefreshRoomUI()
        {
            if (roomRoot != null)
            {
                roomRoot.UpdateUI();
            }
            if (chooseMusicController != null)
            {
                chooseMusicController.Name();
            }
            if (danceSceneController != null)
            {
                danceSceneController.Name();
            }
            if (playerList != null)
            {
                playerList.RefreshList();
            }

            RequestSender.SendGetRoomLogicIdById(RoomState.GetInstance().GetRound());
        }

        public void RefreshPlayerList()
        {
            if (playerList != null)
            {
                playerList.RefreshList();
            }
        }


        /// <summary>
        /// Does nothing without a WaitRoomWorld instance. Otherwise the PlayerRole.c room kind
        /// starts the dance and any other room kind plays it.
        /// </summary>
        public void OnBlessingClicked(GameObject sender)
        {
            WaitRoomWorld world = WaitRoomWorld.Instance();
            if (world != null)
            {
                if (IsSelfProposer())
                {
                    WaitRoomWorld.StartDance();
                }
                else
                {
                    WaitRoomWorld.PlayDance();
                }
            }
        }

        /// <summary>
        /// Like OnBlessingClicked, this handler and the cancel and leave handlers act only when a
        /// WaitRoomWorld instance exists; the dance calls themselves are static.
        /// </summary>
        public void OnProposalClicked(GameObject sender)
        {
            WaitRoomWorld world = WaitRoomWorld.Instance();
            if (world != null)
            {
                WaitRoomWorld.PlayDance();
            }
        }

        public void OnCancelClicked(GameObject sender)
        {
            WaitRoomWorld world = WaitRoomWorld.Instance();
            if (world != null)
            {
                WaitRoomWorld.PauseDance();
            }
        }

        public void OnAutoStartToggled(GameObject sender)
        {
            chooseMusicController.SetShown(!chooseMusicController.IsUIShowing());
        }

        /// <summary>
        /// Shows the scene when the dance controller is not ready and hides it when it is.
        /// </summary>
        public void OnReadyToggled(GameObject sender)
        {
            if (danceSceneController.IsReady())
            {
                danceSceneController.ShowScene(false);
            }
            else
            {
                danceSceneController.ShowScene(true);
            }
        }

        public void OnSelectTeamClicked(GameObject sender)
        {
            roomRoot.OnSelectTeam();
        }

        public void OnLeaveClicked(GameObject sender)
        {
            WaitRoomWorld world = WaitRoomWorld.Instance();
            if (world != null)
            {
                WaitRoomWorld.ResumeDance();
            }
        }

        public int GetRoomLogicId()
        {
            return roomLogicId;
        }

        public string GetRoomName()
        {
            return RoomState.GetInstance().GetRoomName();
        }

        /// <summary>
        /// Uses the current subchapter's musicId when a stage is selected (id above 0) during an
        /// active game and its template exists; otherwise it falls back to the selected scene
        /// index. For example, a stage whose template has musicId 305 returns 305, and with no
        /// stage it returns the scene index.
        /// </summary>
        public int GetMusicId()
        {
            if (StageManager.GetInstance().GetCurrentStageId() > 0 && RoomState.GetInstance().IsActiveGame())
            {
                SubChapterTemplate subChapter = StageManager.GetInstance().GetSubChapterTemplate(StageManager.GetInstance().GetCurrentStageId());
                if (subChapter != null)
                {
                    return subChapter.musicId;
                }
            }
            return RoomState.GetInstance().GetSelectedSceneIndex();
        }

        /// <summary>
        /// Checks, in order, the current subchapter during an active game, the current star during
        /// the result phase, a fixed track when the time stamp is -1, and otherwise a random-music
        /// label chosen by the time stamp. Found entries format as name:gtm -- gtl, so name A with
        /// gtm B and gtl C gives A:B -- C. FindTrack results are dereferenced directly, so those
        /// music ids must exist in the catalog.
        /// </summary>
        public string GetRoomTitle()
        {
            if (StageManager.GetInstance().GetCurrentStageId() > 0 && RoomState.GetInstance().IsActiveGame())
            {
                SubChapterTemplate subChapter = StageManager.GetInstance().GetSubChapterTemplate(StageManager.GetInstance().GetCurrentStageId());
                if (subChapter != null)
                {
                    MusicInfo music = MusicCatalog.Instance().FindTrack(subChapter.musicId);
                    return subChapter.name + ":" + music.gtm + " -- " + music.gtl;
                }
            }
            if (ArenaManager.GetInstance().CurrentArenaId > 0 && RoomState.GetInstance().IsResultPhase())
            {
                StarTemplate star = ArenaManager.GetInstance().GetStarTemplate(ArenaManager.GetInstance().CurrentArenaId);
                if (star != null)
                {
                    MusicInfo music = MusicCatalog.Instance().FindTrack(star.musicId);
                    return star.name + ":" + music.gtm + " -- " + music.gtl;
                }
            }
            if (RoomState.GetInstance().GetTimeStamp() == -1)
            {
                MusicInfo music = MusicCatalog.Instance().FindTrack(RoomState.GetInstance().GetSelectedSceneIndex());
                return music.gtm + " -- " + music.gtl;
            }
            // Here the time stamp value is used as the MusicGroup index.
            return GetRandomMusicLabel((MusicGroup)RoomState.GetInstance().GetTimeStamp());
        }

        public bool IsChapterMode()
        {
            return RoomState.GetInstance().IsActiveGame();
        }

        public bool IsStarMode()
        {
            return RoomState.GetInstance().IsResultPhase();
        }

        public string GetModeName(GameMode mode)
        {
            return ModeVisualCatalog.Instance().GetName(mode);
        }

        public string GetCurrentModeName()
        {
            GameMode mode = RoomState.GetInstance().GetGameMode();
            return GetModeName(mode);
        }

        /// <summary>
        /// The play phase indexes the configured strings; a phase past the end of the array yields
        /// ----.
        /// </summary>
        public string GetRoomTypeString()
        {
            RoomString roomString = Config.Item<RoomString>();
            if ((int)RoomState.GetInstance().GetPlayPhase() >= roomString.room_type_string.Length)
            {
                return "----";
            }

            return roomString.room_type_string[(int)RoomState.GetInstance().GetPlayPhase()];
        }

        /// <summary>
        /// Uses the same source order as GetRoomTitle but returns the track's gty. With no stage,
        /// no arena and no fixed track, it returns the room's default music difficulty.
        /// </summary>
        public string GetMusicGenre()
        {
            if (StageManager.GetInstance().GetCurrentStageId() > 0 && RoomState.GetInstance().IsActiveGame())
            {
                SubChapterTemplate subChapter = StageManager.GetInstance().GetSubChapterTemplate(StageManager.GetInstance().GetCurrentStageId());
                if (subChapter != null)
                {
                    MusicInfo music = MusicCatalog.Instance().FindTrack(subChapter.musicId);
                    return music.gty.ToString();
                }
            }
            if (ArenaManager.GetInstance().CurrentArenaId > 0 && RoomState.GetInstance().IsResultPhase())
            {
                StarTemplate star = ArenaManager.GetInstance().GetStarTemplate(ArenaManager.GetInstance().CurrentArenaId);
                if (star != null)
                {
                    MusicInfo music = MusicCatalog.Instance().FindTrack(star.musicId);
                    return music.gty.ToString();
                }
            }
            if (RoomState.GetInstance().GetTimeStamp() == -1)
            {
                MusicInfo music = MusicCatalog.Instance().FindTrack(RoomState.GetInstance().GetSelectedSceneIndex());
                return music.gty.ToString();
            }
            return RoomState.GetInstance().GetDefaultMusicDifficulty().ToString();
        }

        /// <summary>
        /// True only when the room kind is PlayerRole.c; OnBlessingClicked uses this to choose
        /// between starting and playing the dance.
        /// </summary>
        public bool IsSelfProposer()
        {
            bool isProposer = RoomState.GetInstance().GetRoomKind() == PlayerRole.c;
            return isProposer;
        }

        /// <summary>
        /// False when the local player is missing from the registry; otherwise true only when that
        /// entry's c field equals 2.
        /// </summary>
        public bool IsRoomPrepared()
        {
            RankPlayer self = NoteRegistry.GetInstance().Find(LocalPlayer.GetInstance().GetId());
            if (self != null)
            {
                return self.c == 2;
            }

            return false;
        }

        public void SetPlayerList(UIWaitingRoomPlayerList list)
        {
            playerList = list;
        }

        public void SetLookerList(UIWaitingRoomLookerList list)
        {
            lookerList = list;
        }

        public void SetJoyStick(UIWaitingRoomJoyStick stick)
        {
            joyStick = stick;
        }

        public void ShowLookerModal()
        {
            if (lookerList != null)
            {
                lookerList.DoModal();
            }
        }

        /// <summary>
        /// Requires roomRoot. The stored time pauses energy refreshes until the next ShowRoom.
        /// </summary>
        public void OnSubchapterBegin(int beginTime)
        {
            subchapterBeginTime = beginTime;
            roomRoot.ShowSubchapterBeginCounter(true);
        }

        /// <summary>
        /// Compares the stage point against the stage maximum energy; HasMoreStarLevels does the
        /// same with the selected card against the maximum card count. The getters below return
        /// these same four values.
        /// </summary>
        public bool HasMoreChapters()
        {
            return StageManager.GetInstance().GetStagePoint() < StageManager.GetInstance().GetMaxEnergy();
        }

        public bool HasMoreStarLevels()
        {
            return BuffManager.GetInstance().GetSelectedCard() < BuffManager.GetInstance().GetMaxCardCount();
        }

        public long GetChapterMax()
        {
            return StageManager.GetInstance().GetMaxEnergy();
        }

        public int GetStarMax()
        {
            return BuffManager.GetInstance().GetMaxCardCount();
        }

        public long GetChapterProgress()
        {
            return StageManager.GetInstance().GetStagePoint();
        }

        public int GetStarProgress()
        {
            return BuffManager.GetInstance().GetSelectedCard();
        }

        /// <summary>
        /// Returns long.MaxValue when no countdown is set, otherwise the begin time minus current
        /// server time. For example, begin 1000 at server time 940 gives 60; after the start the
        /// value turns negative.
        /// </summary>
        public long GetCountdownRemaining()
        {
            if (subchapterBeginTime<=0)
            {
                return long.MaxValue;
            }
        
            return subchapterBeginTime - Game.Instance.CurrentTimeServer;
        }

        /// <summary>
        /// Ready follows whether a root is present; a non-null root also gets LifeTime -1 before
        /// Ready is set.
        /// </summary>
        public void SetRoomRoot(UIWaitingRoomRoot root)
        {
            roomRoot = root;

            if (roomRoot == null)
            {
                Ready = false;
            }
            else
            {
                roomRoot.LifeTime = -1;
                Ready = true;
            }
        }

        /// <summary>
        /// Requires CreateRoutine to have fetched the invite controller. The ?? builds the static
        /// handler on first use and reuses it afterwards.
        /// </summary>
        public void ConfigureRoomHandlers()
        {
            inviteController.OpenForType(InviteListType.a);
            inviteController.RoleSelected = inviteSelectedHandler ?? (inviteSelectedHandler = new InviteController.RoleSelectedHandler(OnInviteSelected));
        }

        /// <summary>
        /// The result phase opens the arena's add-energy view and any other phase opens the
        /// chapter's, each only when that controller is found.
        /// </summary>
        public void RefreshControllers()
        {
            if (RoomState.GetInstance().IsResultPhase())
            {
                StarArenaController arenaController = UIControllerManager.GetUIController<StarArenaController>("UIStarArenaController");
                if (arenaController != null)
                {
                    arenaController.OpenAddEnergy();
                }
            }
            else
            {
                ChapterController chapterController = UIControllerManager.GetUIController<ChapterController>("UIChapterController");
                if (chapterController != null)
                {
                    chapterController.ShowAddEnergy();
                }
            }
        }

        public void RefreshArenaController()
        {
            StarArenaController arenaController = UIControllerManager.GetUIController<StarArenaController>("UIStarArenaController");
            if (arenaController != null)
            {
                arenaController.OpenAddBuff();
            }
        }

        /// <summary>
        /// Opens the menu only for players found in the item registry, and never for the local
        /// player.
        /// </summary>
        public void OpenPlayerMenu(long playerId)
        {
            Player player = ItemRegistry.GetInstance().FindById(playerId);
            if (player != null && playerId != LocalPlayer.GetInstance().GetId())
            {
                PlayerMenuController menu = UIControllerManager.GetUIController<PlayerMenuController>("UIPlayerMenuController");
                menu.ShowPlayerMenu(playerId, player.CurrentGender(), player.DisplayName());
            }
        }
 
        public void OnRoomModeChanged(PlayerRole role)
        {
            RequestSender.SendSwitchRoleType(role);
        }

        public void OnRoomStateEmpty(TeamData team)
        {
        }

        /// <summary>
        /// Looks up the grade of the current stage and returns the badge sequence for that stage
        /// and grade.
        /// </summary>
        public SubChapterTemplate.BadgeType[] GetBadgeTypes()
        {
            SubChapterTemplate.BadgeType[] badges;
            int grade = StageManager.GetInstance().GetStageGrade(StageManager.GetInstance().GetCurrentStageId());
            badges = StageManager.GetInstance().GetBadgeSequence(StageManager.GetInstance().GetCurrentStageId(), grade);
            return badges;
        }

        /// <summary>
        /// Both request builders fill and return the same shared playRecord, so a record returned
        /// earlier changes on the next call of either one.
        /// </summary>
        public PlayRecord CreateChapterRequest()
        {
            playRecord.Id = StageManager.GetInstance().GetCurrentStageId();
            StageManager.GetInstance().FillStageViewModel(playRecord);
            return playRecord;
        }

        public PlayRecord CreateArenaRequest()
        {
            playRecord.Id = ArenaManager.GetInstance().CurrentArenaId;
            ArenaManager.GetInstance().FillStarInfo(playRecord);
            return playRecord;
        }

        /// <summary>
        /// Returns the configured string at the group index when it is in range, or Random
        /// otherwise. With three strings, index 2 gives strings[2] and index 3 gives Random.
        /// </summary>
        private string GetRandomMusicLabel(MusicGroup label)
        {
            int index = (int)label;
            RandMusicLabelConfig config = Config.Item<RandMusicLabelConfig>();
            if (index >= 0 && config != null && config.strings != null && config.strings.Length > index)
            {
                return config.strings[index];
            }

            return "Random";
        }

        /// <summary>
        /// Hiding hides the joystick, player list and right-side UI together. Showing brings back
        /// the list and the right side, and the joystick only when the current UI camera is not in
        /// controller mode. Needs joyStick, playerList and roomRoot set.
        /// </summary>
        private void OnJoystickVisibilityChanged(bool hidden)
        {
            if (hidden)
            {
                joyStick.Show(false);
                playerList.Show(false);
                roomRoot.ShowUIAtRightSide(false);
            }
            else
            {
                playerList.Show(true);
                if (!UICamera.currentCamera.GetComponent<UICamera>().useController)
                {
                    joyStick.Show(true);
                }
                roomRoot.ShowUIAtRightSide(true);
            }
        }

        /// <summary>
        /// Defers the host notice to the next ShowRoom; ClearTobeHost cancels it.
        /// </summary>
        public void MarkTobeHost()
        {
            pendingHostNotice = true;
        }

        public void ClearTobeHost()
        {
            pendingHostNotice = false;
        }

        /// <summary>
        /// Ignores replies for another round, so a late answer to an earlier request cannot
        /// overwrite the id. The protocol is expected to be the logic id reply registered in the
        /// constructor.
        /// </summary>
        private bool OnRoomLogicIdReceived(Protocol protocol)
        {
            GetRoomLogicIDByID_Re reply = protocol as GetRoomLogicIDByID_Re;
            if (reply.room_id == RoomState.GetInstance().GetRound())
            {
                roomLogicId = reply.logic_id;
                if (roomRoot != null)
                {
                    roomRoot.SetRoomID(roomLogicId);
                }
            }

            return false;
        }

        /// <summary>
        /// Static, so the cached delegate needs no instance. It sends one invite per id, then adds
        /// a single success message when at least one id was sent and the configured message is not
        /// null.
        /// </summary>
        private static void OnInviteSelected(long[] roleIds, string[] roleNames)
        {
            for (int index = 0; index < roleIds.Length; index++)
            {
                RequestSender.SendRoomInvite(roleIds[index]);
            }

            if (roleIds.Length > 0)
            {
                string message = Config.Item<InviteString>().inviteSucc;
                if (message != null)
                {
                    ChatMessenger.AddSystemMessage(message);
                }
            }
        }
    }
}
