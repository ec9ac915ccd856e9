/*
 * Request methods send one protocol and return. The matching On...Re or notify handler later
 * changes the static collections and raises events. Position and lover queries park their
 * callbacks until the reply for that role arrives. All state is static, so Reset has to run before
 * a new login, or the old account's relations and contacts would remain.
 */
using System;
using System.Collections.Generic;
using ActivityControllers;
using DanceGame;
using Gameplay;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Rpcdata;
using Metadata;

namespace ListItems
{
	/// <summary>
	/// The local player's social lists, kept from the friend protocols: relations (followed
	/// players, blocked players, invitations) by role id, recent contacts (fans, contacts and
	/// players met in dances), and the LINE friends of the platform account. Every change is told
	/// through the events; the requests go out on the friend protocols.
	/// </summary>
	internal static class FriendActionHelper
	{
		/// <summary>
		/// Turns a reply's rangestart into a page number and a has-next flag. For example,
		/// rangestart 20 gives page 3.
		/// </summary>
		public const int LinePageSize = 10;

		/// <summary>
		/// One entry per role id. A player may hold several categories at once and is dropped once
		/// none remain.
		/// </summary>
		private static readonly Dictionary<long, SocialPlayer> relations = new Dictionary<long, SocialPlayer>();
		/// <summary>
		/// Filled through AddContact by the fan, contact, dance and vote replies, and searched
		/// linearly by role id.
		/// </summary>
		private static readonly List<RecentContact> recentContacts = new List<RecentContact>();
		/// <summary>
		/// Role ids of fans. It is kept apart from relations and used by GetFriendShipByID for the
		/// follows-me side.
		/// </summary>
		private static readonly HashSet<long> fans = new HashSet<long>();
		private static readonly List<LineFriendInfo2> lineFriends = new List<LineFriendInfo2>();
		/// <summary>
		/// A placeholder with empty strings and an empty Roles list, so GetFriendVisitInfo and
		/// OnGetLineRolesInfoRe have an object before any visit.
		/// </summary>
		private static LineFriendInfo2 visitedLineFriend = new LineFriendInfo2 { LineId = string.Empty, LineName = string.Empty, HeadImageUrl = string.Empty, Roles = new List<LineFriendRoleInfo>() };
		private static int lineFriendPage;
		private static bool lineFriendHasNext;
		private static bool lineAccountBound;
		private static Action<SocialPlayerState> infoHandlers;
		/// <summary>
		/// One pending callback per target role. A second query for the same role replaces the
		/// first callback.
		/// </summary>
		private static readonly Dictionary<long, Action<GetPlayerPosition_Re>> positionQueries = new Dictionary<long, Action<GetPlayerPosition_Re>>();
		/// <summary>
		/// Every queued callback is answered, and the list cleared, by the first basic-info reply
		/// for the lover.
		/// </summary>
		private static readonly List<Action<SocialPlayer>> loverQueries = new List<Action<SocialPlayer>>();

		public static event Action<SocialPlayer> OnFriendAdded;
		public static event Action<SocialPlayer> OnFriendModified;
		public static event Action<SocialPlayer, SocialPlayer.SocialCategory> OnFriendRemoved;
		public static event Action<RecentContact> OnFanAdded;
		public static event Action<RecentContact> OnFanModified;
		public static event Action<RecentContact> OnFanRemoved;
		public static event Action<SocialPlayer.SocialCategory> OnListAdded;
		public static event Action<long, bool> OnFriendStatusChanged;

		public static void AddInfoHandler(Action<SocialPlayerState> handler) { infoHandlers += handler; }
		public static void RemoveInfoHandler(Action<SocialPlayerState> handler) { infoHandlers -= handler; }

		private static long SelfId()
		{
			return LocalPlayer.GetInstance().GetId();
		}

		#region lists
		public static List<SocialPlayer> GetRelations()
		{
			// Returns a copy, so callers such as ReplaceCategory can loop over it while relations
			// changes.
			return new List<SocialPlayer>(relations.Values);
		}

