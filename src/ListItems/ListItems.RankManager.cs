/*
 * Caches leaderboard replies per table and one reply of line-friend ranks, plus the list of line
 * friends whose ids are sent with line-friend rank requests. RequestTopTable and
 * RequestLineFriendsRank replay the cached reply when the asked range equals the cached one, and
 * otherwise send a protocol. OnTopTableReceived and OnLineFriendsRankReceived store a clone of
 * each reply and raise TableChanged or LineFriendRankChanged. HandleLineFriendsPlayed rebuilds the
 * friend list from a delimited string and then opens the rank dialog. ClearTableCache sends later
 * requests back to the server, and GetRankMetadata loads the rank strings once, with a built-in
 * fallback.
 */
namespace ListItems {
    internal static class RankManager {
        /// <summary>
        /// Filled only through AddLineFriend. PrimaryText is the id sent to the server and matched
        /// against replies, SecondaryText is the display name and TertiaryText is the third parsed
        /// field.
        /// </summary>
        private static System.Collections.Generic.List<TripleText> lineFriends;
        /// <summary>
        /// Raised with LineFriendStagePoint after each line-friend reply is cached.
        /// </summary>
        public static System.Action<RankManager.RankTable> LineFriendRankChanged;
        /// <summary>
        /// Holds only the latest line-friend reply, whatever its range, so a second page replaces
        /// the first.
        /// </summary>
        public static LANRAREL.GetLineFriendsRank_Re lineFriendRankCache;
        /// <summary>
        /// Raised by NotifyTableChanged with the table whose cache entry was just replaced.
        /// </summary>
        public static System.Action<RankManager.RankTable> TableChanged;
        public static System.Action<RankManager.RankTable> TableRefreshed;
        public static System.Action<LANRAREL.GetPlayerInfo_Re> PlayerInfoReceived;
        /// <summary>
        /// Maps each enum value to the tableid the server uses, and OnTopTableReceived searches it
        /// in reverse. Tables with no entry here, such as LineFriendStagePoint, cannot go through
        /// RequestTopTable, because the dictionary indexer throws KeyNotFoundException for them.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<RankManager.RankTable, int> tableIds;
        /// <summary>
        /// Seeded with a null entry per server table so that lookups by key succeed before any
        /// reply arrives. Null means nothing is cached for that table.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<RankManager.RankTable, LANRAREL.TopTableGet_Re>
            tableCache;
        /// <summary>
        /// Set on the first call to GetRankMetadata and kept for later calls.
        /// </summary>
        private static Metadata.RankString rankStrings;
/// <summary>
/// Fills the id and cache maps. The ids differ from the enum values: FactionLevel is enum 6 but
/// table id 31, while Other is 8 in both.
/// </summary>
static RankManager() {
            TableChanged = null;
            TableRefreshed = null;
            PlayerInfoReceived = null;
            tableIds = new System.Collections.Generic.Dictionary<RankManager.RankTable, int>();
            tableCache = new System.Collections.Generic.Dictionary<RankManager.RankTable, LANRAREL.TopTableGet_Re>();
            rankStrings = null;
            lineFriends = new System.Collections.Generic.List<TripleText>();
            LineFriendRankChanged = null;
            lineFriendRankCache = null;
            tableCache.Add(RankManager.RankTable.PersonalLevel, null);
            tableCache.Add(RankManager.RankTable.PersonalCash, null);
            tableCache.Add(RankManager.RankTable.PersonalVip, null);
            tableCache.Add(RankManager.RankTable.PersonalPopularity, null);
            tableCache.Add(RankManager.RankTable.PersonalStagePoint, null);
            tableCache.Add(RankManager.RankTable.FactionLevel, null);
            tableCache.Add(RankManager.RankTable.Other, null);
            tableIds.Add(RankManager.RankTable.PersonalLevel, 1);
            tableIds.Add(RankManager.RankTable.PersonalCash, 2);
            tableIds.Add(RankManager.RankTable.PersonalVip, 3);
            tableIds.Add(RankManager.RankTable.PersonalPopularity, 4);
            tableIds.Add(RankManager.RankTable.PersonalStagePoint, 5);
            tableIds.Add(RankManager.RankTable.Other, 8);
            tableIds.Add(RankManager.RankTable.FactionLevel, 31);
            lineFriendRankCache = null;
        }
        /// <summary>
        /// Returns the live list, so later ClearLineFriends or AddLineFriend calls show through to
        /// the caller.
        /// </summary>
        public static System.Collections.Generic.List<TripleText> GetLineFriends() {
            return lineFriends;
        }
        public static void AddLineFriend(TripleText friend) {
            lineFriends.Add(friend);
        }
        public static void ClearLineFriends() {
            lineFriends.Clear();
        }
        /// <summary>
        /// When a reply for exactly rankStart..rankEnd is cached, it is handed straight to
        /// OnLineFriendsRankReceived, which caches a clone again and raises the event before this
        /// method returns. Otherwise the method sends a request carrying the local role id and
        /// every stored friend's PrimaryText; the reply is not handled here.
        /// </summary>
        public static void RequestLineFriendsRank(int rankStart, int rankEnd) {
            global::App.Layout.DebugLog.Log("Send_GetLineFriendsRank", new object[] {});
            // Example: once a reply for 0..19 is cached, a request for 0..19 is answered locally,
            // while a request for 20..39 goes to the server.
            if (lineFriendRankCache != null && lineFriendRankCache.rankstart == rankStart && lineFriendRankCache.rankend == rankEnd) {
                OnLineFriendsRankReceived(lineFriendRankCache);
                return;
            }
            LANRAREL.GetLineFriendsRank msg = new LANRAREL.GetLineFriendsRank();
            msg.rankstart = rankStart;
            msg.rankend = rankEnd;
            msg.roleid = global::Gameplay.LocalPlayer.GetInstance().GetId();
            msg.friend_playerids = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.LinePlayerID>();
            global::App.Layout.DebugLog.Log("msg.friend_playerids:", new object[] {});
            for (int i = 0; i < lineFriends.Count; i++) {
                global::App.Layout.DebugLog.Log("lineId:{0}", new object[] {lineFriends[i].PrimaryText});
                LANRAREL.Rpcdata.LinePlayerID playerId = new LANRAREL.Rpcdata.LinePlayerID();
                // Ids are sent as the UTF-8 bytes of PrimaryText, and UIRankRoot matches replies
                // back to friends by decoding line_playerid as UTF-8.
                playerId.line_playerid = new LANRAREL.Common.Octets(
                    System.Text.Encoding.UTF8.GetBytes(lineFriends[i].PrimaryText));
                msg.friend_playerids.Add(playerId);
            }
            global::App.Layout.DebugLog.Log(
                "msg.rankstart = {0},msg.rankend = {1},msg.roleid = {2},msg.friend_playerids.size = {3}"
                , new object[] {msg.rankstart, msg.rankend, msg.roleid, msg.friend_playerids.Count});
            global::Gameplay.ProtocolSender.SendProtocol(msg);
        }
        /// <summary>
        /// Expects a GetLineFriendsRank_Re; the as cast yields null for any other protocol type.
        /// The loop only logs each entry, and the reply is used whole after it.
        /// </summary>
        public static global::Gameplay.HandleResult OnLineFriendsRankReceived(LANRAREL.IO.Protocol protocol) {
            global::App.Layout.DebugLog.Log("_OnProtocol_GetLineFriendsRank_Re", new object[] {});
            LANRAREL.GetLineFriendsRank_Re reply = protocol as LANRAREL.GetLineFriendsRank_Re;
            for (int i = 0; i < reply.line_friends_rank.Count; i++) {
                LANRAREL.Rpcdata.LineFriendRank
                rank = reply.line_friends_rank[i];
                global::App.Layout.DebugLog.Log(
                    "_OnProtocol_GetLineFriendsRank_Re:rank = {0},max_stage_score = {1},roleid = {2},serverid = {3}"
                    , new object[] {
                        rank.rank, rank.max_stage_score, rank.roleid, rank.serverid
                    });
            }
            // Replaces the single cache entry, so after paging to 20..39 a later request for 0..19
            // is sent to the server again.
            lineFriendRankCache = reply.Clone() as LANRAREL.GetLineFriendsRank_Re;
            // The cache is set first so that a handler reading lineFriendRankCache sees this
            // reply.
            LineFriendRankChanged.Invoke(RankManager.RankTable.LineFriendStagePoint);
            return global::Gameplay.HandleResult.a;
        }
        /// <summary>
        /// param must have exactly two entries, otherwise nothing happens. param[0] is parsed as an
        /// int status. A status of 1 with a non-null param[1] rebuilds the friend list and opens
        /// the rank dialog, 0 logs and pops up error message 10402, and any other value does
        /// nothing. int.Parse throws FormatException on a non-numeric status, and every path
        /// returns false.
        /// </summary>
        public static bool HandleLineFriendsPlayed(string[] param) {
            global::App.Layout.DebugLog.Log("OnGetLineFriendWithPlayed", new object[] {});
            if (param != null && param.Length == 2) {
                global::App.Layout.DebugLog.Log("OnGetLineFriendWithPlayed param.Length={0}", new object[] {param.Length});
                if (param[0] != null && int.Parse(param[0]) == 1) {
                    if (param[1] != null) {
                        global::App.Layout.DebugLog.Log("OnGetLineFriendWithPlayed param[1]={0}", new object[] {param[1]});
                        // Cleared first so that the list holds only the friends of this call.
                        ClearLineFriends();
                        char friendSeparator = (char) 20;
                        // Records are split on char 20 and the fields inside a record on char 19.
                        // Record 0 holds the count and the following records hold the friends, so
                        // a count of 2 comes with three records in all.
                        string[] friends = param[1].Split(friendSeparator);
                        char fieldSeparator = (char) 19;
                        // int.Parse throws if the first record is not a number, and this happens
                        // before any friend is added.
                        int friendCount = int.Parse(friends[0]);
                        global::App.Layout.DebugLog.Log("OnGetLineFriendWithPlayed friendCount={0}", new object[] {
                            friendCount
                        });
                        // A mismatch is only logged; the loop below still adds one friend for each
                        // record after the first.
                        if (friendCount != friends.Length - 1) {
                            global::App.Layout.DebugLog.LogError("The played line friend count is error!", new object[] {});
                        }
                        for (int i = 1; i < friends.Length; i++) {
                            // Every record needs at least three fields. A shorter one makes the
                            // index throw IndexOutOfRangeException, and the friends added so far
                            // stay in the list.
                            string[] fields = friends[i].Split(fieldSeparator);
                            TripleText friend = new TripleText();
                            friend.SecondaryText = fields[0];
                            friend.PrimaryText = fields[1];
                            friend.TertiaryText = fields[2];
                            global::App.Layout.DebugLog.Log(
                                "OnGetLineFriendWithPlayed linename={0},lineId={1},headurl={2}"
                                , new object[] {friend.SecondaryText, friend.PrimaryText, friend.TertiaryText});
                            AddLineFriend(friend);
                        }
                        // The dialog is opened only after the list is complete, so it can use the
                        // new friends.
                        RankController controller = UIControllerManager.GetUIController<RankController>("UIRankController");
                        controller.ShowRankDialog();
                    }
                } else if (param[0] != null && int.Parse(param[0]) == 0) {
                    global::App.Layout.DebugLog.LogError("OnGetLineFriendWithPlayed:fail!", new object[] {});
                    SysMessageController.Popup(global::ActivityControllers.ErrorMessages.Instance().GetErrorMessage(10402));
                }
            }
            return false;
        }
        /// <summary>
        /// Nulls every table entry except Other, and also the line-friend cache, so the next
        /// request for any range of those goes to the server. UIRankRoot calls this each time its
        /// dialog is shown.
        /// </summary>
        public static void ClearTableCache() {
            tableCache[RankManager.RankTable.PersonalLevel] = null;
            tableCache[RankManager.RankTable.PersonalCash] = null;
            tableCache[RankManager.RankTable.PersonalVip] = null;
            tableCache[RankManager.RankTable.PersonalPopularity] = null;
            tableCache[RankManager.RankTable.PersonalStagePoint] = null;
            tableCache[RankManager.RankTable.FactionLevel] = null;
            lineFriendRankCache = null;
        }
        /// <summary>
        /// Uses the cache only when both range ends match the cached reply, as in
        /// RequestLineFriendsRank; otherwise the reply comes back later. table must be a key of
        /// both dictionaries.
        /// </summary>
        public static void RequestTopTable(int rangeStart, int rangeEnd, RankManager.RankTable table) {
            if (tableCache[table] != null && tableCache[table].rangestart == rangeStart && tableCache[table].rangeend == rangeEnd) {
                OnTopTableReceived(tableCache[table]);
                return;
            }
            global::Gameplay.ProtocolSender.SendProtocol(new LANRAREL.TopTableGet() {
                rangestart = rangeStart,
                rangeend = rangeEnd,
                tableid = tableIds[table],
                roleid = global::Gameplay.LocalPlayer.GetInstance().GetId()
            });
        }
        /// <summary>
        /// Finds the table by searching tableIds for msg.tableid. An id that matches nothing gives
        /// the default pair, whose Key is enum value 0, a value no member has. The indexer set
        /// below then adds that key to tableCache.
        /// </summary>
        public static global::Gameplay.HandleResult OnTopTableReceived(LANRAREL.IO.Protocol protocol) {
            LANRAREL.TopTableGet_Re msg = protocol as LANRAREL.TopTableGet_Re;
            RankManager.RankTable table = tableIds.FirstOrDefault((System.Collections.Generic.KeyValuePair<RankManager.RankTable, int>
                kv) => {
                return kv.Value == msg.tableid;
            }, default(System.Collections.Generic.KeyValuePair<RankManager.RankTable, int>)).Key;
            // Replaces the entry, so only the latest page of each table is kept.
            // UIRankRoot.UpdateUI appends rows from it rather than rebuilding the list.
            tableCache[table] = msg.Clone() as LANRAREL.TopTableGet_Re;
            NotifyTableChanged(table);
            return global::Gameplay.HandleResult.a;
        }
        private static void NotifyTableChanged(RankManager.RankTable table) {
            if (TableChanged != null) {
                TableChanged.Invoke(table);
            }
        }

