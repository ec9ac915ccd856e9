/*
 * Tracks the local player's progress through a tree of stages, chapters and sub-stages, which
 * BuildStageTree assembles from metadata templates when Initialize creates the singleton. Server
 * notices registered in RegisterHandlers arrive through small On* adapters. Their handlers reset
 * and replay progress (HandleStageInfoAll), record one play's outcome in the reused StageSession,
 * raise best scores and grades, keep badge totals and unlock the next sub-stage. Sub-stages and
 * chapters are found by template id through dictionaries, and stages by a scan of the main and
 * extra lists. Listeners subscribe through Add/Remove pairs, and Notify stays silent while the
 * syncing flag is set.
 */
using System;
using System.Collections.Generic;
using LANRAREL.Rpcdata;
using UnityEngine;
using Metadata;
using Gameplay;
using ActivityControllers;
using ListItems;
using DanceGame;
namespace Activities
{
    public partial class StageManager
    {
        /// <summary>
        /// Holds the outcome of the play under way, tied to the stage id that HandleStageStart
        /// stores. The setters are internal, so the handlers in this class fill it while UI code
        /// only reads it. One instance is reused for every play and cleared through ResetSession.
        /// </summary>
        public class StageSession
        {
            /// <summary>
            /// One grade condition's outcome. HandleStageResultNotify stores these in gameScores,
            /// keyed by the condition value cast to int.
            /// </summary>
            public struct GameScore
            {
                /// <summary>
                /// Converted to double from the server's per-condition score value.
                /// </summary>
                public double score;
                /// <summary>
                /// True only when the server's result value, read as a byte, equals 1. Any other
                /// value counts as not passed.
                /// </summary>
                public bool is_passed;
            }

            private Int64 elapsedTime;
            private int stageId;
            /// <summary>
            /// Set to true by HandleStageFinished and HandleStageExit, but only when their stage id
            /// matches the session's id. ResetSession sets it back to false.
            /// </summary>
            private bool finished;
            /// <summary>
            /// Set by HandleStageFinishRank once ranks for the session's stage have been applied.
            /// HandleStageExit also sets it, so a screen waiting on it is released after an exit
            /// too.
            /// </summary>
            private bool rankLoaded;
            /// <summary>
            /// Raised by HandleNotDrawRewardNotify and lowered only by a successful
            /// HandleNotDrawRewardObtained.
            /// </summary>
            private bool rewardPending;
            private int score;
            /// <summary>
            /// Copied from the local player's entry in HandleStageRanks. It is 0 after a reset and
            /// -1 after an exit.
            /// </summary>
            private int rank;
            /// <summary>
            /// ResetSession sets -1 and HandleStageExit sets -1. HandleStageFinished stores the
            /// server grade. HasEarnedStars needs it above 0.
            /// </summary>
            private int grade;
            /// <summary>
            /// Filled from the server's result notice, independently of the finish notice that sets
            /// grade.
            /// </summary>
            private int resultGrade;
            private int awardItemId;
            private int awardItemCount;
            private int money;
            private int dropCount;
            private int exp;
            /// <summary>
            /// Keyed by the condition value. HandleStageResultNotify clears and refills it for each
            /// notice about the local player.
            /// </summary>
            public Dictionary<int, GameScore> gameScores = new Dictionary<int, GameScore>();
            /// <summary>
            /// HandleStageFinishRank appends to this for the session's stage. Only ResetSession
            /// clears it.
            /// </summary>
            public List<RoleIdAndName> challengeRoles = new List<RoleIdAndName>();
            /// <summary>
            /// HandleStageRanks appends every entry of a rank list while the session matches that
            /// stage, including other players' entries.
            /// </summary>
            public List<GStageRank> stageRanks = new List<GStageRank>();

            public Int64 GetElapsedTime()
            {
                return elapsedTime;
            }
            internal void SetElapsedTime(Int64 value)
            {

                this.elapsedTime = value;
            }

            public int GetStageId()
            {
                return stageId;
            }

            internal void SetStageId(int value)
            {
                this.stageId = value;
            }

            public bool IsFinished()
            {
                return finished;
            }

            internal void SetFinished(bool value)
            {
                this.finished = value;
            }

            public bool IsRankLoaded()
            {
                return rankLoaded;
            }

            internal void SetRankLoaded(bool value)
            {
                this.rankLoaded = value;
            }



            public bool IsRewardPending()
            {
                return rewardPending;
            }

            internal void SetRewardPending(bool value)
            {
                this.rewardPending = value;
            }

            public int GetScore()
            {
                return score;
            }

            internal void SetScore(int value)
            {
                this.score = value;
            }

            public int GetRank()
            {
                return rank;
            }

            internal void SetRank(int value)
            {
                this.rank = value;
            }



            public int GetGrade()
            {
                return grade;
            }

            internal void SetGrade(int value)
            {
                this.grade = value;
            }

            public int GetResultGrade()
            {
                return resultGrade;
            }

            internal void SetResultGrade(int value)
            {
                this.resultGrade = value;
            }

            public int GetAwardItemId()
            {
                return awardItemId;
            }

            internal void SetAwardItemId(int value)
            {
                this.awardItemId = value;
            }

            public int GetAwardItemCount()
            {
                return awardItemCount;
            }

            internal void SetAwardItemCount(int value)
            {
                this.awardItemCount = value;
            }

            public int GetMoney()
            {
                return money;
            }

            internal void SetMoney(int value)
            {
                this.money = value;
            }

            public int GetDropCount()
            {
                return dropCount;
            }

            internal void SetDropCount(int value)
            {
                this.dropCount = value;
            }

            public int GetExp()
            {
                return exp;
            }

            internal void SetExp(int value)
            {
                this.exp = value;
            }

            /// <summary>
            /// Both parts are needed. An exit leaves finished true with grade -1, and a finish
            /// reporting grade 0 also yields false.
            /// </summary>
            public bool HasEarnedStars()
            {
                return IsFinished() && GetGrade() > 0;
            }

            /// <summary>
            /// Grade and result grade are set to -1 to mean no result yet, so HasEarnedStars
            /// stays false until a finish sets a grade of 0 or more.
            /// </summary>
            internal void ResetSession()
            {
                // The award fields (exp, money, item id and count, drop count) and the stage id
                // are not cleared here. HandleStageStart stores a new stage id straight after this
                // call, and HandleStageFinished overwrites the award fields when the session's
                // stage finishes.
                this.SetFinished(false);
                this.SetRankLoaded(false);
                challengeRoles.Clear();
                stageRanks.Clear();
                this.SetRewardPending(false);
                this.SetGrade(-1);
                this.SetScore(0);
                this.SetRank(0);
                gameScores.Clear();
                this.SetResultGrade(-1);
            }
        }
        /// <summary>
        /// A challenge record with key, name, rank and time. SubStageState.rewards holds a list of
        /// these, GetStageRewards hands it out, and ResetSubStage empties it.
        /// </summary>
        public class ChallengeEntry
        {
            public Int64 challengeKey;
            public string challengeName;
            public int challengeRank;
            public DateTime challengeTime;
        }


        /// <summary>
        /// A reward that becomes claimable at a badge-count threshold. BuildStageTree creates one
        /// per entry of ChapterBadgeAwardConfig. isClaimed is set from the server in
        /// HandleStageInfoAll or HandleStarRewardObtained and cleared by ResetProgress.
        /// </summary>
        public class StarReward
        {
            public int itemId;
            public int badgeCount;
            public bool isClaimed;
            /// <summary>
            /// BuildStageTree sets this only for elite rewards. Normal rewards keep the enum's
            /// default value.
            /// </summary>
            public Metadata.SubChapterTemplate.BadgeType badgeType;
        }
        /// <summary>
        /// Progress for one sub-stage template. Visible and hidden sub-stages share this type and
        /// differ by isHidden. Each is stored in subStages under its template id and in exactly one
        /// of its chapter's two lists.
        /// </summary>
        internal class SubStageState
        {
            public Metadata.SubChapterTemplate template;
            /// <summary>
            /// Back-reference to the owning chapter. Titles, chapter ids, hall types and neighbour
            /// walks all go through it.
            /// </summary>
            public StageManager.ChapterState chapterState;
            /// <summary>
            /// Position inside its own list, visible or hidden. The two lists each count from 0, so
            /// the same subIndex can occur in both.
            /// </summary>
            public int subIndex;
            /// <summary>
            /// Raised only through UpdateStageScore, which also keeps totalScore equal to the sum
            /// of these values.
            /// </summary>
            public int bestScore;
            /// <summary>
            /// Overwritten by every finish of this sub-stage in HandleStageFinished, even when the
            /// score is lower than before.
            /// </summary>
            public int lastScore;
            public int rank;
            /// <summary>
            /// Raised only through UpdateStageGrade. Grade 0 means not yet graded, and HasGrade
            /// tests for a value above 0.
            /// </summary>
            public int grade;
            public bool isUnlocked = false;
            public bool isHidden = false;
            public List<StageManager.ChallengeEntry> rewards = new List<StageManager.ChallengeEntry>();

            /// <summary>
            /// Only the first visible sub-stage of the first chapter starts unlocked, so every
            /// stage tree is always entered through its opening stage.
            /// </summary>
            public void ResetSubStage()
            {
                if (this.subIndex == 0 && this.chapterState.chapterIndex == 0 && !this.isHidden)
                {
                    this.isUnlocked = true;
                }
                else
                {
                    this.isUnlocked = false;
                }
                // Grade is reset to 0 here rather than -1. GetGradeBadges turns grade 0 into all
                // None, so the next UpdateStageGrade has no old badges to subtract.
                this.grade = 0;
                this.rank = 0;
                this.bestScore = 0;
                this.lastScore = 0;
                this.rewards.Clear();
            }
        }

        /// <summary>
        /// One chapter of a stage. chapterIndex is its position in the stage template's chapter
        /// array, and the sub-stage lists follow the order of the template's sub_chapters and
        /// hidden_chapters arrays.
        /// </summary>
        internal class ChapterState
        {
            public Metadata.ChapterTemplate chapterTemplate;
            public StageManager.StageState stageState;
            public int chapterIndex;
            public List<StageManager.SubStageState> visibleSubStates;
            public List<StageManager.SubStageState> hiddenSubStates;