		/// <summary>The followed players.</summary>
		public static List<SocialPlayer> GetFriendList()
		{
			return GetRelations().FindAll(p => p.HasCategory(SocialPlayer.SocialCategory.Friends));
		}

		public static SocialPlayer FindPlayer(long roleId)
		{
			SocialPlayer player;
			relations.TryGetValue(roleId, out player);
			return player;
		}

		public static SocialPlayer GetRelation(long roleId)
		{
			SocialPlayer player = FindPlayer(roleId);
			return player != null && player.HasCategory(SocialPlayer.SocialCategory.Friends) ? player : null;
		}

		public static SocialPlayer GetApplyFriend(long roleId)
		{
			SocialPlayer player = FindPlayer(roleId);
			return player != null && player.HasCategory(SocialPlayer.SocialCategory.Applied) ? player : null;
		}

		public static List<RecentContact> GetRecentFriends()
		{
			// Returns the stored list itself, not a copy.
			return recentContacts;
		}

		public static RecentContact GetRecentFriend(long roleId)
		{
			return recentContacts.Find(c => c.RoleId == roleId);
		}

		public static PopList.RelaionshipType GetFriendShipByID(long roleId)
		{
			// Self is checked first, then blocked, which wins over any following.
			if (roleId == SelfId())
			{
				return PopList.RelaionshipType.self;
			}
			SocialPlayer player = FindPlayer(roleId);
			if (player != null && player.HasCategory(SocialPlayer.SocialCategory.Blocked))
			{
				return PopList.RelaionshipType.blackList;
			}
			bool following = player != null && player.HasCategory(SocialPlayer.SocialCategory.Friends);
			bool fan = fans.Contains(roleId);
			// For example, following plus fan gives mutualAttention, fan alone gives attentionMe,
			// and neither gives stranger.
			if (following)
			{
				return fan ? PopList.RelaionshipType.mutualAttention : PopList.RelaionshipType.myAttention;
			}
			return fan ? PopList.RelaionshipType.attentionMe : PopList.RelaionshipType.stranger;
		}

		/// <summary>Forgets everything, as for a new login.</summary>
		public static void Reset()
		{
			// visitedLineFriend, infoHandlers and the event subscribers are left as they are.
			relations.Clear();
			recentContacts.Clear();
			fans.Clear();
			lineFriends.Clear();
			positionQueries.Clear();
			loverQueries.Clear();
			lineFriendPage = 0;
			lineFriendHasNext = false;
			lineAccountBound = false;
		}

		/// <summary>Asks the server for every social list.</summary>
		public static void RequestSocialLists()
		{
			long self = SelfId();
			ProtocolSender.SendProtocol(new GetFriends { roleid = self });
			// The range 0 to int.MaxValue asks for every fan in one reply.
			ProtocolSender.SendProtocol(new GetFans { roleid = self, rangestart = 0, rangeend = int.MaxValue });
			ProtocolSender.SendProtocol(new GetContactList { roleid = self });
			ProtocolSender.SendProtocol(new GetBlackList { roleid = self });
			// Its reply triggers a second query for the online info of the listed roles.
			ProtocolSender.SendProtocol(new GetInterVoteRoles { roleid = self });
			ProtocolSender.SendProtocol(new GetDanceTogetherRoles { roleid = self });
		}
		#endregion

		#region requests
		public static void Follow(long roleId)
		{
			// The target is given by dstroleid, and the name is sent empty.
			ProtocolSender.SendProtocol(new AddFriend { roleid = SelfId(), dstroleid = roleId, dstname = new Octets() });
		}

		public static void FollowRole(long roleId) { Follow(roleId); }
		public static void Attention(long roleId) { Follow(roleId); }

		public static void CancelAttention(long roleId)
		{
			ProtocolSender.SendProtocol(new DelFriend { roleid = SelfId(), friendid = roleId });
		}

