/*
 * Keeps the client's activities and routes server messages to them. Each activity id gets an
 * ActivityAward subclass chosen by its template, and is held both in a sorted list and in a
 * dictionary keyed by activity id. Activities come from the server's list notify, from fake
 * entries in config, and from detail notifies that name an activity not yet known. A command or
 * protocol that no activity claims is queued and replayed after the list or the fake activities
 * load, so a message that arrives before its activity can still reach it. Listeners subscribe to
 * four events: award status, per-id change, refresh or reorder, and clear.
 */
using System;
using System.Collections.Generic;
using Metadata;
using LANRAREL;
using ListItems;
using UnityEngine;
using Gameplay;

namespace Activities
{
    public class ActivityManager
    {
        public delegate void ActivityIdHandler(int activity_id);
        /// <summary>
        /// Set by AddOrUpdateActivity whenever an insert lands at a new position. It is cleared
        /// only by NotifyReorder, and only when a refresh listener exists.
        /// </summary>
        public bool OrderChanged;
        private event System.Action awardStatusChanged;
        private event ActivityIdHandler activityIdChanged;
        private event ActivityIdHandler activityRefreshed;
        private event System.Action activityCleared;
        /// <summary>
        /// Kept ordered by AddOrUpdateActivity's insertion step, and holds the same objects as
        /// ActivitiesById. Callers of GetActivities get this live list, not a copy.
        /// </summary>
        public List<ActivityAward> Activities = new List<ActivityAward>();
        /// <summary>
        /// Keyed by the activity id passed to AddOrUpdateActivity. That id is the template key,
        /// which may differ from what InfoId returns, so FindActivityById searches the list
        /// instead.
        /// </summary>
        public Dictionary<int, ActivityAward> ActivitiesById = new Dictionary<int, ActivityAward>();
        /// <summary>
        /// Process-wide instance, created lazily by EnsureInstance. GetInstance returns null until
        /// then.
        /// </summary>
        private static ActivityManager sharedInstance;
        /// <summary>
        /// Holds Command and Protocol objects that no activity handled, in arrival order. It is
        /// replayed by ReplayPendingMessages and capped by TrimPendingMessages.
        /// </summary>
        private List<object> pendingMessages = new List<object>();

        /// <summary>
        /// Registers all bus handlers at construction, so every instance created here subscribes on
        /// its own.
        /// </summary>
        public ActivityManager()
        {
            RegisterProtocolHandlers();
        }

        public void AddAwardStatusListener(System.Action listener)
        {
            awardStatusChanged += listener;
        }

        public void RemoveAwardStatusListener(System.Action listener)
        {
            awardStatusChanged -= listener;
        }

        public void AddActivityIdListener(ActivityIdHandler listener)
        {
            activityIdChanged += listener;
        }

        public void RemoveActivityIdListener(ActivityIdHandler listener)
        {
            activityIdChanged -= listener;
        }

        public void AddActivityRefreshListener(ActivityIdHandler listener)
        {
            activityRefreshed += listener;
        }

        public void RemoveActivityRefreshListener(ActivityIdHandler listener)
        {
            activityRefreshed -= listener;
        }

        public void AddActivityClearedListener(System.Action listener)
        {
            activityCleared += listener;
        }

        public void RemoveActivityClearedListener(System.Action listener)
        {
            activityCleared -= listener;
        }

        /// <summary>
        /// Creates and stores the shared instance only when none exists; a second call leaves the
        /// first instance in place.
        /// </summary>
        public static void EnsureInstance()
        {
            if (ActivityManager.GetInstance() == null)
            {
                ActivityManager.SetInstance(new ActivityManager());
            }
        }

        /// <summary>
        /// Asks the server for the activity list for the local player's role id. The answer arrives
        /// through OnActivityListNotify.
        /// </summary>
        public void SendActivityListRequest()
        {
            LocalPlayer instance = LocalPlayer.GetInstance();
            ProtocolSender.SendProtocol(new ActivityGetList()
            {
                roleid = instance.GetId()
            });
        }

