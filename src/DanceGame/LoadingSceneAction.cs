/*
 * Loads the play room for a round. Entering opens the loading UI and starts the scene load. When
 * that finishes, a coroutine loads the star resource additively, waits until every dancer's items
 * are ready, places and sorts the dancers, switches to the present state and then starts the UI
 * controllers. Loading progress is reported through a delegate that averages the weights of three
 * named levels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DanceGame
{
    public class LoadingSceneAction : global::App.Layout.GameState
    {
        public int Priority() { return 3; }
        public string Name() { return "StarGameCourse.State.LoadingScene"; }

        public class LoadingSceneContext : global::App.Layout.HostOptions
        {
        }

        public void OnEnter(global::App.Layout.HostOptions h)
        {
            global::App.Layout.DebugLog.Log("LoadingSceneAction:OnEnter()");

            // Only these three level names count toward the progress delegate's average.
            var levels = new List<string>();
            levels.Add("UIdanceRoom");
            levels.Add("UIscoreList");
            levels.Add("UIsysMessage1");

            MBLoadingUIRoot.Instance.Open();

            MBLoadingProgress.progressDelegate = delegate()
            {
                // Reads the loader for the current world's state id, while the Load call below
                // uses the current room's state id. The delegate returns 0 until a loader is
                // found.
                var playRoom = global::Gameplay.SceneLoader.Find(Game.Instance.playRoom, global::Gameplay.WorldBase.Current().StateId());
                if (playRoom == null)
                    return 0f;
                return playRoom.AverageWeight(levels.ToArray());
            };

            Game.IsBackgroundDownloadEnabled = false;

            // Load runs only when the scene load calls back, so resource and UI loading wait for
            // the play room.
            global::Gameplay.SceneLoader.Load(Game.Instance.playRoom, global::Gameplay.CurrentRoom.GetInstance().StateId(), Load);
        }

        private void Load()
        {
            Game.StartCoroutine(_LoadRes());
        }

        private IEnumerator _LoadRes()
        {
            // The additive load finishes on the next frame, so the single yield below comes before
            // any search for its objects.
            UnityEngine.Application.LoadLevelAdditive(Game.StarResource);

            //等待资源加载完成
            yield return null;

            //隐藏那个裂开的破面
            UnityEngine.GameObject plane = UnityEngine.GameObject.Find("Plane");
            // The plane is hidden and renamed, and DontDestroyOnLoad keeps it through later scene
            // loads.
            if (plane != null)
            {
                UnityEngine.MeshRenderer mesh = plane.GetComponent<UnityEngine.MeshRenderer>();
                if (mesh != null)
                {
                    mesh.enabled = false;
                }
                plane.name = "fucking_plane";
                UnityEngine.Object.DontDestroyOnLoad(plane);
            }

            // _lpfnWaitPlayerDone changes state to PresentScene before the UI is loaded. If it
            // stops early on one of its error checks, the state change is skipped, but _LoadRes
            // still goes on to load the UI.
            yield return Game.StartCoroutine(_lpfnWaitPlayerDone());

            yield return Game.StartCoroutine(_lpfnLoadUI());
        }

        /// <summary>
        /// Returns 0 while there is no current room or no loader for it. Otherwise the loader's own
        /// progress is returned.
        /// </summary>
        public float GetProgress()
        {
            if (global::Gameplay.CurrentRoom.GetInstance() == null) return 0.0f;
            var loader = global::Gameplay.SceneLoader.Find(Game.Instance.playRoom, global::Gameplay.CurrentRoom.GetInstance().StateId());
            if (loader == null) return 0.0f;
            return loader.Progress();
        }

        public void OnLeave(global::App.Layout.HostOptions h)
        {
            global::App.Layout.DebugLog.Log("LoadingSceneAction:OnLeave()");
        }

        IEnumerator _lpfnLoadUI()
        {
            //Controller
            global::ListItems.PlayRoomController controller = global::ListItems.UIControllerProvider.GetPlayRoom();   //UIController
            // The controllers start one after another, each waiting for the previous routine to
            // finish.
            yield return Game.StartCoroutine(controller.StartRoutine());
            global::ListItems.ScoreListController scorecontroller = global::ListItems.UIControllerProvider.GetScoreList(); //ResultUIController
            yield return Game.StartCoroutine(((global::ListItems.ControllerBase)scorecontroller).StartRoutine());
            global::ListItems.UIControllerProvider.GetSysMessage();
            yield return Game.StartCoroutine(global::ListItems.SysMessageController.StartRoutine());
            global::ActivityControllers.ChapterController chapterController = global::ListItems.UIControllerProvider.GetChapter();           //chapterController
            yield return ((global::ListItems.ControllerBase)chapterController).StartRoutine();
            global::ListItems.StarArenaController starArenaController = global::ListItems.UIControllerProvider.GetStarArena();         //startArenachapterController
            yield return ((global::ListItems.ControllerBase)starArenaController).StartRoutine();

            yield return null;

            //===========
            if (global::Activities.DanceTutorial.SceneTime() != null)
            {
                UnityEngine.Debug.Log("Loading tutorial");
                // Runs only when a tutorial scene time exists. Polls every frame until the current
                // tutorial's SceneTime reaches 1.
                while (global::Activities.TutorialManager.Instance().CurrentTutorial().SceneTime() < 1f)
                    yield return null;
            }
            //===========

            controller.SetChat(true);         //左上角昵称背景框
            controller.SetPlayRoomLR(false);        //金钱 钻石区域
            controller.SetCombo(false);        //经验条
            controller.SetPlayRoomRank(true);         //右上角三个按钮

            controller.SetPlayRoomJudge(true);         //中间上端三个按钮

            // The loading UI closes only after every controller has started and the panels are
            // set.
            MBLoadingUIRoot.Instance.Close();
            if (null != MBPlayRoomAudioClips.Instance)
            {
                global::App.Layout.DebugLog.Log("LoadingSceneAction:_lpfnLoadUI() ----------playing entry play room music");
                NGUITools.PlaySound(MBPlayRoomAudioClips.Instance.EnterPlayRoom);
            }
        }

        IEnumerator _lpfnWaitPlayerDone()
        {
            global::App.Layout.DebugLog.Log("LoadingSceneAction:_lpfnWaitPlayerDone() ----------Start");
            DanceProcessorBase processor = DanceProcessorBase.GetInstance();
            if (processor == null)
            {
                global::App.Layout.DebugLog.LogError("DanceProcessorBase.Current is null");
                yield break;
            }

            // Dancers are prepared only when partners are enabled. In either case the processor's
            // current dancer list is used next.
            if (DancePartnerManager.Instance().PartnersEnabled)
                processor.PrepareDancers();

            global::Gameplay.Player[] dancingPlayers = processor.GetDancers();

            if (dancingPlayers.Length == 0)
            {
                global::App.Layout.DebugLog.LogError("dancingPlayers.Length = 0");
                yield break;
            }

            foreach (global::Gameplay.Player player in dancingPlayers)
            {
                // One player without an active controller ends the whole wait, so no player is
                // ordered and the state is not changed.
                if (null == player.ActiveController())
                {
                    string errorInfo = "u gonna to be dead, a null player exist: " + player.DisplayName();
                    UnityEngine.Debug.LogError(errorInfo);
                    yield break;
                }
                // Polls once per frame. Each pass logs the id of the first item not done, or -1 if
                // none is found while the check still fails.
                while (!player.ActiveController().AreItemsReady())
                {
                    int errorid = -1;
                    foreach (ItemDisplay itemDisplay in player.ActiveController())
                    {
                        if (!itemDisplay.IsDone)
                        {
                            errorid = itemDisplay.ID;
                            break;
                        }
                    }
                    string errorInfo = "player " + player.DisplayName() + ", not downloaded, at equipment: " + errorid;
                    UnityEngine.Debug.Log(errorInfo);

                    yield return null;
                }

                // Each player is hidden through flag c only once all of its items are ready.
                player.SetVisibilityFlag(false, global::Gameplay.Player.VisibilityFlag.c);
            }

            global::Gameplay.CurrentRoom playRoom = global::Gameplay.CurrentRoom.GetInstance();

            if (playRoom != null)
            {
                _OrderDancingPlayers(dancingPlayers, playRoom.StateId());
            }

            // Switches to the present state with no options. This happens even when there is no
            // current room to order the players for.
            global::Activities.CourseController.Instance.ChangeState((int)global::Activities.CourseController.SceneId.PresentScene, (global::App.Layout.HostOptions)null);

            global::App.Layout.DebugLog.Log("LoadingSceneAction:_lpfnWaitPlayerDone() ----------End");
        }

        void _OrderDancingPlayers(global::Gameplay.Player[] players, int lookId)
        {
            global::App.Layout.DebugLog.Log("_OrderDancingPlayers");
            // The formation lookup and the pose lists expect at least one player.
            global::App.Layout.DebugLog.AssertCondition(players != null && players.Length > 0);

            int playerLength = players.Length;

            global::Activities.CameraPresets sp = global::Activities.PoseFormation.GetFormationType(global::Gameplay.RoomState.GetInstance().GetGameMode());

            //初始化位置和动画
            for (int i = 0; i < playerLength; i++)
            {
                global::Gameplay.Player player = players[i];

                // Seats count from 1 here. The position depends on the mode's formation, the
                // player count and the look id.
                UnityEngine.Vector3 vec3 = global::Activities.PoseFormation.GetFormationPosition(sp, playerLength, i + 1, lookId);

                player.ToLocalDirection(vec3);

                player.EnterWorld(vec3, UnityEngine.Quaternion.identity, Metadata.WorldType.PlayRoom, false);

                // Any existing body object is destroyed and all rig animations stop before the
                // poses are prepared.
                if (null != player.GetBody())
                    UnityEngine.Object.Destroy(player.GetBody());

                player.Rig().StopAll();

            }

            // Sorts the caller's array in place, left to right by the world x set above. Pose
            // lists are then indexed by this sorted order.
            Array.Sort(players, compare);

            for (int i = 0; i < playerLength; i++)
            {
                global::Gameplay.Player player = players[i];

                // Gender 0 picks the boy lists. Pose arrays are indexed by seat, so each array
                // needs at least as many entries as there are dancers.
                string scenePoseActionName = player.CurrentGender() == Metadata.Gender.Male ? global::Activities.CourseController.GetCourseConfig().scene_poseActionName_boy[i] :
                                                                        global::Activities.CourseController.GetCourseConfig().scene_poseActionName_girl[i];
                player.PrepareClip(scenePoseActionName);

                string voteReadyPoseActionName = player.CurrentGender() == Metadata.Gender.Male ? global::Activities.CourseController.GetCourseConfig().vote_poseActionName_boy[i] :
                                                                            global::Activities.CourseController.GetCourseConfig().vote_poseActionName_girl[i];
                player.PrepareClip(voteReadyPoseActionName);

                string voteWinnerActionName = player.CurrentGender() == Metadata.Gender.Male ? global::Activities.CourseController.GetCourseConfig().vote_winnerActionName_boy :
                                                                        global::Activities.CourseController.GetCourseConfig().vote_winnerActionName_girl;
                player.PrepareClip(voteWinnerActionName);

                string voteNoWinActionName = player.CurrentGender() == Metadata.Gender.Male ? global::Activities.CourseController.GetCourseConfig().vote_noWinActionName_boy :
                                                                        global::Activities.CourseController.GetCourseConfig().vote_noWinActionName_girl;
                player.PrepareClip(voteNoWinActionName);
            }
        }

        /// <summary>
        /// Orders by x ascending, so a player at x -2 comes before one at x 1.
        /// </summary>
        static int compare(global::Gameplay.Player player1, global::Gameplay.Player player2)
        {
            UnityEngine.Vector3 b = player1.GetGameObject().transform.position;

            return b.x.CompareTo(player2.GetGameObject().transform.position.x);
        }
    }
}