		/// <summary>Proposes marriage to the lover.</summary>
		public static void ProposeMarriage(long loverId)
		{
			// A lover id of 0 sends nothing.
			if (loverId != 0)
			{
				RequestSender.SendInvitationPost(loverId, InvitationType.f);
			}
		}

		public static void RequestInfo(long roleId)
		{
			ProtocolSender.SendProtocol(new GetPlayerBasicInfo { roleid = SelfId(), target_roleid = roleId });
		}

		/// <summary>Asks the lover's basic info; the callback gets the lover once it is known.</summary>
		public static void RequestRelationInfo(Action<SocialPlayer> callback)
		{
			long loverId = LocalPlayer.GetInstance().LoverId();
			// With no lover, the callback is never queued, so it is never called.
			if (loverId == 0)
			{
				return;
			}
			loverQueries.Add(callback);
			RequestInfo(loverId);
		}

		public static void QueryRoleStatus(LongVector roleIds)
		{
			ProtocolSender.SendProtocol(new GetOnlineFriendsBasicInfo { roleid = SelfId(), friendids = roleIds });
		}

		public static void QueryPlayerPosition(long roleId, Action<GetPlayerPosition_Re> callback)
		{
			// The callback is stored before sending, so the reply cannot arrive ahead of it.
			positionQueries[roleId] = callback;
			ProtocolSender.SendProtocol(new GetPlayerPosition { roleid = SelfId(), dstroleid = roleId });
		}

		public static void FindTheOtherSide(long roleId, Action<GetPlayerPosition_Re> callback) { QueryPlayerPosition(roleId, callback); }

		public static void SearchPlayers(string name, Action<long> callback)
		{
			if (!string.IsNullOrEmpty(name))
			{
				// The found flag is dropped, and the callback gets the id either way.
				PlayerQueries.GetIdByName(name, (id, found) => callback(id));
			}
		}
		#endregion

		#region LINE friends
		public static List<LineFriendInfo2> GetLineFriendList()
		{
			return lineFriends;
		}

		public static int GetCurrentPage()
		{
			return lineFriendPage;
		}

		public static bool HasNextPage()
		{
			return lineFriendHasNext;
		}

		/// <summary>Whether the account is bound to LINE: the server has answered a LINE friend page.</summary>
		public static bool IsLineAccountBound()
		{
			return lineAccountBound;
		}

		public static LineFriendInfo2 GetFriendVisitInfo()
		{
			return visitedLineFriend;
		}

		public static SocialString GetUIString()
		{
			return Config.Item<SocialString>();
		}

		public static void SendLinePlayerInviteJoinGame(string lineId)
		{
			ProtocolSender.SendProtocol(new LineUserInviteNewJoinRequest { roleid = SelfId(), invite_lineid = new Octets(lineId) });
		}

		public static void SendRecallLinePlayerMsg(string lineId)
		{
			ProtocolSender.SendProtocol(new LineUserInviteBackRequest { roleid = SelfId(), invite_playerid = new Octets(lineId) });
		}

		/// <summary>Visits a LINE friend: asks the names of the friend's roles.</summary>
		public static void SendLinePlayerRoleListReq(string lineId)
		{
			// Only friends of the currently loaded page can be found. An unknown id does nothing.
			LineFriendInfo2 friend = lineFriends.Find(f => f.LineId == lineId);
			if (friend == null)
			{
				return;
			}
			// Set before the request, because OnGetLineRolesInfoRe fills in this object's Roles.
			visitedLineFriend = friend;
			RpcDataVector<LineRoleID> ids = new RpcDataVector<LineRoleID>();
			foreach (LineFriendRoleInfo role in friend.Roles)
			{
				ids.Add(new LineRoleID { line_roleid = role.RoleId });
			}
			ProtocolSender.SendProtocol(new GetLineRolesInfo { roleid = SelfId(), line_roleids = ids });
		}

		public static void ShowLineFriendRoleList()
		{
			SocialController social = UIControllerManager.GetUIController<SocialController>("UISocialController");
			if (social != null)
			{
				social.ShowRoleList();
			}
		}
		#endregion