        /// <summary>
        /// Dictionary lookup by activity id. It returns null when the id is unknown, instead of
        /// throwing.
        /// </summary>
        public ActivityAward GetActivity(int activityId)
        {
            ActivityAward activity;
            if (!ActivitiesById.TryGetValue(activityId, out activity))
            {
                activity = null;
            }
            return activity;
        }

        /// <summary>
        /// Returns true as soon as any activity is inside its time window with a Completed state.
        /// Inactive activities count only when includeInactive is set. An empty list returns false.
        /// </summary>
        public bool HasClaimableReward(bool includeInactive)
        {
            foreach (ActivityAward activity in Activities)
            {
                if ((includeInactive || activity.IsActive()) && (activity.IsInTimeWindow() && activity.GetState() == AwardEntry.AwardState.Completed))
                {
                    return true;
                }
            }
            return false;
        }

        public List<ActivityAward> GetActivities()
        {
            return Activities;
        }

        /// <summary>
        /// Linear search comparing InfoId, not the dictionary key. It returns the first match in
        /// sorted order, or null.
        /// </summary>
        public ActivityAward FindActivityById(int id)
        {
            foreach (ActivityAward activity in Activities)
            {
                if (activity.InfoId() == id)
                {
                    return activity;
                }
            }
            return null;
        }

        /// <summary>
        /// The reward response and the list notify get dedicated handlers. Every other listed
        /// command type goes to OnCommand and every protocol type goes to OnProtocol, which hand
        /// them to each activity in turn.
        /// </summary>
        public void RegisterProtocolHandlers()
        {
            DanceGame.MessageBus.Register("ActivityManager", 2821, 3000, new DanceGame.MessageBus.CommandHandler(this.OnObtainRewardResponse));
            DanceGame.MessageBus.Register("ActivityManager", 8700, 3000, new DanceGame.MessageBus.ProtocolHandler(this.OnActivityListNotify));
            this.RegisterCommandHandler(2816);
            this.RegisterCommandHandler(2823);
            this.RegisterCommandHandler(2900);
            this.RegisterCommandHandler(2804);
            this.RegisterCommandHandler(2806);
            this.RegisterCommandHandler(3701);
            this.RegisterCommandHandler(3702);
            this.RegisterCommandHandler(3703);
            this.RegisterCommandHandler(3704);
            this.RegisterCommandHandler(3705);
            this.RegisterCommandHandler(3706);
            this.RegisterCommandHandler(3707);
            this.RegisterCommandHandler(2825);
            this.RegisterCommandHandler(2826);
            this.RegisterCommandHandler(4302);
            this.RegisterCommandHandler(2831);
            this.RegisterCommandHandler(2833);
            this.RegisterCommandHandler(2835);
            this.RegisterCommandHandler(2837);
            this.RegisterCommandHandler(2840);
            this.RegisterCommandHandler(2841);
            this.RegisterCommandHandler(2838);
            this.RegisterCommandHandler(2839);
            this.RegisterProtocolHandler(10013);
            this.RegisterProtocolHandler(8980);
            this.RegisterProtocolHandler(9201);
            this.RegisterProtocolHandler(9203);
            this.RegisterCommandHandler(3604);
            this.RegisterCommandHandler(3606);
            this.RegisterCommandHandler(3607);
            this.RegisterCommandHandler(3602);
            this.RegisterCommandHandler(3200);
            this.RegisterCommandHandler(3202);
            this.RegisterCommandHandler(3525);
            this.RegisterCommandHandler(3524);
        }

        /// <summary>
        /// Converts a config date string to whole seconds since the Unix epoch, in UTC. Null, empty
        /// or unparsable text yields -1, which callers read as "not set".
        /// </summary>
        private int ParseFakeDate(string text)
        {
            if (text == null || text == string.Empty)
            {
                return -1;
            }
            int result = 0;
            try
            {
                DateTime dateTime = DateTime.Parse(text);
                // The parsed value is converted to UTC before subtracting the epoch, so the result
                // does not depend on the device's time zone.
                dateTime = dateTime.ToUniversalTime();
                TimeSpan timeSpan = dateTime - new DateTime(1970, 1, 1);
                result = (int)timeSpan.TotalSeconds;
            }
            catch (System.Exception)
            {
                UnityEngine.Debug.Log("Error when converter fake activity date:" + ((text == null) ? "null" : text));
                result = -1;
            }
            return result;
        }