            /// <summary>
            /// A chapter counts as open when any sub-stage in either list is unlocked.
            /// IsChapterUnlocked and the opened filter of EnumerateChapterIds both depend on this.
            /// </summary>
            public bool HasUnlockedSubStage()
            {
                foreach (StageManager.SubStageState subStage in this.visibleSubStates)
                {
                    if (subStage.isUnlocked)
                    {
                        return true;
                    }
                }
                foreach (StageManager.SubStageState hiddenSubStage in this.hiddenSubStates)
                {
                    if (hiddenSubStage.isUnlocked)
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Resets both lists, so each sub-stage goes back to its built default, including the
            /// rule that opens sub-stage 0 of chapter 0.
            /// </summary>
            public void ResetChapter()
            {
                foreach (StageManager.SubStageState subStage in this.visibleSubStates)
                {
                    subStage.ResetSubStage();
                }
                foreach (StageManager.SubStageState hiddenSubStage in this.hiddenSubStates)
                {
                    hiddenSubStage.ResetSubStage();
                }
            }
        }

        /// <summary>
        /// One stage built from a StageTemplate. isExtra mirrors which of the manager's lists holds
        /// it, main or extra.
        /// </summary>
        internal class StageState
        {
            public Metadata.StageTemplate stageTemplate;
            public List<StageManager.ChapterState> normalChapters;
            public List<StageManager.ChapterState> hiddenChapters;
            public bool isExtra = false;

            /// <summary>
            /// Looks only at normalChapters, so a stage counts as open when one of those chapters
            /// has an unlocked sub-stage.
            /// </summary>
            public bool HasUnlockedChapter()
            {
                foreach (StageManager.ChapterState chapter in this.normalChapters)
                {
                    if (chapter.HasUnlockedSubStage())
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Resets only normalChapters. ResetProgress calls this for every stage in both manager
            /// lists.
            /// </summary>
            public void ResetStage()
            {
                foreach (StageManager.ChapterState chapter in this.normalChapters)
                {
                    chapter.ResetChapter();
                }
            }
        }

        /// <summary>
        /// Most events pass a sub-stage id. dataRefreshed is raised with 0 because a stage point
        /// change is not tied to one stage.
        /// </summary>
        public delegate void StageIdHandler(int stageId);

        /// <summary>
        /// Used only for stageResult, where data is the award item id from the finish notice, boxed
        /// as object.
        /// </summary>
        public delegate void StageResultHandler(int stageId, object data);

        /// <summary>
        /// Sum of every sub-stage's bestScore. UpdateStageScore keeps it in step, and ResetProgress
        /// zeroes it along with the scores.
        /// </summary>
        private long totalScore;
        private long stagePoint;
        /// <summary>
        /// Holds -1 after ResetProgress, meaning not yet known, until the server's full notice
        /// supplies a count.
        /// </summary>
        private int notDrawRewardCount;
        /// <summary>
        /// Read once from ChapterConfig at build time and returned by GetMaxEnergy.
        /// </summary>
        private int maxEnergy;
        /// <summary>
        /// Set once by Initialize. GetInstance returns null before that.
        /// </summary>
        private static StageManager instance;
        /// <summary>
        /// Each handler field is a multicast delegate combined by the Add/Remove pairs below and
        /// invoked only through Notify. Notify skips it when empty or while syncing.
        /// </summary>
        private StageManager.StageIdHandler stageEnded;
        private StageManager.StageIdHandler stageProgress;
        private StageManager.StageIdHandler stageFinished;
        private StageManager.StageIdHandler stageUnlocked;
        private StageManager.StageIdHandler badgeChanged;
        private StageManager.StageIdHandler scoreImproved;
        private StageManager.StageIdHandler dataRefreshed;
        private StageManager.StageResultHandler stageResult;
        /// <summary>
        /// Keyed by sub-stage template id and holding visible and hidden sub-stages alike. Most
        /// public queries start from this lookup.
        /// </summary>
        private Dictionary<int, StageManager.SubStageState> subStages = new Dictionary<int, StageManager.SubStageState>();
        /// <summary>
        /// Keyed by chapter template id and covering chapters of main and extra stages.
        /// </summary>
        private Dictionary<int, StageManager.ChapterState> chapters = new Dictionary<int, StageManager.ChapterState>();
        /// <summary>
        /// Running badge totals per badge type. UpdateStageGrade adjusts them slot by slot, and
        /// HandleStageInfoAll then overwrites the Normal and Elite entries with the server's
        /// totals.
        /// </summary>
        private Dictionary<Metadata.SubChapterTemplate.BadgeType, int> badgeCounts = new Dictionary<Metadata.SubChapterTemplate.BadgeType, int>();
        /// <summary>
        /// Main and extra stages are split by the template's is_main_stage flag, in template
        /// enumeration order. FindAdjacentStage relies on that order to find neighbours.
        /// </summary>
        private List<StageManager.StageState> mainStages = new List<StageManager.StageState>();
        private List<StageManager.StageState> extraStages = new List<StageManager.StageState>();
        /// <summary>
        /// Threshold rewards in config order. FindStarReward returns the first entry with a
        /// matching threshold.
        /// </summary>
        private List<StageManager.StarReward> normalStarRewards = new List<StageManager.StarReward>();
        private List<StageManager.StarReward> eliteStarRewards = new List<StageManager.StarReward>();
        /// <summary>
        /// Created once and reused. Callers holding the reference from GetSession see it reset on
        /// each HandleStageStart or full resync.
        /// </summary>
        private StageManager.StageSession session = new StageManager.StageSession();
        /// <summary>
        /// Invoked directly by HandleStarRewardObtained instead of through Notify, so it also fires
        /// while syncing is set.
        /// </summary>
        private Action<bool, StarReward> starRewardObtained;
        /// <summary>
        /// Written by StartStage, SwitchSubChapter and HandleStageStart. The session keeps its own
        /// stage id separately.
        /// </summary>
        private int currentStageId;
        private bool multiplayer;
        /// <summary>
        /// A next sub-stage whose requirements were unmet when its predecessor was passed. -1 means
        /// none, and UnlockReadyStages retries it.
        /// </summary>
        private int pendingStageId = -1;
        /// <summary>
        /// While true, both Notify overloads drop every event and guide completion in the finish
        /// and unlock paths is skipped.
        /// </summary>
        private bool syncing;

        #region
        /// <summary>
        /// Private, so Initialize is the only way to create the manager. Templates and configs must
        /// be loaded before it runs, because the tree is built here.
        /// </summary>
        private StageManager()
        {
            BuildStageTree();
        }
        /// <summary>
        /// Standard delegate combination: adding the same handler twice makes it run twice, and
        /// each Remove call takes out one occurrence.
        /// </summary>
        public void AddStageEndedListener(StageManager.StageIdHandler handler)
        {
            this.stageEnded += handler;
        }
        public void RemoveStageEndedListener(StageManager.StageIdHandler handler)
        {
            this.stageEnded -= handler;
        }
        public void AddStageProgressListener(StageManager.StageIdHandler handler)
        {
            this.stageProgress += handler;
        }
        public void RemoveStageProgressListener(StageManager.StageIdHandler handler)
        {
            this.stageProgress -= handler;
        }
        public void AddStageFinishedListener(StageManager.StageIdHandler handler)
        {
            this.stageFinished += handler;
        }
        public void RemoveStageFinishedListener(StageManager.StageIdHandler handler)
        {
            this.stageFinished -= handler;
        }
        public void AddStageUnlockedListener(StageManager.StageIdHandler handler)
        {
            this.stageUnlocked += handler;
        }
        public void RemoveStageUnlockedListener(StageManager.StageIdHandler handler)
        {
            this.stageUnlocked -= handler;
        }
        public void AddBadgeChangedListener(StageManager.StageIdHandler handler)
        {
            this.badgeChanged += handler;
        }
        public void RemoveBadgeChangedListener(StageManager.StageIdHandler handler)
        {
            this.badgeChanged -= handler;
        }
        public void AddScoreImprovedListener(StageManager.StageIdHandler handler)
        {
            this.scoreImproved += handler;
        }
        public void RemoveScoreImprovedListener(StageManager.StageIdHandler handler)
        {
            this.scoreImproved -= handler;
        }
        public void AddDataRefreshedListener(StageManager.StageIdHandler handler)
        {
            this.dataRefreshed += handler;
        }
        public void RemoveDataRefreshedListener(StageManager.StageIdHandler handler)
        {
            this.dataRefreshed -= handler;
        }
        public void AddStageResultListener(StageManager.StageResultHandler handler)
        {
            this.stageResult += handler;
        }
        public void RemoveStageResultListener(StageManager.StageResultHandler handler)
        {
            this.stageResult -= handler;
        }
        public void AddStarRewardListener(Action<bool, StarReward> handler)
        {
            this.starRewardObtained += handler;
        }
        public void RemoveStarRewardListener(Action<bool, StarReward> handler)
        {
            this.starRewardObtained -= handler;
        }
        #endregion
        /// <summary>
        /// Returns -1 between a reset and the next full notice from the server.
        /// </summary>
        public int GetNotDrawRewardCount()
        {
            return notDrawRewardCount;
        }
        /// <summary>
        /// Returns the single shared session object, not a snapshot.
        /// </summary>
        public StageSession GetSession()
        {
            return session;
        }
        /// <summary>
        /// Returns null until Initialize has run.
        /// </summary>
        public static StageManager GetInstance()
        {
            return instance;
        }

        public int GetCurrentStageId()
        {
            return this.currentStageId;
        }

        /// <summary>
        /// Changes only the current id. The session's stage id is set separately by
        /// HandleStageStart.
        /// </summary>
        public void SetCurrentStageId(int stageId)
        {
            this.currentStageId = stageId;
        }

        public bool IsMultiplayer()
        {
            return this.multiplayer;
        }
        public void SetMultiplayer(bool value)
        {
            this.multiplayer = value;
        }

        public bool IsSyncing()
        {
            return this.syncing;
        }

        /// <summary>
        /// Public, so outside code can silence notifications too. Notify checks the flag on every
        /// call.
        /// </summary>
        public void SetSyncing(bool value)
        {
            this.syncing = value;
        }
        /// <summary>
        /// Creates the singleton only once. Later calls keep the existing tree and do not rebuild
        /// from changed templates.
        /// </summary>
        public static void Initialize()
        {
            if (StageManager.instance != null)
            {
                return;
            }
            StageManager.instance = new StageManager();
        }
        /// <summary>
        /// Listens to the server's stage notices; called when the game (re)starts.
        /// </summary>
        public void RegisterHandlers()
        {
            // This owner name is passed with each of the six registrations below.
            const string owner = "StageManager";
            // Each server notice type is routed to an On* adapter. The adapter casts the command
            // to that notice type, passes it or one field of it on, and returns true.
            MessageBus.Register(owner, LANRAREL.StageInfoAllNotify.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(this.OnStageInfoAll));
            MessageBus.Register(owner, LANRAREL.StageFinishNotify.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(this.OnStageFinish));
            MessageBus.Register(owner, LANRAREL.StageResultNotify.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(this.OnStageResult));
            MessageBus.Register(owner, LANRAREL.StageCurrentNotify.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(this.OnStageCurrent));
            MessageBus.Register(owner, LANRAREL.StagePointNotify.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(this.OnStagePoint));
            MessageBus.Register(owner, LANRAREL.StageFailNotify.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(this.OnStageFail));
        }

        private bool OnStageInfoAll(LANRAREL.Command command)
        {
            this.HandleStageInfoAll((LANRAREL.StageInfoAllNotify)command);
            return true;
        }

        private bool OnStageFinish(LANRAREL.Command command)
        {
            this.HandleStageFinished((LANRAREL.StageFinishNotify)command);
            return true;
        }

        private bool OnStageResult(LANRAREL.Command command)
        {
            this.HandleStageResultNotify((LANRAREL.StageResultNotify)command);
            return true;
        }

        private bool OnStageCurrent(LANRAREL.Command command)
        {
            // The stageid of a current-stage notice starts a new session for that stage.
            this.HandleStageStart(((LANRAREL.StageCurrentNotify)command).stageid);
            return true;
        }

        private bool OnStagePoint(LANRAREL.Command command)
        {
            this.UpdateStagePoint(((LANRAREL.StagePointNotify)command).stage_point);
            return true;
        }

        private bool OnStageFail(LANRAREL.Command command)
        {
            // A failure notice is handled as an exit from the stage.
            this.HandleStageExit(((LANRAREL.StageFailNotify)command).stageid);
            return true;
        }
        /// <summary>
        /// Resets the session, then stores the stage id in it, which later handlers compare
        /// against incoming stage ids.
        /// </summary>
        public void HandleStageStart(int stageId)
        {
            // Stores the current id first. The game mode is switched only when the id names a
            // known sub-stage, but the session is still reset and bound to an unknown id.
            this.SetCurrentStageId(stageId);
            SubChapterTemplate subChapterTemplate = GetInstance().GetSubChapterTemplate(stageId);
            if (subChapterTemplate != null)
            {
                RoomState.GetInstance().SetGameMode(subChapterTemplate.game_mode);
            }
            // The reset runs before the id is stored, so later result, rank and finish notices
            // compare their id against this stage.
            this.GetSession().ResetSession();
            this.GetSession().SetStageId(stageId);
            Debug.Log("OnStartStage:" + stageId);
        }

        /// <summary>
        /// Overwrites the stored point total and notifies dataRefreshed with stage id 0.
        /// </summary>
        public void UpdateStagePoint(int point)
        {
            this.stagePoint = point;
            this.Notify(this.dataRefreshed, 0);
        }

        /// <summary>
        /// Walks opened stages and chapters in order and returns the last unlocked sub-stage before
        /// the first locked one. It returns 0 if the very first one is locked, and 1 if all are
        /// unlocked.
        /// </summary>
        public int FindLastUnlockedStage()
        {
            // Stays 0 until an unlocked sub-stage is seen. Chapters are filtered to opened ones,
            // but sub-stages are not, so a locked sub-stage is reached and ends the walk. For
            // example, unlocked 101 and 102 followed by locked 103 return 102.
            int num = 0;
            foreach (int stageId in this.EnumerateStageIds(false, true))
            {
                foreach (int current in this.EnumerateChapterIds(stageId, false, true))
                {
                    foreach (int current2 in this.EnumerateSubStageIds(current, false, false))
                    {
                        if (this.IsStageUnlocked(current2))
                        {
                            num = current2;
                        }
                        else
                        {
                            return num;
                        }
                    }
                }
            }
            return 1;
        }

        /// <summary>
        /// Convenience form that skips collecting the required and current values.
        /// </summary>
        public List<StageUnlockCondition> GetUnlockRequirements(int stageId)
        {
            return this.CollectUnlockRequirements(stageId, null, null);
        }

        /// <summary>
        /// Returns the unmet conditions for a stage, and an empty list means it can be opened. The
        /// two optional lists, when given, get one required/current pair per condition in the same
        /// order.
        /// </summary>
        public List<StageUnlockCondition> CollectUnlockRequirements(int stageId, List<long> requiredValues, List<long> currentValues)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            List<StageUnlockCondition> result = new List<StageUnlockCondition>();
            // An unknown id yields a single StageUnlockCondition.b entry with 0/0 values, so it
            // never counts as openable.
            if (subStage == null)
            {
                result.Add(StageUnlockCondition.b);
                if (requiredValues != null)
                {
                    requiredValues.Add(0L);
                }
                if (currentValues != null)
                {
                    currentValues.Add(0L);
                }
                return result;
            }
            // The only other condition checked is the player's displayed level against the
            // template's minimum level.
            if (subStage.template.open_lowest_level > LocalPlayer.GetInstance().DisplayLevel())
            {
                result.Add(StageUnlockCondition.a);
                if (requiredValues != null)
                {
                    requiredValues.Add(subStage.template.open_lowest_level);
                }
                if (currentValues != null)
                {
                    currentValues.Add(LocalPlayer.GetInstance().DisplayLevel());
                }
            }
            // An empty list means the sub-stage exists and the player's displayed level meets its
            // minimum.
            return result;
        }
        /// <summary>
        /// Results for other roles are ignored. Each results[i] is paired with conditions[i] and
        /// scores[i], so all three lists must be at least as long as results.
        /// </summary>
        public void HandleStageResultNotify(LANRAREL.StageResultNotify p1)
        {
            if (p1.roleid == LocalPlayer.GetInstance().GetId())
            {
                this.GetSession().gameScores.Clear();
                for (int i = 0; i < p1.results.Count; i++)
                {
                    // The key is the condition value, so a repeated condition keeps only its last
                    // entry.
                    this.GetSession().gameScores[(int)p1.conditions[i]] = new StageManager.StageSession.GameScore
                    {
                        score = (double)p1.scores[i],
                        is_passed = ((byte)p1.results[i] == 1)
                    };
                }
                // Stored without checking the session's stage id and without raising any event.
                this.GetSession().SetResultGrade(p1.grade);
            }
        }
        /// <summary>
        /// Full resync from the server. Syncing is set first so Notify stays silent while
        /// everything is reset and replayed. It is cleared only at the end, and an exception in
        /// between would leave it set.
        /// </summary>
        public void HandleStageInfoAll(LANRAREL.StageInfoAllNotify p1)
        {
            this.SetSyncing(true);
            ResetProgress();
            // Unlocked hidden stages are marked unlocked first. Passed stages then apply their
            // scores and grades, and unlock the next visible sub-stage.
            foreach (LANRAREL.Rpcdata.Integer current in p1.stage_info.unlocked_hide_stages)
            {
                this.UnlockStage(current.value);
            }
            foreach (LANRAREL.Rpcdata.Stage current2 in p1.stage_info.passed_stages)
            {
                // Raises the best score and grade, which also moves badge counts. Its
                // notifications are dropped because syncing is set.
                this.ApplyStageResult(current2);
                StageManager.SubStageState subStage = this.GetSubStageState(current2.stageid);
                if (subStage != null && !subStage.isHidden)
                {
                    // Unlike HandleStageFinished, this step does not check that the next sub-stage
                    // is in the same chapter, so a passed last sub-stage can open the first one of
                    // the next chapter.
                    int num = this.GetNextSubStageId(subStage.template.id, 1);
                    if (num != -1)
                    {
                        // A next stage with unmet requirements is remembered as pending. Only one
                        // pending id is held, so a later one overwrites an earlier one.
                        if (this.GetUnlockRequirements(num).Count == 0)
                        {
                            this.UnlockStage(num);
                        }
                        else
                        {
                            this.pendingStageId = num;
                        }
                    }
                }
            }
            // Retries the pending stage and opens the first sub-stage of any chapter whose
            // requirements are now met.
            UnlockReadyStages();

            // Server totals overwrite the badge counts built up by the UpdateStageGrade calls
            // above, so the server figures win.
            this.badgeCounts[Metadata.SubChapterTemplate.BadgeType.Normal] = p1.stage_info.stars;
            this.badgeCounts[Metadata.SubChapterTemplate.BadgeType.Elite] = p1.stage_info.elite_stars;
            // Set directly, so dataRefreshed is not raised as it would be through
            // UpdateStagePoint.
            this.stagePoint = p1.stage_info.stage_point;
            this.notDrawRewardCount = p1.stage_info.not_draw_reward_item;
            // Marks claimed star rewards by matching the badge thresholds reported as already
            // taken.
            for (int num2 = 0; num2 < p1.stage_info.star_rewards.Count; num2++)
            {
                foreach (StageManager.StarReward current3 in this.normalStarRewards)
                {
                    if (current3.badgeCount == (int)p1.stage_info.star_rewards[num2])
                    {
                        current3.isClaimed = true;
                    }
                }
            }
            for (int num3 = 0; num3 < p1.stage_info.elite_star_rewards.Count; num3++)
            {
                foreach (StageManager.StarReward current4 in this.eliteStarRewards)
                {
                    if (current4.badgeCount == (int)p1.stage_info.elite_star_rewards[num3])
                    {
                        current4.isClaimed = true;
                    }
                }
            }
            // No summary event is raised once syncing ends, because every event during the replay
            // was dropped.
            this.SetSyncing(false);
        }
        /// <summary>
        /// Also called after level-ups. The first visible sub-stage of every chapter opens as soon
        /// as it has no unlock requirements.
        /// </summary>
        public void UnlockReadyStages()
        {
            // The pending id is cleared only after its unlock succeeds. Otherwise it stays for the
            // next call.
            if (this.pendingStageId >= 0 && this.GetUnlockRequirements(this.pendingStageId).Count == 0)
            {
                this.UnlockStage(this.pendingStageId);
                this.pendingStageId = -1;
            }
            // Dictionary order is not defined, but each chapter is judged on its own, so the order
            // does not change which chapters open.
            foreach (KeyValuePair<int, StageManager.ChapterState> current in this.chapters)
            {
                // Chapters with no visible sub-stages are skipped, which avoids indexing [0] on an
                // empty list.
                if (current.Value != null && current.Value.visibleSubStates != null && current.Value.visibleSubStates.Count > 0 && !current.Value.visibleSubStates[0].isUnlocked && this.GetUnlockRequirements(current.Value.visibleSubStates[0].template.id).Count == 0)
                {
                    this.UnlockStage(current.Value.visibleSubStates[0].template.id);
                }
            }
        }
        /// <summary>
        /// Stores the local player's rank on the sub-stage. The session's rank list and rank are
        /// filled only when this stage is the session's stage id, which HandleStageStart sets.
        /// </summary>
        public void HandleStageRanks(int stageId, LANRAREL.Common.RpcDataVector<GStageRank> ranks)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            bool flag = false;
            bool flag2 = this.GetSession().GetStageId() == stageId;
            if (subStage != null)
            {
                // Every entry is scanned. The local player's entry sets the sub-stage rank, and
                // all entries, not only the local one, go into the session list when the session
                // matches.
                foreach (GStageRank current in ranks)
                {
                    if (current.roleid == LocalPlayer.GetInstance().GetId())
                    {
                        subStage.rank = current.rank;
                        if (flag2)
                        {
                            this.GetSession().SetRank(current.rank);
                        }
                        flag = true;
                    }
                    if (flag2)
                    {
                        this.GetSession().stageRanks.Add(current);
                    }
                }
            }
            // An unknown id or a list without the local player raises no stageProgress.
            if (flag)
            {
                this.Notify(this.stageProgress, stageId);
            }
        }
        /// <summary>
        /// Unknown ids are ignored. For a known one, stageProgress fires even when neither the
        /// score nor the grade improved.
        /// </summary>
        public void ApplyStageResult(LANRAREL.Rpcdata.Stage p1)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(p1.stageid);
            if (subStage != null)
            {
                this.UpdateStageScore(subStage, p1.score, true);
                this.UpdateStageGrade(subStage, p1.grade);
                this.Notify(this.stageProgress, subStage.template.id);
            }
        }
        public void HandleStageExit(int stageId)
        {
            // The session is matched against the id stored by HandleStageStart. Rank and grade
            // are set to -1 so HasEarnedStars reports false for an exit.
            if (stageId == this.GetSession().GetStageId())
            {
                this.GetSession().SetFinished(true);
                this.GetSession().SetRankLoaded(true);
                this.GetSession().SetRank(-1);
                this.GetSession().SetGrade(-1);
            }
            // Fires for any id, whether or not it matches the session.
            this.Notify(this.stageEnded, stageId);
            // Compares elapsed time with the player id. stageFinished fires only when these happen
            // to be equal.
            if (this.GetSession().GetElapsedTime() == LocalPlayer.GetInstance().GetId())
            {
                this.Notify(this.stageFinished, stageId);
            }
        }
        /// <summary>
        /// Replaces the count and marks the session as having a pending reward. No listener is
        /// told.
        /// </summary>
        public void HandleNotDrawRewardNotify(LANRAREL.StageNotDrawRewardNotiy p1)
        {
            this.notDrawRewardCount = p1.not_draw_reward;
            this.GetSession().SetRewardPending(true);
        }
        /// <summary>
        /// A failed obtain leaves both the count and the pending flag as they were.
        /// </summary>
        public void HandleNotDrawRewardObtained(LANRAREL.StageObtainNotDrawReward_Re p1)
        {
            if (p1.retcode == 0)
            {
                this.GetSession().SetRewardPending(false);
                this.notDrawRewardCount = 0;
            }
        }
        /// <summary>
        /// star_type 1 selects the elite list, and any other value the normal list. The listener is
        /// always called, with a null reward on failure or when no threshold matches.
        /// </summary>
        public void HandleStarRewardObtained(LANRAREL.StageObtainStarReward_Re p1)
        {
            // Stays null on failure or when no threshold matches, and is still passed to the
            // listener.
            StageManager.StarReward reward = null;
            if (p1.retcode == 0)
            {
                List<StageManager.StarReward> list = this.normalStarRewards;
                if (p1.star_type == 1)
                {
                    list = this.eliteStarRewards;
                }
                foreach (StageManager.StarReward current in list)
                {
                    // Matches by badge threshold. If several entries share a threshold, the last
                    // one wins.
                    if (current.badgeCount == p1.reward_star_num)
                    {
                        reward = current;
                    }
                }
                if (reward != null)
                {
                    reward.isClaimed = true;
                    // The claim is recorded even when the item id does not resolve to an item
                    // template. Only the chat hint is then skipped.
                    IvtrItemTemplate ivtrItemTemplate = Template.GetValue(reward.itemId) as IvtrItemTemplate;
                    if (ivtrItemTemplate != null)
                    {
                        ChapterConfig chapterConfig = Config.Item<ChapterConfig>();
                        string text = chapterConfig.star_reward_shop_hint;
                        // The hint text must contain the %item% placeholder for the item name to
                        // appear.
                        text = text.Replace("%item%", ivtrItemTemplate.name);
                        ChatMessenger.AddSystemMessage(text);
                    }
                }
            }
            else
            {
                // On failure the return code selects the system message to pop up.
                SysMessageController.PopupById(p1.retcode);
            }
            // Receives the success flag and the matched reward. This is called outside Notify, so
            // it runs regardless of syncing.
            if (this.starRewardObtained != null)
            {
                this.starRewardObtained(p1.retcode == 0, reward);
            }
        }
        /// <summary>
        /// Applies a finished play. Session fields are filled only for the active stage. Progress
        /// and unlocking only run outside room kind PlayerRole.a, and only when the sub-stage was
        /// already open.
        /// </summary>
        public void HandleStageFinished(LANRAREL.StageFinishNotify p1)
        {
            int stageid = p1.stage.stageid;
            int score = p1.stage.score;
            int grade = p1.stage.grade;
            StageManager.SubStageState subStage = this.GetSubStageState(stageid);
            // An unknown id returns before stageEnded, so listeners hear nothing about that
            // finish.
            if (subStage == null)
            {
                Debug.Log("OnFinishSubchapterError: substage " + stageid + " info not found!");
                return;
            }
            if (stageid == this.GetSession().GetStageId())
            {
                this.GetSession().SetFinished(true);
                this.GetSession().SetGrade(grade);
                this.GetSession().SetScore(score);
                this.GetSession().SetExp(p1.exp);
                this.GetSession().SetMoney(p1.money);
                this.GetSession().SetAwardItemId(p1.itemid);
                this.GetSession().SetAwardItemCount(p1.itemnum);
                // Drop count is always zeroed for the session's finish. The notice fills no drop
                // data here.
                this.GetSession().SetDropCount(0);
            }
            if (RoomState.GetInstance().GetRoomKind() != PlayerRole.a && subStage.isUnlocked)
            {
                // Guide completion is skipped during a resync, as in UnlockStage and
                // HandleStageFinishRank.
                if (!this.IsSyncing())
                {
                    PlayerGuideManager2.GetInstance().FinishGuidesOfKind(PlayerGuideManager2.GuideStatusKind.Career);
                }
                // Raises best score and grade and moves badge counts before the guide event and
                // the next-stage unlock run.
                this.ApplyStageResult(p1.stage);
                // The event name is the prefix followed by the id, for example FinishSubchapter205
                // for sub-stage 205.
                PlayerGuideManager.Instance().TryTriggerEvent("FinishSubchapter" + stageid);
                if (subStage != null)
                {
                    // Records this play's score even when it is below the best.
                    subStage.lastScore = score;
                    if (!subStage.isHidden)
                    {
                        int num = this.GetNextSubStageId(subStage.template.id, 1);
                        // Unlocks the next stage only inside the same chapter. Finishing a
                        // chapter's last sub-stage does not open the next chapter here;
                        // UnlockReadyStages does that.
                        if (num != -1 && this.GetChapterId(num) == subStage.chapterState.chapterTemplate.id)
                        {
                            if (this.GetUnlockRequirements(num).Count == 0)
                            {
                                this.UnlockStage(num);
                            }
                            else
                            {
                                this.pendingStageId = num;
                            }
                        }
                    }
                }
            }
            // stageEnded fires in every room kind once the sub-stage is known, even when progress
            // was not applied above.
            this.Notify(this.stageEnded, stageid);
            if (RoomState.GetInstance().GetRoomKind() != PlayerRole.a)
            {
                // Carries the award item id as data so result screens can show what was won.
                this.Notify(this.stageResult, stageid, p1.itemid);
            }
        }
        /// <summary>
        /// Ignored for room kind PlayerRole.a and for stages not yet open, which mirrors
        /// HandleStageFinished.
        /// </summary>
        public void HandleStageFinishRank(LANRAREL.StageFinishRankNotify p1)
        {
            if (RoomState.GetInstance().GetRoomKind() == PlayerRole.a || !this.IsStageUnlocked(p1.stageid))
            {
                return;
            }
            // Ranks are applied first, so the session's rank is in place before the rank-loaded
            // flag is set below.
            this.HandleStageRanks(p1.stageid, p1.ranks);
            if (!this.IsSyncing())
            {
                PlayerGuideManager2.GetInstance().FinishGuidesOfKind(PlayerGuideManager2.GuideStatusKind.Career);
            }
            if (p1.stageid == this.GetSession().GetStageId())
            {
                this.GetSession().SetRankLoaded(true);
                // Appended without clearing, so the list keeps entries until the next
                // ResetSession.
                foreach (RoleIdAndName item in p1.challenge_roles)
                {
                    this.GetSession().challengeRoles.Add(item);
                }
            }
            // Both events fire for the stage even when it differs from the session's stage.
            this.Notify(this.stageFinished, p1.stageid);
            this.Notify(this.stageProgress, p1.stageid);
        }