		#region relation changes
		private static SocialPlayer AddRelation(long roleId, string name, int gender, int level, bool online, SocialPlayer.SocialCategory category)
		{
			// Gets or creates the entry, overwrites its basic fields and adds the category to
			// those it already has. It then raises OnFriendAdded for a new entry and
			// OnFriendModified for an existing one.
			SocialPlayer player = FindPlayer(roleId);
			bool added = player == null;
			if (added)
			{
				player = new SocialPlayer { RoleId = roleId };
				relations[roleId] = player;
			}
			player.Name = name;
			player.Gender = gender;
			// Job is given the gender value, as in OnGetFriendsRe.
			player.Job = gender;
			player.Level = level;
			player.IsOnline = online;
			player.AddCategory(category);
			if (added)
			{
				if (OnFriendAdded != null)
				{
					OnFriendAdded(player);
				}
			}
			else if (OnFriendModified != null)
			{
				OnFriendModified(player);
			}
			return player;
		}

		private static void RemoveRelation(long roleId, SocialPlayer.SocialCategory category)
		{
			SocialPlayer player = FindPlayer(roleId);
			// Nothing happens, and no event fires, unless the player holds that category.
			if (player == null || !player.HasCategory(category))
			{
				return;
			}
			player.ToggleCategory(category);
			if (player.Categories == 0)
			{
				relations.Remove(roleId);
			}
			// The event still gets the player even after the entry has left relations.
			if (OnFriendRemoved != null)
			{
				OnFriendRemoved(player, category);
			}
		}

		private static void ReplaceCategory(SocialPlayer.SocialCategory category)
		{
			// Loops over a copy, so removing emptied players mid-loop is allowed. No per-player
			// event fires here.
			foreach (SocialPlayer player in GetRelations())
			{
				player.ToggleCategory(category);
				if (player.Categories == 0)
				{
					relations.Remove(player.RoleId);
				}
			}
		}

		private static void ListAdded(SocialPlayer.SocialCategory category)
		{
			if (OnListAdded != null)
			{
				OnListAdded(category);
			}
		}

		private static RecentContact AddContact(long roleId, string name, int level)
		{
			// A new contact raises OnFanAdded. For an existing one, name is updated only when
			// non-empty, level is always overwritten (callers passing 0 reset it), and
			// OnFanModified fires.
			RecentContact contact = GetRecentFriend(roleId);
			if (contact == null)
			{
				contact = new RecentContact { RoleId = roleId, Name = name, Level = level };
				recentContacts.Add(contact);
				if (OnFanAdded != null)
				{
					OnFanAdded(contact);
				}
				return contact;
			}
			if (!string.IsNullOrEmpty(name))
			{
				contact.Name = name;
			}
			contact.Level = level;
			if (OnFanModified != null)
			{
				OnFanModified(contact);
			}
			return contact;
		}

		private static void RemoveContact(long roleId)
		{
			RecentContact contact = GetRecentFriend(roleId);
			if (contact != null)
			{
				recentContacts.Remove(contact);
				if (OnFanRemoved != null)
				{
					OnFanRemoved(contact);
				}
			}
		}

		private static void SetOnline(long roleId, bool online, int level)
		{
			SocialPlayer player = FindPlayer(roleId);
			if (player != null)
			{
				// A level of 0 leaves the stored level as it is.
				bool changed = player.IsOnline != online;
				player.IsOnline = online;
				if (level > 0)
				{
					player.Level = level;
				}
				// When online changed but nobody listens to OnFriendStatusChanged,
				// OnFriendModified fires instead.
				if (changed && OnFriendStatusChanged != null)
				{
					OnFriendStatusChanged(roleId, online);
				}
				else if (OnFriendModified != null)
				{
					OnFriendModified(player);
				}
			}
			RecentContact contact = GetRecentFriend(roleId);
			// The contact is touched only when a level above 0 came with the status.
			if (contact != null && level > 0)
			{
				contact.Level = level;
				if (OnFanModified != null)
				{
					OnFanModified(contact);
				}
			}
		}