        /// <summary>
        /// Adds only the fake config entry whose id matches. If none matches, nothing happens.
        /// </summary>
        private void LoadFakeActivity(int activityId)
        {
            FakeActivityConfig fakeActivityConfig = Config.Item<FakeActivityConfig>();
            foreach (FakeActivityConfig.Infomation information in fakeActivityConfig.fake_activities)
            {
                if (information.id == activityId)
                {
                    this.AddFakeActivity(information);
                    return;
                }
            }
        }

        /// <summary>
        /// Builds an ActivityInfo from a fake config entry, filling in defaults, and hands it to
        /// AddOrUpdateActivity. Example: with server time 1000, no begin date and a default
        /// duration of 3600, begin is 940 and end is 4540.
        /// </summary>
        private void AddFakeActivity(FakeActivityConfig.Infomation information)
        {
            FakeActivityConfig fakeActivityConfig = Config.Item<FakeActivityConfig>();
            int currentTimeServer = Game.Instance.CurrentTimeServer;
            // Starting 60 seconds in the past means a fake activity with no begin date already
            // counts as started when it is added.
            int defaultBegin = currentTimeServer - 60;
            int beginTime = this.ParseFakeDate(information.date_begin);
            if (beginTime < 0)
            {
                beginTime = defaultBegin;
            }
            int endTime = this.ParseFakeDate(information.date_end);
            if (endTime < 0)
            {
                endTime = beginTime + fakeActivityConfig.default_activity_duration;
            }
            // A missing show date parses to -1, which is never later than the server time, so the
            // entry is shown. A future show date skips the entry entirely.
            int showTime = this.ParseFakeDate(information.date_show);
            if (showTime > Game.Instance.CurrentTimeServer)
            {
                return;
            }
            this.AddOrUpdateActivity(information.id, new LANRAREL.Rpcdata.ActivityInfo
            {
                activity_id = information.id,
                begin_time = beginTime,
                end_time = endTime
            });
        }

        /// <summary>
        /// Loads every fake activity from config, then replays queued messages so that commands
        /// which arrived before these activities existed can now be claimed.
        /// </summary>
        public void LoadFakeActivities()
        {
            FakeActivityConfig fakeActivityConfig = Config.Item<FakeActivityConfig>();
            if (fakeActivityConfig != null && fakeActivityConfig.fake_activities != null)
            {
                foreach (FakeActivityConfig.Infomation information in fakeActivityConfig.fake_activities)
                {
                    this.AddFakeActivity(information);
                }
            }
            this.ReplayPendingMessages();
        }

        private void RegisterCommandHandler(int type)
        {
            DanceGame.MessageBus.Register("ActivityManager", type, 3000, new DanceGame.MessageBus.CommandHandler(this.OnCommand));
        }
        private void RegisterProtocolHandler(int type)
        {
            DanceGame.MessageBus.Register("ActivityManager", type, 3000, new DanceGame.MessageBus.ProtocolHandler(this.OnProtocol));
        }