        /// <summary>
        /// stageUnlocked fires only on the first transition to unlocked. stageProgress fires on
        /// every call, even when the stage was already unlocked.
        /// </summary>
        public void UnlockStage(int stageId)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            if (subStage != null)
            {
                if (!subStage.isUnlocked)
                {
                    this.Notify(this.stageUnlocked, subStage.template.id);
                }
                // The flag is set after stageUnlocked fires, so a listener querying
                // IsStageUnlocked during that event still reads false.
                subStage.isUnlocked = true;
                this.Notify(this.stageProgress, subStage.template.id);
                if (!this.IsSyncing())
                {
                    PlayerGuideManager2.GetInstance().FinishGuidesOfKind(PlayerGuideManager2.GuideStatusKind.Career);
                }
            }
        }
        /// <summary>
        /// Unknown ids count as locked.
        /// </summary>
        public bool IsStageUnlocked(int stageId)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            return subStage != null && subStage.isUnlocked;
        }

        /// <summary>
        /// Throws for an unknown id because the null result is not checked. The callers only pass
        /// ids taken from existing sub-stages.
        /// </summary>
        public bool HasGrade(int stageId)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            return subStage.grade > 0;
        }
        /// <summary>
        /// Counts hidden sub-stages too, through HasUnlockedSubStage.
        /// </summary>
        public bool IsChapterUnlocked(int chapterId)
        {
            StageManager.ChapterState chapter = this.GetChapterState(chapterId);
            return chapter != null && chapter.HasUnlockedSubStage();
        }
        /// <summary>
        /// A chapter is cleared when every sub-stage in the chosen list has a grade above 0. An
        /// unknown chapter gives false and an empty list gives true.
        /// </summary>
        public bool AreSubStagesCleared(int chapterId, bool hidden)
        {
            StageManager.ChapterState chapter = this.GetChapterState(chapterId);
            if (chapter == null)
            {
                return false;
            }
            List<StageManager.SubStageState> list = chapter.visibleSubStates;
            if (hidden)
            {
                list = chapter.hiddenSubStates;
            }
            if (list == null)
            {
                return true;
            }
            foreach (StageManager.SubStageState current in list)
            {
                if (!this.HasGrade(current.template.id))
                {
                    return false;
                }
            }
            return true;
        }

        public long GetStagePoint()
        {
            return this.stagePoint;
        }

        /// <summary>
        /// TryGetValue leaves result at 0 for a badge type with no entry, so unknown types report
        /// 0.
        /// </summary>
        public int GetBadgeCount(Metadata.SubChapterTemplate.BadgeType badgeType)
        {
            int result;
            this.badgeCounts.TryGetValue(badgeType, out result);
            return result;
        }

        /// <summary>
        /// The sum of best scores kept by UpdateStageScore.
        /// </summary>
        public long GetTotalScore()
        {
            return this.totalScore;
        }

        /// <summary>
        /// Counts the graded sub-stages. For example, grades 2, 0 and 1 give 2. An unknown chapter
        /// gives 0.
        /// </summary>
        public int CountClearedSubStages(int chapterId, bool hidden)
        {
            StageManager.ChapterState chapter = this.GetChapterState(chapterId);
            if (chapter == null)
            {
                return 0;
            }
            int num = 0;
            List<StageManager.SubStageState> list = chapter.visibleSubStates;
            if (hidden)
            {
                list = chapter.hiddenSubStates;
            }
            if (list == null)
            {
                return 0;
            }
            foreach (StageManager.SubStageState current in list)
            {
                if (this.HasGrade(current.template.id))
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Unknown ids need no energy and return 0.
        /// </summary>
        public int GetEnergyNeeded(int stageId)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            if (subStage == null)
            {
                return 0;
            }
            return subStage.template.energyNeeded;
        }
        /// <summary>
        /// A known id returns the sub-stage's own list object, so changes a caller makes to it
        /// change stored state. An unknown id gets a fresh empty list.
        /// </summary>
        public List<StageManager.ChallengeEntry> GetStageRewards(int stageId)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            if (subStage == null)
            {
                return new List<StageManager.ChallengeEntry>();
            }
            return subStage.rewards;
        }
        /// <summary>
        /// Builds a 1-based label "chapter-sub". For example, chapter index 0 and sub index 2 give
        /// "1-3". The ? placeholders mark unknown parts.
        /// </summary>
        public string GetStageTitle(int stageId)
        {
            string text = "?-?";
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            if (subStage != null)
            {
                text = "?-" + (subStage.subIndex + 1);
                StageManager.ChapterState chapter = subStage.chapterState;
                if (chapter != null)
                {
                    text = chapter.chapterIndex + 1 + "-" + (subStage.subIndex + 1);
                }
            }
            return text;
        }
        /// <summary>
        /// GetStageState searches main and extra stages, so this works for either kind.
        /// </summary>
        public bool IsMainStageUnlocked(int stageId)
        {
            StageManager.StageState stage = this.GetStageState(stageId);
            return stage != null && stage.HasUnlockedChapter();
        }
        /// <summary>
        /// hidden chooses the stage's chapter list, and hiddenSubStages chooses the sub-stage list
        /// checked inside each chapter. An unknown stage gives false, and an empty chapter list
        /// gives true.
        /// </summary>
        public bool AreStageChaptersCleared(int stageId, bool hidden, bool hiddenSubStages)
        {
            StageManager.StageState stage = this.GetStageState(stageId);
            if (stage == null)
            {
                return false;
            }
            List<StageManager.ChapterState> list = stage.normalChapters;
            if (hidden)
            {
                list = stage.hiddenChapters;
            }
            if (list == null)
            {
                return true;
            }
            foreach (StageManager.ChapterState current in list)
            {
                if (!this.AreSubStagesCleared(current.chapterTemplate.id, hiddenSubStages))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Formats the configured chapter name with the 1-based index, so index 0 is shown as 1. An
        /// unknown id shows "?".
        /// </summary>
        public string GetChapterName(int chapterId)
        {
            StageManager.ChapterState chapter = this.GetChapterState(chapterId);
            ChapterConfig chapterConfig = Config.Item<ChapterConfig>();
            string chapter_name_format = chapterConfig.chapter_name_format;
            if (chapter == null)
            {
                return string.Format(chapter_name_format, "?");
            }
            return string.Format(chapter_name_format, chapter.chapterIndex + 1);
        }

        /// <summary>
        /// Counts the chapters that AreSubStagesCleared accepts under the same two list choices. An
        /// unknown stage gives 0.
        /// </summary>
        public int CountClearedChapters(int stageId, bool hidden, bool hiddenSubStages)
        {
            StageManager.StageState stage = this.GetStageState(stageId);
            if (stage == null)
            {
                return 0;
            }
            int count = 0;
            List<StageManager.ChapterState> list = stage.normalChapters;
            if (hidden)
            {
                list = stage.hiddenChapters;
            }
            if (list == null)
            {
                return 0;
            }
            foreach (StageManager.ChapterState current in list)
            {
                if (this.AreSubStagesCleared(current.chapterTemplate.id, hiddenSubStages))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Orders sub-stages by chapter index, then by sub-index. Unknown ids make the second
        /// operand of the || dereference null and throw.
        /// </summary>
        public int CompareStages(int stageId, int otherStageId)
        {
            if (stageId == otherStageId)
            {
                return 0;
            }
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            StageManager.SubStageState otherSubStage = this.GetSubStageState(otherStageId);
            if (subStage != null && otherSubStage != null || subStage.isHidden && otherSubStage.isHidden && subStage.chapterState == otherSubStage.chapterState)
            {
                if (subStage.chapterState.chapterIndex > otherSubStage.chapterState.chapterIndex)
                {
                    return 1;
                }
                if (subStage.chapterState.chapterIndex < otherSubStage.chapterState.chapterIndex)
                {
                    return -1;
                }
                if (subStage.subIndex > otherSubStage.subIndex)
                {
                    return 1;
                }
                if (subStage.subIndex < otherSubStage.subIndex)
                {
                    return -1;
                }
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// The swap has no effect on the result, which is CompareStages's: 1 when stageId comes
        /// after otherStageId, -1 when before.
        /// </summary>
        public int ResolveStageOrder(int stageId, int otherStageId)
        {
            int num = this.CompareStages(stageId, otherStageId);
            if (num == 0)
            {
                return 0;
            }
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            StageManager.SubStageState otherSubStage = this.GetSubStageState(otherStageId);
            if (num == -1)
            {
                StageManager.SubStageState swap = subStage;
                subStage = otherSubStage;
                otherSubStage = swap;
            }
            return num;
        }


        /// <summary>
        /// Unknown ids report 0, and the int score is widened to long.
        /// </summary>
        public long GetBestScore(int stageId)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            return (subStage == null) ? 0L : subStage.bestScore;
        }
        public long GetLastScore(int stageId)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            return (subStage == null) ? 0L : subStage.lastScore;
        }
        /// <summary>
        /// Returns 0 both for unknown ids and for sub-stages not yet graded.
        /// </summary>
        public int GetStageGrade(int stageId)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            if (subStage == null)
            {
                return 0;
            }
            return subStage.grade;
        }
        /// <summary>
        /// The count is fixed at three slots. UpdateStageGrade compares two of these arrays slot by
        /// slot.
        /// </summary>
        public Metadata.SubChapterTemplate.BadgeType[] GetBadgeSequence(int stageId, int grade)
        {
            return this.GetGradeBadges(stageId, grade, 3);
        }
        /// <summary>
        /// grade is 1-based, and grade 0 or lower gives all None. Missing templates, grades or
        /// badge slots are padded with None so the array always has count entries.
        /// </summary>
        public Metadata.SubChapterTemplate.BadgeType[] GetGradeBadges(int stageId, int grade, int count)
        {
            // Converts the 1-based grade to an index into grades, so grade 2 reads grades[1] and
            // grade 0 becomes -1.
            grade--;
            Metadata.SubChapterTemplate.BadgeType[] array = new Metadata.SubChapterTemplate.BadgeType[count];
            SubChapterTemplate subChapterTemplate = this.GetSubChapterTemplate(stageId);

            for (int i = 0; i < array.Length; i++)
            {
                array[i] = ((subChapterTemplate == null) || (subChapterTemplate.grades.Length <= grade || grade < 0) || (subChapterTemplate.grades[grade].badges == null) || (subChapterTemplate.grades[grade].badges.Length <= i)) ? Metadata.SubChapterTemplate.BadgeType.None : subChapterTemplate.grades[grade].badges[i];
            }

            return array;
        }

        /// <summary>
        /// 9999 acts as an unranked rank for unknown ids.
        /// </summary>
        public int GetStageRank(int stageId)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            if (subStage == null)
            {
                return 9999;
            }
            return subStage.rank;
        }

        /// <summary>
        /// Unknown ids return 0, the same value as the first sub-stage of a list.
        /// </summary>
        public int GetStageIndex(int stageId)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            if (subStage != null)
            {
                return subStage.subIndex;
            }
            return 0;
        }

        public Metadata.SubChapterTemplate GetSubChapterTemplate(int stageId)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            if (subStage != null)
            {
                return subStage.template;
            }
            return null;
        }

        /// <summary>
        /// Returns -1 for unknown ids. HandleStageFinished compares this with the current chapter
        /// to keep unlocks inside one chapter.
        /// </summary>
        public int GetChapterId(int stageId)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            if (subStage != null)
            {
                return subStage.chapterState.chapterTemplate.id;
            }
            return -1;
        }

        /// <summary>
        /// Unknown chapters return 0, the same value as the first chapter.
        /// </summary>
        public int GetChapterIndex(int chapterId)
        {
            StageManager.ChapterState chapter = this.GetChapterState(chapterId);
            if (chapter != null)
            {
                return chapter.chapterIndex;
            }
            return 0;
        }
        public Metadata.ChapterTemplate GetChapterTemplate(int chapterId)
        {
            StageManager.ChapterState chapter = this.GetChapterState(chapterId);
            if (chapter != null)
            {
                return chapter.chapterTemplate;
            }
            return null;
        }
        /// <summary>
        /// Offset may be negative. Returns -1 when FindAdjacentSubStage finds nothing.
        /// </summary>
        public int GetNextSubStageId(int stageId, int offset)
        {
            StageManager.SubStageState subStage = this.FindAdjacentSubStage(stageId, offset);
            if (subStage != null)
            {
                return subStage.template.id;
            }
            return -1;
        }
        /// <summary>
        /// Returns -1 when FindAdjacentChapter finds nothing in the requested direction.
        /// </summary>
        public int GetNextChapterId(int chapterId, int offset)
        {
            StageManager.ChapterState chapter = this.FindAdjacentChapter(chapterId, offset);
            if (chapter != null)
            {
                return chapter.chapterTemplate.id;
            }
            return -1;
        }
        /// <summary>
        /// Copies music data and sub-stage progress onto the record fields as assigned below. A
        /// null record or unknown id leaves it untouched.
        /// </summary>
        public void FillStageViewModel(PlayRecord record)
        {
            if (record == null)
            {
                return;
            }
            StageManager.SubStageState subStage = this.GetSubStageState(record.Id);
            if (subStage != null)
            {
                // When the music id does not resolve to a MusicTemplate, the five music-derived
                // fields keep their previous values.
                MusicTemplate musicTemplate = Template.GetValue(subStage.template.musicId) as MusicTemplate;
                if (musicTemplate != null)
                {
                    record.score = musicTemplate.difficultyLev;
                    record.description = musicTemplate.artist;
                    record.sourcePath = musicTemplate.musicName;
                    record.rating = musicTemplate.bpm;
                    record.tag = musicTemplate.icon;
                }
                record.mode = subStage.template.game_mode;
                record.rank = subStage.grade;
                record.isFavorite = subStage.isUnlocked;
                record.Title = subStage.template.name;
                record.goodCount = subStage.rank;
                record.missCount = subStage.bestScore;

                // Built by GetStageTitle, for example 1-3.
                record.Artist = GetStageTitle(record.Id);
                record.maxCombo = subStage.template.energyNeeded;
            }
        }
        /// <summary>
        /// Returns the stage offset positions away inside whichever list holds stageId. It returns
        /// null when the target falls outside that list, and never jumps between main and extra
        /// stages.
        /// </summary>
        internal StageManager.StageState FindAdjacentStage(int stageId, int offset)
        {
            // For example, with main stages A, B and C, stage A with offset 2 gives C, and offset
            // 3 gives null.
            for (int i = 0; i < this.mainStages.Count; i++)
            {
                if (this.mainStages[i].stageTemplate.id == stageId && i + offset >= 0 && i + offset < this.mainStages.Count)
                {
                    return this.mainStages[i + offset];
                }
            }
            for (int j = 0; j < this.extraStages.Count; j++)
            {
                if (this.extraStages[j].stageTemplate.id == stageId && j + offset >= 0 && j + offset < this.extraStages.Count)
                {
                    return this.extraStages[j + offset];
                }
            }
            return null;
        }
        /// <summary>
        /// Grades only ever rise, so an equal or lower grade is ignored. The badges of the old
        /// grade are subtracted and those of the new grade added, slot by slot, to keep badgeCounts
        /// in step with the totals.
        /// </summary>
        internal void UpdateStageGrade(StageManager.SubStageState subStage, int grade)
        {
            if (grade <= subStage.grade)
            {
                return;
            }
            bool flag = false;
            // For example, old grade 1 with badges Normal, None, None and new grade 2 with Normal,
            // Normal, None: slot 0 subtracts and adds Normal, slot 1 adds Normal. The net change
            // is one Normal badge, and the changed slot raises badgeChanged.
            Metadata.SubChapterTemplate.BadgeType[] array = this.GetBadgeSequence(subStage.template.id, grade);
            Metadata.SubChapterTemplate.BadgeType[] array2 = this.GetBadgeSequence(subStage.template.id, subStage.grade);
            for (int i = 0; i < array.Length; i++)
            {
                if (array2[i] != Metadata.SubChapterTemplate.BadgeType.None)
                {
                    // Assumes the old badge type already has an entry. Grade 0 yields only None,
                    // so the first upgrade never decrements.
                    this.badgeCounts[array2[i]]--;
                }
                if (array[i] != Metadata.SubChapterTemplate.BadgeType.None)
                {
                    if (!this.badgeCounts.ContainsKey(array[i]))
                    {
                        this.badgeCounts.Add(array[i], 0);
                    }
                    this.badgeCounts[array[i]]++;
                }
                // Listeners are told only when at least one badge slot actually changed. A grade
                // rise that keeps the same badges raises no event.
                if (array2[i] != array[i])
                {
                    flag = true;
                }
            }
            // Stored only after both badge arrays are read, because the old grade is needed to
            // compute what to subtract.
            subStage.grade = grade;
            if (flag)
            {
                this.Notify(this.badgeChanged, subStage.template.id);
            }
        }
        /// <summary>
        /// totalScore holds the sum of best scores. For example, with a best of 800 and a new 950,
        /// it is adjusted by -800 and +950. Lower or equal scores change nothing.
        /// </summary>
        internal void UpdateStageScore(StageManager.SubStageState subStage, int score, bool notify)
        {
            if (score > subStage.bestScore)
            {
                this.totalScore -= subStage.bestScore;
                this.totalScore += score;
                // bestScore is updated after totalScore so the old best can be subtracted first.
                subStage.bestScore = score;
                if (notify)
                {
                    this.Notify(this.scoreImproved, subStage.template.id);
                }
            }
        }
        /// <summary>
        /// Chapter-level version of the same walk. It crosses into adjacent stages through
        /// FindAdjacentStage, which only looks within the main list or the extra list.
        /// </summary>
        internal StageManager.ChapterState FindAdjacentChapter(int chapterId, int offset)
        {
            StageManager.ChapterState chapter = this.GetChapterState(chapterId);
            if (chapter == null || chapter.stageState == null)
            {
                return null;
            }
            List<StageManager.ChapterState> list = chapter.stageState.normalChapters;
            List<StageManager.ChapterState> list2 = chapter.stageState.hiddenChapters;
            int num = chapter.chapterIndex + offset;
            // Only chapters found at their own index in normalChapters take the crossing path. Any
            // other chapter is looked up in hiddenChapters without crossing stages.
            if (list != null && list.Count > chapter.chapterIndex && list[chapter.chapterIndex] == chapter)
            {
                StageManager.StageState stage = chapter.stageState;
                // For example, in a stage with 3 chapters, index 2 plus offset 1 gives 3. That is
                // 3 minus 3, index 0 of the next stage's chapters.
                while (list.Count <= num)
                {
                    stage = this.FindAdjacentStage(stage.stageTemplate.id, 1);
                    if (stage == null)
                    {
                        break;
                    }
                    num -= list.Count;
                    list = stage.normalChapters;
                }
                // The backward walk starts again from the chapter's own stage. Only one of the two
                // loops can run, because num is either too large or negative.
                stage = chapter.stageState;
                while (num < 0)
                {
                    stage = this.FindAdjacentStage(stage.stageTemplate.id, -1);
                    if (stage == null)
                    {
                        break;
                    }
                    list = stage.normalChapters;
                    num += list.Count;
                }
                // When the walk ran out of stages, num is still out of range and null is returned.
                if (num < 0 || num >= list.Count)
                {
                    return null;
                }
                return list[num];
            }
            else
            {
                if (list2 != null && list2.Count > chapter.chapterIndex && list2[chapter.chapterIndex] == chapter && list2.Count > num && num >= 0)
                {
                    return list2[num];
                }
                return null;
            }
        }
        private StageManager.SubStageState FindAdjacentSubStage(int stageId, int offset)
        {
            // Walks offset positions through the visible sub-stages and spills across chapter
            // boundaries into adjacent chapters and stages. Hidden sub-stages only move within
            // their own hidden list and never cross chapters.
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            if (subStage == null || subStage.chapterState == null)
            {
                return null;
            }
            List<StageManager.SubStageState> list = subStage.chapterState.visibleSubStates;
            List<StageManager.SubStageState> list2 = subStage.chapterState.hiddenSubStates;
            int num = subStage.subIndex + offset;
            // The identity check confirms the sub-stage sits at its own index in the visible list.
            // A hidden sub-stage shares subIndex values with visible ones, so it fails this check
            // and takes the else branch.
            if (list != null && list.Count > subStage.subIndex && list[subStage.subIndex] == subStage)
            {
                StageManager.ChapterState chapter = subStage.chapterState;
                // For example, with 3 sub-stages in this chapter and 4 in the next, subIndex 2
                // plus offset 1 gives num 3. That is 3 minus 3, which is index 0 of the next
                // chapter.
                while (list.Count <= num)
                {
                    chapter = this.FindAdjacentChapter(chapter.chapterTemplate.id, 1);
                    if (chapter == null)
                    {
                        break;
                    }
                    // Subtracts the count of the list just left before switching to the next
                    // chapter's list, so num stays relative to the current list.
                    num -= list.Count;
                    list = chapter.visibleSubStates;
                }
                chapter = subStage.chapterState;
                // Backward walk: moves to the previous chapter and adds its count, so num -1
                // becomes that chapter's last index.
                while (num < 0)
                {
                    chapter = this.FindAdjacentChapter(chapter.chapterTemplate.id, -1);
                    if (chapter == null)
                    {
                        break;
                    }
                    list = chapter.visibleSubStates;
                    num += list.Count;
                }
                // If the walk ran out of chapters, num is still out of range and the result is
                // null, not a wrapped index.
                if (num < 0 || num >= list.Count)
                {
                    return null;
                }
                return list[num];
            }
            else
            {
                // Hidden sub-stages move only inside their own list. For example, a hidden list of
                // 2 with subIndex 1 and offset 1 gives null.
                if (list2 != null && list2.Count > subStage.subIndex && list2[subStage.subIndex] == subStage && list2.Count > num && num >= 0)
                {
                    return list2[num];
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the owning stage's template id, or -1 for an unknown chapter.
        /// </summary>
        public int GetStageIdOfChapter(int chapterId)
        {
            StageManager.ChapterState chapter = this.GetChapterState(chapterId);
            if (chapter != null)
            {
                return chapter.stageState.stageTemplate.id;
            }
            return -1;
        }

        public Metadata.StageTemplate GetStageTemplate(int stageId)
        {
            StageManager.StageState stage = this.GetStageState(stageId);
            if (stage != null)
            {
                return stage.stageTemplate;
            }
            return null;
        }

        /// <summary>
        /// Returns the template id at a position in the chosen list, or -1 for a negative index, an
        /// unknown chapter or an index past the end.
        /// </summary>
        public int GetSubStageId(int chapterId, int index, bool hidden)
        {
            if (index < 0)
            {
                return -1;
            }
            StageManager.ChapterState chapter = this.GetChapterState(chapterId);
            if (chapter == null)
            {
                return -1;
            }
            List<StageManager.SubStageState> list = chapter.visibleSubStates;
            if (hidden)
            {
                list = chapter.hiddenSubStates;
            }
            if (list == null || list.Count <= index)
            {
                return -1;
            }
            return list[index].template.id;
        }

        /// <summary>
        /// The iterator body runs only when enumeration starts, so the chapter lookup and the
        /// unlocked filter see state at iteration time.
        /// </summary>
        public IEnumerable<int> EnumerateSubStageIds(int chapterId, bool hidden, bool opened)
        {
            return new EnumerableWrapper<int>(this.CreateSubStageIdEnumerator(chapterId, hidden, opened));
        }

        /// <summary>
        /// With opened set, only the unlocked sub-stages, the ones a player may enter.
        /// </summary>
        private IEnumerator<int> CreateSubStageIdEnumerator(int chapterId, bool hidden, bool opened)
        {
            StageManager.ChapterState chapter = this.GetChapterState(chapterId);
            if (chapter == null)
            {
                yield break;
            }
            // Yields ids in list order, which is the template order built in BuildStageTree.
            foreach (StageManager.SubStageState subStage in (hidden ? chapter.hiddenSubStates : chapter.visibleSubStates))
            {
                if (!opened || subStage.isUnlocked)
                {
                    yield return subStage.template.id;
                }
            }
        }

        /// <summary>
        /// Ratio of the badge weight at the reached grade to the weight at the top grade. For
        /// example, weights 3 and 6 give 0.5. A zero top weight gives 1, and no grade gives 0.
        /// </summary>
        public float GetClearRatio(int stageId)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            ChapterConfig chapterConfig = Config.Item<ChapterConfig>();
            if (subStage != null && subStage.grade > 0)
            {
                // grade is 1-based, so the reached grade is grades[grade - 1]. The top grade is
                // the last entry in grades.
                SubChapterTemplate.Grade reachedGrade = subStage.template.grades[subStage.grade - 1];
                SubChapterTemplate.Grade topGrade = subStage.template.grades[subStage.template.grades.Length - 1];
                int reachedWeight = 0;
                int topWeight = 0;
                for (int i = 0; i < reachedGrade.badges.Length; i++)
                {
                    // Badge types at or beyond the length of the weight table, and None, add
                    // nothing.
                    if ((int)reachedGrade.badges[i] < chapterConfig.badge_weight.Length && reachedGrade.badges[i] != SubChapterTemplate.BadgeType.None)
                    {
                        reachedWeight += chapterConfig.badge_weight[(int)reachedGrade.badges[i]];
                    }
                }
                for (int i = 0; i < topGrade.badges.Length; i++)
                {
                    if ((int)topGrade.badges[i] < chapterConfig.badge_weight.Length && topGrade.badges[i] != SubChapterTemplate.BadgeType.None)
                    {
                        topWeight += chapterConfig.badge_weight[(int)topGrade.badges[i]];
                    }
                }
                if (topWeight == 0)
                {
                    return 1f;
                }
                return reachedWeight / (float)topWeight;
            }
            return 0f;
        }

        /// <summary>
        /// reached=true uses the current grade and returns 0 while ungraded. reached=false always
        /// uses the top grade.
        /// </summary>
        public int GetBadgeWeight(int stageId, bool reached)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            ChapterConfig chapterConfig = Config.Item<ChapterConfig>();
            if (subStage != null)
            {
                if (!reached || subStage.grade > 0)
                {
                    // Starts from the top grade and switches to the reached grade only when
                    // reached is set, which the check above limits to graded sub-stages.
                    SubChapterTemplate.Grade grade = subStage.template.grades[subStage.template.grades.Length - 1];
                    if (reached)
                    {
                        grade = subStage.template.grades[subStage.grade - 1];
                    }
                    int weight = 0;
                    for (int i = 0; i < grade.badges.Length; i++)
                    {
                        if ((int)grade.badges[i] < chapterConfig.badge_weight.Length && grade.badges[i] != SubChapterTemplate.BadgeType.None)
                        {
                            weight += chapterConfig.badge_weight[(int)grade.badges[i]];
                        }
                    }
                    return weight;
                }
            }
            return 0;
        }

        /// <summary>
        /// Sums weights over the chapter's sub-stages. reached selects both which ids are
        /// enumerated and which weight is used.
        /// </summary>
        public long SumBadgeWeights(int chapterId, bool reached, bool hidden)
        {
            // For example, with reached false and three sub-stages whose top weights are 6, 6 and
            // 9, the sum is 21. With reached true, only unlocked sub-stages are enumerated and
            // their reached weights are summed.
            bool completed = reached;
            return ExtendedEnumerable.Sum(ExtendedEnumerable.MapTo<int, int>(this.EnumerateSubStageIds(chapterId, hidden, completed), new Func<int, int>(stageId => this.GetBadgeWeight(stageId, completed))));
        }

        public int GetClearedBadgeWeight(int stageId)
        {
            return this.GetBadgeWeight(stageId, true);
        }

        public int GetTotalBadgeWeight(int stageId)
        {
            return this.GetBadgeWeight(stageId, false);
        }

        /// <summary>
        /// A sub-stage's own hall type wins when it is positive; otherwise the chapter's is used.
        /// Unknown ids give HallKind.b.
        /// </summary>
        public HallKind GetHallType(int stageId)
        {
            StageManager.SubStageState subStage = this.GetSubStageState(stageId);
            if (subStage != null)
            {
                if (subStage.template.hallType > 0)
                {
                    return (HallKind)subStage.template.hallType;
                }
                return (HallKind)subStage.chapterState.chapterTemplate.hallType;
            }
            return HallKind.b;
        }

        /// <summary>
        /// Returns the chapter id at a position in the stage's chosen chapter list, or -1 when out
        /// of range or the stage is unknown.
        /// </summary>
        public int GetChapterIdAt(int stageId, int index, bool hidden)
        {
            if (index < 0)
            {
                return -1;
            }
            StageManager.StageState stage = this.GetStageState(stageId);
            if (stage == null)
            {
                return -1;
            }
            List<StageManager.ChapterState> list = stage.normalChapters;
            if (hidden)
            {
                list = stage.hiddenChapters;
            }
            if (list == null || list.Count <= index)
            {
                return -1;
            }
            return list[index].chapterTemplate.id;
        }

        public IEnumerable<int> EnumerateChapterIds(int stageId, bool hidden, bool opened)
        {
            return new EnumerableWrapper<int>(this.CreateChapterIdEnumerator(stageId, hidden, opened));
        }

        /// <summary>
        /// With opened set, only chapters where HasUnlockedSubStage is true are yielded. An unknown
        /// stage yields nothing.
        /// </summary>
        private IEnumerator<int> CreateChapterIdEnumerator(int stageId, bool hidden, bool opened)
        {
            StageManager.StageState stage = this.GetStageState(stageId);
            if (stage == null)
            {
                yield break;
            }
            foreach (StageManager.ChapterState chapter in (hidden ? stage.hiddenChapters : stage.normalChapters))
            {
                if (!opened || chapter.HasUnlockedSubStage())
                {
                    yield return chapter.chapterTemplate.id;
                }
            }
        }

        /// <summary>
        /// extra picks the extra stage list. Out-of-range indexes give -1.
        /// </summary>
        public int GetStageIdAt(int index, bool extra)
        {
            if (index < 0)
            {
                return -1;
            }
            List<StageManager.StageState> list = this.mainStages;
            if (extra)
            {
                list = this.extraStages;
            }
            if (list == null || list.Count <= index)
            {
                return -1;
            }
            return list[index].stageTemplate.id;
        }

        public IEnumerable<int> EnumerateStageIds(bool hidden, bool opened)
        {
            return new EnumerableWrapper<int>(this.CreateStageIdEnumerator(hidden, opened));
        }

        /// <summary>
        /// hasGot null yields every reward in the chosen list, true only the claimed ones and false
        /// only the unclaimed ones.
        /// </summary>
        public IEnumerable<StageManager.StarReward> EnumerateStarRewards(bool isElite, bool? hasGot)
        {
            return new EnumerableWrapper<StageManager.StarReward>(this.CreateStarRewardEnumerator(isElite, hasGot));
        }

        /// <summary>
        /// hidden picks the extra stages instead of the main ones.
        /// </summary>
        private IEnumerator<int> CreateStageIdEnumerator(bool hidden, bool opened)
        {
            foreach (StageManager.StageState stage in (hidden ? this.extraStages : this.mainStages))
            {
                if (!opened || stage.HasUnlockedChapter())
                {
                    yield return stage.stageTemplate.id;
                }
            }
        }

        /// <summary>
        /// hasGot null gives every reward, otherwise only the claimed or the unclaimed ones.
        /// </summary>
        private IEnumerator<StageManager.StarReward> CreateStarRewardEnumerator(bool isElite, bool? hasGot)
        {
            foreach (StageManager.StarReward reward in (isElite ? this.eliteStarRewards : this.normalStarRewards))
            {
                if (hasGot == null || reward.isClaimed == hasGot.Value)
                {
                    yield return reward;
                }
            }
        }

        /// <summary>
        /// Returns the first reward whose threshold matches. HandleStarRewardObtained instead keeps
        /// the last match.
        /// </summary>
        public StageManager.StarReward FindStarReward(int badgeCount, bool isElite)
        {
            List<StageManager.StarReward> list = this.normalStarRewards;
            if (isElite)
            {
                list = this.eliteStarRewards;
            }
            foreach (StageManager.StarReward reward in list)
            {
                if (reward.badgeCount == badgeCount)
                {
                    return reward;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the local stage and multiplayer state before sending the room request, so the state
        /// is already in place when the response arrives.
        /// </summary>
        public void StartStage(int stageId, bool isMultiplayer, int roomParam, HallKind hallKind)
        {
            this.SetCurrentStageId(stageId);
            this.SetMultiplayer(isMultiplayer);
            Debug.Log("Start Stage with id:" + stageId);
            // The room mode follows isMultiplayer, and the same mode is stored as the play phase
            // straight after the request is sent.
            RequestSender.SendRoomCreateAutoPassword(string.Empty, string.Empty, roomParam, (int)hallKind, stageId, isMultiplayer ? RoomMode.StageMultiplayer : RoomMode.StageSingleplayer);
            RoomState.GetInstance().SetPlayPhase(isMultiplayer ? RoomMode.StageMultiplayer : RoomMode.StageSingleplayer);
            SubChapterTemplate subChapterTemplate = GetInstance().GetSubChapterTemplate(stageId);
            if (subChapterTemplate != null)
            {
                RoomState.GetInstance().SetGameMode(subChapterTemplate.game_mode);
            }
        }

        /// <summary>
        /// Only acts inside a wait room when the room kind is PlayerRole.c; otherwise the call does
        /// nothing.
        /// </summary>
        public void SwitchSubChapter(int stageId, bool isMultiplayer, bool flag)
        {
            if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom && RoomState.GetInstance().GetRoomKind() == PlayerRole.c)
            {
                this.SetCurrentStageId(stageId);
                this.SetMultiplayer(isMultiplayer);
                Debug.Log("Switch subchapter:" + stageId + "," + (isMultiplayer ? "Multiplayer" : "Singleplayer"));
                // Only the current id and the multiplayer flag change locally. The session is
                // reset later, when the server's current-stage notice arrives.
                RequestSender.SendSelectStage(stageId, isMultiplayer, flag);
            }
        }

        /// <summary>
        /// Joins a grade's conditions with the configured link word. An out-of-range grade index
        /// gives an empty string, while a negative index throws.
        /// </summary>
        public string GetConditionText(int stageId, int gradeIndex)
        {
            SubChapterTemplate subChapterTemplate = this.GetSubChapterTemplate(stageId);
            ChapterConfig chapterConfig = Config.Item<ChapterConfig>();
            if (subChapterTemplate == null || subChapterTemplate.grades.Length <= gradeIndex)
            {
                return string.Empty;
            }
            string text = string.Empty;
            // For example, conditions A, B and C give A, link word, B, link word, C. A grade with
            // no conditions gives an empty string.
            for (int i = 0; i < subChapterTemplate.grades[gradeIndex].conditions.Length; i++)
            {
                if (i == 0)
                {
                    text = this.FormatCondition(subChapterTemplate.grades[gradeIndex].conditions[i]);
                }
                else
                {
                    text = text + chapterConfig.link_word + this.FormatCondition(subChapterTemplate.grades[gradeIndex].conditions[i]);
                }
            }
            return text;
        }

        /// <summary>
        /// Filled from ChapterConfig when the tree is built.
        /// </summary>
        public int GetMaxEnergy()
        {
            return this.maxEnergy;
        }

        /// <summary>
        /// Indexes the config tables by enum values, which must stay within those tables. The
        /// [rrggbb] and [-] tags are colour markup, and accuracy values get a % unit.
        /// </summary>
        private string FormatCondition(ChapterGradeCondition condition)
        {
            ChapterConfig chapterConfig = Config.Item<ChapterConfig>();
            string result = string.Empty;
            // The data filter format gets the data type's name in place of %dataname%. That text
            // is then placed in green into the yellow condition format.
            string dataName = chapterConfig.data_filter_format[(int)condition.data_filter];
            dataName = dataName.Replace("%dataname%", chapterConfig.data_names[(int)condition.data_type]);
            string text = "[ffff00]" + chapterConfig.condition_format[(int)condition.condition];
            string unit = string.Empty;
            if (condition.data_type == ChapterGradeCondition.DataType.Accuracy)
            {
                unit = "%";
            }
            // Each parameter is shown in red. For accuracy conditions the % unit follows, so 95 is
            // shown as 95%.
            text = text.Replace("%para1%", "[ff0000]" + condition.para1.ToString() + unit + "[-]");
            text = text.Replace("%para2%", "[ff0000]" + condition.para2.ToString() + unit + "[-]");
            result = text.Replace("%dataname%", "[00ff00]" + dataName + "[-]");
            return result;
        }

        /// <summary>
        /// The lookup most queries start from. It returns null for ids that are not sub-stage
        /// template ids.
        /// </summary>
        internal StageManager.SubStageState GetSubStageState(int stageId)
        {
            StageManager.SubStageState result = null;
            if (this.subStages.TryGetValue(stageId, out result))
            {
                return result;
            }
            return null;
        }
        /// <summary>
        /// Scans main stages, then extra stages, and returns the first id match. A stage id present
        /// in both lists resolves to the main one.
        /// </summary>
        internal StageManager.StageState GetStageState(int stageId)
        {
            foreach (StageManager.StageState current in this.mainStages)
            {
                if (current.stageTemplate.id == stageId)
                {
                    return current;
                }
            }
            foreach (StageManager.StageState current2 in this.extraStages)
            {
                if (current2.stageTemplate.id == stageId)
                {
                    return current2;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns null for ids that are not chapter template ids.
        /// </summary>
        internal StageManager.ChapterState GetChapterState(int chapterId)
        {
            StageManager.ChapterState result = null;
            if (this.chapters.TryGetValue(chapterId, out result))
            {
                return result;
            }
            return null;
        }
        /// <summary>
        /// Returns all progress to the built defaults, which clears everything except the first
        /// stage. notDrawRewardCount is set to -1 to mean not yet known.
        /// </summary>
        private void ResetProgress()
        {
            foreach (StageManager.StageState current in this.mainStages)
            {
                current.ResetStage();
            }
            foreach (StageManager.StageState current2 in this.extraStages)
            {
                current2.ResetStage();
            }
            foreach (StageManager.StarReward current3 in this.normalStarRewards)
            {
                current3.isClaimed = false;
            }
            foreach (StageManager.StarReward current4 in this.eliteStarRewards)
            {
                current4.isClaimed = false;
            }
            // The tree structure, maxEnergy and reward thresholds are kept. Only progress values
            // are reset here.
            this.notDrawRewardCount = -1;
            this.stagePoint = 0L;
            this.session.ResetSession();
            // Zeroed together with every bestScore through ResetStage, so totalScore remains the
            // sum of best scores.
            this.totalScore = 0L;
            this.badgeCounts.Clear();
            this.pendingStageId = -1;
        }
        /// <summary>
        /// All notifications are suppressed while syncing, so a full resync raises no per-stage
        /// events.
        /// </summary>
        private void Notify(StageManager.StageIdHandler handler, int stageId)
        {
            if (handler != null && !this.IsSyncing())
            {
                handler(stageId);
            }
        }
        /// <summary>
        /// Same syncing rule as the stage-id overload. It is used only for stageResult.
        /// </summary>
        private void Notify(StageManager.StageResultHandler handler, int stageId, object data)
        {
            if (handler != null && !this.IsSyncing())
            {
                handler(stageId, data);
            }
        }
        /// <summary>
        /// Rebuilds every lookup from templates; the constructor calls it once. Stage, chapter and
        /// sub-stage ids must be unique across all templates, because Dictionary.Add throws on a
        /// duplicate key.
        /// </summary>
        private void BuildStageTree()
        {
            this.chapters.Clear();
            this.subStages.Clear();
            this.mainStages.Clear();
            this.extraStages.Clear();
            this.normalStarRewards.Clear();
            this.eliteStarRewards.Clear();
            // Template enumeration order decides the order of the main and extra lists, and so
            // which stages count as neighbours.
            foreach (Metadata.StageTemplate current in Metadata.Template.Items<Metadata.StageTemplate>())
            {
                var stageTemplate = current;
                StageManager.StageState stage = new StageManager.StageState
                {
                    normalChapters = new List<StageManager.ChapterState>(),
                    hiddenChapters = new List<StageManager.ChapterState>(),
                    stageTemplate = stageTemplate
                };
                if (current.is_main_stage)
                {
                    this.mainStages.Add(stage);
                    stage.isExtra = false;
                }
                else
                {
                    this.extraStages.Add(stage);
                    stage.isExtra = true;
                }
                // chapterIndex is the chapter's position in the stage template array.
                // GetStageTitle and GetChapterName show it 1-based.
                for (int i = 0; i < stage.stageTemplate.chapters.Length; i++)
                {
                    StageManager.ChapterState chapter = new StageManager.ChapterState
                    {
                        chapterIndex = i,
                        hiddenSubStates = new List<StageManager.SubStageState>(),
                        visibleSubStates = new List<StageManager.SubStageState>(),
                        stageState = stage,
                        chapterTemplate = stage.stageTemplate.chapters[i]
                    };
                    this.chapters.Add(chapter.chapterTemplate.id, chapter);
                    // This runs for every chapter, so isExtra is always false by the time the
                    // branch below checks it. Every chapter therefore lands in normalChapters, and
                    // hiddenChapters stays empty.
                    stage.isExtra = false;
                    // A null or empty sub_chapters array leaves the visible list empty.
                    // UnlockReadyStages skips such chapters.
                    if (chapter.chapterTemplate.sub_chapters != null && chapter.chapterTemplate.sub_chapters.Length > 0)
                    {
                        for (int j = 0; j < chapter.chapterTemplate.sub_chapters.Length; j++)
                        {
                            StageManager.SubStageState subStage = new StageManager.SubStageState
                            {
                                subIndex = j,
                                template = chapter.chapterTemplate.sub_chapters[j],
                                chapterState = chapter
                            };
                            this.subStages.Add(subStage.template.id, subStage);
                            chapter.visibleSubStates.Add(subStage);
                        }
                    }
                    // Hidden sub-stages number their own subIndex from 0, separately from the
                    // visible ones.
                    if (chapter.chapterTemplate.hidden_chapters != null && chapter.chapterTemplate.hidden_chapters.Length > 0)
                    {
                        for (int k = 0; k < chapter.chapterTemplate.hidden_chapters.Length; k++)
                        {
                            StageManager.SubStageState hiddenSubStage = new StageManager.SubStageState
                            {
                                subIndex = k,
                                template = chapter.chapterTemplate.hidden_chapters[k],
                                isHidden = true,
                                chapterState = chapter
                            };
                            // Hidden ids share the subStages dictionary with visible ids, so the
                            // two must never collide.
                            this.subStages.Add(hiddenSubStage.template.id, hiddenSubStage);
                            chapter.hiddenSubStates.Add(hiddenSubStage);
                        }
                    }
                    if (stage.isExtra)
                    {
                        stage.hiddenChapters.Add(chapter);
                    }
                    else
                    {
                        stage.normalChapters.Add(chapter);
                    }
                }
                // Applies the default unlocked state straight after building. Only sub-stage 0 of
                // chapter 0 that is not hidden starts unlocked, so the first stage of every stage
                // tree is playable.
                stage.ResetStage();
            }
            // Star rewards are built only when this config exists. Without it both reward lists
            // stay empty.
            Metadata.ChapterBadgeAwardConfig chapterBadgeAwardConfig = Metadata.Config.Item<Metadata.ChapterBadgeAwardConfig>();
            if (chapterBadgeAwardConfig != null)
            {
                for (int l = 0; l < chapterBadgeAwardConfig.normal_awards.Length; l++)
                {
                    // Normal rewards leave badgeType at its default. Only elite rewards set it.
                    this.normalStarRewards.Add(new StageManager.StarReward
                    {
                        badgeCount = chapterBadgeAwardConfig.normal_awards[l].badge_count,
                        itemId = chapterBadgeAwardConfig.normal_awards[l].item_id
                    });
                }
                for (int l = 0; l < chapterBadgeAwardConfig.elite_awards.Length; l++)
                {
                    this.eliteStarRewards.Add(new StageManager.StarReward
                    {
                        badgeCount = chapterBadgeAwardConfig.elite_awards[l].badge_count,
                        badgeType = Metadata.SubChapterTemplate.BadgeType.Elite,
                        itemId = chapterBadgeAwardConfig.elite_awards[l].item_id
                    });
                }
            }

            // Read without a null check, so building throws if ChapterConfig is absent. The badge
            // award config above is optional by contrast.
            Metadata.ChapterConfig chapterConfig = Metadata.Config.Item<Metadata.ChapterConfig>();
            this.maxEnergy = chapterConfig.max_energy;
        }
    }
}
