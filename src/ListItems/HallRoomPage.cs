/*
 * Runs the hall's room list and keeps the client's copy of the room it is in. The constructor
 * registers reply handlers on the message bus. These handlers write the room's settings into
 * RoomState, dancers into NoteRegistry, lookers into LookerManager and other roles' scene players
 * into ItemRegistry, then redraw the waiting room. The list side asks the server for one page of
 * six rooms by hall kind, view mode and two selection filters, repeats the request on a timer
 * while the wait-hall dialog is shown, and turns each reply's total and start back into a page
 * count and index. A second group of methods places the local player's demo character and baby in
 * the role-create world once their items have loaded.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Rpcdata;
using LANRAREL.Common;

namespace ListItems
{
    //大厅管理控制器
    public class HallRoomPage : ControllerBase
    {
        /// <summary>
        /// The value is cast to a byte and sent as the view mode of every room-list request in
        /// SetHallType, so Default goes out as 0 and Alternate as 1.
        /// </summary>
        public enum PanelMode
        {
            Default,
            Alternate
        }

        /// <summary>
        /// Page size used to turn the reply's total and range start back into a page count and
        /// index; SetHallType writes 6 literally when it builds the requested range, so changing
        /// one without the other puts pages out of step.
        /// </summary>
        public const int RoomsPerPage = 6;

        /// <summary>
        /// Set on the first pass through InitActivitiesRoutine, so the info-update, activity and
        /// ad-board routines run only once; later entries only tell the guide manager that the
        /// world was entered.
        /// </summary>
        private bool activitiesInitialized;

        /// <summary>
        /// Seconds between automatic room-list requests; the timer counts them from
        /// lastRefreshTime, so any request in between pushes the next automatic one back.
        /// </summary>
        private float refreshInterval = 60.0f;

        /// <summary>
        /// One-based page of the room list: set by GoToPage, reset to 1 on a hall-kind change, and
        /// overwritten from the reply's range start in OnRoomListChanged.
        /// </summary>
        private int pageIndex = 1;

        private int pageCount = 1;

        /// <summary>
        /// Time.time of the last room-list request; every SetHallType call writes it.
        /// </summary>
        private float lastRefreshTime;

        /// <summary>
        /// True while RefreshRoomListRoutine runs, so opening the list again does not start a
        /// second timer.
        /// </summary>
        private bool isRefreshing;

        /// <summary>
        /// Hall kind whose rooms are listed and whose wait-room config is loaded; read from
        /// Game.Instance.HallType in the constructor and written back on each change.
        /// </summary>
        private global::Gameplay.HallKind hallType = global::Gameplay.HallKind.b;

        /// <summary>
        /// Scene list of the create-room dialog, bound in SetCreateRoomRoot; SetHallType (on a
        /// change or forced), SetSelectedRooms and CreateHighlightedRoom dereference it, so that
        /// root has to be set before they run.
        /// </summary>
        private UIListView sceneListView;

        private UIRoomSearchDlg roomSearchDialog;

        private UIWaitHallRoot waitHallRoot;

        private UICreateRoomRoot createRoomRoot;

        /// <summary>
        /// This field and the controller fields after it are filled in CreateRoutine from
        /// UIControllerProvider and stay null until it has run; EnterHall and SetMainHallState use
        /// the navigation, main-menu and chat ones without a null check.
        /// </summary>
        private SysNotificationController notificationController;

        private global::ActivityControllers.ChatRoomController chatRoomController;

        private global::ActivityControllers.MainMenuController mainMenuController;

        private ShopController shopController;

        private global::ActivityControllers.ItemBagController itemBagController;

        private RankController rankController;

        private SocialController socialController;

        private TaskController taskController;

        private global::ActivityControllers.MailController mailController;

        private global::ActivityControllers.FriendCenterController friendCenterController;

        private NavigationPresenter navigationPresenter;

        private PersonalInfoController personalInfoController;

        private global::ActivityControllers.BabyInfoController babyInfoController;

        private global::ActivityControllers.CoupleInfoController coupleInfoController;

        private SystemSettingsController systemSettingsController;

        private VipController vipController;

        private RechargeController rechargeController;

        private ShopController2 shoppingCartController;

        private global::ActivityControllers.ActivityMainController activityMainController;

        private InfoUpdateController infoUpdateController;

        private StarArenaController starArenaController;

        /// <summary>
        /// Loads the wait-room config of the current hall kind and registers every handler under
        /// this controller's name, so all of them are in place before any room request goes out.
        /// The numeric type is registered with a ProtocolHandler, which hands OnRoomIdByLogicId the
        /// raw protocol to cast; the others are commands.
        /// </summary>
        public HallRoomPage(string name) : base(name)
        {
            hallType = Game.Instance.HallType;
            global::Gameplay.RoomState.GetInstance().LoadWaitRoomConfig(Game.Instance.HallType);

            global::DanceGame.MessageBus.Register(name,
                          1406,
                          6000,
                          new global::DanceGame.MessageBus.ProtocolHandler(this.OnRoomIdByLogicId));
            global::DanceGame.MessageBus.Register(name, LANRAREL.RoomEnter_Re.COMMAND_TYPE, 6000, new global::DanceGame.MessageBus.CommandHandler(this.OnRoomEnterRe));
            global::DanceGame.MessageBus.Register(name, LANRAREL.RoomRandomEnter_Re.COMMAND_TYPE, 6000, new global::DanceGame.MessageBus.CommandHandler(this.OnRoomRandomEnterRe));
            global::DanceGame.MessageBus.Register(name, LANRAREL.RoomCreate_Re.COMMAND_TYPE, 6000, new global::DanceGame.MessageBus.CommandHandler(this.OnRoomCreateRe));
            global::DanceGame.MessageBus.Register(name, LANRAREL.RoomDetailInfo_Re.COMMAND_TYPE, 6000, new global::DanceGame.MessageBus.CommandHandler(this.OnRoomDetailInfo));
            global::DanceGame.MessageBus.Register(name, LANRAREL.RoomMember_Re.COMMAND_TYPE, 6000, new global::DanceGame.MessageBus.CommandHandler(this.OnRoomMemberRe));
            global::DanceGame.MessageBus.Register(name, LANRAREL.RoomNotify.COMMAND_TYPE, 6000, new global::DanceGame.MessageBus.CommandHandler(this.OnRoomNotify));
            global::DanceGame.MessageBus.Register(name, LANRAREL.RoomOperate_Re.COMMAND_TYPE, 6000, new global::DanceGame.MessageBus.CommandHandler(this.OnRoomOperateRe));
            global::DanceGame.MessageBus.Register(name, LANRAREL.RoomLeave_Re.COMMAND_TYPE, 6000, new global::DanceGame.MessageBus.CommandHandler(this.OnRoomLeft));
            global::DanceGame.MessageBus.Register(name, LANRAREL.GetPlayerShowInfo_Re.COMMAND_TYPE, 6000, new global::DanceGame.MessageBus.CommandHandler(this.OnPlayerShowInfo));
        }

        /// <summary>
        /// Enter, random-enter and create replies each carry a retcode and a room id, and all three
        /// go through OnRoomEntered, so the three paths behave alike.
        /// </summary>
        private bool OnRoomEnterRe(global::LANRAREL.Command cmd)
        {
            var data = cmd as LANRAREL.RoomEnter_Re;
            return OnRoomEntered(data.retcode, data.roomid);
        }

        private bool OnRoomRandomEnterRe(global::LANRAREL.Command cmd)
        {
            var data = cmd as LANRAREL.RoomRandomEnter_Re;
            return OnRoomEntered(data.retcode, data.roomid);
        }

        private bool OnRoomCreateRe(global::LANRAREL.Command cmd)
        {
            var data = cmd as LANRAREL.RoomCreate_Re;
            return OnRoomEntered(data.retcode, data.roomid);
        }

        /// <summary>
        /// A room entered, joined at random or created: on success the waiting room of that room id
        /// is entered.
        /// </summary>
        private bool OnRoomEntered(int retcode, int roomid)
        {
            // Only retcode 0 sets the state id; any other code is dropped here without a message.
            if (retcode == 0)
            {
                global::Gameplay.WaitRoomWorld.SetStateId(roomid);
            }
            return false;
        }

        /// <summary>
        /// The room we are in as the server holds it: its id, name, kind, mode, music and dance
        /// scene, and its members, who replace the ones held.
        /// </summary>
        private bool OnRoomDetailInfo(global::LANRAREL.Command cmd)
        {
            var info = cmd as LANRAREL.RoomDetailInfo_Re;
            if (info.retcode == 0)
            {
                global::Gameplay.RoomState room = global::Gameplay.RoomState.GetInstance();
                // The room id goes to SetRound and the music to SetSceneIndex, while the
                // dance-scene id is turned into an index through FindPlayRoomSceneIndex; codes 5
                // and 10 in OnRoomOperation use the same setters the same way, so the two paths
                // must map alike.
                room.SetRound(info.roomid);
                room.SetRoomName(info.roomname.getString());
                room.SetPlayPhase((global::Gameplay.RoomMode)info.roomtype);
                room.SetGameMode((Metadata.GameMode)info.mode);
                room.SetSceneIndex(info.music);
                room.SetSceneIndexField(room.FindPlayRoomSceneIndex(info.dancescene));
                // Both member lists are emptied before the reply's members are replayed through
                // OnRoomMember, so a role missing from the reply drops out of the lists; scene
                // players already in ItemRegistry are kept and not re-created.
                global::Gameplay.NoteRegistry.GetInstance().Clear();
                ((global::ActivityControllers.RoomPlayerList)global::Gameplay.LookerManager.GetInstance()).Clear();
                foreach (RoomRoleInfo member in info.list)
                {
                    this.OnRoomMember(member);
                }
                // One redraw after the whole member list has been applied, rather than one per
                // member.
                RefreshWaitingRoom();
            }
            return false;
        }

        private bool OnRoomMemberRe(global::LANRAREL.Command cmd)
        {
            return OnRoomMember((cmd as LANRAREL.RoomMember_Re).info);
        }

        /// <summary>
        /// One member of the room: a looker (player type 1) or a dancer, type 3 being the host.
        /// Our own entry gives our kind in the room; another role first gets its player in the
        /// scene, whose looks are asked for, which the room's list shows and the dance start makes
        /// a dancer of.
        /// </summary>
        private bool OnRoomMember(RoomRoleInfo info)
        {
            // Only player_type 1 counts as a looker; every other type, 3 included, goes to the
            // dancer list.
            bool looker = info.player_type == 1;
            if (info.roleid == global::Gameplay.LocalPlayer.GetInstance().GetId())
            {
                // Worked cases: type 3 gives kind c, type 1 gives Looker, any other type gives
                // Normal. Our own entry never creates a scene player.
                global::Gameplay.RoomState.GetInstance().SetRoomKind(info.player_type == 3 ? global::Gameplay.PlayerRole.c : looker ? global::Gameplay.PlayerRole.Looker : global::Gameplay.PlayerRole.Normal);
            }
            else if (global::Gameplay.ItemRegistry.GetInstance().FindById(info.roleid) == null)
            {
                // Any nonzero gender maps to 1 and zero to 0. The player is added to ItemRegistry
                // before its looks are requested, so OnPlayerShowInfo can find it by role id when
                // the answer comes.
                global::Gameplay.ElsePlayerController player = new global::Gameplay.ElsePlayerController(info.name.getString(), (Metadata.Gender)(info.gender != 0 ? 1 : 0));
                player.DisplayLevel(info.level);
                player.SetId(info.roleid);
                global::Gameplay.ItemRegistry.GetInstance().Add(player);
                global::Gameplay.ProtocolSender.SendCommand(new LANRAREL.GetPlayerShowInfo
                {
                    target_roleid = info.roleid
                });
            }
            (looker ? (global::ActivityControllers.RoomPlayerList)global::Gameplay.NoteRegistry.GetInstance() : global::Gameplay.LookerManager.GetInstance()).Remove(info.roleid);
            (looker ? (global::ActivityControllers.RoomPlayerList)global::Gameplay.LookerManager.GetInstance() : global::Gameplay.NoteRegistry.GetInstance()).Add(new global::Gameplay.RankPlayer
            {
                // status carries the raw player_type (3 for the host) and state the member's
                // status; OnRoomOperation later rewrites both. gender here keeps the raw value as
                // an sbyte, unlike the 0 or 1 given to the scene player.
                roleId = info.roleid,
                name = info.name.getString(),
                gender = (sbyte)info.gender,
                level = info.level,
                team = info.team,
                status = info.player_type,
                state = info.status
            });
            return false;
        }

        /// <summary>
        /// Another role's looks, as asked for by the room or the PVP notice: its player wears the
        /// equipment it carries, dressed as our own player is.
        /// </summary>
        private bool OnPlayerShowInfo(global::LANRAREL.Command cmd)
        {
            var data = cmd as LANRAREL.GetPlayerShowInfo_Re;
            global::Gameplay.Player player = global::Gameplay.ItemRegistry.GetInstance().FindById(data.target_roleid);
            // A reply for a role that has already left the scene, or with a nonzero retcode,
            // changes nothing.
            if (data.retcode == 0 && player != null)
            {
                // A new AvatarBuilder of the player's current gender becomes its controller first,
                // and the equipment is then loaded into that builder.
                player.ActiveController(new global::Gameplay.AvatarBuilder(player.CurrentGender()));
                player.ActiveController().LoadInventory(data.equipment);
            }
            return false;
        }

        private bool OnRoomNotify(global::LANRAREL.Command cmd)
        {
            var data = cmd as LANRAREL.RoomNotify;
            return OnRoomOperation(data.roleid, data.oper, data.para1, data.para2);
        }

        private bool OnRoomOperateRe(global::LANRAREL.Command cmd)
        {
            var data = cmd as LANRAREL.RoomOperate_Re;
            // A failed operation changes nothing. On success our own id is passed as the acting
            // role, with argument1 and argument3 as para1 and para2.
            if (data.retcode != 0)
            {
                return false;
            }
            return OnRoomOperation(global::Gameplay.LocalPlayer.GetInstance().GetId(), data.oper, data.argument1, data.argument3);
        }

        /// <summary>
        /// A room operation of a role the server tells the room (RoomNotify) or answers to our own
        /// request (RoomOperate_Re), by the codes RequestSender sends and LocalCommandRouter
        /// answers: 2 the role ready, 3 its ready cancelled, 5 the music chosen, 6 the mode, 7 the
        /// name, 10 the dance scene, 21 the role of para1 appointed host. Other codes change nothing.
        /// </summary>
        private bool OnRoomOperation(long roleid, int oper, long para1, Octets para2)
        {
            global::Gameplay.RoomState room = global::Gameplay.RoomState.GetInstance();
            long self = global::Gameplay.LocalPlayer.GetInstance().GetId();
            switch (oper)
            {
            case 2:
            case 3:
                // Code 2 sets state 2 and code 3 sets state 0. Only the dancer list is searched,
                // so ready codes for lookers change nothing.
                global::Gameplay.RankPlayer member = global::Gameplay.NoteRegistry.GetInstance().Find(roleid);
                if (member != null)
                {
                    member.state = oper == 2 ? 2 : 0;
                }
                break;
            case 21:
                // Only the old host (status 3) and the new one are touched: with host A and para1
                // = B, A drops to 2 and B rises to 3, and the other dancers keep their status.
                foreach (global::Gameplay.RankPlayer dancer in global::Gameplay.NoteRegistry.GetInstance().GetList())
                {
                    if (dancer.status == 3 || dancer.roleId == para1)
                    {
                        dancer.status = dancer.roleId == para1 ? 3 : 2;
                    }
                }
                // Our kind changes only when we become host (to c) or lose the post while holding
                // c (to Normal); a host change between other roles leaves it alone.
                if (para1 == self || room.GetRoomKind() == global::Gameplay.PlayerRole.c)
                {
                    room.SetRoomKind(para1 == self ? global::Gameplay.PlayerRole.c : global::Gameplay.PlayerRole.Normal);
                }
                break;
            case 5:
                room.SetSceneIndex((int)para1);
                break;
            case 6:
                room.SetGameMode((Metadata.GameMode)para1);
                break;
            case 7:
                room.SetRoomName(para2.getString());
                break;
            case 10:
                room.SetSceneIndexField(room.FindPlayRoomSceneIndex((int)para1));
                break;
            // Unknown codes return before the redraw.
            default:
                return false;
            }
            // Each handled code ends in one redraw of the waiting room.
            RefreshWaitingRoom();
            return false;
        }

        /// <summary>
        /// A role left the room: another role leaves the room's lists and the scene; when it is
        /// us, every member is let go, we host no more and the game goes back to the hall.
        /// </summary>
        private bool OnRoomLeft(global::LANRAREL.Command cmd)
        {
            var data = cmd as LANRAREL.RoomLeave_Re;
            long roleid = data.roleid;
            if (data.retcode != 0)
            {
                return false;
            }
            long self = global::Gameplay.LocalPlayer.GetInstance().GetId();
            // Both lists are copied into one list first, so the registries can be changed while
            // the copy is walked.
            List<global::Gameplay.RankPlayer> members = new List<global::Gameplay.RankPlayer>(global::Gameplay.NoteRegistry.GetInstance());
            members.AddRange(global::Gameplay.LookerManager.GetInstance());
            foreach (global::Gameplay.RankPlayer member in members)
            {
                // When we are the one leaving, every member matches and is removed; otherwise only
                // the leaving role.
                if (roleid == self || member.roleId == roleid)
                {
                    global::Gameplay.NoteRegistry.GetInstance().Remove(member.roleId);
                    global::Gameplay.LookerManager.GetInstance().Remove(member.roleId);
                    // Our own player stays in ItemRegistry; only other roles' scene players are
                    // removed.
                    if (member.roleId != self)
                    {
                        global::Gameplay.ItemRegistry.GetInstance().RemoveById(member.roleId);
                    }
                }
            }
            if (roleid == self)
            {
                // Kind is reset to Normal before the scene change, so a former host does not keep
                // kind c outside the room.
                global::Gameplay.RoomState.GetInstance().SetRoomKind(global::Gameplay.PlayerRole.Normal);
                global::DanceGame.PlayRoomScene.Enter();
            }
            return false;
        }

        /// <summary>
        /// Redraws the waiting room, when its controller is up, after the room's state changed.
        /// </summary>
        private static void RefreshWaitingRoom()
        {
            // Looked up by name on each call; a null lookup means no redraw.
            WaitingRoomController waitingRoom = UIControllerManager.GetUIController<WaitingRoomController>("UIWaitingRoomController");
            if (waitingRoom != null)
            {
                waitingRoom.RefreshRoomUI();
            }
        }

        /// <summary>
        /// Presenter for the local player's baby, fetched from DemoBabyManager. It is null when the
        /// player has no baby or after ResetDemoStage, and ShowDemoBabyRoutine checks it each frame
        /// and stops once it turns null.
        /// </summary>
        private global::Gameplay.CharacterPresenter demoStage;
        private PanelMode viewMode;
        /// <summary>
        /// Presenter for the local player's own demo character; RefreshHallDisplay and
        /// RefreshDemoPanel replace it on each call.
        /// </summary>
        private global::Gameplay.CharacterPresenter currentStage;

        /// <summary>
        /// Static, so one flag serves every instance; EnterHall clears it.
        /// </summary>
        private static bool demoActive = false;
        /// <summary>
        /// Both filters go out with every room-list request. MajorByte 0 switches a filter off, and
        /// SetSelectedRooms sets it to 3 on the left and 1 on the right when the id is positive.
        /// </summary>
        private global::Gameplay.PackedValue leftSelection = new global::Gameplay.PackedValue();
        private global::Gameplay.PackedValue rightSelection = new global::Gameplay.PackedValue();

        /// <summary>
        /// Creates the baby presenter only when none exists and the player has a baby. Unlike
        /// RefreshHallDisplay, it does not start ShowDemoBabyRoutine, so the baby is neither
        /// dressed nor placed here.
        /// </summary>
        public void StartRoutine()
        {
            if (DemoStage() == null)
            {
                global::Gameplay.BabyController babyDataEntity = global::Gameplay.LocalPlayer.GetInstance().RigLink();
                if (babyDataEntity != null)
                {
                    var camera = global::Gameplay.DemoBabyManager.GetDemoBaby(babyDataEntity.Gender(), babyDataEntity.BabyType());
                    DemoStage(camera);
                }
            }
        }

        /// <summary>
        /// Dresses the demo baby from the active baby's inventory, adding its selected item when
        /// the count is above zero. It waits frame by frame for those items, then enters the
        /// role-create world, and the setup callback positions the baby and starts its animation.
        /// </summary>
        IEnumerator ShowDemoBabyRoutine()
        {
            Debug.Log("_CoShowDemoBabyInScene");
            global::Gameplay.LocalPlayer hostPlayer = global::Gameplay.LocalPlayer.GetInstance();
            if (hostPlayer != null)
            {
                global::Gameplay.BabyController activeBaby = hostPlayer.RigLink();
                if (activeBaby != null)
                {
                    // The routine ends at once when no character stage exists, even though the
                    // baby presenter is what gets used afterwards.
                    if (CurrentStage() == null)
                    {
                        yield break;
                    }
                    global::App.Layout.DebugLog.AssertCondition(DemoStage().Character().LifeStage() == activeBaby.BabyType());
                    global::Gameplay.AvatarBuilder character = DemoStage().Character();
                    // A fresh vector is loaded even when the baby has no inventory, so the
                    // character gets an empty set instead of keeping its earlier items.
                    RpcDataVector<GInventory> equipments = new RpcDataVector<GInventory>();
                    if (activeBaby.Inventory() != null)
                    {
                        equipments.AddRange(activeBaby.Inventory());
                        character.LoadInventory(equipments);
                        if (activeBaby.SelectedItem() != null && activeBaby.SelectedCount() > 0)
                        {
                            character.LoadInventoryItem(activeBaby.SelectedItem());
                        }
                    }
                    else
                    {
                        character.LoadInventory(equipments);
                    }
                    while (!character.AreItemsReady())
                    {
                        // If ResetDemoStage clears the presenter while items are still loading,
                        // the routine ends before touching a null stage.
                        if (DemoStage() == null)
                        {
                            yield break;
                        }
                        yield return null;
                    }
                    DemoStage().EnterWorld(Metadata.WorldType.RoleCreateRoom, null, new global::Gameplay.CharacterPresenter.CharacterSetupHandler((model, character_) =>
                    {
                        // Same test as IsReady: when the baby-info, shop or item-bag panel reports
                        // so, the baby is hidden as soon as it enters the world.
                        if ((babyInfoController != null && babyInfoController.Name()) || (shopController != null && shopController.IsReady()) || (itemBagController != null && itemBagController.IsReady()))
                        {
                            Debug.Log("~~~~~~~~~Hide DemoBabyInScene ~~~~~~");
                            this.SetDemoBabyVisible(false);
                        }
                        // The pose is chosen by the host's gender, then shifted by (-5, 0, 2); a
                        // default position of (x, y, z) ends up at (x - 5, y, z + 2).
                        DemoStage().Position(hostPlayer.CurrentGender() == Metadata.Gender.Female ? global::Gameplay.DemoBabyManager.DefaultFemalePosition : global::Gameplay.DemoBabyManager.DefaultMalePosition);
                        DemoStage().Rotation(hostPlayer.CurrentGender() == Metadata.Gender.Female ? global::Gameplay.DemoBabyManager.DefaultFemaleRotation : global::Gameplay.DemoBabyManager.DefaultMaleRotation);
                        global::Gameplay.CharacterPresenter stage = DemoStage();
                        stage.Position(stage.Position() + new Vector3(-5, 0, 2));

                        // The animation runs only when the model is active in the hierarchy.
                        // Without a current template the baby loops its stand action; with one,
                        // that adornment is applied instead.
                        var adorn = DemoStage().Character().GetCurrentTemplate();
                        if (DemoStage() != null && DemoStage().ModelObject().activeInHierarchy)
                        {
                            if (adorn == null)
                            {
                                DemoStage().Character().PlayAnimation(activeBaby.StandAction());
                                DemoStage().PlayAnimation(activeBaby.StandAction(), WrapMode.Loop);
                            }
                            else
                            {
                                DemoStage().ApplyFlyAdornment(adorn, false);
                            }
                            DemoStage().PlayMoodExpression();
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// Returns false while any of the three panels reports true; controllers that were never
        /// fetched count as not reporting, so before CreateRoutine the result is true.
        /// </summary>
        public bool IsReady()
        {
            if ((babyInfoController != null && babyInfoController.Name()) || (shopController != null && shopController.IsReady()) || (itemBagController != null && itemBagController.IsReady()))
            {
                return false;
            }
            return true;
        }

        //销毁创建角色玩家
        public void ResetDemoStage()
        {
            // The field is cleared before DemoBabyManager releases the baby, so later calls see no
            // presenter.
            if (DemoStage() != null)
            {
                DemoStage(null);
                global::Gameplay.DemoBabyManager.ReleaseDemoBaby();
            }
        }

        public void SetDemoBabyVisible(bool isShow)
        {
            global::Gameplay.LocalPlayer hostPlayer = global::Gameplay.LocalPlayer.GetInstance();
            if (hostPlayer == null)
            {
                return;
            }
            global::Gameplay.BabyController activeBaby = global::Gameplay.LocalPlayer.GetInstance().RigLink();
            if (activeBaby == null)
            {
                return;
            }

            if (DemoStage() != null && DemoStage().Character() != null)
            {
                var role = DemoStage().Character();
                // A baby that is not a child has its model root switched only when its state
                // differs. A child is only ever hidden here, by disabling renderers; showing is
                // left to ShowDemoBabyRoutine.
                if (role.LifeStage() != global::Gameplay.AvatarBuilder.AgeGroup.Child)
                {
                    if ((null != role.ModelRoot()) && (role.ModelRoot().active != isShow))
                    {
                        role.SetModelActive(isShow);
                    }
                }
                else
                {
                    if (!isShow)
                    {
                        DemoStage().SetRenderersEnabled(isShow);
                    }
                }
            }
            // Every show request starts a new dressing routine, including for a baby whose stage
            // is null; that routine then ends without touching it.
            if (isShow)
            {
                Game.StartCoroutine(ShowDemoBabyRoutine());
            }
        }

        //当前创建room角色
        public global::Gameplay.CharacterPresenter DemoStage()
        {
            return demoStage;
        }
        public void DemoStage(global::Gameplay.CharacterPresenter value)
        {
            demoStage = value;
        }
        public PanelMode ViewMode()
        {
            return viewMode;
        }
        public void ViewMode(PanelMode value)
        {
            viewMode = value;
        }

        /// <summary>
        /// 创建角色的摄像机
        /// </summary>
        public global::Gameplay.CharacterPresenter CurrentStage()
        {
            return currentStage;
        }
        public void CurrentStage(global::Gameplay.CharacterPresenter value)
        {
            currentStage = value;
        }

        /// <summary>
        /// 大厅切换场景前跳转
        /// </summary>
        private bool waitingRefresh;
        public bool IsWaitingRefresh()
        {
            return waitingRefresh;
        }
        public void IsWaitingRefresh(bool value)
        {
            waitingRefresh = value;
        }

        //当前页
        public int PageIndex()
        {
            return pageIndex;
        }

        /// <summary>
        /// 总页数
        /// </summary>
        public int PageCount()
        {
            return pageCount;
        }

        public static void IsDemoActive(bool isLoad)
        {
            demoActive = isLoad;
        }
        public static bool IsDemoActive()
        {
            return demoActive;
        }

        /// <summary>
        /// 获取符合条件的活动房间
        /// </summary>
        public int RightSelectedRoom()
        {
            // The filter's value is returned only while it is on (MajorByte not 0), otherwise 0;
            // after SetSelectedRooms(0, 7), this returns 7 and LeftSelectedRoom returns 0.
            return rightSelection.MajorByte == 0 ? 0 : rightSelection.Value;
        }

        /// <summary>
        /// 获取符合条件的房间（不包含活动房间）
        /// </summary>
        public int LeftSelectedRoom()
        {
            return leftSelection.MajorByte == 0 ? 0 : leftSelection.Value;
        }

        private bool createRoomEnabled = true;
        public bool IsCreateRoomEnabled()
        {
            return createRoomEnabled;
        }
        /// <summary>
        /// Only an actual change updates the flag and asks both roots that exist to redraw their
        /// create-room UI; setting the same value does nothing.
        /// </summary>
        public void IsCreateRoomEnabled(bool value)
        {
            if (value != createRoomEnabled)
            {
                createRoomEnabled = value;
                if (waitHallRoot != null)
                {
                    waitHallRoot.UpdateCreateRoomUI();
                }
                if (createRoomRoot != null)
                {
                    createRoomRoot.UpdateCreateRoomUI();
                }
            }
        }

        /// <summary>
        /// Fills the controller fields, calls three more getters whose results are not kept, and
        /// returns the DialogManager routine that ensures both root UIs. waitHallRoot and
        /// createRoomRoot arrive later through SetWaitHallRoot and SetCreateRoomRoot.
        /// </summary>
        public override IEnumerator CreateRoutine()
        {
            chatRoomController = UIControllerProvider.GetChat();
            mainMenuController = UIControllerProvider.GetMainMenu();
            shopController = UIControllerProvider.GetShop();
            itemBagController = UIControllerProvider.GetItemBag();
            rankController = UIControllerProvider.GetRank();
            socialController = UIControllerProvider.GetSocial();
            taskController = UIControllerProvider.GetTask();
            friendCenterController = UIControllerProvider.GetFriendCenter();
            navigationPresenter = UIControllerProvider.GetNavigationPage();
            personalInfoController = UIControllerProvider.GetPersonalInfo();
            babyInfoController = UIControllerProvider.GetBabyInfo();
            coupleInfoController = UIControllerProvider.GetCouple();
            systemSettingsController = UIControllerProvider.GetSystemSetting();
            mailController = UIControllerProvider.GetMail();
            notificationController = UIControllerProvider.GetSysNotification();
            vipController = UIControllerProvider.GetVip();
            rechargeController = UIControllerProvider.GetRecharge();
            shoppingCartController = UIControllerProvider.GetShoppingCart();
            activityMainController = UIControllerProvider.GetActivityMain();
            infoUpdateController = UIControllerProvider.GetUpdateInfo();
            starArenaController = UIControllerProvider.GetStarArena();
            UIControllerProvider.GetTopicLottery();
            UIControllerProvider.GetInvite();
            UIControllerProvider.GetChapter();
            return global::DanceGame.DialogManager.Instance().EnsureUIs(new System.Type[] { typeof(UIWaitHallRoot), typeof(UICreateRoomRoot) });
        }

        public void SetWaitHallVisible(bool isShow)
        {
            if (waitHallRoot != null)
            {
                waitHallRoot.ShowAll(isShow);
            }
        }

        //大厅进入创建角色
        public void EnterHall()
        {
            navigationPresenter.SetVisible(true);
            navigationPresenter.CloseLiveness();
            if (this.IsWaitingRefresh())
            {
                this.navigationPresenter.IsReady();
            }
            // The activity list is requested again on every entry into the hall.
            global::Activities.ActivityManager.GetInstance().SendActivityListRequest();
            this.SetMainHallState();
            this.mainMenuController.SetMainMenu(false);
            this.mainMenuController.ShowMainMenu(true);
            this.mainMenuController.ShowActionMenu(true);
            if (IsDemoActive())
            {
                IsDemoActive(false);
            }
            IsWaitingRefresh(false);
            // While the tutorial bubble is unfinished and the client mode is not ClientMode2.b,
            // the hall is skipped: the game mode becomes StarTouch and the room is entered,
            // returning before the display refresh and the chat offline UI.
            if (!global::Activities.TutorialManager.Instance().IsBubbleFinished() && Game.Instance.ClientMode != global::Activities.ClientMode2.b)
            {
                global::Gameplay.RoomState.GetInstance().SetGameMode(Metadata.GameMode.StarTouch);
                global::Gameplay.CurrentRoom.Enter(global::Gameplay.CurrentRoom.EntrySource.b);
                return;
            }
            // Activity initialisation starts only when the current world is the role-create room.
            if (global::Gameplay.WorldBase.Current().WorldType() == Metadata.WorldType.RoleCreateRoom)
            {
                Game.StartCoroutine(this.InitActivitiesRoutine());
            }
            RefreshHallDisplay();

            if (null != chatRoomController)
            {
                chatRoomController.ShowOfflineUI();
            }
        }

        /// <summary>
        /// Offline, or on any entry after the first, only OnWorldEntered runs. Otherwise the
        /// info-update, activity-main and ad-board routines run in turn, each awaited before the
        /// next, and the guide manager is enabled only after all three.
        /// </summary>
        private IEnumerator InitActivitiesRoutine()
        {
            if (activitiesInitialized || Game.Instance.NetworkState == NetworkState.Offline)
            {
                global::Gameplay.PlayerGuideManager.Instance().OnWorldEntered();
                yield break;
            }
            this.activitiesInitialized = true;
            yield return Game.StartCoroutine(this.infoUpdateController.StartRoutine());

            var activity_controller = UIControllerManager.GetUIController<global::ActivityControllers.ActivityMainController>("UIActivityMainController");
            yield return Game.StartCoroutine(activity_controller.Name());
            var controller = UIControllerManager.GetUIController<global::ActivityControllers.AdBoardController>("UIActivityAdBoardController");
            yield return Game.StartCoroutine(controller.StartRoutine());
            global::Gameplay.PlayerGuideManager.enabled = true;
            global::Gameplay.PlayerGuideManager.Instance().OnWorldEntered();
            global::Gameplay.PlayerGuideManager.Instance().ActivateTaskGuides();
        }

        /// <summary>
        /// 打开房间列表
        /// </summary>
        public void OpenWaitHallRoom(bool isShow)
        {
            bool show = isShow;

            global::DanceGame.DialogManager.Instance().GetUI(typeof(UIWaitHallRoot), obj =>
            {
                global::DanceGame.DialogManager.FindDialog("dialog_waithall").Show(true);
                if (show)
                {
                    // Removing the handler before adding it leaves exactly one subscription
                    // however often the list is opened; closing removes it, so list replies stop
                    // redrawing this page.
                    global::Gameplay.RoomListService.GetInstance().ListChanged -= this.OnRoomListChanged;
                    global::Gameplay.RoomListService.GetInstance().ListChanged += this.OnRoomListChanged;
                    StartRefreshTimer();
                    global::Gameplay.PlayerGuideManager.Instance().TryTriggerEvent("OpenRoomList");
                }
                else
                {
                    global::Gameplay.RoomListService.GetInstance().ListChanged -= this.OnRoomListChanged;
                }

                // In both cases the money and buttons are redrawn and the list is re-requested
                // with force, which empties the scene list and goes back to page 1.
                RefreshWaitHallMoney();
                waitHallRoot.RefreshButton();
                this.SetHallType(hallType, true);
            });
        }

        private void StartRefreshTimer()
        {
            // A second call while the timer runs starts nothing.
            if (!isRefreshing)
            {
                isRefreshing = true;
                Game.StartCoroutine(this.RefreshRoomListRoutine(refreshInterval));
            }
        }

        private IEnumerator RefreshRoomListRoutine(float interval)
        {
            while (true)
            {
                // The wait is the interval minus the time since the last request: with 60 s and a
                // manual request 20 s ago, the next automatic request comes 40 s later. A
                // non-forced request keeps the current page.
                yield return new WaitForSeconds(interval - (Time.time - lastRefreshTime));

                if ((waitHallRoot != null) && (waitHallRoot.GetDialog("dialog_waithall").IsShow()))
                {
                    this.SetHallType(hallType);
                }
                else
                {
                    // The loop ends once the wait-hall root is gone or its dialog is hidden, and
                    // the flag is cleared so the next open can start a new timer.
                    break;
                }
            }
            isRefreshing = false;
        }

        /// <summary>
        /// 更新大厅上的金币 金券 点券
        /// </summary>
        public void RefreshWaitHallMoney()
        {
            if (waitHallRoot != null)
            {
                waitHallRoot.RefreshMoney(global::Gameplay.LocalPlayer.GetInstance().RMoney(), global::Gameplay.LocalPlayer.GetInstance().BindingMoney(), global::Gameplay.LocalPlayer.GetInstance().GameCoinAmount());
            }
        }

        public void SetMainHallState()
        {
            chatRoomController.ShowChatDialog(global::ActivityControllers.ChatMode.BUTTON);
        }

        /// <summary>
        /// 创建房间
        /// </summary>
        public void OpenCreateRoomDialog()
        {
            global::DanceGame.DialogManager.Instance().GetUI(typeof(UICreateRoomRoot), this.OnCreateRoomRootReady);
        }

        /// <summary>
        /// 快速同步创建
        /// </summary>
        public void QuickCreateRoom()
        {
            // Sends the same create request as CreateHighlightedRoom, but with empty strings in
            // place of the name and tag and the first wait-room scene of the current hall kind.
            global::DanceGame.RequestSender.SendRoomCreateAutoPassword(string.Empty, string.Empty,
                     global::Gameplay.RoomState.GetInstance().GetWaitRoomScenes()[0].id,
                     (int)hallType,
                     0,
                     global::Gameplay.RoomMode.a);
        }

        public void CreateHighlightedRoom(string text, string str)
        {
            // Nothing is sent unless a scene is highlighted. The highlighted item's Index picks
            // both the value given to SetLives and the scene from GetWaitRoomScenes, so Index 2
            // sends the id of the third scene.
            var items = sceneListView.HighlightItems;
            if (0 == items.Length)
            {
                return;
            }
            Debug.Log("highlighted is:" + items[0].GetItemIndex());
            global::Gameplay.RoomState.GetInstance().SetLives(((RoomListItemData) items[0].GetItemData()).Index);
            global::DanceGame.RequestSender.SendRoomCreateAutoPassword(text, str,
                     global::Gameplay.RoomState.GetInstance().GetWaitRoomScenes()[((RoomListItemData) items[0].GetItemData()).Index].id,
                     (int)hallType,
                     0,
                     global::Gameplay.RoomMode.a);

            // The name and tag are stored locally right after the request is sent, not when the
            // reply comes back.
            global::Gameplay.RoomState.GetInstance().SetRoomName(text);
            global::Gameplay.RoomState.GetInstance().SetRoomTag(str);

            global::Gameplay.PlayerGuideManager.Instance().TryTriggerEvent("CreateRoom");
        }

        /// <summary>
        /// 每次密码输入错误之后  创建对话清空密码输入栏
        /// </summary>
        public void ResetRoomPassword()
        {
            if (waitHallRoot != null)
            {
                waitHallRoot.ResetPassword();
            }
        }

        public void InputRoomPassword(int id)
        {
            // The room id is handed over only after DialogManager has the wait-hall UI, so it
            // reaches a root that exists.
            global::DanceGame.DialogManager.Instance().GetUI(typeof(UIWaitHallRoot), go =>
            {
                if (waitHallRoot != null)
                {
                    waitHallRoot.InputPassword(id);
                }
            });
        }

        public void JoinRoom(global::Gameplay.RoomTarget info)
        {
            // A null target sends the same random enter as QuickJoinRandomRoom; a chosen room
            // first clears the password retry state, then enters without a password.
            if (null == info)
            {
                global::Gameplay.ProtocolSender.SendCommand(new RoomRandomEnter
                      { hallid = (int)hallType });
            }
            else
            {
                if (waitHallRoot != null)
                {
                    waitHallRoot.ClearPasswordRetry();
                }
                global::DanceGame.RequestSender.EnterRoomWithoutPassword(info.a);
            }
        }

        public void EnterRoomWithPassword(int id, string pwd)
        {
            // An id of -1 sends nothing.
            if (-1 != id)
            {
                global::DanceGame.RequestSender.SendRoomEnter(id, pwd);
            }
        }

        public void QuickJoinRandomRoom()
        {
            global::Gameplay.ProtocolSender.SendCommand(new RoomRandomEnter
                  { hallid = (int)hallType });
        }

        /// <summary>
        /// 下一页 与 上一页
        /// </summary>
        public void NextPage()
        {
            // There is no upper bound here; OnRoomListChanged takes the page index back from the
            // range start of the reply.
            GoToPage(pageIndex + 1);
        }

        public void PreviousPage()
        {
            if (pageIndex <= 0)
            {
                pageIndex = 1;
            }
            GoToPage(pageIndex - 1);
        }

        /// <summary>
        /// Sets the page and re-requests with the same hall kind, which neither clears the list nor
        /// resets the page.
        /// </summary>
        public void GoToPage(int box)
        {
            pageIndex = box;
            SetHallType(hallType);
        }

        /// <summary>
        /// 选择房间类型
        /// </summary>
        public void SetHallType(global::Gameplay.HallKind type)
        {
            SetHallType(type, false);
        }

        /// <summary>
        /// 设置过滤类型
        /// </summary>
        private void SetHallType(global::Gameplay.HallKind type, bool force)
        {
            // A different kind, or a forced call, empties the scene list, stores the kind, reloads
            // its wait-room config and resets both page index and page count to 1.
            if (type != hallType || force)
            {
                sceneListView.RemoveAll();
                this.hallType = type;
                Game.Instance.HallType = hallType;
                global::Gameplay.RoomState.GetInstance().LoadWaitRoomConfig(Game.Instance.HallType);
                pageIndex = 1;
                pageCount = 1;
            }
            // Game.Instance.HallType is written on every call, changed or not.
            Game.Instance.HallType = type;
            // The range is inclusive and zero-based: page 2 asks for 6 through 11. The view mode
            // goes as a byte with both filters, and the time is stamped for the refresh timer.
            global::DanceGame.RequestSender.SendGetRoomList((int)type, (PageIndex() - 1) * 6, (this.PageIndex() * 6) - 1, (byte)(int)this.ViewMode(), leftSelection, rightSelection);
            lastRefreshTime = Time.time;
        }

        /// <summary>
        /// 按照id查找房间
        /// </summary>
        public void RequestRoomByLogicId(int id)
        {
            // The id is remembered, so only the reply for the most recent lookup opens the room
            // info.
            pendingLogicId = id;
            global::DanceGame.RequestSender.SendGetRoomIdByLogicId(id, hallType, global::Gameplay.ClientFlag.b);
        }

        /// <summary>
        /// -1 means no lookup is pending; it is set back to -1 once a matching reply has been used.
        /// </summary>
        private int pendingLogicId = -1;
        private bool OnRoomIdByLogicId(LANRAREL.IO.Protocol proto)
        {
            var logicidRoomid = proto as LANRAREL.GetRoomIDByLogicID_Re;
            // Replies for another id, or with a nonzero retcode, are ignored and the pending id is
            // kept.
            if (logicidRoomid.logic_id == pendingLogicId && logicidRoomid.retcode == 0)
            {
                var trace = UIControllerProvider.GetCreateRoomInfo();
                trace.RequestRoomInfo(logicidRoomid.logic_id, logicidRoomid.room_id);
                pendingLogicId = -1;
            }
            return false;
        }

        /// <summary>
        /// 按照属性  简单查找房间  需要附带类型
        /// </summary>
        public void SetSelectedRooms(int actId, int notActId)
        {
            // A positive actId turns the left filter on with MajorByte 3; zero or less turns it
            // off, but the id is stored either way.
            if (actId <= 0)
            {
                leftSelection.MajorByte = 0;
            }
            else
            {
                leftSelection.MajorByte = 1 + 2;
            }
            // MinorByte keeps only the low byte of the id, so 300 becomes 44, while Value keeps
            // the full id. The right filter always has MinorByte 0.
            leftSelection.MinorByte = (byte)actId;
            leftSelection.Value = actId;

            if (notActId <= 0)
            {
                rightSelection.MajorByte = 0;
            }
            else
            {
                rightSelection.MajorByte = 1;
            }
            rightSelection.MinorByte = 0;
            rightSelection.Value = notActId;


            sceneListView.RemoveAll();
            this.GoToPage(1);
        }

        /// <summary>
        /// Type 1 turns the left filter off and 2 the right; the stored values stay. Any other type
        /// only re-requests page 1.
        /// </summary>
        public void ClearSelectedSlot(int type)
        {
            switch (type)
            {
            case 1:
                leftSelection.MajorByte = 0;
                break;
            case 2:
                rightSelection.MajorByte = 0;
                break;
            }
            this.GoToPage(1);
        }

        //创建UIWaitHallRoot
        public void SetWaitHallRoot(UIWaitHallRoot root)
        {
            // Ready follows whether a wait-hall root is held.
            waitHallRoot = root;
            if (waitHallRoot == null)
            {
                Ready = false;
            }
            else
            {
                Ready = true;
            }
        }

        //创建 UICreateRoomRoot
        public void SetCreateRoomRoot(UICreateRoomRoot root)
        {
            // The root cannot be null here; the list is bound, given its item type and prefab,
            // then filled from the scene config.
            createRoomRoot = root;
            sceneListView = createRoomRoot.GetDialog("dialog_createroom").GetDlgItem<UIListView>("listDynamic_createRoom");
            sceneListView.DefaultItemType = "item_sceneRoom";
            sceneListView.SetPrefabType<UIWaitingRoomListItem>("item_sceneRoom");

            RefreshSceneList();
        }

        /// <summary>
        /// 搜索房间   开关切换
        /// </summary>
        public void ToggleRoomSearch()
        {
            // Does nothing until SetRoomSearchDialog has supplied a dialog.
            if (roomSearchDialog != null)
            {
                if (roomSearchDialog.IsShow())
                {
                    roomSearchDialog.Show(false);
                }
                else
                {
                    roomSearchDialog.DoModal();
                }
            }
        }

        public void SetRoomSearchDialog(UIRoomSearchDlg dlg)
        {
            roomSearchDialog = dlg;
        }

        public void SaveRoomTarget(global::Gameplay.RoomTarget info)
        {
            // Nothing is stored on this page; the target goes straight to the create-room-info
            // controller to be shown.
            var trace = UIControllerProvider.GetCreateRoomInfo();
            trace.ShowRoomInfo(info);
        }

        public void OnLeaveHall()
        {
        }

        //创建创建角色
        public void RefreshHallDisplay()
        {
            // Swaps in the demo player for the local player's current gender and takes the active
            // controller's item displays, which DestroyItemsRoutine removes once the stage's items
            // are ready.
            CurrentStage(null);
            CurrentStage(global::Gameplay.DemoBabyManager.GetDemoPlayer(global::Gameplay.LocalPlayer.GetInstance().CurrentGender()));

            var elements = CurrentStage().GetItemDisplays(global::Gameplay.LocalPlayer.GetInstance().ActiveController());
            Game.StartCoroutine(DestroyItemsRoutine(elements));
            DemoStage(null);

            // The baby presenter is cleared first, so a player without a baby ends with no demo
            // baby; with one, a new presenter is fetched and dressed.
            global::Gameplay.BabyController activeBaby = global::Gameplay.LocalPlayer.GetInstance().RigLink();
            if (activeBaby != null)
            {
                var camera = global::Gameplay.DemoBabyManager.GetDemoBaby(activeBaby.Gender(), activeBaby.BabyType());
                DemoStage(camera);
                Game.StartCoroutine(ShowDemoBabyRoutine());
            }
        }

        //创建创建角色
        public void RefreshDemoPanel(bool isShow)
        {
            // Swaps in the gender's demo player like RefreshHallDisplay but leaves the baby alone.
            CurrentStage(null);
            CurrentStage(global::Gameplay.DemoBabyManager.GetDemoPlayer(global::Gameplay.LocalPlayer.GetInstance().CurrentGender()));

            if (isShow)
            {
                var elements = CurrentStage().GetItemDisplays(global::Gameplay.LocalPlayer.GetInstance().ActiveController());
                Game.StartCoroutine(DestroyItemsRoutine(elements));
            }
            else
            {
                // Hiding switches off the model root only when it is on; showing instead runs the
                // item-display cleanup and placement.
                var role = CurrentStage().Character();
                if ((null != role.ModelRoot()) && (role.ModelRoot().active != isShow))
                {
                    role.SetModelActive(isShow);
                }
            }
        }

        public static void SetPlayerCamera(global::Gameplay.CharacterPresenter character)
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~SetPlayerCamera");

            // The character takes the pose of the scene's "Player/player" object, or a fixed
            // fallback pose when that object is not found; a null character is only logged.
            var players = GameObject.Find("Player/player");
            if (character != null)
            {
                if (players != null)
                {
                    var t = players.transform;
                    character.Position(t.position);
                    character.Rotation(t.rotation);
                }
                else
                {
                    Debug.LogError("PlayerRoot/player is not found, please check the RoleCreateRoom scene");
                    character.Position(new Vector3(544, -7.6f, 24));
                    character.Rotation(Quaternion.Euler(0, 0, 0));
                }
            }
            else
            {
                Debug.LogError("~~~~~~~~~~~~~~~~~~~~~player null");
            }

            //设置主摄像机
            var cameraRoot = GameObject.Find("FixedCamera");
            // When a player camera exists, its view settings and the manager's stored pose are
            // copied onto the FixedCamera object.
            if (cameraRoot != null)
            {
                var mainCam = global::Gameplay.DemoBabyManager.GetPlayerCamera;
                if (null != mainCam)
                {
                    cameraRoot.camera.rect = mainCam.rect;
                    cameraRoot.camera.fieldOfView = mainCam.fieldOfView;
                    cameraRoot.camera.aspect = mainCam.aspect;
                    cameraRoot.camera.farClipPlane = mainCam.farClipPlane;
                    cameraRoot.camera.nearClipPlane = mainCam.nearClipPlane;
                    cameraRoot.transform.position = global::Gameplay.DemoBabyManager.PlayerCameraPosition;
                    cameraRoot.transform.rotation = global::Gameplay.DemoBabyManager.PlayerCameraRotation;
                }
                else
                {
                    Debug.LogError("~~~~~~~~~~~~~~~~~PlayerCamera is not found");
                }
                // The object is switched off and on again whether or not a player camera was
                // found.
                cameraRoot.gameObject.SetActive(false);
                cameraRoot.gameObject.SetActive(true);
            }
        }

        IEnumerator DestroyItemsRoutine(List<ItemDisplay> elements)
        {
            // Without a stage the displays are not destroyed.
            if (CurrentStage() == null)
            {
                yield break;
            }
            // Waits one frame at a time until the character's items are ready; only after that are
            // the displays removed.
            while (!CurrentStage().Character().AreItemsReady())
            {
                yield return null;
            }
            // Entering the role-create world and placing the camera happen only in that world; the
            // displays are destroyed and disposed in either world.
            if (global::Gameplay.WorldBase.Current().WorldType() == Metadata.WorldType.RoleCreateRoom)
            {
                CurrentStage().Enter(Metadata.WorldType.RoleCreateRoom);
                HallRoomPage.SetPlayerCamera(CurrentStage());
            }
            foreach (var item in elements)
            {
                item.DestroyObject();
                item.Dispose();
            }
        }

        private void RefreshSceneList()
        {
            sceneListView.RemoveAll();

            // One item per entry of createRoomListIndexs, each holding only its position i, which
            // CreateHighlightedRoom later uses as the scene index.
            for (int i = 0;
                 i != Metadata.Config.Item<Metadata.WaitRoomSceneConfig>().createRoomListIndexs.Count();
                 ++i)
            {
                sceneListView.AddItem(new RoomListItemData { Index = i });
            }

            // The first item is preselected; an empty config leaves nothing selected.
            if (sceneListView.Length > 0)
            {
                sceneListView.CurrentSelectedItem = sceneListView[0];
            }
        }

        private void OnRoomListChanged(global::Gameplay.RoomListService info)
        {
            // Integer division: 13 rooms give (12 / 6) + 1 = 3 pages, and 0 rooms give (-1 / 6) +
            // 1 = 1, since C# truncates toward zero.
            pageCount = ((info.GetTotalRooms() - 1) / RoomsPerPage) + 1;
            // The page comes from the reply's range start, e.g. a start of 6 gives page 2.
            pageIndex = (info.GetRangeStart() / RoomsPerPage) + 1;
            if (waitHallRoot != null)
            {
                waitHallRoot.RefreshRoomList(info, this.PageCount(), this.PageIndex());
            }
        }

        private void OnCreateRoomRootReady(UnityEngine.Component component)
        {
            // The dialog is shown modally only when the root is set, but the scene list is
            // refilled in any case.
            if (createRoomRoot != null)
            {
                createRoomRoot.GetDialog("dialog_createroom").DoModal();
            }
            this.RefreshSceneList();
            global::Gameplay.PlayerGuideManager.Instance().TryTriggerEvent("OpenCreateRoom");
        }
    }

    internal class RoomListItemData : global::DanceGame.ListItemData
    {
        /// <summary>
        /// Position in the create-room scene config, set by RefreshSceneList and read back by
        /// CreateHighlightedRoom.
        /// </summary>
        public int Index;

        public global::App.Layout.TextureLoader Settings;
        public string RoomName;
        public string Password;
        public string Description;
    }
}