        /// <summary>
        /// Offers the protocol to every activity. It is queued only if none returned true. The
        /// false return is the same whether or not the protocol was handled.
        /// </summary>
        private bool OnProtocol(LANRAREL.IO.Protocol protocol)
        {
            bool flag = false;
            foreach (ActivityAward activity in Activities)
            {
                flag |= activity.HandleProtocol(protocol);
            }
            if (!flag)
            {
                pendingMessages.Add(protocol);
                this.TrimPendingMessages();
            }
            return false;
        }
        /// <summary>
        /// The queue is copied and cleared before replay. Messages that still go unhandled are
        /// re-added to the new, empty queue rather than to the list being walked, so replay ends
        /// after one pass.
        /// </summary>
        private void ReplayPendingMessages()
        {
            List<object> orderProtocols = pendingMessages.ToList<object>();
            pendingMessages.Clear();
            foreach (object obj in orderProtocols)
            {
                if (obj is Command)
                {
                    this.OnCommand(obj as Command);
                }
                else
                {
                    if (!(obj is LANRAREL.IO.Protocol))
                    {
                        continue;
                    }
                    this.OnProtocol(obj as LANRAREL.IO.Protocol);
                }
            }
        }
        /// <summary>
        /// Runs only once the queue reaches 100 entries. It then keeps the 11 most recent messages
        /// of each runtime type and drops older ones, preserving the order of the survivors.
        /// </summary>
        private void TrimPendingMessages()
        {
            if (pendingMessages.Count < 100)
            {
                return;
            }
            Dictionary<Type, int> dictionary = new Dictionary<Type, int>();
            int count = pendingMessages.Count;
            int removed = 0;
            // Walks from newest to oldest. 'seen' is the count of that type already kept, so the
            // 12th and older occurrences (seen 11 or more) are nulled.
            for (int i = count - 1; i >= 0; i--)
            {
                int seen = 0;
                if (!dictionary.TryGetValue(pendingMessages[i].GetType(), out seen))
                {
                    dictionary.Add(pendingMessages[i].GetType(), 0);
                }
                if (seen > 10)
                {
                    pendingMessages[i] = null;
                }
                else
                {
                    dictionary[pendingMessages[i].GetType()]++;
                }
            }
            // Compacts in place: each surviving entry shifts left by the number of nulls found
            // before it. The leftover tail is then removed in one call.
            for (int j = 0; j < count; j++)
            {
                if (pendingMessages[j] == null)
                {
                    removed++;
                }
                else if (removed > 0)
                {
                    pendingMessages[j - removed] = pendingMessages[j];
                }
            }
            if (removed > 0)
            {
                pendingMessages.RemoveRange(count - removed, removed);
            }
            dictionary = null;
        }
        /// <summary>
        /// Detail notifies for unknown activities create those activities first, and some notifies
        /// load a fixed fake activity. Only then is the command offered to all activities, so a
        /// newly created activity can claim the very command that created it.
        /// </summary>
        private bool OnCommand(LANRAREL.Command command)
        {
            // The activity is created with only activity_id and id set. Existing activities are
            // left untouched here and get the notify through HandleCommand below.
            if (command is ActivityOpenServerDetailNotify)
            {
                ActivityOpenServerDetailNotify activityOpenServerDetailNotify = command as ActivityOpenServerDetailNotify;
                if (this.GetActivity(activityOpenServerDetailNotify.activity_id) == null)
                {
                    this.AddOrUpdateActivity(activityOpenServerDetailNotify.activity_id, new LANRAREL.Rpcdata.ActivityInfo
                    {
                        activity_id = activityOpenServerDetailNotify.activity_id,
                        id = activityOpenServerDetailNotify.id
                    });
                }
            }
            else if (command is ActivityMaintainCompensationDetailNotify)
            {
                ActivityMaintainCompensationDetailNotify activityMaintainCompensationDetailNotify = command as ActivityMaintainCompensationDetailNotify;
                if (this.GetActivity(activityMaintainCompensationDetailNotify.detail.activity_id) == null)
                {
                    this.AddOrUpdateActivity(activityMaintainCompensationDetailNotify.detail.activity_id, new LANRAREL.Rpcdata.ActivityInfo
                    {
                        activity_id = activityMaintainCompensationDetailNotify.detail.activity_id,
                        id = activityMaintainCompensationDetailNotify.detail.id
                    });
                }
            }
            else if (command is SignUpStatusNotify)
            {
                // These three notifies each load one fake activity by fixed id before dispatch.
                // Because AddOrUpdateActivity reuses an existing entry, repeat notifies update it
                // in place.
                this.LoadFakeActivity(2800004);
            }
            else if (command is ActivityAccumulateChargeNotify)
            {
                this.LoadFakeActivity(2800102);
            }
            else if (command is ActivityAccumulateComsumeNotify)
            {
                this.LoadFakeActivity(2800006);
            }
            bool flag = false;
            foreach (ActivityAward activity in Activities)
            {
                flag |= activity.HandleCommand(command);
            }
            // An unclaimed command is queued for replay after the next list or fake load.
            if (!flag)
            {
                pendingMessages.Add(command);
                this.TrimPendingMessages();
            }
            return false;
        }
        /// <summary>
        /// Handles the server's full activity list. Each entry is added or updated, then listeners
        /// are told of a reorder if one happened. Queued messages are replayed against the updated
        /// set, and finally the ad board is marked ready.
        /// </summary>
        private bool OnActivityListNotify(LANRAREL.IO.Protocol protocol)
        {
            ActivityListNotify activityListNotify = protocol as ActivityListNotify;
            foreach (LANRAREL.Rpcdata.ActivityInfo activityInfo in activityListNotify.activities)
            {
                UnityEngine.Debug.Log(string.Concat(new object[]
				{
					"~~~~~~~~Open Acitvity : ",
					activityInfo.activity_id,
					" begin time:",
					App.Layout.TimeFormatter.FromUnixTime(activityInfo.begin_time).ToString()
				}));
                this.AddOrUpdateActivity(activityInfo.activity_id, activityInfo);
            }
            if (OrderChanged)
            {
                // Fired once for the whole batch rather than once per activity.
                this.NotifyReorder();
            }
            this.ReplayPendingMessages();
            ActivityControllers.AdBoardController adBoard = UIControllerProvider.GetActivityAdBoard();
            adBoard.SetReady(true);
            return false;
        }

