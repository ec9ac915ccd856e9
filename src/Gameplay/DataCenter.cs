/*
 * Holds shared client state and the network loop that runs on each frame. FlagStore keeps a static
 * map of byte values keyed by long. It reports AllFinished when every entry that LookerManager
 * does not find has reached 100. SequenceTracker hands out increasing ids and keeps sent
 * GameDataSend items in id order until RemoveUpTo drops them or FlushPending resends them; it also
 * keeps a separate sequence counter that the keep-alive reports as max_id. NetworkSession is a
 * single instance whose Tick sends a keep-alive at most every 15 seconds, then dispatches queued
 * and newly fetched protocols and retries deferred ones on the next Tick.
 */
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Plain holder that pairs a long id with an int count and has no behaviour of its own.
    /// </summary>
    internal class IdCount
    {
        public long Id;

        public int Count;
    }

    internal class IntPair
    {
        public int First;

        public int Second;
    }

    /// <summary>
    /// One static map shared by every caller. Get and AllFinished both compare values against 100,
    /// so 100 works as the finished threshold for a key.
    /// </summary>
    internal static class FlagStore
    {
        private static System.Collections.Generic.Dictionary<long, byte> flags = new System.Collections.Generic.Dictionary<long, byte>();

        public static void Set(long key, byte value)
        {
            // Indexer assignment inserts or overwrites, so setting an existing key replaces its
            // value instead of throwing.
            FlagStore.flags[key] = value;
        }

        public static void Remove(long key)
        {
            // Removing a key that is not present does nothing.
            FlagStore.flags.Remove(key);
        }

        public static byte Get(long key)
        {
            // An arithmetic right shift by 54 keeps only the top ten bits of the key, sign
            // included. Keys whose top bits equal 12, such as 12L << 54, are always reported as
            // 100.
            bool flag = key >> 54 == 12L;
            byte result;
            byte b;
            if (flag)
            {
                // The forced value is also written into the map. After one Get, such a key is
                // stored with 100 and can never make AllFinished false.
                FlagStore.flags[key] = 100;
                result = 100;
            }
            else
            {
                // A key that was never set, or was removed, reads as 0.
                bool flag2 = !FlagStore.flags.TryGetValue(key, out b);
                if (flag2)
                {
                    result = 0;
                }
                else
                {
                    result = b;
                }
            }
            return result;
        }

        public static void Clear()
        {
            FlagStore.flags.Clear();
        }

        public static bool AllFinished
        {
            get
            {
                // An empty map counts as finished. Otherwise the first qualifying entry below 100
                // ends the scan with false.
                foreach (System.Collections.Generic.KeyValuePair<long, byte> keyValuePair in FlagStore.flags)
                {
                    // Entries that LookerManager's Find returns non-null for are skipped, whatever
                    // their stored value is.
                    bool flag = LookerManager.GetInstance().Find(keyValuePair.Key) != null;
                    if (!flag)
                    {
                        // A stored 99 fails this check, while 100 up to the byte maximum of 255
                        // passes.
                        bool flag2 = keyValuePair.Value < 100;
                        if (flag2)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }
    }

    internal static class SequenceTracker
    {
        /// <summary>
        /// lastId and sequence are independent counters. lastId backs NextId, while sequence only
        /// moves through AdvanceSequence and is read by CurrentSequence.
        /// </summary>
        private static uint lastId = 0u;

        private static uint sequence = 0u;

        /// <summary>
        /// Sorted by id so that RemoveUpTo can stop at the first larger key and FlushPending
        /// resends in ascending id order.
        /// </summary>
        private static readonly System.Collections.Generic.SortedDictionary<uint, LANRAREL.GameDataSend> pending = new System.Collections.Generic.SortedDictionary<uint, LANRAREL.GameDataSend>();

        private static string label;

        static SequenceTracker()
        {
            // Label starts empty and gains one space-prefixed id for each Track call; nothing in
            // this class shortens it.
            SequenceTracker.Label = "";
        }

        public static void AdvanceSequence()
        {
            SequenceTracker.sequence += 1u;
        }

        public static uint CurrentSequence()
        {
            return SequenceTracker.sequence;
        }

        public static uint NextId
        {
            get
            {
                // Pre-increment, so the first call returns 1, not 0, and the call after
                // uint.MaxValue wraps to 0.
                return SequenceTracker.lastId += 1u;
            }
        }

        /// <summary>
        /// Drops every pending entry whose id is at or below id. Example: with pending ids 3, 5 and
        /// 9, RemoveUpTo(5) removes 3 and 5, then stops at 9.
        /// </summary>
        public static void RemoveUpTo(uint id)
        {
            System.Collections.Generic.List<uint> list = new System.Collections.Generic.List<uint>();
            foreach (uint num in SequenceTracker.pending.Keys)
            {
                bool flag = num <= id;
                if (!flag)
                {
                    break;
                }
                list.Add(num);
            }
            // Keys are collected before removal because removing from a SortedDictionary while
            // enumerating its Keys throws InvalidOperationException.
            foreach (uint key in list)
            {
                SequenceTracker.pending.Remove(key);
            }
        }

        public static void Track(uint id, LANRAREL.GameDataSend data)
        {
            // Dictionary Add throws ArgumentException when the id is already pending, so each
            // tracked id must stay unique until it is removed.
            SequenceTracker.pending.Add(id, data);
            // After Track(3) and then Track(5), Label is a space, 3, a space and 5.
            SequenceTracker.Label = SequenceTracker.Label + " " + id;
        }

        public static void Acknowledge(LANRAREL.GameDataSend data)
        {
        }

        public static void FlushPending()
        {
            // The values are copied and the map is cleared before any send. The send loop
            // therefore never enumerates pending, and anything tracked during a send stays
            // pending.
            System.Collections.Generic.List<LANRAREL.GameDataSend> list = new System.Collections.Generic.List<LANRAREL.GameDataSend>();
            foreach (LANRAREL.GameDataSend item in SequenceTracker.pending.Values)
            {
                list.Add(item);
            }
            SequenceTracker.pending.Clear();
            foreach (LANRAREL.GameDataSend p in list)
            {
                ProtocolSender.SendProtocol(p);
            }
        }

        public static string Label
        {
            get
            {
                return SequenceTracker.label;
            }
            private set
            {
                SequenceTracker.label = value;
            }
        }
    }

    internal class NetworkSession
    {
        private readonly LANRAREL.GLinkClient linkClient = LANRAREL.GLinkClient.GetInstance();
        private readonly SessionController sessionController = new SessionController();
        private readonly System.Collections.Generic.List<LANRAREL.IO.Protocol> incoming = new System.Collections.Generic.List<LANRAREL.IO.Protocol>();
        /// <summary>
        /// Protocols that come back Deferred go into newlyDeferred while a list is being iterated.
        /// They move into deferred only after both lists are handled, so no list is changed inside
        /// its own foreach.
        /// </summary>
        private readonly System.Collections.Generic.List<LANRAREL.IO.Protocol> deferred = new System.Collections.Generic.List<LANRAREL.IO.Protocol>();
        private readonly System.Collections.Generic.List<LANRAREL.IO.Protocol> newlyDeferred = new System.Collections.Generic.List<LANRAREL.IO.Protocol>();
        /// <summary>
        /// Starts at zero, so the first keep-alive goes out on the first Tick after 15 seconds of
        /// real time.
        /// </summary>
        private float lastKeepAliveTime;
        private LANRAREL.KeepAlive keepAlive = new LANRAREL.KeepAlive();
        private string account;
        private string token;
        private int profileSlot;
        private int profileIndex;
        private bool isLoggedIn;
        private string channel = "Default";

        private NetworkSession()
        {
            LANRAREL.ProtocolList.RegisterProtocols();
            LANRAREL.CommandList.RegisterCommands();
        }

        /// <summary>
        /// The single instance is built during type initialisation. Protocol and command
        /// registration in the constructor therefore runs once, before any caller gets Instance().
        /// </summary>
        private static readonly NetworkSession instance = new NetworkSession();

        public void Connect(string hostName, int port)
        {
            // In offline mode no connection is opened; a RoleList is sent through the link client
            // instead.
            bool flag = Game.Instance.NetworkState == LANRAREL.NetworkState.Offline;
            if (flag)
            {
                LANRAREL.RoleList roleList = new LANRAREL.RoleList();
                this.linkClient.SendProtocol(roleList);
            }
            else
            {
                try
                {
                    // An existing session is left open and only logged. Host and port change only
                    // when no session exists.
                    bool flag2 = this.linkClient.GetSession() != null;
                    if (flag2)
                    {
                        App.Layout.DebugLog.Log("haha, not close!!!", new object[]
                        {

                        });
                    }
                    else
                    {
                        this.linkClient.HostName = hostName;
                        this.linkClient.Port = port;
                        LANRAREL.IO.Protocol.Client(this.linkClient);
                        LANRAREL.IO.PollIO.Init();
                    }
                }
                catch (System.Exception ex)
                {
                    // Failures while setting up the client or PollIO are logged by message only
                    // and are not rethrown.
                    App.Layout.DebugLog.Log(ex.Message, new object[]
                    {

                    });
                }
            }
        }

        public void Logout()
        {
            this.Logout(true);
        }

        public void Logout(bool notify)
        {
            App.Layout.DebugLog.Log("GameSession:Logout", new object[]
            {
            });
            this.linkClient.Logout();
            this.sessionController.MarkLoggedOut();
        }

        public void Login(string accountName, string accountToken)
        {
            // A different account name, including the first login when the stored name is null,
            // resets Game before the new name is stored. Logging in again with the same name keeps
            // the current game state.
            bool flag = accountName != this.Account();
            if (flag)
            {
                Game.Reset();
            }
            this.Account(accountName);
            this.Token(accountToken);
            ActivityControllers.LoginController.StartLoginCoroutine();
        }

        public void Tick()
        {
            // Within each Tick, the keep-alive goes out before any protocol is processed.
            this.SendKeepAlive();
            this.ProcessProtocols();
        }

        private void SendKeepAlive()
        {
            bool flag = Game.Instance == null || Game.Instance.NetworkState == LANRAREL.NetworkState.Offline;
            if (!flag)
            {
                float realtimeSinceStartup = Time.realtimeSinceStartup;
                // realtimeSinceStartup ignores Unity's time scale. Example: after a send at 100.0
                // seconds, the next one goes out on the first Tick past 115.0, and only while the
                // link client has keep-alive enabled.
                bool flag2 = realtimeSinceStartup > this.lastKeepAliveTime + 15f && this.linkClient.IsKeepAliveEnabled;
                if (flag2)
                {
                    // max_id carries SequenceTracker's sequence counter, not the last id handed
                    // out by NextId.
                    this.keepAlive.max_id = SequenceTracker.CurrentSequence();
                    ProtocolSender.SendProtocol(this.keepAlive);
                    this.lastKeepAliveTime = realtimeSinceStartup;
                }
            }
        }

        private void ProcessProtocols()
        {
            // Protocols deferred on the previous Tick are retried before newly fetched ones, so
            // they keep their earlier place.
            bool flag = this.deferred.Count > 0;
            if (flag)
            {
                this.HandleProtocols(this.deferred);
                this.deferred.Clear();
            }
            this.linkClient.FetchNewProtocols(this.incoming);
            bool flag2 = this.incoming.Count > 0;
            if (flag2)
            {
                this.HandleProtocols(this.incoming);
                this.incoming.Clear();
            }
            bool flag3 = this.newlyDeferred.Count > 0;
            if (flag3)
            {
                // A protocol deferred again is queued for the next Tick once more; this loop sets
                // no retry limit.
                this.deferred.AddRange(this.newlyDeferred);
                this.newlyDeferred.Clear();
            }
        }

        private void HandleProtocols(System.Collections.Generic.List<LANRAREL.IO.Protocol> protocols)
        {
            foreach (LANRAREL.IO.Protocol protocol in protocols)
            {
                // Only the Deferred result is acted on. With any other result the protocol is not
                // kept for another pass.
                HandleResult result = this.sessionController.DispatchProtocol(protocol);
                bool flag = result == HandleResult.Deferred;
                if (flag)
                {
                    this.newlyDeferred.Add(protocol);
                }
            }
        }

        public string Account()
        {
            return this.account;
        }

        public void Account(string value)
        {
            this.account = value;
        }

        public string Token()
        {
            return this.token;
        }

        public void Token(string value)
        {
            this.token = value;
        }

        public int ProfileSlot()
        {
            return this.profileSlot;
        }

        public void ProfileSlot(int value)
        {
            this.profileSlot = value;
        }

        public int ProfileIndex()
        {
            return this.profileIndex;
        }

        public void ProfileIndex(int value)
        {
            this.profileIndex = value;
        }

        public string Channel()
        {
            return this.channel;
        }

        public void Channel(string value)
        {
            this.channel = value;
        }

        public bool IsLoggedIn()
        {
            return this.isLoggedIn;
        }

        public void IsLoggedIn(bool value)
        {
            this.isLoggedIn = value;
        }

        public static NetworkSession Instance()
        {
            return NetworkSession.instance;
        }
    }
}