        /// <summary>
        /// The arrays are indexed by RankTable value: entry 0 is empty, 1 is PersonalLevel and 7 is
        /// LineFriendStagePoint, so Other (8) and the arena row kinds have no fallback text. When
        /// the config has no RankString, the fallback is stored and the config is not asked again.
        /// </summary>
        public static Metadata.RankString GetRankMetadata() {
            if (rankStrings == null) {
                rankStrings = Metadata.Config.Item<Metadata.RankString>();
                if (rankStrings == null) {
                    rankStrings = new Metadata.RankString() {
                        text_TableName = new string[] { string.Empty, "TOP_PERSONAL_LEVEL",
                            "TOP_PERSONAL_CASH", "TOP_PERSONAL_VIP", "TOP_PERSONAL_POPULARITY",
                            "TOP_PERSONAL_STAGE_POINT", "TOP_FACTION_LEVEL", "TOP_LINEFRIEND_STAGE_POINT"
                        },
                        text_RankTitle = new string[] { string.Empty, "Level", "Cash", "VIP",
                            "POPULARITY", "STAGE_POINT", "FACTION_LEVEL", "LINEFRIEND_STAGE_POINT"
                        }
                    };
                }
            }
            return rankStrings;
        }

        /// <summary>
        /// Numbered from 1 so the values line up with the metadata string arrays. The server's
        /// table numbers are kept separately in tableIds.
        /// </summary>
        public enum RankTable {
            PersonalLevel = 1,
            PersonalCash,
            PersonalVip,
            PersonalPopularity,
            PersonalStagePoint,
            FactionLevel,
            LineFriendStagePoint,
            Other,
            // Row kinds of the star arena's lists, which hold no server table.
            ArenaTitle,
            PartnerTitle,
            Rank
        }
    }
}
