/*
 * Keeps the client-side state of a vote-and-draw quiz in one lazily created instance. That
 * instance holds the current term, with its times and the player's own votes, the last finished
 * term with its top voter and payout, and the term history. Server reply and notify handlers fill
 * these fields, pop up the message for any nonzero retcode, and raise OnUpdated so views can
 * redraw; broadcast texts go to chat through format strings from the static string config. Two
 * helpers answer view questions: the peep cost, computed from the time left before the draw, and
 * the series config for a term number.
 */
using System;

using Metadata;
using ListItems;
using LANRAREL;
using LANRAREL.IO;
using LANRAREL.Common;
using ActivityControllers;
using App.Layout;
using Gameplay;
using EResult = Gameplay.HandleResult;
namespace Activities
{
    public class TopicLottery
    {
        /// <summary>
        /// Raised after replies are applied; every call site checks for null first, so having no
        /// subscriber is fine.
        /// </summary>
        public Action OnUpdated;
        /// <summary>
        /// Copied from the config once, when the single instance is constructed.
        /// </summary>
        public bool isOpen;
        public Int32 ticketCount;
        /// <summary>
        /// One class serves both terms. currentTerm uses the times, the player's own votes and the
        /// brief-info totals; latestTerm uses the final totals and the winner.
        /// </summary>
        public class TopicTermState
        {
            public Int32 termId;
            public Int32 buyEndTime;
            public Int32 finishTime;
            public Int32 minePrimaryVotes;
            public Int32 mineSecondVotes;

            public Int32 primaryVotes;
            public Int32 secondVotes;
            /// <summary>
            /// Created on the first latest-term reply and reused after that.
            /// </summary>
            public TopicWinner winner = null;
        }

        public class TopicWinner
        {
            public String roleName;
            public Int32 bounsNum;
        }

        public TopicTermState currentTerm = new TopicTermState();
        public TopicTermState latestTerm = new TopicTermState();
        /// <summary>
        /// Null until the first successful history reply arrives.
        /// </summary>
        public RpcDataVector<LANRAREL.Rpcdata.CQuizHistoryInfo> quizHistory = null;

        /// <summary>
        /// Both config objects are loaded once, when the class is first used, and are shared by
        /// every handler.
        /// </summary>
        public static TopicLotteryConfig topicConfig = Config.Item<TopicLotteryConfig>();
        public static TopicLotteryStringConfig topicStrings = Config.Item<TopicLotteryStringConfig>();

        private static TopicLottery instance = null;
        public static TopicLottery GetInstance()
        {
            // Created on the first call; every later call returns the same instance.
            if(instance == null)
            {
                instance = new TopicLottery();
            }
            return instance;
        }

        private TopicLottery()
        {
            isOpen = topicConfig.open;
        }

        public EResult OnLuckyPointNotify(Command p)
        {
            UnityEngine.Debug.Log("_OnCmd_LuckyPointNotify");
            LuckyPointNotify note = p as LuckyPointNotify;
            // A command of any other type makes note null, so nothing is stored, but a is still
            // returned as handled.
            if (note != null)
            {
                LocalPlayer.GetInstance().SetLuckyPoints(note.point_num);
            }
            return EResult.a;
        }

        /// <summary>
        /// 开奖倒计时提醒
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public EResult OnTermBeginNotify(Protocol p)
        {
            QuizTermBeginNotify note    = p as QuizTermBeginNotify;
            // finish_time is in Unix seconds. The broadcast format receives the term id, then the
            // month, day, hour and minute of the draw.
            DateTime breadCastDatetime  = TimeUtil.FromUnixSeconds(note.finish_time);

            var msgBroadcast            = string.Format(topicStrings.onTopicBroadcastMsg, note.term_id,
                                        breadCastDatetime.Month, breadCastDatetime.Day, breadCastDatetime.Hour, breadCastDatetime.Minute);
            ChatMessenger.AddSystemMessage(msgBroadcast);
            return EResult.a;
        }

        /// <summary>
        /// 回应猜题数据
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public EResult OnCurTermInfoResponse(Command p)
        {
            UnityEngine.Debug.Log("_OnCmd_QuizCurTermInfoGet_Re");
            QuizCurTermInfoGet_Re note = p as QuizCurTermInfoGet_Re;
            if (note != null)
            {
                if (note.retcode != 0)
                {
                    SysMessageController.PopupById(note.retcode);
                }
                else
                {
                    // Only times and the player's own votes are stored here; the total vote counts
                    // come from the brief-info reply.
                    this.currentTerm.termId  = note.term_id;
                    this.currentTerm.buyEndTime  = note.buy_end_time;
                    this.currentTerm.finishTime  = note.finish_time;
                    this.currentTerm.minePrimaryVotes  = note.mine_primary_votes;
                    this.currentTerm.mineSecondVotes  = note.mine_second_votes;

                    UnityEngine.Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~CurTermId : " + note.term_id + "  Finish Time : " + note.finish_time);
                    if (OnUpdated != null) OnUpdated();
                }
            }
            return EResult.a;
        }