        /// <summary>
        /// The reply's id is matched with FindActivityById, that is, against InfoId. The activity's
        /// OpenAward runs before listeners and the activity's own Callback are notified.
        /// </summary>
        private bool OnObtainRewardResponse(LANRAREL.Command command)
        {
            ActivityObtainReward_Re activityObtainReward_Re = command as ActivityObtainReward_Re;
            ActivityAward activity = this.FindActivityById(activityObtainReward_Re.id);
            if (activity != null)
            {
                activity.OpenAward(activityObtainReward_Re.retcode, activityObtainReward_Re.index);
            }
            // Raised even when no activity matched the id.
            this.RaiseActivityIdChanged(activityObtainReward_Re.id);
            if (activity != null && activity.Callback != null)
            {
                activity.Callback();
            }
            return false;
        }

        /// <summary>
        /// Creates the activity if the id is new, or takes the existing one out of the list. It
        /// then applies info and reinserts the activity at its sorted position. An id whose
        /// template is missing or not an ActivityTemplate is dropped without any error.
        /// </summary>
        private void AddOrUpdateActivity(int activityId, LANRAREL.Rpcdata.ActivityInfo info)
        {
            ActivityAward activity = null;
            int previousIndex = -1;
            if (!ActivitiesById.ContainsKey(activityId))
            {
                ActivityTemplate activityTemplate = Metadata.Template.GetValue(activityId) as ActivityTemplate;
                if (activityTemplate == null)
                {
                    return;
                }
                activity = this.CreateActivity(activityTemplate);
                // Template is assigned before OnRefresh, because subclasses such as StageProgress
                // read Template there. OnRefresh runs only on creation, before UpdateFromInfo.
                activity.SetEnabled(true);
                activity.Template = activityTemplate;
                ActivitiesById.Add(activityId, activity);
                activity.OnRefresh();
            }
            else
            {
                activity = ActivitiesById[activityId];
                // The activity is removed before re-sorting so that it is not compared against
                // itself. previousIndex records its old slot to detect a move.
                previousIndex = Activities.IndexOf(activity);
                Activities.RemoveAt(previousIndex);
            }
            if (info != null)
            {
                activity.UpdateFromInfo(info);
            }
            // Inserts before the first entry whose CompareTo against this activity is negative; if
            // there is none, the activity goes at the end. Example: if CompareTo results against
            // the list are 1, 0, -1, it lands at index 2.
            int i = 0;
            i = 0;
            while (i < Activities.Count)
            {
                if (Activities[i].CompareTo(activity) < 0)
                {
                    break;
                }
                i++;
            }
            Activities.Insert(i, activity);
            // A new activity has previousIndex -1, so adding one always sets OrderChanged.
            if (i != previousIndex)
            {
                OrderChanged = true;
            }
            // The per-id event fires only for activities that already existed and received new
            // info. Newly created ones are covered by the reorder notification instead.
            if (previousIndex >= 0 && info != null)
            {
                this.RaiseActivityIdChanged(info.activity_id);
            }
        }

