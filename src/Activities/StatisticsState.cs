/*
 * Plays the end-of-dance results sequence and then leaves the dance. OnEnter copies the music-end
 * message's scores, star pairs, buffs and rate values into the RoomState singleton and sorts the
 * scores by rank. It then takes one of two paths. In lovers mode, players walk to end positions
 * chosen by their rank. Otherwise, players strike rank poses while a coroutine spotlights the vote
 * winner and then the top scorer. Both paths end in WaitDanceEndRoutine, which hides the play-room
 * UI, shows the score list and, in the PlayRoom world, calls ExitTo; OnLeave then tears down the
 * registered players and despawns dance partners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LANRAREL;
using LANRAREL.Rpcdata;
using Metadata;
using App.Layout;
using DanceGame;
using Gameplay;
using ListItems;
using ActivityControllers;

namespace Activities
{
    public class StatisticsState : GameState
    {
        /// <summary>
        /// Read once in the constructor. It supplies the per-scene spawn points, the lovers end
        /// positions for each team size, and the position the top scorer walks to; end positions
        /// are offsets added to a spawn point.
        /// </summary>
        private TeamFormConfig teamFormConfig;
        private Scene[] scenes;

        public StatisticsState()
        {
            teamFormConfig = Config.Item<TeamFormConfig>();
        }
        public int Priority()
        {
            return 7;
        }
        public string Name()
        {
            return "StarGameCourse.State.Statistics";
        }
        /// <summary>
        /// Expects options to be a MusicEndMessage. With any other type the as-cast gives null and
        /// reading Logger throws before any room state changes.
        /// </summary>
        public void OnEnter(HostOptions options)
        {
            MusicEndMessage message = options as MusicEndMessage;
            var musicEnd = message.Logger;
            DanceDirector.GetInstance().HandleEvent(FlowEvent.c);
            RoomState room = RoomState.GetInstance();
            // Each room list is cleared before it is filled, so after this call it holds only this
            // message's entries, even if a previous dance left data behind.
            room.GetDanceScores().Clear();
            foreach (var score in musicEnd.scorelist)
            {
                room.GetDanceScores().Add(score);
            }
            room.GetPlayerPairs().Clear();
            foreach (var pair in musicEnd.collectstarpairs)
            {
                room.GetPlayerPairs().Add(pair);
            }
            room.GetBuffs().Clear();
            foreach (var buff in musicEnd.buffs)
            {
                room.GetBuffs().Add(buff);
            }
            room.SetSpeedRate(musicEnd.vip_exp_add_factor);
            room.SetScoreRate(musicEnd.vip_money_add_factor);
            room.SetItemRate(musicEnd.server_exp_add_rate);
            room.SetDropRate(musicEnd.server_money_add_rate);
            room.SetBuffs(ExtendedEnumerable.ToList(musicEnd.buffs));
            // Scores are in ascending rank before either path runs. The lovers path and its later
            // show poses iterate the list in this order.
            room.GetDanceScores().Sort(CompareByRank);
            GameModeRules rules = GameModeRules.GetInstance();
            if (rules.IsLovers())
            {
                PlayLoversDanceEnd();
            }
            else
            {
                PlayRankDanceEnd();
            }
            // Both UI singletons are checked first because either may be absent in the current
            // world.
            if (null != MBStarCombo.Instance)
            {
                MBStarCombo.Instance.Hide();
            }
            if (null != MBPlayRoomAudioClips.Instance)
            {
                NGUITools.PlaySound(MBPlayRoomAudioClips.Instance.DanceEnd);
            }
        }
        /// <summary>
        /// Sends each scored player with a live Player and DanceRole to a rank-based end position,
        /// then starts the final wait. The rank selects the pose, the clamp flag, the end position
        /// and the show pose from parallel arrays, so each array needs an entry for every rank in
        /// play.
        /// </summary>
        void PlayLoversDanceEnd()
        {
            bool[] clamps = CourseController.GetCourseConfig().is_end_pose_clampLovers;
            var rankPoses = CourseController.GetCourseConfig().end_poseRank_lovers;
            // The table is indexed by pair count minus one. For example, 6 max players gives 3
            // pairs and index 2, and 2 players give index 0.
            var endPositions = teamFormConfig.loversDanceEndPoses[RoomState.GetInstance().GetMaxPlayers() / 2 - 1];
            var showPoses = CourseController.GetCourseConfig().end_poseShowLovers;
            Scene scene = RoomState.GetInstance().GetCurrentScene();
            int sceneId = scene.id;
            VECTOR3 spawnPoint = teamFormConfig.spawnPoints[sceneId];
            // Tracks the longest straight-line walk so the final wait can cover the slowest
            // player.
            float maxDistance = 0.0f;
            foreach (var score in RoomState.GetInstance().GetDanceScores())
            {
                Player player = ItemRegistry.GetInstance().FindById(score.roleid);
                DanceRole role = ActorRegistry.GetInstance().Get(score.roleid);
                if (player == null || role == null)
                {
                    continue;
                }
                DebugLog.Log("dancePlayer.CurScoreOrder = {0}", role.GetScoreRank());
                // A() is a 1-based slot number, so slot 1 uses element 0 of every lovers array.
                // As in the rank path, a missing player or role is skipped here.
                var poseName = rankPoses[role.GetScoreRank() - 1];
                var clamp = clamps[role.GetScoreRank() - 1];
                Vector3 target = new Vector3(endPositions[role.GetScoreRank() - 1].x + spawnPoint.x, endPositions[role.GetScoreRank() - 1].y + spawnPoint.y, endPositions[role.GetScoreRank() - 1].z + spawnPoint.z);
                // Both the end pose and the later show pose are prepared here. WaitDanceEndRoutine
                // plays the show pose after the walk.
                player.PrepareClip(poseName);
                player.PrepareClip(showPoses[role.GetScoreRank() - 1]);
                float distance = (player.GetTransform().position - target).magnitude;
                if (distance > maxDistance)
                {
                    maxDistance = distance;
                }
                // When the walk completes, the callback clears the player's rotation and plays the
                // end pose looped. A true clamp flag turns that into ClampForever.
                player.WalkTo(target, (needMovePlayer) =>
                {
                    if (needMovePlayer.GetGameObject() != null)
                    {
                        needMovePlayer.GetGameObject().transform.rotation = Quaternion.identity;
                    }
                    PlayPose(needMovePlayer, poseName, clamp, WrapMode.Loop);
                });
            }
            // The wait is at least 10 seconds. With a walk speed of 2, a longest walk of 30 units
            // gives 15 seconds, while a 12-unit walk still waits 10.
            var waitTime = Math.Max(10.0f, maxDistance / Player.WalkSpeed);
            Game.StartCoroutine(WaitDanceEndRoutine(waitTime));
        }
        /// <summary>
        /// Gives each scored player a gender-specific rank pose, holding back the top scorer and
        /// the pending vote winner for PlayWinnersRoutine. Dance partners get their poses after
        /// that, and then the winner coroutine starts.
        /// </summary>
        void PlayRankDanceEnd()
        {
            bool[] clamps = CourseController.GetCourseConfig().is_end_pose_clamp;
            var boyPoses = CourseController.GetCourseConfig().end_poseRank_boy;
            var girlPoses = CourseController.GetCourseConfig().end_poseRank_girl;
            Player winner = null;
            Player voteWinner = null;
            bool hasWinner = true;
            List<PlayerDanceScore> scores = RoomState.GetInstance().GetDanceScores();
            // This re-sorts the room's own score list in place. It replaces the rank order set in
            // OnEnter, so later readers of GetDanceScores see score order.
            scores.Sort(CompareByScoreDescending);
            // When the top two scores compare equal under FloatUtil.IsZero, nobody gets the
            // top-scorer spotlight. The first player then takes the ordinary pose at index 0.
            if (scores != null && scores.Count > 1 && FloatUtil.IsZero(scores[0].score - scores[1].score))
            {
                hasWinner = false;
            }
            // The index is the score position, not the rank. It also indexes the pose and clamp
            // arrays, and a skipped player still uses up its slot.
            for (int index = 0; index != scores.Count; index++)
            {
                PlayerDanceScore score = scores[index];
                Player player = ItemRegistry.GetInstance().FindById(score.roleid);
                DanceRole role = ActorRegistry.GetInstance().Get(score.roleid);
                if (player == null)
                {
                    continue;
                }
                if (role == null)
                {
                    continue;
                }
                DebugLog.Log("dancePlayer.CurScoreOrder = {0}", role.GetScoreRank());
                string poseName;
                bool playPose = true;
                if (index == 0 && hasWinner)
                {
                    winner = player;
                    playPose = false;
                }
                // A pending id of -1 means no vote winner. A player can be both top scorer and
                // vote winner, and the coroutine then plays both spotlights on the same player.
                long pendingId = CourseController.Instance.PendingRoomId();
                if (pendingId != -1 && player.GetId() == pendingId)
                {
                    voteWinner = player;
                    playPose = false;
                }
                if (playPose)
                {
                    if (player.CurrentGender() == Metadata.Gender.Male)
                    {
                        poseName = boyPoses[index];
                    }
                    else
                    {
                        poseName = girlPoses[index];
                    }
                    bool clamp = clamps[index];
                    PlayPose(player, poseName, clamp, WrapMode.Loop);
                }
            }
            if (DancePartnerManager.Instance().Partners() != null)
            {
                // Partner poses start at slot 1, independent of how many scored players there
                // were. A partner missing from ItemRegistry is skipped without advancing the slot.
                int index = 1;
                foreach (var partner in DancePartnerManager.Instance().Partners())
                {
                    Player registered = ItemRegistry.GetInstance().FindById(partner.GetId());
                    if (registered == null)
                    {
                        continue;
                    }
                    string poseName;
                    if (partner.CurrentGender() == Metadata.Gender.Male)
                    {
                        poseName = boyPoses[index];
                    }
                    else
                    {
                        poseName = girlPoses[index];
                    }
                    bool clamp = clamps[index];
                    PlayPose(partner, poseName, clamp, WrapMode.Loop);
                    index++;
                }
            }
            // Started even when both winners are null. The coroutine then only schedules the final
            // wait.
            Game.StartCoroutine(PlayWinnersRoutine(winner, voteWinner));
        }
        /// <summary>
        /// Spotlights the vote winner first, then the top scorer, pointing the main camera at each.
        /// Each spotlight lasts 2.5 seconds or the pose length, whichever is longer. Every path
        /// ends by starting WaitDanceEndRoutine.
        /// </summary>
        private IEnumerator PlayWinnersRoutine(Player winner, Player voteWinner)
        {
            float waitSeconds = 2.5f;
            UnityEngine.Camera mainCamera = UnityEngine.Camera.main;
            if (voteWinner != null && voteWinner.GetGameObject() != null)
            {
                mainCamera.SendMessage("_OnLookAtPlayerChanged", voteWinner, SendMessageOptions.DontRequireReceiver);
                voteWinner.ShowGfx(PlayerGfxType.DanceEndVoteWinner);
                var actionName = "stand";
                // When the player has a VIP level and a choice stored under key 5, the action is
                // that template's name. It stays "stand" if the template is not an
                // AnimationTemplate. Otherwise a gender-specific course action is used.
                if (voteWinner.VipLevel() > 0 && voteWinner.VipChoices().ContainsKey(5)) {
                    var templateId = voteWinner.GetVipValue(5);
                    var animationTemplate = Metadata.Template.GetValue(templateId) as AnimationTemplate;
                    if (animationTemplate != null) {
                        actionName = animationTemplate.name;
                    }
                } else {
                    actionName = (voteWinner.CurrentGender() == Metadata.Gender.Male ? CourseController.GetCourseConfig().end_voteVinnerActionName_boy : CourseController.GetCourseConfig().end_voteVinnerActionName_girl);
                }
                var voteAnimation = PlayPose(voteWinner, actionName, true);
                var playRoom = UIControllerProvider.GetPlayRoom();
                playRoom.SetVoteWinner(true);
                if (voteAnimation != null)
                {
                    waitSeconds = Mathf.Max(voteAnimation.length, waitSeconds);
                }
                yield return new WaitForSeconds(waitSeconds);
            }
            {
                float distance = 0.0f;
                if (winner != null && winner.GetGameObject() != null)
                {
                    waitSeconds = 2.5f;
                    mainCamera.SendMessage("_OnLookAtPlayerChanged", winner, SendMessageOptions.DontRequireReceiver);
                    // If the top scorer is also the vote winner, the vote effect is hidden before
                    // the number-one effect is shown.
                    if (winner == voteWinner)
                    {
                        winner.HideGfx(PlayerGfxType.DanceEndVoteWinner);
                    }
                    winner.ShowGfx(PlayerGfxType.DanceEndNO1);
                    var course = CourseController.GetCourseConfig();
                    var poseName = "";
                    if (winner.CurrentGender() == Metadata.Gender.Male)
                    {
                        poseName = course.end_poseRank_boy[0];
                    }
                    else
                    {
                        poseName = course.end_poseRank_girl[0];
                    }
                    var clamp = course.is_end_pose_clamp[0];
                    var rankAnimation = PlayPose(winner, poseName, clamp);
                    var playRoom = UIControllerProvider.GetPlayRoom();
                    playRoom.SetScoreWinner(true);
                    if (rankAnimation != null)
                    {
                        waitSeconds = Mathf.Max(rankAnimation.length, waitSeconds);
                    }
                    // After the pose, the winner walks to danceSuccPos, offset by the current
                    // scene's spawn point.
                    yield return new WaitForSeconds(waitSeconds);
                    var scene = RoomState.GetInstance().GetCurrentScene();
                    int spawnIndex = scene.id;
                    var targetPosition = new Vector3(teamFormConfig.danceSuccPos.x + teamFormConfig.spawnPoints[spawnIndex].x, teamFormConfig.danceSuccPos.y + teamFormConfig.spawnPoints[spawnIndex].y, teamFormConfig.danceSuccPos.z + teamFormConfig.spawnPoints[spawnIndex].z);
                    distance = (winner.GetTransform().position - targetPosition).magnitude;
                    winner.WalkTo(targetPosition, needMovePlayer =>
                    {
                        if (needMovePlayer.GetGameObject() != null)
                        {
                            needMovePlayer.GetGameObject().transform.rotation = Quaternion.identity;
                        }
                        // The lambda reassigns the captured poseName. A positive VIP value under
                        // key 7 selects a template's animation; otherwise a gender-specific winner
                        // pose is used.
                        int victoryAction = winner.GetVipValue(7);
                        if (victoryAction > 0) {
                            var template = Metadata.Template.GetValue(victoryAction) as AnimationTemplate;
                            DebugLog.AssertCondition(template != null);
                            poseName = template.name;
                        } else {
                            if (needMovePlayer.CurrentGender() == Metadata.Gender.Male)
                            {
                                poseName = course.end_winner_boy;
                            }
                            else
                            {
                                poseName = course.end_winner_girl;
                            }
                        }
                        PlayPose(needMovePlayer, poseName, clamp);
                    });
                }
                // Without a walking winner, distance stays 0 and the wait is 2.5 seconds. For
                // example, a 10-unit walk at a walk speed of 2 gives 7.5 seconds.
                waitSeconds = distance / Player.WalkSpeed + 2.5f;
                DebugLog.Log("waitTime = " + waitSeconds);
                Game.StartCoroutine(WaitDanceEndRoutine(waitSeconds));
            }
        }
        /// <summary>
        /// Runs after the walk or pose delay. In lovers mode it plays each player's show pose and
        /// the camera snapshot, then waits for the snapshot length plus 2 seconds. It then hides
        /// the play-room UI, brings up the score list and, in the PlayRoom world, exits.
        /// </summary>
        private IEnumerator WaitDanceEndRoutine(float waitTime)
        {
            DebugLog.Log("_CoWaitDanceEnd");
            yield return new WaitForSeconds(waitTime);
            if (GameModeRules.GetInstance().IsLovers())
            {
                var poseNames = CourseController.GetCourseConfig().end_poseShowLovers;
                float snapshotDuration = 0.0f;
                foreach (var score in RoomState.GetInstance().GetDanceScores())
                {
                    Player player = ItemRegistry.GetInstance().FindById(score.roleid);
                    DanceRole role = ActorRegistry.GetInstance().Get(score.roleid);
                    if (player == null || role == null)
                    {
                        continue;
                    }
                    UnityEngine.AnimationState animationState = PlayPose(player, poseNames[role.GetScoreRank() - 1], true);
                    if (animationState != null)
                    {
                        // This is overwritten for each player, so the snapshot uses the length of
                        // the last animation that started.
                        snapshotDuration = animationState.length;
                    }
                }
                DebugLog.Log("doubleend_01_01 time: " + snapshotDuration);
                UnityEngine.Camera.main.SendMessage("_PlayLoverSnapShotAnimation", snapshotDuration);
                if (null != UIPlayRoomRank.Instance)
                {
                    UIPlayRoomRank.Instance.ShowPanelPhoto(true);
                }
                yield return new WaitForSeconds(snapshotDuration + 2.0f);
            }
            UIControllerProvider.GetPlayRoom().SetAllVisible(false);
            if (WorldBase.Current().WorldType() == Metadata.WorldType.PlayRoom)
            {
                ScoreListController scoreList = UIControllerProvider.GetScoreList();
                scoreList.SetVisible(true);
                // If Name() is false, the routine waits for StartRoutine's return divided by 1000,
                // so 1500 waits 1.5 seconds. If it is true, the routine polls IsReady once per
                // frame.
                if (!scoreList.Name())
                {
                    yield return new WaitForSeconds(scoreList.StartRoutine() / 1000.0f);
                }
                else
                {
                    while (!scoreList.IsReady())
                    {
                        yield return null;
                    }
                }
                NoteRegistry.GetInstance().Clear();
            }
            if (RoomState.GetInstance().IsResultPhase())
            {
                BuffManager.GetInstance().ResetLevels();
                UIPlayRoomDismiss.Instance.DestroyMissToCoolHeart();
            }
            if (WorldBase.Current().WorldType() == Metadata.WorldType.PlayRoom)
            {
                // Any dance type other than RoleKind.c returns to the lobby. RoleKind.c goes back
                // to the play room.
                if (CourseController.Instance.CurrentDanceType() != RoleKind.c)
                {
                    ExitTo(ExitTarget.Lobby);
                }
                else
                {
                    ExitTo(ExitTarget.PlayRoom);
                }
            }
        }
        private enum ExitTarget
        {
            Lobby,
            PlayRoom
        }
        /// <summary>
        /// Removes the TrackEvent.c camera and refreshes, then frees hit clips, the object pool and
        /// dance clips and sets 30 fps. Next it switches world and stops the course. Last, it
        /// re-adds the camera and refreshes again.
        /// </summary>
        private void ExitTo(ExitTarget target)
        {
            CameraManager.GetInstance().RemoveCamera(TrackEvent.c);
            CameraManager.GetInstance().Refresh();
            MBStarResource resource = MBStarResource.Instance;
            resource.ClearHitClips();
            resource.DestroyGameObjectPool();
            AvatarBuilder.ClearDanceClips();
            UnityEngine.Application.targetFrameRate = 30;
            switch (target)
            {
                case ExitTarget.Lobby:
                    {
                        WaitRoomWorld.EnterCurrent();
                        break;
                    }
                case ExitTarget.PlayRoom:
                    {
                        Game.Instance.HallType = HallKind.e;
                        PlayRoomScene.Enter();
                        break;
                    }
            }
            CourseController.Instance.Stop(null);
            CameraManager.GetInstance().AddCamera(TrackEvent.c);
            CameraManager.GetInstance().Refresh();
        }
        /// <summary>
        /// A true clamp plays the clip once and holds its last frame. A false clamp plays it once.
        /// The AnimationState may be null, so callers check it before reading its length.
        /// </summary>
        private AnimationState PlayPose(Player player, string clipName, bool clamp)
        {
            if (clamp)
            {
                return player.PlayClipAt(clipName, 1.0f, WrapMode.ClampForever);
            }
            else
            {
                return player.PlayClipAt(clipName, 1.0f, WrapMode.Once);
            }
        }
        /// <summary>
        /// A true clamp overrides the given wrap mode with ClampForever. The given mode applies
        /// only when clamp is false.
        /// </summary>
        private AnimationState PlayPose(Player player, string clipName, bool clamp, WrapMode wrapMode)
        {
            if (clamp)
            {
                return player.PlayClipAt(clipName, 1.0f, WrapMode.ClampForever);
            }
            else
            {
                return player.PlayClipAt(clipName, 1.0f, wrapMode);
            }
        }
        /// <summary>
        /// Tears down every player in ItemRegistry, then despawns the dance partners that
        /// PlayRankDanceEnd posed.
        /// </summary>
        public void OnLeave(HostOptions options)
        {
            ExtendedEnumerable.ForEach<Player>(ItemRegistry.GetInstance(), TeardownPlayer);
            DancePartnerManager.Instance().DespawnPartners();
        }
        /// <summary>
        /// Sorts by rank in ascending order. If either entry is null the pair compares equal, so
        /// nulls keep no fixed position.
        /// </summary>
        private static int CompareByRank(PlayerDanceScore left, PlayerDanceScore right)
        {
            if (left != null && right != null)
            {
                return left.rank.CompareTo(right.rank);
            }
            return 0;
        }
        /// <summary>
        /// Negating the comparison puts higher scores first. For example, 90 against 80 compares as
        /// 1, which becomes -1, so 90 sorts ahead.
        /// </summary>
        private static int CompareByScoreDescending(PlayerDanceScore left, PlayerDanceScore right)
        {
            if (left != null && right != null)
            {
                return -left.score.CompareTo(right.score);
            }
            return 0;
        }
        private static void TeardownPlayer(Player player)
        {
            player.Teardown();
        }
        /// <summary>
        /// Carries the server's end-of-music result into OnEnter through the HostOptions parameter.
        /// </summary>
        public class MusicEndMessage : HostOptions
        {
            public MusicEnd Logger;
        }
    }
}