        /// <summary>
        /// 回应上期开奖
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public EResult OnLatestTermInfoResponse(Command p)
        {
            UnityEngine.Debug.Log("_OnCmd_QuizLatestTermInfoGet_Re");
            QuizLatestTermInfoGet_Re note = p as QuizLatestTermInfoGet_Re;
            if (note != null)
            {
                if (note.retcode != 0)
                {
                    SysMessageController.PopupById(note.retcode);
                }
                else
                {
                    latestTerm.termId  = note.term_info.term_id;
                    latestTerm.primaryVotes  = note.term_info.primary_votes;
                    latestTerm.secondVotes  = note.term_info.second_votes;
                    // On a tie, primary is raised by one so the stored totals differ (50 and 50
                    // become 51 and 50). The payout test below reads the reply's unchanged values,
                    // not these.
                    if (latestTerm.primaryVotes == latestTerm.secondVotes) latestTerm.primaryVotes++;

                    if (latestTerm.winner == null)
                    {
                        latestTerm.winner = new TopicLottery.TopicWinner();
                    }
                    LANRAREL.Rpcdata.RoleVotes   winner = note.term_info.max_role;
                    DebugLog.Log("~~~~~~~~~~~~winner:{0}, primary:{1}, second:{2}, OppoWin:{3}", winner.name.ToString(), winner.primary_votes, winner.second_votes,  note.term_info.primary_votes < note.term_info.second_votes);
                    latestTerm.winner.roleName = winner.name.ToString();

                    // 在回应中会接受策划配置, 某些情况下会收到0值; 因此为0时采用默认值
                    if (topicStrings.winRate == 0)
                    {
                        // These defaults are written into the shared static config object, so they
                        // stay in place for later replies and for any other reader.
                        topicStrings.winRate = 20;
                    }
                    if (topicStrings.lossRate == 0)
                    {
                        topicStrings.lossRate = 10;
                    }
                    // The payout uses the winner's votes on the side that won, the side with fewer
                    // votes (a tie goes to the second), as the win markers show: if primary had
                    // fewer, the winner's primary votes count; for 7 such votes at rate 20, payout is 140.
                    if (note.term_info.primary_votes < note.term_info.second_votes)
                    {
                        latestTerm.winner.bounsNum = topicStrings.winRate * winner.primary_votes;
                    }
                    else
                    {
                        latestTerm.winner.bounsNum = topicStrings.winRate * winner.second_votes;
                    }
                }
                // Unlike the current-term handler, this raises OnUpdated after an error reply as
                // well.
                if(OnUpdated != null) OnUpdated();
            }
            return EResult.a;
        }

        /// <summary>
        /// 猜题历史记录拉取
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public EResult OnTermListResponse(Protocol p)
        {
            UnityEngine.Debug.Log("_OnProtocol_QuizTermListGet_Re");
            QuizTermListGet_Re note = p as QuizTermListGet_Re;
            if (note != null)
            {
                if (note.retcode != 0)
                {
                    SysMessageController.PopupById(note.retcode);
                }
                else
                {
                    // Stores a Clone of the reply's vector rather than the vector object itself.
                    quizHistory = note.term_infos.Clone() as RpcDataVector<LANRAREL.Rpcdata.CQuizHistoryInfo>;
                    if (OnUpdated != null) OnUpdated();
                }
            }
            return EResult.a;
        }

        /// <summary>
        /// 回应开奖时间
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public EResult OnTermFinishNotify(Protocol p)
        {
            UnityEngine.Debug.Log("_OnProtocol_QuizTermFinishNotify");
            QuizTermFinishNotify note = p as QuizTermFinishNotify;
            if (note != null)
            {
                // A finish notify for any term other than the current one is ignored.
                if (note.term_id == currentTerm.termId)
                {
                    // 开始开奖动画
                    TopicLotteryController topicLotteryController = UIControllerManager.GetUIController<TopicLotteryController>("UITopicLotteryController");
                    // The selection reset runs only when the controller exists and its Name()
                    // check returns true.
                    if (topicLotteryController != null && topicLotteryController.Name())
                    {
                        topicLotteryController.SelectedRound = 0;
                        topicLotteryController.RefreshSelection();
                    }

                    // 通知内容马上完成
                    var msgBroadcast = string.Format(topicStrings.finishNotify2, note.term_id);
                    ChatMessenger.AddSystemMessage(msgBroadcast);
                }
            }
            return EResult.a;
        }

