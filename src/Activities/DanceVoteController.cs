/*
 * Runs the vote phase between dance rounds. OnEnter resets the vote data and starts the voting
 * camera animation, then a coroutine that waits for MarkCountdownEnded. With more than one ranked
 * player and GetIsActive false, the coroutine also waits for the server's vote data and shows the
 * result; it then sends the dance start confirmation once. HandleDanceVoteInfo turns the server's
 * parallel voter and votee lists into one VoteRecord per player listing who voted for them, sorted
 * by vote count. ShowResult plays the winner and loser animations and stores the winner and the
 * local player's voters on CourseController. PlacePlayersForPose and OnLeave show and hide the
 * pose graphics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LANRAREL;
using ActivityControllers;
using App.Layout;
using DanceGame;
using Gameplay;
using ListItems;

namespace Activities
{
    ////////////////////////////////////////////////////////////////////////////////
    //	明星投票类
    ////////////////////////////////////////////////////////////////////////////

    class DanceVoteController : GameState
    {
        /// <summary>
        /// Ensures the start confirmation is sent once per entry; ResetStateData clears it.
        /// </summary>
        private bool haveSetSceneDone = false;                          //是否设置了场景

        /// <summary>
        /// Set by the first HandleDanceVoteInfo after a reset; later commands are ignored until the
        /// next reset.
        /// </summary>
        private bool votingNetReady = false;                            //是否已经收到投票数据
        private bool voteResultReady = false;                           //是否可以显示投票结果

        /// <summary>
        /// Seconds the result has been shown, added per frame by the coroutine.
        /// </summary>
        private float voteTime = 0.0f;

        /// <summary>
        /// One record per player from the server, sorted by ascending vote count and cleared on
        /// each entry.
        /// </summary>
        private List<VoteRecord> votingInfos = new List<VoteRecord>();  //投票信息

        /// <summary>
        /// 投票状态的事件通知参数
        /// </summary>
        public class DefaultVoteState : HostOptions
        {
        }

        public DanceVoteController()
        {
            // Starting active means GetIsActive is true, so OnRoundTick and the vote wait in the
            // coroutine do nothing until SetIsActive(false) is called.
            SetIsActive(true);
        }

        public int Priority()                       //	返回整数
        {
            return 5;
        }

        public string Name()                   //	返回字符      返回状态名称
        {
            return "StarGameCourse.State.VoteBeauty";
        }


        public void OnEnter(HostOptions q)          //	无返回值      状态开始执行
        {
            //初始化结果特效
            if (resultFrameVFX == null && CommonPrefabs.Instance.Window != null)
            {
                // The effect is created once per controller and kept hidden; later entries reuse
                // it, and ShowResult moves and shows it for each winner.
                resultFrameVFX = UnityEngine.Object.Instantiate(CommonPrefabs.Instance.Window);
                ExtendedGameObject.SetActiveDeeply(resultFrameVFX, false);
            }

            // Flags are reset before the coroutine starts, so it waits for this round's countdown
            // and data rather than the previous round's.
            ResetStateData();

            if (DanceDirector.GetInstance().GetCurrentState() != null)
            {
                // The coroutine starts only when the director has a current state, so without one
                // no start confirmation is sent from this entry.
                DanceDirector.GetInstance().GetCurrentState().StartCameraAnimation(CameraAnimationType.Voting);
                Game.StartCoroutine(CheckLoadMusicAndSoundFX());
            }

            if (DanceDirector.GetInstance() != null)    //	设置休闲状态
            {
                DanceDirector.GetInstance().SetLeisureState(LeisureState.a);
            }
        }


        public void OnLeave(HostOptions q)
        {
            // Without a room, nothing is hidden and the camera is left as it is.
            if (CurrentRoom.GetInstance() == null)
            {
                return;
            }

            // This is the same graphics type that PlacePlayersForPose chooses for the mode, so the
            // graphics hidden are the ones that were shown.
            PlayerGfxType changeType = GetPlayerGfxType();
            foreach (Player pla in DanceDirector.GetInstance().GetCurrentState().GetDancers())
            {
                pla.HideGfx(changeType);
            }

            // For every room kind except d, the follow camera returns and the local player becomes
            // the processor's current player.
            if (RoomState.GetInstance().GetRoomKind() != PlayerRole.d)
            {
                UnityEngine.Camera camera = UnityEngine.Camera.main;
                if (null != camera)
                {
                    camera.gameObject.AddComponent<MBStarCameraFollower>();
                }

                DanceProcessorBase.GetInstance().SetCurrentPlayer(LocalPlayer.GetInstance());
            }

            var tw = DanceDirector.GetInstance();
            tw.PlayCommonActions(true);

            Game.StartCoroutine(CameraAndTitleShowCoroutine());
        }

        private IEnumerator CameraAndTitleShowCoroutine()
        {
            var cam = DanceProcessorBase.GetInstance();
            // The processor's Finish and Begin are five seconds of scaled game time apart, and the
            // logo sound plays after Begin.
            cam.Finish();

            yield return new UnityEngine.WaitForSeconds(5f);

            cam.Begin();

            if (null != MBPlayRoomAudioClips.Instance)
                NGUITools.PlaySound(MBPlayRoomAudioClips.Instance.TouchLogo);
        }

        /// <summary>
        /// q is the pose index into the configured action-name arrays and the slot offset in the
        /// formation. r is the player posed when there is one player per slot. s is matched against
        /// each RankPlayer's e to pick the group posed together.
        /// </summary>
        public void PlacePlayersForPose(int q, Player r, int s)                //无返回值      摆放投票姿势
        {
            Metadata.GameMode gameMode = RoomState.GetInstance().GetGameMode();
            // n players share one pose spot, and their formation positions for slots q+1 to q+n
            // are averaged: with n of 2 and q of 0, slots 1 and 2 are averaged for a room of e
            // players.
            int n = GameModeRules.GetInstance().GetModeLevel(gameMode);

            int e = RoomState.GetInstance().GetMaxPlayers();
            CameraPresets formType = PoseFormation.GetFormationType(gameMode);
            int sceneID = CurrentRoom.GetInstance().StateId();

            PlayerGfxType gfxType = GetPlayerGfxType();
            UnityEngine.Vector3 totalPos = UnityEngine.Vector3.zero;
            for (int i = 0; i != n; ++i)
            {
                totalPos += PoseFormation.GetFormationPosition(formType, e, i + q + 1, sceneID);
            }
            totalPos /= System.Convert.ToSingle(n);

            Player player = null;
            // Each ranked entry whose e equals s and whose player exists is shown at the averaged
            // spot. Each one gets the previously shown player as its third argument, so the group
            // is chained in list order.
            if (n > 1)
            {
                foreach (RankPlayer attr in NoteRegistry.GetInstance().GetList())
                {
                    if (attr.e == s)
                    {
                        Player pla = ItemRegistry.GetInstance().FindById(attr.a);
                        if (pla != null && pla.GetGameObject() != null)
                        {
                            pla.ShowGfxAt(gfxType, totalPos, player);
                            pla.GetPosition();
                            player = pla;

                            bool isPat = (pla.CurrentGender() == Metadata.Gender.Male);

                            // An out-of-range q logs an error and skips only this player's
                            // animation; the graphics were already shown above, and the loop goes
                            // on with the rest.
                            if (q < 0 || (isPat && q >= CourseController.GetCourseConfig().vote_poseActionName_boy.Length) ||
                                (!isPat && q >= CourseController.GetCourseConfig().vote_poseActionName_girl.Length))
                            {
                                UnityEngine.Debug.LogError("ArgumentOutOfRangeException:" + q);
                                continue;
                            }

                            // The ready action survives only when the player has a VIP slot 6
                            // choice whose template is missing; otherwise the VIP animation or the
                            // configured pose for q replaces it.
                            string actionName = isPat ? "boy_ready_01" : "girl_ready_01";

                            if ( 0 < pla.VipLevel() && pla.VipChoices().ContainsKey(6))
                            {
                                int idx = pla.GetVipValue(6);
                                Metadata.AnimationTemplate animation =
                                    Metadata.Template.GetValue(idx) as Metadata.AnimationTemplate;
                                if (animation != null)
                                    actionName = animation.name;
                            }
                            else
                            {
                                actionName = isPat ?
                                    CourseController.GetCourseConfig().vote_poseActionName_boy[q] :
                                    CourseController.GetCourseConfig().vote_poseActionName_girl[q];
                            }

                            // The scan does not stop at a match, so the last linkActions entry
                            // with this name wins; when there is one, the clip cross-fades from
                            // the link action into the pose.
                            Metadata.StarGameCourse.LinkActions actionData = null;
                            for (int m = 0; m < CourseController.GetCourseConfig().linkActions.Length; ++m)
                            {
                                if (CourseController.GetCourseConfig().linkActions[m].actoin == actionName)
                                    actionData = CourseController.GetCourseConfig().linkActions[m];
                            }

                            if (actionData == null)
                                pla.PlayClipAt(actionName, 1.0f, UnityEngine.WrapMode.Loop);
                            else
                                pla.CrossFadeClips(actionData.linkAction, actionName, 1.0f, UnityEngine.WrapMode.Loop);
                        }
                    }
                }
            }
            else
            {
                // Returning here also skips the dance partners below.
                if (r == null || r.GetGameObject() == null)
                {
                    return;
                }
                r.ShowGfx(gfxType);
                r.GetPosition();


                bool isPat = (r.CurrentGender() == Metadata.Gender.Male);

                // An out-of-range q logs an error and plays nothing for r, but the partners below
                // are still posed.
                if (q < 0 || (isPat && q >= CourseController.GetCourseConfig().vote_poseActionName_boy.Length) ||
                    (!isPat && q >= CourseController.GetCourseConfig().vote_poseActionName_girl.Length))
                {
                    UnityEngine.Debug.LogError("ArgumentOutOfRangeException:" + q);

                }
                else
                {
                    string actionName = isPat ? "boy_ready_01" : "girl_ready_01";

                    if (0 < r.VipLevel() && r.VipChoices().ContainsKey(6))
                    {
                        int idx = r.GetVipValue(6);
                        Metadata.AnimationTemplate animation =
                            Metadata.Template.GetValue(idx) as Metadata.AnimationTemplate;
                        if (animation != null)
                            actionName = animation.name;
                    }
                    else
                    {
                        actionName = isPat ?
                                CourseController.GetCourseConfig().vote_poseActionName_boy[q] :
                                CourseController.GetCourseConfig().vote_poseActionName_girl[q];
                    }
                    r.PlayClipAt(actionName, 1.0f, UnityEngine.WrapMode.Loop);
                }
            }

            // Partners get the same graphics and the pose for q by gender, with no VIP override or
            // link action.
            if (DancePartnerManager.Instance().Partners() != null)
            {
                foreach (Player pp in DancePartnerManager.Instance().Partners())
                {
                    //设置服装
                    pp.ShowGfx(gfxType);
                    pp.GetPosition();

                    bool isPat = (pp.CurrentGender() == Metadata.Gender.Male);
                    string actionName = isPat ?
                        CourseController.GetCourseConfig().vote_poseActionName_boy[q] :
                        CourseController.GetCourseConfig().vote_poseActionName_girl[q];

                    pp.PlayClipAt(actionName, 1.0f, UnityEngine.WrapMode.Loop);
                }
            }
        }

        public void OnRoundTick(int q)                        //无返回值      下一投票人倒计时开始
        {
            // The vote countdown starts only from the second round on, while inactive, and outside
            // room kinds a and d.
            if (q > 1 && GetIsActive() == false && 
                RoomState.GetInstance().GetRoomKind() != PlayerRole.a && 
                RoomState.GetInstance().GetRoomKind() != PlayerRole.d)
            {
                PlayWinSequence();
            }
        }

        public void OnVoteRequested()                             //	无返回值      提交投票
        {
            // Room kinds a and d do not submit a vote.
            if (RoomState.GetInstance().GetRoomKind() != PlayerRole.a && 
                RoomState.GetInstance().GetRoomKind() != PlayerRole.d)
            {
                Send();             //开始投票
            }
        }

        public void OnVoteClosed()                 //无返回值      立即显示投票结果
        {
            ShowResult();
        }

        public void MarkCountdownEnded()                 //倒计时结束
        {
            // Releases the first wait in CheckLoadMusicAndSoundFX.
            voteResultReady = true;
        }

        /// <summary>
        /// 等待投票数据并显示投票结果
        /// </summary>
        /// <returns></returns>
        private IEnumerator CheckLoadMusicAndSoundFX()
        {
            while (voteResultReady == false)
            {
                yield return null;
            }

            // With one ranked player, or while active, no result is shown and the coroutine goes
            // straight to the start confirmation.
            int playerCount = NoteRegistry.GetInstance().GetList().Count;
            if (playerCount > 1 && GetIsActive() == false)
            {
                while (votingNetReady == false)
                {
                    yield return null;
                }

                OnVoteClosed();

                // Holds the result on screen until half a second before the configured result
                // time: with a result time of 5, the loop exits once about 4.5 s of frame time
                // have accumulated.
                while (voteTime < CourseController.GetCourseConfig().vote_showVoteResultTime - 0.5f)
                {
                    yield return null;
                    voteTime += UnityEngine.Time.deltaTime;
                }
            }

            // Sent once per entry, and never for room kind a.
            if (haveSetSceneDone == false &&
                RoomState.GetInstance().GetRoomKind() != PlayerRole.a)
            {
                DanceNetMessages.SendDanceStartConfirm();
                haveSetSceneDone = true;
            }
        }

        private void ResetStateData()               //重置状态数据
        {
            haveSetSceneDone = false;
            votingNetReady = false;
            voteTime = 0f;
            votingInfos.Clear();
            voteResultReady = false;
            // Clears the chosen vote target, so a Send without a new choice sends 0.
            SetLocalPlayerId(0);
        }

        private void PlayWinSequence()                  //开始投票倒计时
        {
            // Only ranked players found in the item registry that have a transform are collected,
            // then sorted left to right by world x.
            List<Player> players = new List<Player>();
            for (int m = 0; m < NoteRegistry.GetInstance().GetList().Count; m++)
            {
                RankPlayer attr = NoteRegistry.GetInstance().GetList()[m];
                Player player = ItemRegistry.GetInstance().FindById(attr.a);
                if (player != null)
                {
                    players.Add(player);
				}
			}
			List<Player> playersForSort = new List<Player>();
			foreach (Player player in players)
			{
				if(player.GetTransform() != null) 
				{
					playersForSort.Add(player);
                }
			}
			playersForSort.Sort(PlayerTransformXSortFunc);

            PlayRoomController starVoter = UIControllerProvider.GetPlayRoom();
            // Turns on the vote countdown in the play room UI and plays its sound when the clip
            // holder exists.
            starVoter.SetVoteCountDown(true);
            if (null != MBPlayRoomAudioClips.Instance)
                NGUITools.PlaySound(MBPlayRoomAudioClips.Instance.BeautyCountdown);
        }


        
        /// <summary>
        /// 玩家的x轴排序
        /// </summary>
        private static int PlayerTransformXSortFunc(Player r, Player s)
        {
            // Sorts in ascending order of x; both players need a game object.
            UnityEngine.Vector3 lhsPos = r.GetGameObject().transform.position;
            return lhsPos.x.CompareTo(s.GetGameObject().transform.position.x);
        }

        private void ShowResult()                   //显示投票结果
        {
            //查找最高票数
            int totalVoteCount = 0;
            // Finds the highest vote count, with counts 2, 3, 3 giving 3. Because the search
            // starts at 0, records with no votes at all make every player a winner.
            for (int i = 0; i < votingInfos.Count; ++i)
            {
                if (totalVoteCount <= votingInfos[i].Voters.Count)
                    totalVoteCount = votingInfos[i].Voters.Count;
            }

            List<long> winPlayerId = new List<long>();

            List<long> failPlayerId = new List<long>();

            for (int i = 0; i < votingInfos.Count; ++i)
            {
                long playerId = votingInfos[i].VoterId;
                int voteCount = votingInfos[i].Voters.Count;
                // Ties at the highest count all win: with counts 2, 3, 3, one player fails and two
                // win.
                if (voteCount < totalVoteCount)
                {
                    failPlayerId.Add(playerId);
                }
                else
                {
                    winPlayerId.Add(playerId);
                }
            }

            CourseController td = CourseController.Instance;
            // The pending room id is set only when there is a single winner.
            if (winPlayerId.Count == 1)
                td.SetPendingRoomId(winPlayerId[0]);

            // Keeps the win sound to one play when several players tie.
            bool soundWin = false;

            winPlayerId.ForEach(delegate(long playerID)
            {
                Player player = ItemRegistry.GetInstance().FindById(playerID);
                if (player != null)
                {
                    // Walk survives only when the winner has a VIP slot 5 choice whose template is
                    // missing; otherwise the VIP animation or the configured winner action by
                    // gender is used.
                    string actionName = "walk";

                    if (0 < player.VipLevel() && player.VipChoices().ContainsKey(5))
                    {
                        int idx = player.GetVipValue(5);
                        Metadata.AnimationTemplate animation =
                            Metadata.Template.GetValue(idx) as Metadata.AnimationTemplate;
                        if (animation != null)
                            actionName = animation.name;
                    }
                    else
                    {
                        actionName = player.CurrentGender() == Metadata.Gender.Male ?
                        CourseController.GetCourseConfig().vote_winnerActionName_boy :
                        CourseController.GetCourseConfig().vote_winnerActionName_girl;
                    }
                    
                    UnityEngine.AnimationState animationState =
                        player.PlayClipAt(actionName, 1.0f, UnityEngine.WrapMode.Default);
                    if (animationState != null)
                    {
                        // Restarts the clip from its first frame.
                        animationState.time = 0f;
                    }

                    if (null != resultFrameVFX)
                    {
                        // The new position is the winner's position plus the effect's current
                        // position, so the effect's own position acts as an offset. The effect
                        // then follows the winner through tp_BoneLinker, which the prefab must
                        // carry.
                        resultFrameVFX.transform.position = player.GetTransform().position + resultFrameVFX.transform.position;

                        tp_BoneLinker effComp = resultFrameVFX.GetComponent<tp_BoneLinker>();
                        effComp.TargetPlayer = player;

                        ExtendedGameObject.SetActiveDeeply(resultFrameVFX, true);
                    }

                    if (null != MBPlayRoomAudioClips.Instance && !soundWin)
                    {
                        soundWin = true;
                        NGUITools.PlaySound(MBPlayRoomAudioClips.Instance.BeautyWin);
                    }
                }
            });

            failPlayerId.ForEach(delegate(long playerID)
            {
                Player player = ItemRegistry.GetInstance().FindById(playerID);
                if (player != null)
                {
                    // Losers play the configured no-win action by gender, with no VIP override.
                    string actionName = player.CurrentGender() == Metadata.Gender.Male ?
                        CourseController.GetCourseConfig().vote_noWinActionName_boy :
                        CourseController.GetCourseConfig().vote_noWinActionName_girl;
                    UnityEngine.AnimationState animation =
                        player.PlayClipAt(actionName, 1.0f, UnityEngine.WrapMode.Default);
                    animation.time = 0f;
                }
            });
            
            Player player_local = LocalPlayer.GetInstance();
            long localPlayerID = player_local.GetId();

            long firstVoterID = 0;
            List<long> otherVoterID = new List<long>();

            // Takes the local player's record, whose Voters are the players who voted for them,
            // and for each such voter searches that voter's own record for the local player's id.
            // A voter the local player also voted for becomes firstVoterID, and the others go to
            // otherVoterID; a voter with no record of their own goes to neither.
            foreach (VoteRecord tVotingInfo in votingInfos)
            {
                if (tVotingInfo.VoterId == localPlayerID)     //本人
                {
                    foreach (long tVoter in tVotingInfo.Voters)
                    {
                        int findPlayerIndex = 0;
                        for (int j = 0; j != votingInfos.Count; ++j)
                        {
                            if (votingInfos[j].VoterId == tVoter)        //找到投票人
                            {
                                //是否投给了自己
                                while (findPlayerIndex != votingInfos[j].Voters.Count)
                                {
                                    if (votingInfos[j].Voters[findPlayerIndex] == localPlayerID)
                                    {
                                        firstVoterID = tVoter;
                                        break;
                                    }

                                    ++findPlayerIndex;
                                }

                                if (firstVoterID != tVoter)
                                    otherVoterID.Add(tVoter);
                                break;
                            }
                        }
                    }

                    // Only the first record that matches the local player is used.
                    break;
                }
            }

            // With no mutual vote, the record that lists the local player as a voter gives the
            // player they voted for, which is stored as the ready room id; the outer loop stops
            // once that id is positive.
            if (firstVoterID == 0)
            {
                foreach (VoteRecord tVotingInfo2 in votingInfos)
                {
                    foreach (long voterID in tVotingInfo2.Voters)
                    {
                        if (voterID == localPlayerID)
                        {
                            td.SetReadyRoomId(tVotingInfo2.VoterId);
                            break;
                        }
                    }
                    if (td.ReadyRoomId() > 0)
                        break;
                }
            }

            // firstVoterID stays 0 when no mutual vote was found.
            td.SetLastRoomId(firstVoterID);
            td.SetWaitingRoomIds(otherVoterID);
        }



        private void Send()                         //提交投票数据       投票结束时将投票数据发送给服务器
        {
            // Sends whatever target SetLocalPlayerId last stored, which is 0 after a reset.
            DebugLog.Log("_Send_PlayerVote:" + GetLocalPlayerId());
            ProtocolSender.SendCommand(new PlayerVote()
                {
                    voteto = GetLocalPlayerId()
                });
        }

        public HandleResult HandleDanceVoteInfo(Command q)                      //服务器返回投票数据（命令到达）
        {
            // Only the first command after a reset is handled.
            if (votingNetReady)
            {
                return HandleResult.a;
            }

            DebugLog.Log("_OnCommand_DanceVoteInfo:" + UnityEngine.Time.time);
            //保证只处理一次
            DebugLog.AssertCondition(!votingNetReady);
            // The flag is set before the lists are checked, so an empty command still releases the
            // coroutine, which then shows a result with no records.
            votingNetReady = true;

            DanceVoteInfo cmd = q as DanceVoteInfo;

            DebugLog.AssertCondition(votingInfos.Count == 0);

            if (cmd.voter.Count == 0 || cmd.votee.Count == 0)
            {
                UnityEngine.Debug.Log("error : cmd.voter.Count == 0 || cmd.votee.Count == 0, " 
                    + cmd.voter.Count + ","
					+ cmd.votee.Count);
                return HandleResult.a;
            }

            //从投票信息中取出处理后的投票事件列表
            for (int i = 0; i < cmd.voter.Count; ++i)
            {
                // voter and votee are read as parallel lists where entry j means voter[j] voted
                // for votee[j], so voter needs at least as many entries as votee. Each voter gets
                // a record listing everyone whose vote went to them: voter A, B, C with votee B,
                // A, B give A [B], B [A, C] and C [].
                VoteRecord info = new VoteRecord();
                {
                    info.VoterId = (long)cmd.voter[i];
                    info.Voters = new List<long>();
                    for (int j = 0; j < cmd.votee.Count; ++j)
                    {
                        long playerId = (long)cmd.votee[j];
                        if (playerId == info.VoterId)
                        {
                            long voterId = (long)cmd.voter[j];

                            info.Voters.Add(voterId);
                        }
                    }
                    votingInfos.Add(info);
                }
            }

            // Sorted in ascending order, so the most-voted record comes last; List.Sort is not
            // stable, so records with equal counts may end up in any order.
            votingInfos.Sort(VotingInfoSortFunc);   //排序

            return HandleResult.a;
        }

      /// <summary>
      /// 按投票数量排序方法
      /// </summary>
        private static int VotingInfoSortFunc(VoteRecord r, VoteRecord s)
        {
            return r.Voters.Count.CompareTo(s.Voters.Count);
        }

        private PlayerGfxType GetPlayerGfxType()
        {
            Metadata.GameMode gameMode = RoomState.GetInstance().GetGameMode();
            GameModeRules globalData = GameModeRules.GetInstance();
            // Lovers, question and team modes all use the lover graphics, while plain and any
            // other mode use the plain one.
            if (globalData.IsPlain(gameMode))
                return PlayerGfxType.Cookie;
            else if (globalData.IsLovers(gameMode) ||
                        globalData.IsQuestion(gameMode))
                return PlayerGfxType.CookieLover;
            else if (globalData.IsTeam(gameMode))
                return PlayerGfxType.CookieLover;

            return PlayerGfxType.Cookie;
        }

        #region Property
        public bool GetIsActive()
        {
            // isChallengeImpl backs the active flag, which is true from the constructor on.
            return isChallengeImpl;
        }

        public void SetIsActive(bool value)
        {
            isChallengeImpl = value;
        }

        public long GetLocalPlayerId()
        {
            // The id that Send submits as the vote target, reset to 0 on each entry.
            return votedPlayerID_;
        }

        public void SetLocalPlayerId(long value)
        {
            votedPlayerID_ = value;
        }
        #endregion

        #region member

        UnityEngine.GameObject resultFrameVFX = null;

        /// <summary>
        /// 玩家投票信息
        /// </summary>
        public struct VoteRecord
        {
            public long         VoterId;   //投票给谁的ID
            /// <summary>
            /// Filled only by HandleDanceVoteInfo; its Count is the vote total that the sort and
            /// ShowResult compare.
            /// </summary>
            public List<long>  Voters;    //投票人列表
        }

        bool isChallengeImpl = false;
        long votedPlayerID_ = 0;

        #endregion
    }
}
