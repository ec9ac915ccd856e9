/*
 * Singleton that holds the client-side state of a dating and friend-match activity and turns
 * server protocols into callbacks. Send methods build requests from the local player id and the
 * stored filters. The matching On… handlers read the replies and notifications, then update the
 * candidates, the current match, the room flag and the navigation page before raising the public
 * delegate fields. Every raise checks for null, so listeners assign these fields directly.
 * MatchState is only changed through SetState, RefreshState and ResetState, and the handlers read
 * it to decide which callbacks to raise.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using Object = UnityEngine.Object;
using DanceGame;
using ActivityControllers;
using ListItems;
using App.Layout;
using Gameplay;


namespace ActivityControllers
{
    public class FriendMatchManager
    {
        public delegate void FriendsFoundHandler();

        public delegate void MatchedHandler();

        public delegate void ActivityEndedHandler();

        public delegate void ActivityClosedHandler();

        public delegate void ActivityStartedHandler();

        public delegate void AttendedHandler();

        public delegate void CancelledHandler();

        public delegate void LeftByChoiceHandler();

        public delegate void TimeEndedHandler();

        /// <summary>
        /// Sent as its int value (SelfLeave 0, Timeout 1, PartnerLeave 2) and read back from the
        /// server by casting, so the order of the members matters.
        /// </summary>
        public enum LeaveReason
        {
            SelfLeave,
            Timeout,
            PartnerLeave
        }

        /// <summary>
        /// The default value is Idle, because it is the first member.
        /// </summary>
        public enum MatchState
        {
            Idle,
            InMeetTime,
            Matching,
            Attended
        }

        /// <summary>
        /// One search result; age and city hold display text, not the raw codes the server sends.
        /// </summary>
        public struct CandidateInfo
        {
            public long roleId;

            public string name;

            public string age;

            public string city;

            public byte gender;

            public int serverId;
        }

        public class MatchFilter
        {
            public byte CityCode;

            public byte Gender;

            public byte Marriage;

            public byte Vip;

            public byte Age;
        }

        /// <summary>
        /// Data for the partner from the latest match notification.
        /// </summary>
        public class CurrentMatch
        {
            public long roleId;

            public string name;

            public string age;

            public string city;

            public byte gender;

            public int serverId;

            public int matchPoint;

            /// <summary>
            /// Marks the match as empty with roleId -1 and serverId -1. matchPoint keeps its
            /// previous value.
            /// </summary>
            public void Reset()
            {
                this.roleId = -1L;
                this.name = string.Empty;
                this.age = string.Empty;
                this.city = string.Empty;
                this.gender = 0;
                this.serverId = -1;
            }
        }

        /// <summary>
        /// Public delegate fields instead of events: assigning one replaces every earlier listener.
        /// </summary>
        public FriendMatchManager.FriendsFoundHandler FriendsFound;

        public FriendMatchManager.MatchedHandler Matched;

        public FriendMatchManager.ActivityEndedHandler ActivityEnded;

        public FriendMatchManager.ActivityClosedHandler ActivityClosed;

        public FriendMatchManager.ActivityStartedHandler ActivityStarted;

        public FriendMatchManager.AttendedHandler Attended;

        public FriendMatchManager.CancelledHandler Cancelled;

        public FriendMatchManager.LeftByChoiceHandler LeftByChoice;

        public FriendMatchManager.TimeEndedHandler TimeEnded;

        private static FriendMatchManager instance;

        /// <summary>
        /// Search criteria that SendFindQualifiedFriends sends. Callers change it through the
        /// object returned by GetFilter.
        /// </summary>
        private FriendMatchManager.MatchFilter filter = new FriendMatchManager.MatchFilter();

        private List<FriendMatchManager.CandidateInfo> candidates = new List<FriendMatchManager.CandidateInfo>();

        private FriendMatchManager.CurrentMatch currentMatch = new FriendMatchManager.CurrentMatch();

        private FriendMatchManager.MatchState state;

        /// <summary>
        /// Sent as filter_gender by SendDatingAttend; ResetState sets it back to 0.
        /// </summary>
        private byte genderFilter;

        private bool allowMatch = true;

        private int roomCount;

        private bool hasRoom;

        private FriendMatchManager()
        {
        }

        /// <summary>
        /// Lazily creates the single instance on first use. There is no locking, so it expects
        /// calls from one thread.
        /// </summary>
        public static FriendMatchManager GetInstance()
        {
            if (FriendMatchManager.instance == null)
            {
                FriendMatchManager.instance = new FriendMatchManager();
            }
            return FriendMatchManager.instance;
        }

        private static void SetInstance(FriendMatchManager value)
        {
            FriendMatchManager.instance = value;
        }

        /// <summary>
        /// The result arrives later in OnFindQualifiedFriendsRe; nothing is stored here.
        /// </summary>
        public void SendFindQualifiedFriends()
        {
            ProtocolSender.SendProtocol(new LANRAREL.FindQualifiedFriends
            {
                roleid = LocalPlayer.GetInstance().GetId(), 
                city = this.filter.CityCode, 
                gender = this.filter.Gender, 
                marriage = this.filter.Marriage, 
                vip = this.filter.Vip, 
                age = this.filter.Age
            });
        }

        public HandleResult OnFindQualifiedFriendsRe(LANRAREL.IO.Protocol q)
        {
            UnityEngine.Debug.Log("Recv_FindQualifiedFriends_Re");
            LANRAREL.FindQualifiedFriends_Re findQualifiedFriends_Re = q as LANRAREL.FindQualifiedFriends_Re;
            // On a non-zero retcode the error is logged and shown, and the previous candidate list
            // and listeners are left untouched.
            if (findQualifiedFriends_Re.retcode != 0)
            {
                DebugLog.LogError("Recv_FindQualifiedFriends_Re retcode = {0}", new object[]
                {
                    findQualifiedFriends_Re.retcode
                });
                SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(findQualifiedFriends_Re.retcode));
                return HandleResult.a;
            }
            // Each successful reply replaces the whole list instead of adding to it.
            this.candidates.Clear();
            LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.QualifiedPlayer> players = findQualifiedFriends_Re.players;
            Metadata.PersonalInfoString personalInfoString = Metadata.Config.Item<Metadata.PersonalInfoString>();
            foreach (LANRAREL.Rpcdata.QualifiedPlayer current in players)
            {
                FriendMatchManager.CandidateInfo item = default(FriendMatchManager.CandidateInfo);
                item.roleId = current.roleid;
                item.name = current.name.getString();
                // The server age value is used directly as an index into the configured age
                // labels.
                item.age = personalInfoString.itemsAge[current.age];
                bool flag = false;
                Metadata.CityConfig cityConfig = Metadata.Config.Item<Metadata.CityConfig>();
                // The city is translated by finding the config entry whose city1 equals the sent
                // string and taking its city2; the first match wins.
                foreach (Metadata.CityConfig.CityData current2 in cityConfig.cityDatas)
                {
                    if (current2.city1.Equals(current.city.getString()))
                    {
                        flag = true;
                        item.city = current2.city2;
                        break;
                    }
                }
                // An unknown city leaves the candidate in the list with an empty city instead of
                // dropping it.
                if (!flag)
                {
                    item.city = string.Empty;
                    DebugLog.Log("Recv_FindQualifiedFriends_Re:city ia not find!", new object[0]);
                }
                item.gender = current.gender;
                item.serverId = current.serverid;
                this.candidates.Add(item);
            }
            // Listeners then read the new list through GetCandidates.
            if (this.FriendsFound != null)
            {
                this.FriendsFound();
            }
            return HandleResult.a;
        }

        public HandleResult OnDatingMatchedNotify(LANRAREL.IO.Protocol q)
        {
            DebugLog.Log("Recv_DatingMatchedNotify", new object[0]);
            Metadata.PersonalInfoString personalInfoString = Metadata.Config.Item<Metadata.PersonalInfoString>();
            LANRAREL.DatingMatchedNotify datingMatchedNotify = q as LANRAREL.DatingMatchedNotify;
            // Reset runs first so nothing from an earlier match remains, except matchPoint, which
            // is set just below.
            this.currentMatch.Reset();
            this.currentMatch.roleId = datingMatchedNotify.match_roleinfo.roleid;
            this.currentMatch.name = datingMatchedNotify.match_roleinfo.name.getString();
            this.currentMatch.age = personalInfoString.itemsAge[datingMatchedNotify.match_roleinfo.age];
            // Unlike the search results, the city here is stored as the raw string, without the
            // city config lookup.
            this.currentMatch.city = datingMatchedNotify.match_roleinfo.city.getString();
            this.currentMatch.gender = datingMatchedNotify.match_roleinfo.gender;
            this.currentMatch.serverId = datingMatchedNotify.match_roleinfo.serverid;
            this.currentMatch.matchPoint = datingMatchedNotify.match_point;
            if (this.Matched != null)
            {
                this.Matched();
            }
            return HandleResult.a;
        }

        public HandleResult OnDatingActivityStartNotify(LANRAREL.IO.Protocol q)
        {
            DebugLog.Log("Recv_DatingActivityStartNotify", new object[0]);
            // Marks a room as available and switches the navigation page into meet mode before
            // raising ActivityStarted.
            this.SetHasRoom(true);
            NavigationPresenter r = UIControllerManager.GetUIController<NavigationPresenter>("UINavigationPageController");
            if (r != null)
            {
                r.SetMeetState(true, false);
            }
            if (this.ActivityStarted != null)
            {
                this.ActivityStarted();
            }
            return HandleResult.a;
        }

        public HandleResult OnDatingActivityEndNotify(LANRAREL.IO.Protocol q)
        {
            DebugLog.Log("Recv_DatingActivityEndNotify", new object[0]);
            this.SetHasRoom(false);
            NavigationPresenter r = UIControllerManager.GetUIController<NavigationPresenter>("UINavigationPageController");
            if (r != null)
            {
                // A player who has attended keeps the navigation page in meet mode with its second
                // flag set; anyone else leaves meet mode.
                if (this.GetState() == FriendMatchManager.MatchState.Attended)
                {
                    r.SetMeetState(true, true);
                }
                else
                {
                    r.SetMeetState(false, false);
                }
            }
            // The three callbacks are raised in this order, and only when still waiting
            // (InMeetTime) or Matching. This handler does not change the state itself.
            if (this.GetState() == MatchState.InMeetTime || this.GetState() == MatchState.Matching)
            {
                if (this.Cancelled != null)
                {
                    this.Cancelled();
                }
                if (this.ActivityEnded != null)
                {
                    this.ActivityEnded();
                }
                if (this.ActivityClosed != null)
                {
                    this.ActivityClosed();
                }
            }
            return HandleResult.a;
        }

        /// <summary>
        /// The number passed in is sent as dating_fate, together with the gender filter set earlier
        /// through SetGenderFilter.
        /// </summary>
        public void SendDatingAttend(int q)
        {
            ProtocolSender.SendProtocol(new LANRAREL.DatingAttend
            {
                roleid = LocalPlayer.GetInstance().GetId(),
                filter_gender = this.GetGenderFilter(),
                dating_fate = q
            });
        }

        public HandleResult OnDatingAttendRe(LANRAREL.IO.Protocol q)
        {
            DebugLog.Log("Recv_DatingAttend_Re", new object[0]);
            LANRAREL.DatingAttend_Re datingAttend_Re = q as LANRAREL.DatingAttend_Re;
            if (datingAttend_Re.retcode != 0)
            {
                DebugLog.LogError("Recv_DatingAttend_Re retcode = {0}", new object[]
                {
                    datingAttend_Re.retcode
                });
                SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(datingAttend_Re.retcode));
            }
            // Attended is raised even after an error retcode, so listeners get it whether or not
            // the attend succeeded.
            if (this.Attended != null)
            {
                this.Attended();
            }
            return HandleResult.a;
        }

        public void SendDatingLeave(FriendMatchManager.LeaveReason q)
        {
            ProtocolSender.SendProtocol(new LANRAREL.DatingLeave
            {
                roleid = LocalPlayer.GetInstance().GetId(),
                leave_reason = (int)q
            });
        }

        public HandleResult OnDatingLeaveRe(LANRAREL.IO.Protocol q)
        {
            DebugLog.Log("Recv_DatingLeave_Re", new object[0]);
            LANRAREL.DatingLeave_Re datingLeave_Re = q as LANRAREL.DatingLeave_Re;
            if (datingLeave_Re.retcode != 0)
            {
                DebugLog.LogError("Recv_DatingLeave_Re retcode = {0}", new object[]
                {
                    datingLeave_Re.retcode
                });
                SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(datingLeave_Re.retcode));
                // Retcode 1502 is still shown as an error but then goes on to the leave handling
                // below; any other error stops here.
                if (datingLeave_Re.retcode != 1502)
                {
                    return HandleResult.a;
                }
            }
            // The reason comes from the reply, not from the value this client sent.
            FriendMatchManager.LeaveReason leaveReason = (FriendMatchManager.LeaveReason)datingLeave_Re.leave_reason;
            switch (leaveReason)
            {
                case LeaveReason.SelfLeave:
                    this.GetCurrentMatch().Reset();
                    if (this.LeftByChoice != null)
                    {
                        this.LeftByChoice();
                    }
                    break;
                default:
                    if (leaveReason == FriendMatchManager.LeaveReason.Timeout)
                    {
                        this.GetCurrentMatch().Reset();
                        if (this.TimeEnded != null)
                        {
                            this.TimeEnded();
                        }
                        break;
                    }
                    // A partner leaving raises Cancelled but keeps the current match data; a value
                    // outside the enum does nothing.
                    if (leaveReason == FriendMatchManager.LeaveReason.PartnerLeave && this.Cancelled != null)
                    {
                        this.Cancelled();
                    }
                    break;
            }
            return HandleResult.a;
        }


        public HandleResult OnDatingCancelNotify(LANRAREL.IO.Protocol q)
        {
            DebugLog.Log("Recv_DatingCancelNotify", new object[0]);
            LANRAREL.DatingCancelNotify datingCancelNotify = q as LANRAREL.DatingCancelNotify;
            // Only SelfLeave and Timeout are handled; PartnerLeave or an unknown type does
            // nothing.
            switch ((FriendMatchManager.LeaveReason)datingCancelNotify.cancel_type)
            {
                case FriendMatchManager.LeaveReason.SelfLeave:
                    // Posts the configured hint with the canceller's name placed in it, before
                    // clearing the match.
                    ChatMessenger.AddSystemMessage(string.Format(Metadata.Config.Item<Metadata.FriendCenterConfig>().cancelMatchSystemHint, datingCancelNotify.cancelby_rolename.ToString()));
                    this.GetCurrentMatch().Reset();
                    if (this.LeftByChoice != null)
                    {
                        this.LeftByChoice();
                    }
                    break;
                case FriendMatchManager.LeaveReason.Timeout:
                    this.GetCurrentMatch().Reset();
                    if (this.TimeEnded != null)
                    {
                        this.TimeEnded();
                    }
                    break;
            }
            return HandleResult.a;
        }

        /// <summary>
        /// Only raises TimeEnded; unlike the Timeout leave paths, it does not reset the current
        /// match.
        /// </summary>
        public HandleResult OnDatingTimeEndNotify(LANRAREL.IO.Protocol q)
        {
            DebugLog.Log("Recv_DatingTimeEndNotify", new object[0]);
            if (this.TimeEnded != null)
            {
                this.TimeEnded();
            }
            return HandleResult.a;
        }

        public void SendDatingRoomInvite()
        {
            ProtocolSender.SendProtocol(new LANRAREL.DatingRoomInvite
            {
                roleid = LocalPlayer.GetInstance().GetId()
            });
        }

        /// <summary>
        /// Only reports errors; a successful invite causes no state change or callback here.
        /// </summary>
        public HandleResult OnDatingRoomInviteRe(LANRAREL.IO.Protocol q)
        {
            DebugLog.Log("Recv_DatingRoomInvite_Re", new object[0]);
            LANRAREL.DatingRoomInvite_Re datingRoomInvite_Re = q as LANRAREL.DatingRoomInvite_Re;
            if (datingRoomInvite_Re.retcode != 0)
            {
                DebugLog.LogError("Recv_DatingRoomInvite_Re retcode = {0}", new object[]
                {
                    datingRoomInvite_Re.retcode
                });
                SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(datingRoomInvite_Re.retcode));
                return HandleResult.a;
            }
            return HandleResult.a;
        }

        /// <summary>
        /// Shows a confirm popup with the configured meet-task hint. OK opens the task panel
        /// through OnMeetTaskAccepted, and Cancel does nothing. With no config, nothing is shown.
        /// </summary>
        public void SubscribeTaskCallbacks()
        {
            DebugLog.Log("Recv_DatingTaskNotify", new object[0]);
            Metadata.FriendCenterConfig friendCenterConfig = Metadata.Config.Item<Metadata.FriendCenterConfig>();
            if (friendCenterConfig != null)
            {
                PopupMessage popup = SysMessageController.Popup(friendCenterConfig.meetTaskHint, PopupMessage.MessageBoxStyle.Confirm);
                popup.OnOk += FriendMatchManager.OnMeetTaskAccepted;
                popup.OnCancel += FriendMatchManager.OnMeetTaskRefused;
            }
        }

        /// <summary>
        /// Sets only InMeetTime or Idle, so a Matching or Attended state is overwritten when this
        /// runs.
        /// </summary>
        public void RefreshState()
        {
            if (this.IsInMeetTime())
            {
                this.SetState(FriendMatchManager.MatchState.InMeetTime);
                return;
            }
            this.SetState(FriendMatchManager.MatchState.Idle);
        }

        /// <summary>
        /// Treats each configured stage as a daily window from beginTime to endTime in whole hours,
        /// with both ends included. For example, server time 90000 has day start 86400; a 9 to 12
        /// stage gives 118800 to 129600, so 90000 is outside it.
        /// </summary>
        public bool IsInMeetTime()
        {
            int num = 0;
            int num2 = 0;
            int num3 = this.GetServerTime();
            Metadata.FriendCenterConfig.MeetTimeStage[] array = Metadata.Config.Item<Metadata.FriendCenterConfig>().meetTimeStages;
            for (int i = 0; i < array.Length; i++)
            {
                // Subtracting the remainder of 86400, the number of seconds in a day, gives the
                // start of the current day.
                num = num3 - num3 % 86400 + array[i].beginTime * 60 * 60;
                num2 = num3 - num3 % 86400 + array[i].endTime * 60 * 60;
                if (num3 >= num && num3 <= num2)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gives the server time in seconds shifted forward by eight hours: an epoch at 08:00 plus
        /// CurrentTimeServer, minus an epoch at midnight. For example, 0 becomes 28800. The result
        /// is cast to int.
        /// </summary>
        public int GetServerTime()
        {
            DateTime dateTime = new DateTime(1970, 1, 1, 8, 0, 0);
            DateTime dateTime2 = dateTime + TimeSpan.FromSeconds(Game.Instance.CurrentTimeServer);
            int result = (int)(dateTime2 - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
            return result;
        }

        public FriendMatchManager.MatchFilter GetFilter()
        {
            return this.filter;
        }

        public List<FriendMatchManager.CandidateInfo> GetCandidates()
        {
            return this.candidates;
        }

        public FriendMatchManager.CurrentMatch GetCurrentMatch()
        {
            return this.currentMatch;
        }

        public FriendMatchManager.MatchState GetState()
        {
            return this.state;
        }

        public void SetState(FriendMatchManager.MatchState q)
        {
            this.state = q;
        }

        public byte GetGenderFilter()
        {
            return this.genderFilter;
        }

        public void SetGenderFilter(byte q)
        {
            this.genderFilter = q;
        }

        public bool GetAllowMatch()
        {
            return this.allowMatch;
        }

        public void SetAllowMatch(bool q)
        {
            this.allowMatch = q;
        }

        public int GetRoomCount()
        {
            return this.roomCount;
        }

        public void SetRoomCount(int q)
        {
            this.roomCount = q;
        }

        public bool GetHasRoom()
        {
            return this.hasRoom;
        }

        public void SetHasRoom(bool q)
        {
            this.hasRoom = q;
        }

        /// <summary>
        /// Puts every field back to its starting value, including allowMatch true. The filter and
        /// the delegate fields are kept.
        /// </summary>
        public void ResetState()
        {
            this.candidates.Clear();
            this.currentMatch.Reset();
            this.state = MatchState.Idle;
            this.genderFilter = 0;
            this.allowMatch = true;
            this.roomCount = 0;
            this.hasRoom = false;
        }

        /// <summary>
        /// Opens the task panel on the first active task with status d, else on the first with
        /// status b, else with id 0.
        /// </summary>
        private static void OnMeetTaskAccepted(MessageContext q)
        {
            TaskController taskController = UIControllerManager.GetUIController<TaskController>("UITaskController");
            if (ExtendedEnumerable.Any<TaskEntry>(TaskManager.GetInstance().GetActiveTasks().Values, p => p.GetStatus() == TaskState2.d))
            {
                taskController.ShowTask(true, ExtendedEnumerable.FirstOrDefault<KeyValuePair<int, TaskEntry>>(TaskManager.GetInstance().GetActiveTasks(), kvp => kvp.Value.GetStatus() == TaskState2.d, default(KeyValuePair<int, TaskEntry>)).Key);
                return;
            }
            if (ExtendedEnumerable.Any<TaskEntry>(TaskManager.GetInstance().GetActiveTasks().Values, p => p.GetStatus() == TaskState2.b))
            {
                taskController.ShowTask(true, ExtendedEnumerable.FirstOrDefault<KeyValuePair<int, TaskEntry>>(TaskManager.GetInstance().GetActiveTasks(), kvp => kvp.Value.GetStatus() == TaskState2.b, default(KeyValuePair<int, TaskEntry>)).Key);
                return;
            }
            taskController.ShowTask(true, 0);
            return;


        }

        private static void OnMeetTaskRefused(MessageContext q)
        {
        }
    }
}
