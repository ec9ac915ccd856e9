/*
 * Runs the waiting-room world. Entering it sends the room's pending choices to the server, shows
 * the loading screen, creates the world and loads the wait-room scene, then starts the UI
 * controllers in turn while reporting progress. While the world is current, Tick refreshes couple
 * effects at most every half second, using config that pairs partners' equipment with an effect
 * and a distance. Most static methods send room requests through RequestSender or read and change
 * the shared RoomState. The shared room info and last state id are static and outlive any one
 * world.
 */
namespace Gameplay
{
    using DanceGame;
    using Activities;
    using ActivityControllers;
    using ListItems;
    using App.Layout;
    using LANRAREL;
    using Metadata;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    /// <summary>
    /// This is the waiting-room world. Constructing it makes it WorldBase.Current(), and it throttles
    /// the couple effects shown between partners standing nearby.
    /// </summary>
    internal class WaitRoomWorld : WorldBase
    {
        /// <summary>
        /// Time.time of the last effect refresh; it starts at 0, so the first refresh happens once
        /// play time passes half a second.
        /// </summary>
        private float lastGfxCheckTime;

        /// <summary>
        /// Argument of the last SetStateId call, reused by EnterCurrent to re-enter the same room.
        /// </summary>
        private static int lastStateId;

        /// <summary>
        /// Static copy of the last room info, readable when no WaitRoomWorld instance is current.
        /// </summary>
        private static RoomWedInfoNotify sharedRoomInfo;

        private int roomId;

        private string roomName;

        private float entryIndex;

        private RoomWedInfoNotify roomInfo;

        /// <summary>
        /// Created once and reused, so the loading bar always gets the same delegate instance.
        /// </summary>
        private static MBLoadingProgress.ProgressGetter progressDelegate;

        private float gfxCheckInterval = 0.5f;

        /// <summary>
        /// Read from config once for each world built.
        /// </summary>
        private MarryLoversNearGfxConfig loversGfxConfig = Config.Item<MarryLoversNearGfxConfig>();

        private WaitRoomWorld(int id, string name)
        {
            // The id is stored as the room id; the world's state id is set separately, through the
            // base SetStateId.
            this.SetRoomId(id);
            this.SetRoomName(name);
        }