		/// <summary>Pops up the error of a refused request; true when it was refused.</summary>
		private static bool ShowError(int retcode)
		{
			if (retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(retcode), PopupMessage.MessageBoxStyle.Default, true);
			}
			// Return code 0 means accepted. Any other value pops its message and returns true.
			return retcode != 0;
		}

		/// <summary>A refused reply shows its error; an accepted one applies its change.</summary>
		private static HandleResult Apply(int retcode, Action change)
		{
			if (ShowError(retcode))
			{
				return HandleResult.FAILED;
			}
			// The change runs only when retcode is 0.
			change();
			return HandleResult.OK;
		}
		#endregion

		#region protocols
		public static HandleResult OnGetPlayerPositionRe(GetPlayerPosition_Re p)
		{
			Action<GetPlayerPosition_Re> callback;
			if (positionQueries.TryGetValue(p.dstroleid, out callback))
			{
				// The entry is removed before the callback runs, so the callback may query the
				// same role again. Replies with no pending query are ignored.
				positionQueries.Remove(p.dstroleid);
				if (p.retcode == 0)
				{
					callback(p);
				}
				else
				{
					ShowError(p.retcode);
				}
			}
			return HandleResult.OK;
		}

		/// <summary>GetLineFriendsInfo_Re: one page of LINE friends.</summary>
		public static HandleResult OnGetLineFriendsInfoRe(Protocol protocol)
		{
			GetLineFriendsInfo_Re p = protocol as GetLineFriendsInfo_Re;
			if (ShowError(p.retcode))
			{
				return HandleResult.FAILED;
			}
			// Set by any accepted page reply, and never cleared except by Reset.
			lineAccountBound = true;
			// Each page replaces the list instead of appending to it.
			lineFriends.Clear();
			foreach (LineFriendInfo info in p.line_friends_info)
			{
				LineFriendInfo2 friend = new LineFriendInfo2 { LineId = info.line_playerid.getString(), LineName = info.line_playerid.getString(), HeadImageUrl = string.Empty, IsVisible = info.isfriend != 0, LastOnlineTime = info.last_online_time, Roles = new List<LineFriendRoleInfo>() };
				foreach (RoleIdentity role in info.rolelist)
				{
					friend.Roles.Add(new LineFriendRoleInfo { RoleId = role.id, ServerId = role.server_id });
				}
				lineFriends.Add(friend);
			}
			// For example, rangestart 10 with 10 friends gives page 2 and hasNext true, so a full
			// page always counts as having a next one.
			lineFriendPage = p.rangestart / LinePageSize + 1;
			lineFriendHasNext = lineFriends.Count >= LinePageSize;
			SocialController social = UIControllerManager.GetUIController<SocialController>("UISocialController");
			if (social != null)
			{
				social.ShowCurrentPage();
			}
			return HandleResult.OK;
		}

		/// <summary>GetLineRolesInfo_Re: the names of the visited LINE friend's roles.</summary>
		public static HandleResult OnGetLineRolesInfoRe(Protocol protocol)
		{
			GetLineRolesInfo_Re p = protocol as GetLineRolesInfo_Re;
			if (ShowError(p.retcode))
			{
				return HandleResult.FAILED;
			}
			foreach (LineRoleInfo info in p.line_roles_info)
			{
				// Updates roles already listed for the visited friend and appends any the reply
				// adds.
				LineFriendRoleInfo role = visitedLineFriend.Roles.Find(r => r.RoleId == info.roleid);
				if (role == null)
				{
					role = new LineFriendRoleInfo { RoleId = info.roleid };
					visitedLineFriend.Roles.Add(role);
				}
				role.RoleName = info.rolename.getString();
				role.Gender = info.gender;
				role.ServerId = info.serverid;
			}
			ShowLineFriendRoleList();
			return HandleResult.OK;
		}

