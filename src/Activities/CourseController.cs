/*
 * Runs the dance round as a state machine whose five states go from loading through presentation,
 * intermission voting and dancing to results, and turns server commands into state changes and
 * dancer data. Commands arrive on the message bus after RegisterHandlers: a dance start builds the
 * dancers, gives them seats by mode, seeds the shared random sources and enters the room, and a
 * music end switches to the results state. The mode from that start message is kept here and read
 * by the seating branches. Idle items are taken off the players on entering the host and put back
 * on leaving it. Vote room ids and the course config cache are also held here.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Activities
{
    class CourseController : global::App.Layout.GameHost
    {
        /// <summary>
        /// Built while the type initializes, so the constructor has already added every state and
        /// the start state before any caller can reach Instance.
        /// </summary>
        public static CourseController Instance = new CourseController();

        public CourseController()
            : base()
        {
            _lpfnInitByStateMachineData();
        }

        /// <summary>
        /// The ids run from 3 to 7 in the order written. The loading, present and dancing states
        /// return the same numbers from Priority().
        /// </summary>
        public enum SceneId
        {
            LoadingScene = 3,
            PresentScene,
            Intermission,
            Dancing,
            Results
        }

        private void _lpfnInitByStateMachineData()
        {
            base.AddState((int)SceneId.LoadingScene, new global::DanceGame.LoadingSceneAction());
            base.AddState((int)SceneId.PresentScene, new global::DanceGame.PresentSceneAction());
            base.AddState((int)SceneId.Intermission, new DanceVoteController());
            base.AddState((int)SceneId.Dancing, new global::DanceGame.DancingSceneAction());
            base.AddState((int)SceneId.Results, new StatisticsState());
            // The start state is set after all five states are added, so the loading state is the
            // first one run.
            base.SetStartState((int)SceneId.LoadingScene);
        }

        /// <summary>
        /// Public entry to the private setter. A later dance start replaces this value with the
        /// mode in its own message.
        /// </summary>
        public void SetMode(Metadata.GameMode i)
        {
            SetCurrentMode(i);
        }

        /// <summary>
        /// Listens to the round's commands, from the server or the local router: the start, the
        /// sync that begins the dance, the other dancers' status and the results. Called when the
        /// game (re)starts.
        /// </summary>
        public void RegisterHandlers()
        {
            // All four handlers cast the command to the type their key was registered under, and
            // each returns true once it has run.
            global::DanceGame.MessageBus.Register("CourseController", LANRAREL.DanceStart.COMMAND_TYPE, 3000, new global::DanceGame.MessageBus.CommandHandler(this.OnDanceStart));
            global::DanceGame.MessageBus.Register("CourseController", LANRAREL.DanceSync.COMMAND_TYPE, 3000, new global::DanceGame.MessageBus.CommandHandler(this.OnDanceSync));
            global::DanceGame.MessageBus.Register("CourseController", LANRAREL.StarPlayerStatusNotify.COMMAND_TYPE, 3000, new global::DanceGame.MessageBus.CommandHandler(this.OnPlayerStatus));
            global::DanceGame.MessageBus.Register("CourseController", LANRAREL.MusicEnd.COMMAND_TYPE, 3000, new global::DanceGame.MessageBus.CommandHandler(this.OnMusicEnd));
        }

        private bool OnDanceStart(LANRAREL.Command command)
        {
            OnReceiveDanceStart2((LANRAREL.DanceStart)command);
            return true;
        }

        private bool OnDanceSync(LANRAREL.Command command)
        {
            // Only the sec field of the sync is forwarded. The command object is not kept.
            global::DanceGame.DanceNetMessages.SendDanceSync(((LANRAREL.DanceSync)command).sec);
            return true;
        }

        /// <summary>
        /// A dancer's score, blood and combo during the round, as the server has them.
        /// </summary>
        private bool OnPlayerStatus(LANRAREL.Command command)
        {
            LANRAREL.StarPlayerStatusNotify status = (LANRAREL.StarPlayerStatusNotify)command;
            // A role id with no registered dancer is ignored, so a status that arrives before the
            // dancers are built changes nothing.
            global::DanceGame.DanceRole dancer = global::DanceGame.ActorRegistry.GetInstance().Get(status.roleid);
            if (dancer != null)
            {
                dancer.Score = status.score;
                dancer.SetBlood(status.blood);
                dancer.Combo = (int)status.combo;
            }
            return true;
        }

        private bool OnMusicEnd(LANRAREL.Command command)
        {
            // The MusicEnd command goes to the results state inside the switch message, so that
            // state can read the end data from it.
            ChangeState((int)SceneId.Results, new StatisticsState.MusicEndMessage() { Logger = (LANRAREL.MusicEnd)command });
            return true;
        }

        public void OnReceiveDanceStart2(LANRAREL.DanceStart i)
        {
            global::App.Layout.DebugLog.Log("OnReceiveDanceStart()");

            //这里的代码不规范，不应该穿透到playroom里面去
            global::Gameplay.RoomState.GetInstance().SetMaxPlayers(i.players.Count);
            System.Collections.Generic.Dictionary<long, global::Gameplay.Player> dict = global::Gameplay.ItemRegistry.GetInstance().GetItems();
            global::Gameplay.LocalPlayer localPlayer = global::Gameplay.LocalPlayer.GetInstance();
            // Stored before anything else. It is read near the end of this method to choose
            // between entering the room at once and waiting for it.
            _voteType = (RoleKind)i.dancetype;

            {
                //初始化 模式错误 ？？（为什么是这行代码）
                global::Gameplay.ItemRegistry.GetInstance().DetachAll();
            }

            //创建舞者
            global::DanceGame.ActorRegistry DancerPlayerModelInfoHandler = global::DanceGame.ActorRegistry.GetInstance();

            // Dancers from an earlier round are removed before new ones are built, so only players
            // found in the registries below get a dancer.
            DancerPlayerModelInfoHandler.DespawnAll();

            //循环创建舞者 player 
            foreach (global::Gameplay.Player player in dict.Values)
            {
                //playroom:排除NULL
                if (global::Gameplay.NoteRegistry.GetInstance().Find(player.GetId()) != null)
                {
                    // The local player becomes a StarPlayer and gets its own random source seeded
                    // from the message. Every other player becomes a StandardPlayer.
                    if (localPlayer == player)
                    {
                        DancerPlayerModelInfoHandler.TryAdd(new global::DanceGame.StarPlayer(player.GetId(), player.CurrentGender()));

                        // Owner is read right after TryAdd. It is seeded with the same value that
                        // later goes to the Randomizer and the director, so a given seed always
                        // gives the same sequence.
                        DancerPlayerModelInfoHandler.Owner.Aeration(new global::DanceGame.SeededRandom((uint)i.seed));
                    }
                    else
                    {
                        DancerPlayerModelInfoHandler.TryAdd(new global::DanceGame.StandardPlayer(player.GetId(), player.CurrentGender()));
                    }

                    //playroom:初始化 随机位置
                    player.ActionContext(DancerPlayerModelInfoHandler.Get(player.GetId()));
                }
            }

            LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.DanceRoleInfo> roles = i.players;

            global::DanceGame.GameModeRules requiredm = global::DanceGame.GameModeRules.GetInstance();
            // The mode has to be stored before the seating branches, because each of them tests
            // CurrentMode().
            SetCurrentMode((Metadata.GameMode)i.mode);
            if (requiredm.IsPlain(CurrentMode()))
            {
                // Plain modes seat dancers in message order, counting from 1. The third role in
                // the list gets slot 3 and seat 3.
                for (int j = 0; j < roles.Count; j++)
                {
                    //获得创建舞者的信息
                    global::DanceGame.DanceRole roleInfo = DancerPlayerModelInfoHandler.Get(roles[j].roleid);
                    if (roleInfo != null)
                    {
                        roleInfo.SetSlot(j + 1);
                        roleInfo.SetSeatIndex(j + 1);
                    }
                }
            }
            else if (requiredm.IsLovers(CurrentMode()) || requiredm.IsQuestion(CurrentMode()))
            {
                // Sorts by team then gender. Team 1 with gender 0 gives key 10, ahead of team 1
                // with gender 1 at key 11. This assumes gender stays below 10; a role id that is
                // not registered gives a null entry, which gets no seat.
                global::DanceGame.DanceRole[] array = roles.OrderBy(p => p.team * 10 + p.gender).MapTo(p => DancerPlayerModelInfoHandler.Get(p.roleid)).ToArray();
                // A null entry keeps its place in the count. If the second entry is null, the
                // third still gets slot 3 and slot 2 stays empty.
                for (int j = 0; j < array.Length; j++)
                {
                    if (array[j] == null)
                    {
                        continue;
                    }
                    array[j].SetSlot(j + 1);
                    array[j].SetSeatIndex(j + 1);
                }
            }
            else if (requiredm.IsTeam(CurrentMode()))
            {
                // The roles are copied into a List so they can be sorted without reordering the
                // message vector.
                List<LANRAREL.Rpcdata.DanceRoleInfo> t = new List<LANRAREL.Rpcdata.DanceRoleInfo>();
                for (int j = 0; j < roles.Count; j++)
                {
                    t.Add(roles[j]);
                }

                //按照team排序
                t.Sort((first, second) =>
                {
                    // Sorts by team only, in ascending order. List.Sort is not stable, so dancers
                    // on the same team may come out in any order.
                    return first.team.CompareTo(second.team);
                });

                List<global::DanceGame.DanceRole> tt = new List<global::DanceGame.DanceRole>();
                for (int j = 0; j < t.Count; j++)
                {
                    tt.Add(DancerPlayerModelInfoHandler.Get(t[j].roleid));
                }

                for (int j = 0; j < tt.Count; j++)
                {
                    if (tt[j] == null)
                    {
                        continue;
                    }
                    tt[j].SetSlot(j + 1);
                    tt[j].SetSeatIndex(j + 1);
                }
            }

            // This is the third random source built from the same seed. SetRevision below receives
            // the same value.
            DancerPlayerModelInfoHandler.Randomizer = new global::DanceGame.SeededRandom((uint)i.seed);

            // Clears the vote ids from any earlier round. The waiting list becomes a fresh empty
            // list, not null.
            this.SetPendingRoomId(-1);
            this.SetLastRoomId(-1);
            this.SetWaitingRoomIds(new List<long>());
            this.SetReadyRoomId(-1);

            // The music id is also the room's scene index, and it is looked up in the music
            // catalog next.
            global::Gameplay.RoomState.GetInstance().SetSceneIndex(i.musicid);

            global::Gameplay.MusicInfo musicInfo = global::Gameplay.MusicCatalog.Instance().FindTrack(i.musicid);

            global::Gameplay.BackgroundMusicPlayer.Instance().StopPlayback();

            //设置scoretar的种子
            global::DanceGame.DanceDirector ts = global::DanceGame.DanceDirector.GetInstance();
            // The seed is set before the dance file is loaded.
            ts.SetRevision((uint)i.seed);
            ts.LoadDanceFile(musicInfo.c);

            //初始化游戏内部数值
            global::Gameplay.NonDanceActionManager.Instance().RecordActiveActions();

            foreach (global::Gameplay.Player player in global::Gameplay.ItemRegistry.GetInstance())
            {
                if (player == null)
                {
                    continue;
                }

                player.GetRight();
            }

            //wait data init done
            if (_voteType == RoleKind.c)
            {
                // Rooms of dance type c are entered at once with id -1. Every other type waits for
                // the room to report ready, then enters with the current round.
                global::App.Layout.DebugLog.Log("pvp room player count" + dict.Count);
                global::Gameplay.CurrentRoom.Enter(-1);
            }
            else
            {
                Game.StartCoroutine(_lpfnWaitRoomReadyToLoadScene(global::Gameplay.RoomState.GetInstance().GetRound()));
            }

            if (requiredm.IsQuestion(CurrentMode()))
            {
                // The question mode handler is reset only when the room kind is d or a. Other room
                // kinds keep its state.
                if (global::Gameplay.RoomState.GetInstance().GetRoomKind() == global::Gameplay.PlayerRole.d || global::Gameplay.RoomState.GetInstance().GetRoomKind() == global::Gameplay.PlayerRole.a)
                {
                    global::DanceGame.StarQuestionMode b = global::DanceGame.ModeRuleRegistry.GetInstance().GetHandler(CurrentMode()) as global::DanceGame.StarQuestionMode;

                    if (b != null)
                        b.ResetState();
                }
            }

            if (global::ActivityControllers.FriendMatchManager.GetInstance().GetState() == global::ActivityControllers.FriendMatchManager.MatchState.Matching)
            {
                // A friend match still in the Matching state is left with the partner-leave reason
                // once the dance starts.
                global::ActivityControllers.FriendMatchManager.GetInstance().SendDatingLeave(global::ActivityControllers.FriendMatchManager.LeaveReason.PartnerLeave);
            }
        }

        /// <summary>
        /// Polls once per frame with no time limit. The value passed in comes from GetRound() and
        /// is handed to Enter unchanged.
        /// </summary>
        private IEnumerator _lpfnWaitRoomReadyToLoadScene(Int32 roomId)
        {
            global::App.Layout.DebugLog.Log("Wait for IsWaitRoomReady");
            while (!global::Gameplay.RoomState.GetInstance().GetIsReady())
                yield return null;

            global::Gameplay.CurrentRoom.Enter(roomId);
        }

        /// <summary>
        /// For each player with an active controller, takes the item at index 56 off the player,
        /// keeps it by player id and resets the fly pose.
        /// </summary>
        protected override void OnEnter(global::App.Layout.HostOptions h)
        {
            foreach (global::Gameplay.Player player in global::Gameplay.ItemRegistry.GetInstance())
            {
                if (player == null)
                {
                    continue;
                }

                if (player.ActiveController() == null)
                {
                    continue;
                }

                ItemDisplay itemDisplay = player.ActiveController().TakeItemAt(56);

                if (itemDisplay == null)
                {
                    continue;
                }

                player.EnsureFlyPose();

                // Dictionary.Add throws if the id is already stored. OnLeave must run and empty
                // the map before OnEnter runs again.
                _materialListForIdle.Add(player.GetId(), itemDisplay);
            }
        }

        /// <summary>
        /// Puts each stored item back on its player if that player is still in the registry, then
        /// removes that entry.
        /// </summary>
        protected override void OnLeave(global::App.Layout.HostOptions h)
        {
            #region Idle阶段
            foreach (global::Gameplay.Player player in global::Gameplay.ItemRegistry.GetInstance())
            {
                if (player == null)
                {
                    continue;
                }

                player.GetPosition();

                if (!_materialListForIdle.ContainsKey(player.GetId()))
                {
                    continue;
                }

                player.ActiveController().AddItemReplacing(_materialListForIdle[player.GetId()]);
                player.EnsureFlyPose();

                _materialListForIdle.Remove(player.GetId());
            }

            // Entries still left belong to players no longer in the registry. Their items are
            // destroyed and the map is emptied.
            foreach (ItemDisplay itemDisplay in _materialListForIdle.Values)
            {
                itemDisplay.DestroyObject();
            }
            _materialListForIdle.Clear();
            #endregion
        }

        #region m
        /// <summary>
        /// Plain accessors for the round's dance type and vote room ids. All of them are reset by
        /// each dance start.
        /// </summary>
        public RoleKind CurrentDanceType()
        {
            return _voteType;
        }

        public void SetPendingRoomId(long i)
        {
            _localVoteID = i;
        }

        public long PendingRoomId()
        {
            return _localVoteID;
        }

        public void SetLastRoomId(long i)
        {
            _localSelectedID = i;
        }

        public long LastRoomId()
        {
            return _localSelectedID;
        }

        public void SetWaitingRoomIds(List<long> i)
        {
            _voteResult = i;
        }

        public List<long> WaitingRoomIds()
        {
            return _voteResult;
        }

        public void SetReadyRoomId(long i)
        {
            _setStarVoteID = i;
        }

        public long ReadyRoomId()
        {
            return _setStarVoteID;
        }
        #endregion
        private RoleKind _voteType;

        private long _localVoteID;

        private long _localSelectedID;

        /// <summary>
        /// Null until the first dance start puts an empty list here.
        /// </summary>
        private List<long> _voteResult;

        private long _setStarVoteID;

        #region n
        public Metadata.GameMode CurrentMode() { return _gameMode; }

        private void SetCurrentMode(Metadata.GameMode i)
        {
            _gameMode = i;
        }

        private Metadata.GameMode _gameMode;
        #endregion

        #region o
        /// <summary>
        /// Holds items only between OnEnter and OnLeave. It is empty at all other times.
        /// </summary>
        private Dictionary<long, ItemDisplay> _materialListForIdle = new Dictionary<long, ItemDisplay>();

        #endregion

        #region p
        /// <summary>
        /// Loaded once and cached. When the config is missing, a built-in default with a pose entry
        /// for each of the six seats is used.
        /// </summary>
        public static Metadata.StarGameCourse GetCourseConfig()
        {
            if (_starGameCourse == null)
            {
                // The default below is used only when the config lookup returns null, and it is
                // built at most once.
                _starGameCourse = Metadata.Config.Item<Metadata.StarGameCourse>();
                if (_starGameCourse == null)
                {
                    _starGameCourse = new Metadata.StarGameCourse
                    {
                        scene_poseActionName_boy = new string[] { "walk", "walk", "walk", "walk", "walk", "walk" },
                        scene_poseActionName_girl = new string[] { "walk", "walk", "walk", "walk", "walk", "walk" },

                        vote_cameraMoveToNextPlayerTime = 1.0f,
                        vote_cameraMoveToSeeAllTime = 1.0f,
                        vote_voteTime = 3.0f,
                        vote_showVoteResultTime = 5.0f,

                        vote_winnerActionName_boy = "walk",
                        vote_winnerActionName_girl = "walk",

                        vote_noWinActionName_boy = "stand",
                        vote_noWinActionName_girl = "stand",

                        vote_poseActionName_boy = new string[] { "boy_ready_01", "boy_ready_01", "boy_ready_01", "boy_ready_01", "boy_ready_01", "boy_ready_01" },
                        vote_poseActionName_girl = new string[] { "girl_ready_01", "girl_ready_01", "girl_ready_01", "girl_ready_01", "girl_ready_01", "girl_ready_01" },

                        dance_glowRing_Particle_ShowComboCount = new int[] { 10, 20, 30, 40 },

                        end_poseRank_boy = new string[] { "boy_ready_01", "boy_ready_01", "boy_ready_01", "boy_ready_01", "boy_ready_01", "boy_ready_01" },
                        end_poseRank_girl = new string[] { "girl_ready_01", "girl_ready_01", "girl_ready_01", "girl_ready_01", "girl_ready_01", "girl_ready_01" },
                        is_end_pose_clamp = new bool[] { true,      // walk.AlB
                                                        false,      // first.AlB
                                                        false,      // sec.AlB
                                                        false,      // third.AlB
                                                        false,      // miss.AlB
                                                        false },    // lose.AlB

                        end_voteVinnerActionName_boy = "stand",
                        end_voteVinnerActionName_girl = "stand"
                    };
                }
            }
            return _starGameCourse;
        }

        /// <summary>
        /// One cache shared by every caller. It stays null until the first call to GetCourseConfig.
        /// </summary>
        private static Metadata.StarGameCourse _starGameCourse = null;
        #endregion
    }
}