        /// <summary>
        /// 回应竞猜简单信息
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public EResult OnTermBriefInfoResponse(Command p)
        {
            UnityEngine.Debug.Log("_OnCmd_QuizTermBriefInfoGet_Re");
            QuizTermBriefInfoGet_Re note = p as QuizTermBriefInfoGet_Re;
            if (note != null)
            {
                if (note.retcode != 0)
                {
                    SysMessageController.PopupById(note.retcode);
                }
                else
                {
                    // Totals for a term other than the current one are dropped; OnUpdated is then
                    // not raised either.
                    if (currentTerm.termId == note.term_id)
                    {
                        currentTerm.primaryVotes = note.primary_votes;
                        currentTerm.secondVotes = note.second_votes;
                        TopicLotteryController topicLotteryController = UIControllerManager.GetUIController<TopicLotteryController>("UITopicLotteryController");
                        if (topicLotteryController != null)
                        {
                            // SelectedRound is set to the current server time.
                            topicLotteryController.SelectedRound = Game.Instance.CurrentTimeServer;
                        }

                        if (OnUpdated != null) OnUpdated();
                    }
                }
            }
            return EResult.a;
        }

        /// <summary>
        /// 回应猜题
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public EResult OnVoteResponse(Command p)
        {
            UnityEngine.Debug.Log("_OnCmd_QuizVote_Re");
            QuizVote_Re note = p as QuizVote_Re;
            if (note != null)
            {
                if (note.retcode != 0)
                {
                    SysMessageController.PopupById(note.retcode);
                }
                else
                {
                    // Flag 1 adds to the player's primary votes and any other flag adds to the
                    // second; 3 votes with flag 1 raise minePrimaryVotes by 3.
                    if (note.flag == 1)
                    {
                        currentTerm.minePrimaryVotes += note.vote_num;
                    }
                    else
                    {
                        currentTerm.mineSecondVotes += note.vote_num;
                    }
                    if (OnUpdated != null) OnUpdated();

                    string msgBroadcast = string.Format(topicStrings.betSuccHint, note.vote_num);
                    SysMessageController.Popup(msgBroadcast, PopupMessage.MessageBoxStyle.Default, true);
                }
            }
            return EResult.a;
        }

        /// <summary>
        /// 回应兑换幸运币
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public EResult OnBuyLuckyItemResponse(Command p)
        {
            UnityEngine.Debug.Log("_OnCmd_BuyLuckyItem_Re");
            BuyLuckyItem_Re note = p as BuyLuckyItem_Re;
            if (note != null)
            {
                if (note.retcode != 0)
                {
                    SysMessageController.PopupById(note.retcode);
                }
                else
                {
                    var msgBroadcast = string.Format(topicStrings.exchangeSucc);
                    // When the success text is null or empty, nothing is added to chat.
                    if (!string.IsNullOrEmpty(msgBroadcast))
                    {
                        ChatMessenger.AddSystemMessage(msgBroadcast);
                    }

                    if (OnUpdated != null) OnUpdated();
                }
            }
            return EResult.a;
        }

        /// <summary>
        /// 计算偷窥投票
        /// </summary>
        /// <param name="hint"></param>
        /// <param name="cost"></param>
        /// <returns></returns>
        public bool TryGetPeepCost(out String hint, out float cost)
        {
            hint = string.Empty;
            cost = 0f;
            // Peeking is refused when fewer than 600 seconds (ten minutes) remain, which includes
            // a finish time already past.
            if (currentTerm.finishTime - Game.Instance.CurrentTimeServer < 600)
            {
                hint = topicStrings.cantPeepHint;
                return false;
            }
            var secondsLeft = currentTerm.finishTime - Game.Instance.CurrentTimeServer;
            // Tiers are scanned from last to first, and the first whose timeLimit in minutes is
            // below the time left wins. With limits 10, 30 and 60 and 2400 s left, 3600 fails and
            // 1800 passes, so cost is 600. Note that cost receives the seconds beyond the tier
            // limit, while the tier's own cost goes only into the hint.
            for (int i = topicStrings.peepCosts.Length - 1; i >= 0; i--)
            {
                if (secondsLeft > topicStrings.peepCosts[i].timeLimit * 60)
                {
                    cost = secondsLeft - topicStrings.peepCosts[i].timeLimit * 60;
                    hint = string.Format(topicStrings.peepCostHint, topicStrings.peepCosts[i].cost);
                    return true;
                }
            }
            // When no tier matches, for example exactly 600 s left with a 10-minute lowest tier,
            // this still returns true, with an empty hint and zero cost.
            return true;
        }

        /// <summary>
        /// 通过期号获取本期配置
        /// </summary>
        /// <param name="term"></param>
        /// <returns></returns>
        public TopicLotterySerials FindSerialByIssue(int term)
        {
            // A linear search returns the first serial whose issue matches, and null when none
            // does.
            foreach (TopicLotterySerials item in topicConfig.serials)
            {
                if (item.issue == term)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