		/// <summary>LineUserInviteBackRequest_Re: a recall was sent.</summary>
		public static HandleResult OnLineUserInviteBackRequestRe(Protocol protocol)
		{
			LineUserInviteBackRequest_Re p = protocol as LineUserInviteBackRequest_Re;
			// The error pops up, yet the UI is still told the outcome, with success as retcode 0.
			ShowError(p.retcode);
			SocialController social = UIControllerManager.GetUIController<SocialController>("UISocialController");
			if (social != null)
			{
				social.SetRecallState(p.invite_playerid.getString(), p.retcode == 0);
			}
			return HandleResult.OK;
		}

		/// <summary>LineUserInviteNewJoinRequest_Re</summary>
		public static HandleResult OnLineUserInviteNewJoinRequestRe(Protocol protocol)
		{
			ShowError((protocol as LineUserInviteNewJoinRequest_Re).retcode);
			return HandleResult.OK;
		}

		/// <summary>GetFriends_Re: the followed players.</summary>
		public static HandleResult OnGetFriendsRe(Protocol protocol)
		{
			GetFriends_Re p = protocol as GetFriends_Re;
			// The Friends list is rebuilt from this reply. Only OnListAdded fires, not one event
			// per friend.
			ReplaceCategory(SocialPlayer.SocialCategory.Friends);
			foreach (GFriendInfo info in p.friends)
			{
				// Reusing an existing entry keeps the other categories that player holds.
				SocialPlayer player = FindPlayer(info.rid) ?? new SocialPlayer { RoleId = info.rid };
				player.Name = info.name.getString();
				player.Gender = info.gender;
				player.Job = info.gender;
				player.Level = info.level;
				player.IsOnline = info.online != 0;
				player.Score = info.friendship;
				player.AddCategory(SocialPlayer.SocialCategory.Friends);
				relations[info.rid] = player;
			}
			ListAdded(SocialPlayer.SocialCategory.Friends);
			return HandleResult.OK;
		}

		/// <summary>GetContactList_Re: the recent contacts.</summary>
		public static HandleResult OnGetContactListRe(Protocol protocol)
		{
			foreach (GContactListMemberInfo info in (protocol as GetContactList_Re).contactlist)
			{
				// Level 0 is passed, so an existing contact's level is reset to 0.
				AddContact(info.rid, info.name.getString(), 0);
			}
			return HandleResult.OK;
		}

		/// <summary>GetBlackList_Re: the blocked players.</summary>
		public static HandleResult OnGetBlackListRe(Protocol protocol)
		{
			ReplaceCategory(SocialPlayer.SocialCategory.Blocked);
			foreach (GBlackListMemberInfo info in (protocol as GetBlackList_Re).blacklist)
			{
				SocialPlayer player = FindPlayer(info.rid) ?? new SocialPlayer { RoleId = info.rid };
				player.Name = info.name.getString();
				player.AddCategory(SocialPlayer.SocialCategory.Blocked);
				relations[info.rid] = player;
			}
			ListAdded(SocialPlayer.SocialCategory.Blocked);
			return HandleResult.OK;
		}

		/// <summary>GetInterVoteRoles_Re: players who voted with the local player; their status is asked.</summary>
		public static HandleResult OnGetInterVoteRolesRe(Protocol protocol)
		{
			LongVector ids = new LongVector();
			foreach (GInterVoteRoleInfo info in (protocol as GetInterVoteRoles_Re).inter_votes)
			{
				ids.Add(info.roleid);
			}
			// The follow-up query is sent only when the reply listed any roles.
			if (ids.Count > 0)
			{
				ProtocolSender.SendProtocol(new GetOnlineInterVoteRolesBasicInfo { roleid = SelfId(), inter_vote_roleids = ids });
			}
			return HandleResult.OK;
		}

		/// <summary>GetDanceTogetherRoles_Re: players the local player danced with become contacts.</summary>
		public static HandleResult OnGetDanceTogetherRolesRe(Protocol protocol)
		{
			foreach (GDanceTogetherRoleInfo info in (protocol as GetDanceTogetherRoles_Re).dance_togehers)
			{
				AddContact(info.roleid, info.name.getString(), info.level);
			}
			return HandleResult.OK;
		}