        /// <summary>
        /// Walks the registered players in registry order and decides, once per pair of partners,
        /// whether their couple effect shows. A pair gets an effect when both wear a listed equip
        /// for some config entry and they are within that entry's distance. The chosen effect is
        /// added to both partners, and the other effects in the range are removed from the player.
        /// </summary>
        private void UpdateLoverGfx()
        {
            ItemRegistry registry = ItemRegistry.GetInstance();
            Dictionary<long, int> visitOrder = new Dictionary<long, int>();
            int order = 0;
            foreach (Player player in registry)
            {
                bool showGfx = false;
                int gfxType = 0;
                float nearDistance = 0f;
                // Player ids must be unique here, since Dictionary.Add throws on a repeated key.
                visitOrder.Add(player.GetId(), order++);
                // Stamp is used as the partner's id; values of 0 or below skip the partner lookup.
                long partnerId = player.Stamp();
                // When the partner was visited earlier in this pass, the pair was already handled
                // from that side, so each pair is processed once, by whichever member comes first.
                if (visitOrder.ContainsKey(partnerId) && visitOrder[partnerId] < order)
                {

                }
                else
                {
                    if (partnerId > 0L)
                    {
                        Player partner = registry.FindById(partnerId);
                        if (partner != null)
                        {
                            bool playerEquipped = false;
                            bool partnerEquipped = false;
                            // Entries are tried in config order and the first where both wear a
                            // matching equip wins. Each player's gender picks the list they are
                            // checked against, and this player's gender picks the effect type.
                            foreach (MarryLoversNearGfxConfig.LoversNearGfxItem item in this.loversGfxConfig.loverNearGfxItems)
                            {
                                if (player.CurrentGender() == Gender.Female)
                                {
                                    playerEquipped = this.HasAnyEquip(player, item.femaleEquipIds);
                                }
                                else
                                {
                                    playerEquipped = this.HasAnyEquip(player, item.maleEquipIds);
                                }
                                if (partner.CurrentGender() == Gender.Female)
                                {
                                    partnerEquipped = this.HasAnyEquip(partner, item.femaleEquipIds);
                                }
                                else
                                {
                                    partnerEquipped = this.HasAnyEquip(partner, item.maleEquipIds);
                                }
                                if (playerEquipped && partnerEquipped)
                                {
                                    if (player.CurrentGender() == Gender.Female)
                                    {
                                        gfxType = (int)item.femaleLoverNearGfx;
                                    }
                                    else
                                    {
                                        gfxType = (int)item.maleLoverNearGfx;
                                    }
                                    nearDistance = item.nearDistance;
                                    break;
                                }
                            }
                            if (playerEquipped && partnerEquipped)
                            {
                                // The world distance is divided by 10 before the compare: players
                                // 30 units apart count as 3, which shows the effect when
                                // nearDistance is 3 or more.
                                float distance = (player.GetPosition() - partner.GetPosition()).magnitude / 10f;
                                if (distance <= nearDistance)
                                {
                                    showGfx = true;
                                }
                            }
                        }
                    }
                    BabyInfoController babyInfo = UIControllerManager.GetUIController<BabyInfoController>("UIBabyInfoController");
                    // A true Name() on the baby info controller turns the effect off for every
                    // player in this pass.
                    if (babyInfo != null && babyInfo.Name())
                    {
                        showGfx = false;
                    }
                    if (showGfx)
                    {
                        // Values 13 to 22 form the couple effect range: all but the chosen type
                        // are removed from this player, and the chosen one is added to both
                        // partners when missing.
                        for (int gfx = 13; gfx <= 22; gfx++)
                        {
                            if (gfx != gfxType)
                            {
                                if (player.HasGfx((PlayerGfxType)gfx))
                                {
                                    player.DestroyGfxImmediate((PlayerGfxType)gfx);
                                }
                            }
                            else
                            {
                                if (!player.HasGfx((PlayerGfxType)gfx))
                                {
                                    player.ShowGfx((PlayerGfxType)gfx);
                                }
                                // The partner lookup succeeds here, since showGfx is only set
                                // after the partner was found.
                                if (!registry.FindById(partnerId).HasGfx((PlayerGfxType)gfx))
                                {
                                    registry.FindById(partnerId).ShowGfx((PlayerGfxType)gfx);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Clears the whole range from the player and, when found, from the
                        // partner; this also runs for players with no partner.
                        for (int gfx = 13; gfx <= 22; gfx++)
                        {
                            if (player.HasGfx((PlayerGfxType)gfx))
                            {
                                player.DestroyGfxImmediate((PlayerGfxType)gfx);
                            }
                            if (registry.FindById(partnerId) != null && registry.FindById(partnerId).HasGfx((PlayerGfxType)gfx))
                            {
                                registry.FindById(partnerId).DestroyGfxImmediate((PlayerGfxType)gfx);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for an empty list or when the player has no active controller, and stops
        /// at the first id found among the worn items.
        /// </summary>
        private bool HasAnyEquip(Player player, int[] equipIds)
        {
            bool flag = false;
            if (equipIds.Length > 0)
            {
                foreach (int num in equipIds)
                {
                    if (player.ActiveController() != null && player.ActiveController().FindItemById(num) != null)
                    {
                        flag = true;
                        break;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Refreshes only when more than gfxCheckInterval (0.5 s) has passed since the last
        /// refresh, so calls in between do nothing.
        /// </summary>
        private void UpdateLoverGfxThrottled()
        {
            if (Time.time - this.lastGfxCheckTime > this.gfxCheckInterval)
            {
                this.UpdateLoverGfx();
                this.lastGfxCheckTime = Time.time;
            }
        }

        private static void ShowWaitRoomUI()
        {
            // Only acts when the current world is a wait room.
            if (Current().WorldType() == Metadata.WorldType.WaitRoom)
            {
                WaitingRoomController waitingRoom = UIControllerProvider.GetWaitingRoom();
                waitingRoom.ShowRoom();
                ChatRoomController chat = UIControllerProvider.GetChat();
                chat.ShowChatDialog(ActivityControllers.ChatMode.BUTTON);
            }
        }

        /// <summary>
        /// Current() still returns the world being left until the new WaitRoomWorld is built, so
        /// the room choices below depend on that world. After that the loading screen opens with
        /// progress reset, the new world is created and becomes current, and its state id is set.
        /// Last, the scene load starts with OnSceneLoaded as its callback.
        /// </summary>
        public static new WaitRoomWorld SetStateId(int stateId)
        {
            HallRoomPage hallPage = UIControllerManager.GetUIController<HallRoomPage>("UIWaitHallController");
            PlayerGuideManager.Instance().TryTriggerEvent("EnterWorldWaitRoom");
            hallPage.ResetRoomPassword();
            ItemRegistry.GetInstance().DisableOthers();
            RoomState roomState = RoomState.GetInstance();
            // Only a room of kind c, outside a running game or result phase and not coming from a
            // play room, resends its scene, mode and music; a selected scene index of 0 or below
            // is sent as 1.
            if (roomState.GetRoomKind() == PlayerRole.c && !roomState.IsActiveGame() && !roomState.IsResultPhase() && Current().WorldType() != Metadata.WorldType.PlayRoom)
            {
                RequestSender.SendChooseScene(roomState.GetCurrentScene().id);
                RequestSender.SendChooseMode(roomState.GetGameMode());
                RequestSender.SendChooseMusic(roomState.GetSelectedSceneIndex() <= 0 ? 1 : roomState.GetSelectedSceneIndex(), roomState.GetTimeStamp(), roomState.GetDefaultMusicDifficulty());
            }
            if (roomState.IsResultPhase() && Current().WorldType() != Metadata.WorldType.PlayRoom)
            {
                RequestSender.SendSelectStar(ArenaManager.GetInstance().CurrentArenaId, true);
            }
            MBLoadingUIRoot.Instance.Open();
            Game.CurProgress = 0f;
            if (progressDelegate == null)
            {
                progressDelegate = new MBLoadingProgress.ProgressGetter(WaitRoomWorld.GetLoadingProgress);
            }
            MBLoadingProgress.progressDelegate = progressDelegate;
            LocalPlayer.GetInstance().SetMovingFlag(false);
            // Building the world makes it current through the WorldBase constructor, which the
            // Instance() calls below rely on.
            WaitRoomWorld world = new WaitRoomWorld(stateId, string.Empty);
            if (!BackgroundMusicPlayer.Instance().IsPlaying())
            {
                BackgroundMusicPlayer.Instance().StartWorldPlaylist();
            }
            roomState.LoadWaitRoomConfig(Game.Instance.HallType);
            // In phases b and e the value of GetLives() itself becomes the state id; otherwise it
            // indexes the wait-room scene list and that scene's id is used.
            if (roomState.GetPlayPhase() == RoomMode.b || roomState.GetPlayPhase() == RoomMode.e)
            {
                ((WorldBase)Instance()).SetStateId(roomState.GetLives());
            }
            else
            {
                ((WorldBase)Instance()).SetStateId(roomState.GetWaitRoomScenes()[roomState.GetLives()].id);
            }
            // The scene is keyed by the wait-room name and the state id set just above, the same
            // key GetProgress looks up.
            SceneLoader.Load(Game.Instance.waitRoom, Instance().StateId(), new SceneLoader.LoadedCallback(WaitRoomWorld.OnSceneLoaded));
            lastStateId = stateId;
            FriendActionHelper.RequestSocialLists();
            return world;
        }

        private static void OnSceneLoaded()
        {
            Game.StartCoroutine(WaitRoomWorld.EnterRoutine());
        }

        private static List<ControllerBase> GetControllersToLoad()
        {
            List<ControllerBase> list = new List<ControllerBase>();
            list.Add(UIControllerProvider.GetWaitingRoom());
            list.Add(UIControllerProvider.GetMainMenu());
            list.Add(UIControllerProvider.GetChat());
            return list;
        }

        /// <summary>
        /// Progress goes from 0.2 after the download wait up to 1: with 3 controllers it reads 0.4,
        /// 0.6 and 0.8 after each one, then 1 after the system message routine. Each controller
        /// starts only after the one before has finished.
        /// </summary>
        private static IEnumerator EnterRoutine()
        {
            Game.CurProgress = 0.2f;
            yield return Game.WaitForDownload();
            var toLoad = WaitRoomWorld.GetControllersToLoad();
            int i = 0;
            while (i < toLoad.Count)
            {
                yield return Game.StartCoroutine(toLoad[i].StartRoutine());
                Game.CurProgress = 0.2f + (0.8f * (i + 1)) / (toLoad.Count + 1);
                i++;
            }
            yield return Game.StartCoroutine(SysMessageController.StartRoutine());
            Game.CurProgress = 1f;
            // The loading screen stays open until the holder's items are ready, and one more frame
            // passes before it closes.
            while (!ItemRegistry.GetInstance().GetHolder().ActiveController().AreItemsReady())
            {
                yield return null;
            }
            yield return null;
            MBLoadingUIRoot.Instance.Close();
            // Marked ready only after the loading screen closes; the UI, guides, focus and pending
            // actions follow in that order.
            RoomState.GetInstance().SetIsReady(true);
            foreach (Player player in ItemRegistry.GetInstance())
            {
                player.PlayLevelUpIfReady();
            }
            TutorialManager.Instance().ClearState();
            WaitRoomWorld.ShowWaitRoomUI();
            PlayerGuideManager2.GetInstance().FinishGuidesOfKind(PlayerGuideManager2.GuideStatusKind.World);
            PlayerGuideManager.Instance().OnWorldEntered();
            FocusHelper.ForceSetFocusType(FocusHelper.FocusType2.b);
            NonDanceActionManager.Instance().ProcessPendingActions();

        }

        public static void StartDance()
        {
            RoomState roomState = RoomState.GetInstance();
            // A song is picked from the group only when no game or result phase is running and a
            // group is set (time stamp not -1); otherwise only the begin request is sent.
            if (!roomState.IsActiveGame() && !roomState.IsResultPhase() && roomState.GetTimeStamp() != -1L)
            {
                List<MusicInfo> songs = SongLookup.GetMusicList((MusicGroup)((int)roomState.GetTimeStamp()), roomState.GetGameMode(), roomState.GetDefaultMusicDifficulty());
                MusicInfo music = new MusicInfo();
                if (songs.Count > 1)
                {
                    long seedBase = (long)(Time.time * 1e6f);
                    long mixed = seedBase * 214013L + 2531011L;
                    // The seed keeps bits 16 to 30 of the mixed value, so it lies between 0 and
                    // 32767.
                    int seed = (int)((mixed >> 16) & 32767L);
                    System.Random random = new System.Random(seed);
                    // Next(count - 1) returns 0 to count - 2, so pick + 1 never picks index 0:
                    // with 4 songs the index is 1, 2 or 3. With one song or none, a default
                    // MusicInfo is sent.
                    int pick = random.Next(songs.Count - 1);
                    music = SongLookup.GetMusic(songs[pick + 1].a, roomState.GetDefaultMusicDifficulty(), roomState.GetGameMode());
                }
                RequestSender.SendChooseMusic(music.a, roomState.GetTimeStamp(), music.gty);
            }
            // The begin request carries the number of dancers in the note registry.
            RequestSender.SendRoomBegin(NoteRegistry.GetInstance().GetList().Count);
            PlayerGuideManager.Instance().TryTriggerEvent("StartDance");
        }

        public static void PlayDance()
        {
            RequestSender.SendRoomReady();
        }

        public static void PauseDance()
        {
            RequestSender.SendRoomCancelReady();
        }

        public static void ResumeDance()
        {
            RequestSender.SendRoomLeave();
        }

        public static void StopDance()
        {
            RequestSender.SendMusicCollectionGet();
        }

        public static WaitRoomWorld EnterCurrent()
        {
            return WaitRoomWorld.SetStateId(WaitRoomWorld.lastStateId);
        }

        /// <summary>
        /// A positive id selects one song and clears the group time stamp to -1. Zero or a negative
        /// id selects a group: -3 selects group 3, sets the time stamp to 3 when the group has
        /// songs, and sends music id 1 with that stamp. Only room kind c sends the choice, and a
        /// group selection also refreshes the waiting-room UI.
        /// </summary>
        public static void SwitchRoomSlot(int musicId, int difficulty)
        {
            RoomState roomState = RoomState.GetInstance();
            if (musicId > 0)
            {
                roomState.SetTimeStamp(-1L);
                MusicInfo music = SongLookup.GetMusic(musicId, difficulty, roomState.GetGameMode());
                if (RoomState.GetInstance().GetRoomKind() == PlayerRole.c)
                {
                    RequestSender.SendChooseMusic(music.a, roomState.GetTimeStamp(), music.gty);
                }
            }
            else
            {
                int category = -musicId;
                List<MusicInfo> songs = SongLookup.GetMusicList((MusicGroup)category, roomState.GetGameMode(), difficulty);
                if (songs.Count > 0)
                {
                    roomState.SetTimeStamp(-musicId);
                    roomState.SetStage(difficulty);
                }
                if (RoomState.GetInstance().GetRoomKind() == PlayerRole.c)
                {
                    RequestSender.SendChooseMusic(1, roomState.GetTimeStamp(), difficulty);
                }
                WaitingRoomController waitingRoom = UIControllerManager.GetUIController<WaitingRoomController>("UIWaitingRoomController");
                waitingRoom.RefreshRoomUI();
            }
        }

        public static void SetLocked(int musicId, bool add)
        {
            if (add)
            {
                RequestSender.SendMusicCollectionAdd(musicId);
            }
            else
            {
                RequestSender.SendMusicCollectionRemove(musicId);
            }
        }

        public static void ApplyAction(TeamData team)
        {
            RequestSender.SendSetTeam(team);
        }

        public static void RemoveItem(int sceneId)
        {
            RequestSender.SendChooseScene(sceneId);
        }

        public static void EquipItem(int musicId)
        {
            RoomState roomState = RoomState.GetInstance();
            RequestSender.SendGetDanceScoreRecord(musicId, (int)roomState.GetGameMode());
        }

        public static void UnequipItem(int musicId)
        {
            RoomState roomState = RoomState.GetInstance();
            RequestSender.SendGetMusicTopDancers(musicId, (int)roomState.GetGameMode());
        }

        /// <summary>
        /// Returns 0 when no waiting room is current, or no loader was registered for its state id.
        /// </summary>
        public static float GetProgress()
        {
            if (Instance() == null)
            {
                return 0f;
            }
            SceneLoader loader = SceneLoader.Find(Game.Instance.waitRoom, Instance().StateId());
            if (loader == null) return 0f;
            return loader.Progress();
        }

        /// <summary>
        /// Stores the info on this world and in the static copy, so GetSharedRoomInfo returns it
        /// too.
        /// </summary>
        public void ApplyRoomInfo(LANRAREL.RoomWedInfoNotify info)
        {
            this.SetRoomInfo(info);
            WaitRoomWorld.sharedRoomInfo = info;
        }

        /// <summary>
        /// Returns the role id of the room's host, the first dancer whose kind is 3, or 0 when
        /// there is none.
        /// </summary>
        public static long GetFirstTimestamp()
        {
            foreach (RankPlayer player in NoteRegistry.GetInstance().GetList())
            {
                if (player.status == 3)
                {
                    return player.a;
                }
            }
            return 0L;
        }

        public static void SetSharedRoomInfo(RoomWedInfoNotify info)
        {
            sharedRoomInfo = info;
        }

        public static RoomWedInfoNotify GetSharedRoomInfo()
        {
            return sharedRoomInfo;
        }

        /// <summary>
        /// Each call may refresh the couple effects, at most once per half second.
        /// </summary>
        public void Tick()
        {
            this.UpdateLoverGfxThrottled();
        }

        [CompilerGenerated]
        public static WaitRoomWorld Instance()
        {
            // Null when the current world is not a wait room.
            return Current() as WaitRoomWorld;
        }

        [CompilerGenerated]
        public override Metadata.WorldType WorldType()
        {
            return Metadata.WorldType.WaitRoom;
        }

        [CompilerGenerated]
        public int RoomId()
        {
            return this.roomId;
        }

        [CompilerGenerated]
        private void SetRoomId(int id)
        {
            this.roomId = id;
        }

        [CompilerGenerated]
        public string RoomName()
        {
            return this.roomName;
        }

        [CompilerGenerated]
        private void SetRoomName(string name)
        {
            this.roomName = name;
        }

        [CompilerGenerated]
        public float EntryIndex()
        {
            return this.entryIndex;
        }

        [CompilerGenerated]
        public void SetEntryIndex(float index)
        {
            this.entryIndex = index;
        }

        [CompilerGenerated]
        public RoomWedInfoNotify RoomInfo()
        {
            return this.roomInfo;
        }

        [CompilerGenerated]
        private void SetRoomInfo(RoomWedInfoNotify info)
        {
            this.roomInfo = info;
        }

        /// <summary>
        /// Feeds the loading bar from Game.CurProgress, which EnterRoutine advances.
        /// </summary>
        private static float GetLoadingProgress()
        {
            return Game.CurProgress;
        }
    }
}
