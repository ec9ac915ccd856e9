/*
 * Tracks the player's online activity schedule: per-stage progress entries, the accumulated action
 * count, and one byte of claimed-award bits. ResetSchedule clears all of it and asks the server
 * for the schedule. The handlers added by RegisterHandlers then feed the load reply, later
 * progress notifies and award replies into this shared static state, and each fires its matching
 * subscriber event. ClaimAvailableAwards reads that state to request every unclaimed award whose
 * action threshold is met. The bit for an award is set only when the server's success reply comes
 * back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Metadata;
using Gameplay;
using ListItems;
using ActivityControllers;
using LANRAREL;
using EResult = Gameplay.HandleResult;
using XDict = System.Collections.Generic.Dictionary<int, global::Activities.OnlineSchedule.ScheduleEntry>;
using IXDict = System.Collections.Generic.IDictionary<int, global::Activities.OnlineSchedule.ScheduleEntry>;
namespace Activities
{
    // 积累活动


    public static class OnlineSchedule
    {
        public class ScheduleEntry
        {
            public int clientId;
            public string name;
            public bool isCountNegative;
            public int count;
            public int maxCount;
            public int activityPoints;
            /// <summary>
            /// Set either by the load reply or by a flag 1 notify; once it is true, further flag 1
            /// notifies add no points.
            /// </summary>
            public bool isCompleted;
        }


        /// <summary>
        /// Keyed by client_id. Entries are replaced on each schedule load and updated in place by
        /// progress notifies.
        /// </summary>
        public static readonly IXDict entries = new XDict();
        /// <summary>
        /// Seconds since local midnight at the last schedule load; GetElapsedSeconds measures from
        /// here.
        /// </summary>
        private static int startSeconds;
        /// <summary>
        /// Bit n set means award n (0-based) has been claimed. A byte holds eight bits, which is
        /// why ClaimAvailableAwards stops at index 7.
        /// </summary>
        private static byte awardMask = 0;

        private static Action scheduleLoaded;
        private static Action<int> progressUpdated;
        private static Action<int> stageUnlocked;
        private static Action<int> awardClaimed;
        private static int actionCount;

        /// <summary>
        /// Synchronized on a static method locks on the type, so all these add and remove calls are
        /// serialized with each other. This overload subscribes to the parameterless event raised
        /// after a full schedule load.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void AddProgressHandler(Action h)
        {
            scheduleLoaded += h;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void RemoveProgressHandler(Action h)
        {
            scheduleLoaded -= h;
        }

        /// <summary>
        /// Same name as the overload above but a different event: an Action&lt;int&gt; handler
        /// joins progressUpdated and receives the client id of the stage that moved.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void AddProgressHandler(Action<int> h)
        {
            progressUpdated += h;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void RemoveProgressHandler(Action<int> h)
        {
            progressUpdated -= h;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void AddUnlockHandler(Action<int> h)
        {
            stageUnlocked += h;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void RemoveUnlockHandler(Action<int> h)
        {
            stageUnlocked -= h;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void AddAwardHandler(Action<int> h)
        {
            awardClaimed += h;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void RemoveAwardHandler(Action<int> h)
        {
            awardClaimed -= h;
        }

        public static void ResetSchedule()
        {
            // State is wiped before the request goes out, so readers see zero counts and no
            // entries until the reply arrives.
            startSeconds = 0;
            awardMask = 0;
            SetActionCount(0);
            entries.Clear();
            ProtocolSender.SendCommand(new PlayerScheduleGet());
        }

        /// <summary>
        /// The server's schedule, progress and award replies; registered when the game (re)starts.
        /// </summary>
        public static void RegisterHandlers()
        {
            const string owner = "OnlineSchedule";
            DanceGame.MessageBus.Register(owner, PlayerScheduleGet_Re.COMMAND_TYPE, 3000, new DanceGame.MessageBus.CommandHandler(OnScheduleGet));
            DanceGame.MessageBus.Register(owner, PlayerScheduleUpdateNotify.COMMAND_TYPE, 3000, new DanceGame.MessageBus.CommandHandler(OnScheduleUpdate));
            DanceGame.MessageBus.Register(owner, PlayerScheduleAward_Re.COMMAND_TYPE, 3000, new DanceGame.MessageBus.CommandHandler(OnScheduleAward));
        }

        private static bool OnScheduleGet(LANRAREL.Command command)
        {
            HandleScheduleGetResponse((PlayerScheduleGet_Re)command);
            return true;
        }

        private static bool OnScheduleUpdate(LANRAREL.Command command)
        {
            // Only a result of a counts as handled; an update for an unknown stage gives Deferred,
            // so this returns false.
            return HandleScheduleUpdate((PlayerScheduleUpdateNotify)command) == EResult.a;
        }

        private static bool OnScheduleAward(LANRAREL.Command command)
        {
            HandleAwardResponse((PlayerScheduleAward_Re)command);
            return true;
        }

        public static void HandleScheduleGetResponse(PlayerScheduleGet_Re h)
        {
            OnlineActivityAwardConfig onlineActivityAwardConfig = Config.Item<OnlineActivityAwardConfig>();
            foreach (LANRAREL.Rpcdata.ClientAchievement current in h.achievements)
            {
                try
                {
                    // The object initializer finishes before the indexer assignment, so a throw
                    // leaves any earlier entry for this id in place. When count is negative, the
                    // stage is complete if online_eventid is 0 or greater than client_id (event 5
                    // and stage 3 gives complete, stage 7 gives not complete). Otherwise count
                    // must equal max_count.
                    entries[current.client_id] = new ScheduleEntry
                    {
                        clientId = current.client_id,
                        name = onlineActivityAwardConfig.stages.FirstOrDefault((OnlineActivityAwardConfig.Stage i) => i.client_id == current.client_id, null).name,
                        isCountNegative = (current.count < 0),
                        count = current.count,
                        maxCount = current.max_count,
                        activityPoints = current.activity,
                        isCompleted = (current.count < 0 ? (h.online_eventid == 0 || h.online_eventid > current.client_id) : (current.count == current.max_count))
                    };
                }
                catch (Exception)
                {
                    // Any exception while building the entry, such as one from the stage-name
                    // lookup, is logged, and only this achievement is skipped.
                    UnityEngine.Debug.LogError("OnPlayerScheduleGet_Re------------> PlayerSchedule not exist!id:" + current.client_id);
                }
            }
            // This is wall-clock seconds into the day. Across midnight GetElapsedSeconds goes
            // negative: a start of 86000 and a current value of 100 give -85900.
            startSeconds = (int)DateTime.Now.TimeOfDay.TotalSeconds;
            awardMask = h.award_mask;
            // The server's activity total replaces the local action count before subscribers are
            // told that the schedule has loaded.
            SetActionCount(h.activity);
            if (scheduleLoaded != null)
            {
                scheduleLoaded();
            }
        }

        public static EResult HandleScheduleUpdate(PlayerScheduleUpdateNotify h)
        {
            ScheduleEntry entry;
            if (entries.TryGetValue(h.client_id, out entry))
            {
                // Entries loaded with a negative count keep that count; notifies do not overwrite
                // it.
                if (!entry.isCountNegative)
                {
                    entry.count = h.count;
                }
                switch (h.flag)
                {
                    // Flag 0 reports progress and flag 1 reports completion. Any other flag
                    // updates only the count and notifies no one.
                    case 0:
                        if (progressUpdated != null)
                        {
                            progressUpdated(h.client_id);
                        }
                        break;
                    case 1:
                        // The isCompleted guard stops a repeated flag 1 from adding the stage's
                        // points twice: 15 points on a count of 40 gives 55 once.
                        if (!entry.isCompleted)
                        {
                            SetActionCount(GetActionCount() + entry.activityPoints);
                            entry.isCompleted = true;
                            if (stageUnlocked != null)
                            {
                                stageUnlocked(h.client_id);
                            }
                        }
                        break;
                }
                return EResult.a;
            }
            // Returned when the stage id is not in entries.
            return EResult.Deferred;
        }

        public static void HandleAwardResponse(PlayerScheduleAward_Re h)
        {
            if (h.retcode == 0)
            {
                // award_index is 1-based, so index 3 sets bit 2 (mask |= 4) and subscribers
                // receive 2. A nonzero retcode changes nothing.
                awardMask |= (byte)(1 << (h.award_index - 1));
                if (awardClaimed != null)
                {
                    awardClaimed(h.award_index - 1);
                }
            }
        }

        public static int GetElapsedSeconds()
        {
            // Seconds since the last schedule load, measured on the same wall-clock base as
            // startSeconds.
            return (int)DateTime.Now.TimeOfDay.TotalSeconds - startSeconds;
        }

        public static int GetActionCount()
        {
            return actionCount;
        }

        private static void SetActionCount(int h)
        {
            actionCount = h;
        }

        public static void ClaimAvailableAwards()
        {
            OnlineActivityAwardConfig onlineActivityAwardConfig = Config.Item<OnlineActivityAwardConfig>();
            // At most eight awards are checked, one for each bit of awardMask.
            for (int i = 0; i < Math.Min(8, onlineActivityAwardConfig.awards.Length); i++)
            {
                // The bit is set only when the success reply arrives, so calling this again before
                // replies come in requests the same awards again.
                if (!IsAwardClaimed(i) && GetActionCount() >= onlineActivityAwardConfig.awards[i].needactionnum)
                {
                    ProtocolSender.SendCommand(new PlayerScheduleAward
                    {
                        award_index = (sbyte)(i + 1)
                    });
                }
            }
        }

        public static bool IsAwardClaimed(int h)
        {
            // Shift binds tighter than &, so this tests bit h. With a mask of 5, indexes 0 and 2
            // read as claimed.
            return (awardMask & 1 << h) != 0;
        }

    }
}