		/// <summary>GetOnlineInterVoteRolesBasicInfo_Re</summary>
		public static HandleResult OnGetOnlineInterVoteRolesBasicInfoRe(Protocol protocol)
		{
			foreach (GInterVoteRoleBasicInfo info in (protocol as GetOnlineInterVoteRolesBasicInfo_Re).inter_vote_roles_basicinfo)
			{
				// A null name keeps an existing contact's name, while a new contact is created
				// with no name.
				AddContact(info.roleid, null, 0);
			}
			return HandleResult.OK;
		}

		/// <summary>GetOnlineDanceTogetherRolesBasicInfo_Re</summary>
		public static HandleResult OnGetOnlineDanceTogetherRolesBasicInfoRe(Protocol protocol)
		{
			foreach (GDanceTogetherRoleBasicInfo info in (protocol as GetOnlineDanceTogetherRolesBasicInfo_Re).dance_together_roles_basicinfo)
			{
				SetOnline(info.roleid, info.online != 0, info.level);
			}
			return HandleResult.OK;
		}

		/// <summary>GetOnlineFriendsBasicInfo_Re: the status QueryRoleStatus asked.</summary>
		public static HandleResult OnGetOnlineFriendsBasicInfoRe(Protocol protocol)
		{
			foreach (FriendBasicInfo info in (protocol as GetOnlineFriendsBasicInfo_Re).player_basic_info_vec)
			{
				SetOnline(info.roleid, info.online != 0, info.level);
			}
			return HandleResult.OK;
		}

		/// <summary>GetPlayerBasicInfo_Re: a player's card for the info handlers and the lover queries.</summary>
		public static HandleResult OnGetPlayerBasicInfoRe(Protocol protocol)
		{
			GetPlayerBasicInfo_Re p = protocol as GetPlayerBasicInfo_Re;
			if (ShowError(p.retcode))
			{
				return HandleResult.FAILED;
			}
			PlayerBasicInfo info = p.player_basic_info;
			// The card's fields as the info views read them: Server is the gender, Gender the
			// hide mask, Flags the age, Signature the city, Status the mood line, Tier the star sign,
			// Region the blood type, Score the vip level and Rank the server.
			SocialPlayerState state = new SocialPlayerState
			{
				RoleId = info.id,
				Name = info.name.getString(),
				Server = info.gender,
				Level = info.level,
				Gender = info.hide_mask,
				Flags = info.age,
				Signature = info.city.getString(),
				Status = info.signature.getString(),
				Tier = info.constellation,
				Region = info.blood_type,
				Score = info.vip_level,
				Rank = info.server_id,
				IsOnline = true
			};
			if (infoHandlers != null)
			{
				infoHandlers(state);
			}
			// Only a reply for the lover's id, with callbacks waiting, reaches them.
			if (info.id == LocalPlayer.GetInstance().LoverId() && loverQueries.Count > 0)
			{
				// A new object is built for the callbacks and is not stored in relations.
				SocialPlayer lover = new SocialPlayer { RoleId = info.id, Name = state.Name, Gender = info.gender, Job = info.gender, Level = info.level, Server = info.server_id, IsOnline = true };
				lover.AddCategory(SocialPlayer.SocialCategory.Lover);
				// The callbacks are copied and the queue cleared before they run, so a callback
				// may queue a new lover query.
				List<Action<SocialPlayer>> callbacks = new List<Action<SocialPlayer>>(loverQueries);
				loverQueries.Clear();
				foreach (Action<SocialPlayer> callback in callbacks)
				{
					callback(lover);
				}
			}
			return HandleResult.OK;
		}

		/// <summary>AddFriend_Re</summary>
		public static HandleResult OnAddFriendRe(Protocol protocol)
		{
			AddFriend_Re p = protocol as AddFriend_Re;
			return Apply(p.retcode, () => AddRelation(p.info.rid, p.info.name.getString(), p.info.gender, p.info.level, p.info.online != 0, SocialPlayer.SocialCategory.Friends));
		}