        /// <summary>
        /// Maps the template's runtime type to the matching ActivityAward subclass, checking in the
        /// order shown. Any other template type gets a plain ActivityAward.
        /// </summary>
        private ActivityAward CreateActivity(ActivityTemplate template)
        {
            if (template is StartServerActivityTemplate)
            {
                return new StageProgress();
            }
            if (template is HappPartyActivityTemplate)
            {
                return new HappyPartyActivity();
            }
            if (template is CompensateActivityTemplate)
            {
                return new CompensateActivity();
            }
            if (template is GiftCardActivityTemplate)
            {
                return new GiftCardActivity();
            }
            if (template is DailySignActivityTemplate)
            {
                return new DailySignActivity();
            }
            if (template is InvitationActivityTemplate)
            {
                return new InvitationActivity();
            }
            if (template is AccumulateValueActivityTemplate)
            {
                return new AccumulateValueActivity();
            }
            if (template is SceneAwardActivityTemplate)
            {
                return new SceneAwardActivity();
            }
            if (template is UpgradeAwardActivityTemplate)
            {
                return new UpgradeAwardActivity();
            }
            if (template is RankingListActivityTemplate)
            {
                return new RankingListActivity();
            }
            if (template is WebTouchTrialActivityTemplate)
            {
                return new WebTouchTrialActivity();
            }
            if (template is DivineTuneActivityTemplate)
            {
                return new SimpleActivity();
            }
            if (template is ValueAwardCumulativeActivityTemplate)
            {
                return new ValueAwardCumulativeActivity();
            }
            if (template is BlackMarketeerActivityTemplate)
            {
                return new ShoppingCartInfo();
            }
            return new ActivityAward();
        }
        /// <summary>
        /// Unlike the two Raise methods below, an exception thrown by a listener here is not
        /// caught.
        /// </summary>
        public void RaiseActivityIdChanged(int activityId)
        {
            if (activityIdChanged != null)
            {
                activityIdChanged(activityId);
            }
        }
        /// <summary>
        /// Sends -1 as the id to mean "whole list". If no one is listening, OrderChanged stays set,
        /// so the reorder is reported on the next call once a listener exists.
        /// </summary>
        private void NotifyReorder()
        {
            if (activityRefreshed != null)
            {
                activityRefreshed(-1);
                OrderChanged = false;
            }
        }
        public void Reset()
        {
            this.ClearAll();
        }
        /// <summary>
        /// Empties both collections and the replay queue, then fires activityCleared. Registered
        /// bus handlers and event subscribers stay in place.
        /// </summary>
        private void ClearAll()
        {
            Activities.Clear();
            ActivitiesById.Clear();
            pendingMessages.Clear();
            if (activityCleared != null)
            {
                activityCleared();
            }
        }

        /// <summary>
        /// An exception in any listener is logged, not rethrown. Because one multicast call is
        /// used, listeners after the throwing one are not invoked.
        /// </summary>
        public void RaiseAwardStatusChanged()
        {
            if (awardStatusChanged != null)
            {
                try
                {
                    awardStatusChanged();
                }
                catch (System.Exception e)
                {
                    UnityEngine.Debug.Log("Exception while TriggerActivityAwardStatusChange:" + e.GetType().ToString() + e.Message + "\r\n" + e.StackTrace);
                }
            }
        }

        /// <summary>
        /// Same catch-and-log behaviour as RaiseAwardStatusChanged, but passes one activity id to
        /// refresh listeners.
        /// </summary>
        public void RaiseActivityRefreshedWithId(int activityId)
        {
            if (activityRefreshed != null)
            {
                try
                {
                    activityRefreshed(activityId);
                }
                catch (System.Exception e)
                {
                    UnityEngine.Debug.Log("Exception while TriggerActivityAwardStatusChange:" + e.GetType().ToString() + e.Message + "\r\n" + e.StackTrace);
                }
            }
        }
        private static void SetInstance(ActivityManager manager)
        {
            sharedInstance = manager;
        }
        public static ActivityManager GetInstance()
        {
            return sharedInstance;
        }
    }
}