		/// <summary>DelFriend_Re</summary>
		public static HandleResult OnDelFriendRe(Protocol protocol)
		{
			DelFriend_Re p = protocol as DelFriend_Re;
			return Apply(p.retcode, () => RemoveRelation(p.friendid, SocialPlayer.SocialCategory.Friends));
		}

		/// <summary>AddToBlackList_Re</summary>
		public static HandleResult OnAddToBlackListRe(Protocol protocol)
		{
			AddToBlackList_Re p = protocol as AddToBlackList_Re;
			// Blocked entries are added with gender and level 0 and marked offline.
			return Apply(p.retcode, () => AddRelation(p.info.rid, p.info.name.getString(), 0, 0, false, SocialPlayer.SocialCategory.Blocked));
		}

		/// <summary>DelFromBlackList_Re</summary>
		public static HandleResult OnDelFromBlackListRe(Protocol protocol)
		{
			DelFromBlackList_Re p = protocol as DelFromBlackList_Re;
			return Apply(p.retcode, () => RemoveRelation(p.memberid, SocialPlayer.SocialCategory.Blocked));
		}

		/// <summary>FanUpdateNotify: oper 0 adds a fan, any other value removes one.</summary>
		public static HandleResult OnFanUpdateNotify(Protocol protocol)
		{
			FanUpdateNotify p = protocol as FanUpdateNotify;
			// A fan leaves both the fan set and the recent contacts.
			if (p.oper == 0)
			{
				fans.Add(p.fan.rid);
				AddContact(p.fan.rid, p.fan.name.getString(), 0);
			}
			else
			{
				fans.Remove(p.fan.rid);
				RemoveContact(p.fan.rid);
			}
			return HandleResult.OK;
		}

		/// <summary>GetFans_Re</summary>
		public static HandleResult OnGetFansRe(Protocol protocol)
		{
			foreach (GFanInfo info in (protocol as GetFans_Re).fans)
			{
				fans.Add(info.rid);
				AddContact(info.rid, info.name.getString(), 0);
			}
			return HandleResult.OK;
		}

		/// <summary>FriendStatus: a friend logged in or out.</summary>
		public static HandleResult OnFriendStatus(Protocol protocol)
		{
			FriendStatus p = protocol as FriendStatus;
			// A level of 0 keeps the known level and leaves contacts untouched.
			SetOnline(p.roleid, p.online != 0, 0);
			return HandleResult.OK;
		}

		/// <summary>FriendInvite_Re</summary>
		public static HandleResult OnFriendInviteRe(Protocol protocol)
		{
			ShowError((protocol as FriendInvite_Re).retcode);
			return HandleResult.OK;
		}

		/// <summary>FriendInviteNotify: the inviter is listed as having invited the local player.</summary>
		public static HandleResult OnFriendInviteNotify(Protocol protocol)
		{
			FriendInviteNotify p = protocol as FriendInviteNotify;
			SocialPlayer player = FindPlayer(p.inviter);
			// The known level is kept when the inviter is already listed, otherwise it is 0, and
			// the inviter is marked online.
			AddRelation(p.inviter, p.invitername.getString(), p.invitergender, player != null ? player.Level : 0, true, SocialPlayer.SocialCategory.Invited);
			return HandleResult.OK;
		}

		/// <summary>FriendShipUpdateNotify: the friendship value of a friend changed.</summary>
		public static HandleResult OnFriendShipUpdateNotify(Protocol protocol)
		{
			FriendShipUpdateNotify p = protocol as FriendShipUpdateNotify;
			SocialPlayer player = FindPlayer(p.friendid);
			// A friendship update for an unlisted player is dropped.
			if (player != null)
			{
				player.Score = p.friend_ship;
				if (OnFriendModified != null)
				{
					OnFriendModified(player);
				}
			}
			return HandleResult.OK;
		}
		#endregion
	}
}
