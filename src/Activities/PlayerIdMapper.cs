/*
 * Keeps the client's picture of clubs: the local player's own club id, name, title, contribution
 * and sign-in state, plus a cache of every club the server has described, keyed by club id. Server
 * replies and notices come in through the Handle methods. Each one updates the cache and the local
 * fields, may post a chat line or popup, and then fires the registered callbacks so listeners can
 * redraw. Some handlers send follow-up requests through RequestSender. One shared instance is
 * reached through GetInstance, and LoadConfig fills the config, strings and per-title operation
 * sets that the handlers and getters read.
 */
using System;
using System.Text;
using System.Collections.Generic;

using UnityEngine;
using Gameplay;
using ActivityControllers;
using ListItems;
using DanceGame;

namespace Activities
{
	public class PlayerIdMapper
	{
		/// <summary>
		/// Callback shape used only by roleFactionChanged. Every call passes the role id, the old
		/// club id and old name, then the new club id and new name.
		/// </summary>
		public delegate void RoleFactionChangedHandler<T1, T2, T3, T4, T5>(T1 p0, T2 p1, T3 p2, T4 p3, T5 p4);
		public delegate void FactionIdHandler(long param);

		/// <summary>
		/// Club id that means no club. IsNoFaction treats every id at or below zero the same way,
		/// so 0 also counts as no club.
		/// </summary>
		public const long InvalidFactionId = -1L;
		public const string Sentinel = "\x01";

		/// <summary>
		/// The local player's club id, or InvalidFactionId when in no club. It is set on create,
		/// join, info update and role info, and cleared on leave, dismiss and reset.
		/// </summary>
		private long factionId = InvalidFactionId;
		/// <summary>
		/// Number of applications waiting on the local club. HandleFactionEx replaces it with the
		/// apply list length, HandleInviteResult lowers it by one per answered application, and
		/// joining or resetting sets it to zero.
		/// </summary>
		private int pendingApplyCount = 0;
		private int factionLevel = -1;
		/// <summary>
		/// Server time of the last sign-in, and the number of sign-ins. HasSignedInToday splits
		/// signInTime into 86400-unit buckets.
		/// </summary>
		private int signInTime = 0;
		private int signInTimes = 0;
		private int rankPosition = 0;
		private int selfContribution = 0;
		/// <summary>
		/// Per-title operation sets built by LoadConfig, indexed by (int)ClubTitle. A null slot
		/// means the config gave that title no operations.
		/// </summary>
		private HashSet<Metadata.ClubOperation>[] titlePowers = null;
		private HashSet<Metadata.ClubManageOperation>[] titleManagePowers = null;
		/// <summary>
		/// Invitations and applications addressed to the local player. HandleRoleFactionEx replaces
		/// them wholesale, and GetInvites and GetApplies hand out these same list objects.
		/// </summary>
		private List<LANRAREL.Rpcdata.RoleFactionInvite> invites = new List<LANRAREL.Rpcdata.RoleFactionInvite>();
		private List<LANRAREL.Rpcdata.RoleFactionApply> applies = new List<LANRAREL.Rpcdata.RoleFactionApply>();
		private Metadata.ClubTitle selfTitle;
		private string factionName = null;
		private string factionSimpleName = null;
		/// <summary>
		/// Cache of every club the server has described, keyed by club id. ClubInfo.GetOrCreate
		/// adds an entry on each miss, so even read-only lookups through it grow the cache. Entries
		/// are dropped only by HandleDismiss and PruneStaleFactions.
		/// </summary>
		private Dictionary<long, ClubInfo> factions = new Dictionary<long, ClubInfo>();
		private Metadata.ClubConfig config = null;
		private Metadata.ClubString strings = null;
		/// <summary>
		/// The callback fields below are multicast delegates filled by the Add/Remove pairs. A
		/// delegate with no subscribers is null, which is why every call site checks for null
		/// before invoking.
		/// </summary>
		private FactionIdHandler factionChanged = null;
		private System.Action<int> nameModifyResult = null;
		private System.Action<int> titleModifyResult = null;
		private System.Action<int> createResult = null;
		private RoleFactionChangedHandler<long, long, string, long, string> roleFactionChanged = null;
		private System.Action<long, Metadata.ClubTitle, Metadata.ClubTitle> titleChanged = null;
		private System.Action<long, long> contributionChanged = null;
		private System.Action<long, long, int, int> memberMoved = null;
		private System.Action dismissed = null;
		private System.Action signInChanged = null;
		private System.Action appliesChanged = null;
		private System.Action<long, string, byte> inviteResult = null;
		private System.Action<long, string, byte> applyResult = null;
		private System.Action<List<LANRAREL.Rpcdata.GRoleFactionInvite>> roleInvitesReceived = null;
		private System.Action<List<LANRAREL.Rpcdata.GRoleFactionApply>> roleAppliesReceived = null;
		private System.Action<List<LANRAREL.Rpcdata.GFactionApply>> factionAppliesReceived = null;
		private System.Action<List<LANRAREL.Rpcdata.GFactionInvite>> factionInvitesReceived = null;
		private System.Action<int, LANRAREL.Rpcdata.MemberInfo> memberAdded = null;
		private System.Action<long, long> memberRemoved = null;
		private FactionIdHandler membersLoaded = null;
		private System.Action<int, int, List<LANRAREL.Rpcdata.FactionInfoBrief>> factionPageReceived = null;
		private System.Action<long> formerNamesReceived = null;
		private System.Action<LANRAREL.FactionQuery_Re> queryResult = null;
		/// <summary>
		/// Read once by HandleJoinNotify to pick the icon message for the local player's join, then
		/// cleared there.
		/// </summary>
		private bool autoJoin = false;

		/// <summary>
		/// Lets LoadConfig skip its body once a ClubConfig has been found. It stays false if
		/// Metadata.Config yields no ClubConfig, so a later call tries again.
		/// </summary>
		private static bool configLoaded = false;
		/// <summary>
		/// Created when the type is initialised; GetInstance still checks it for null before
		/// returning it.
		/// </summary>
		private static PlayerIdMapper instance = new PlayerIdMapper();

		public PlayerIdMapper()
		{
		}

		// Each callback has an Add/Remove pair named after its event.

		/// <summary>Club data changed (info, list, query, upgrade, ...); the argument is the club id.</summary>
		public void AddFactionChanged(FactionIdHandler handler)
		{
			this.factionChanged += handler;
		}

		public void RemoveFactionChanged(FactionIdHandler handler)
		{
			this.factionChanged -= handler;
		}

		/// <summary>A details reply carried the member list of that club.</summary>
		public void AddMembersLoaded(FactionIdHandler handler)
		{
			this.membersLoaded += handler;
		}

		public void RemoveMembersLoaded(FactionIdHandler handler)
		{
			this.membersLoaded -= handler;
		}

		/// <summary>A role joined or left a club: role id, new club id and name, old club id and name.</summary>
		public void AddRoleFactionChanged(RoleFactionChangedHandler<long, long, string, long, string> handler)
		{
			this.roleFactionChanged += handler;
		}

		public void RemoveRoleFactionChanged(RoleFactionChangedHandler<long, long, string, long, string> handler)
		{
			this.roleFactionChanged -= handler;
		}

		/// <summary>A page of the club list: page, total clubs, the page's clubs (null on failure).</summary>
		public void AddClubListHandler(System.Action<int, int, List<LANRAREL.Rpcdata.FactionInfoBrief>> handler)
		{
			this.factionPageReceived += handler;
		}

		public void RemoveClubListHandler(System.Action<int, int, List<LANRAREL.Rpcdata.FactionInfoBrief>> handler)
		{
			this.factionPageReceived -= handler;
		}

		/// <summary>The raw reply of a club search.</summary>
		public void AddQueryResultHandler(System.Action<LANRAREL.FactionQuery_Re> handler)
		{
			this.queryResult += handler;
		}

		public void RemoveQueryResultHandler(System.Action<LANRAREL.FactionQuery_Re> handler)
		{
			this.queryResult -= handler;
		}

		/// <summary>The retcode of creating a club.</summary>
		public void AddCreateResultHandler(System.Action<int> handler)
		{
			this.createResult += handler;
		}

		public void RemoveCreateResultHandler(System.Action<int> handler)
		{
			this.createResult -= handler;
		}

		/// <summary>The retcode of renaming the club.</summary>
		public void AddRenameResultHandler(System.Action<int> handler)
		{
			this.nameModifyResult += handler;
		}

		public void RemoveRenameResultHandler(System.Action<int> handler)
		{
			this.nameModifyResult -= handler;
		}

		/// <summary>The retcode of renaming the club titles.</summary>
		public void AddTitleModifyResultHandler(System.Action<int> handler)
		{
			this.titleModifyResult += handler;
		}

		public void RemoveTitleModifyResultHandler(System.Action<int> handler)
		{
			this.titleModifyResult -= handler;
		}

		/// <summary>A member's title changed: role id, old title, new title.</summary>
		public void AddTitleChangeHandler(System.Action<long, Metadata.ClubTitle, Metadata.ClubTitle> handler)
		{
			this.titleChanged += handler;
		}

		public void RemoveTitleChangeHandler(System.Action<long, Metadata.ClubTitle, Metadata.ClubTitle> handler)
		{
			this.titleChanged -= handler;
		}

		/// <summary>A member's contribution changed: role id, the total before.</summary>
		public void AddDonateHandler(System.Action<long, long> handler)
		{
			this.contributionChanged += handler;
		}

		public void RemoveDonateHandler(System.Action<long, long> handler)
		{
			this.contributionChanged -= handler;
		}

		/// <summary>A member joined the cached list at that index.</summary>
		public void AddMemberAddedHandler(System.Action<int, LANRAREL.Rpcdata.MemberInfo> handler)
		{
			this.memberAdded += handler;
		}

		public void RemoveMemberAddedHandler(System.Action<int, LANRAREL.Rpcdata.MemberInfo> handler)
		{
			this.memberAdded -= handler;
		}

		/// <summary>A member left: role id, club id.</summary>
		public void AddMemberRemovedHandler(System.Action<long, long> handler)
		{
			this.memberRemoved += handler;
		}

		public void RemoveMemberRemovedHandler(System.Action<long, long> handler)
		{
			this.memberRemoved -= handler;
		}

		/// <summary>A member's row moved: role id, club id, old index, new index.</summary>
		public void AddMemberMovedHandler(System.Action<long, long, int, int> handler)
		{
			this.memberMoved += handler;
		}

		public void RemoveMemberMovedHandler(System.Action<long, long, int, int> handler)
		{
			this.memberMoved -= handler;
		}

		/// <summary>An application was answered: 0, applicant name, the answer flag.</summary>
		public void AddApplyOperateHandler(System.Action<long, string, byte> handler)
		{
			this.inviteResult += handler;
		}

		public void RemoveApplyOperateHandler(System.Action<long, string, byte> handler)
		{
			this.inviteResult -= handler;
		}

		public void AddInviteNotify(System.Action<long, string, byte> handler)
		{
			this.applyResult += handler;
		}

		public void RemoveInviteNotify(System.Action<long, string, byte> handler)
		{
			this.applyResult -= handler;
		}

		public void AddAppliesChanged(System.Action<List<LANRAREL.Rpcdata.GRoleFactionInvite>> handler)
		{
			this.roleInvitesReceived += handler;
		}

		public void RemoveAppliesChanged(System.Action<List<LANRAREL.Rpcdata.GRoleFactionInvite>> handler)
		{
			this.roleInvitesReceived -= handler;
		}

		public void AddAppliesChanged(System.Action<List<LANRAREL.Rpcdata.GRoleFactionApply>> handler)
		{
			this.roleAppliesReceived += handler;
		}

		public void RemoveAppliesChanged(System.Action<List<LANRAREL.Rpcdata.GRoleFactionApply>> handler)
		{
			this.roleAppliesReceived -= handler;
		}

		/// <summary>The applications to the local player's club.</summary>
		public void AddApplyListHandler(System.Action<List<LANRAREL.Rpcdata.GFactionApply>> handler)
		{
			this.factionAppliesReceived += handler;
		}

		public void RemoveApplyListHandler(System.Action<List<LANRAREL.Rpcdata.GFactionApply>> handler)
		{
			this.factionAppliesReceived -= handler;
		}

		/// <summary>The invitations the local player's club sent.</summary>
		public void AddInviteListHandler(System.Action<List<LANRAREL.Rpcdata.GFactionInvite>> handler)
		{
			this.factionInvitesReceived += handler;
		}

		public void RemoveInviteListHandler(System.Action<List<LANRAREL.Rpcdata.GFactionInvite>> handler)
		{
			this.factionInvitesReceived -= handler;
		}

		/// <summary>The pending application count changed.</summary>
		public void AddAppliesChangedHandler(System.Action handler)
		{
			this.appliesChanged += handler;
		}

		public void RemoveAppliesChangedHandler(System.Action handler)
		{
			this.appliesChanged -= handler;
		}

		/// <summary>The local player's sign-in state changed.</summary>
		public void AddSignInHandler(System.Action handler)
		{
			this.signInChanged += handler;
		}

		public void RemoveSignInHandler(System.Action handler)
		{
			this.signInChanged -= handler;
		}

		/// <summary>The local player's club was dismissed.</summary>
		public void AddDismissedHandler(System.Action handler)
		{
			this.dismissed += handler;
		}

		public void RemoveDismissedHandler(System.Action handler)
		{
			this.dismissed -= handler;
		}

		/// <summary>The former names of a club arrived; the argument is the club id.</summary>
		public void AddNameChangedHandler(System.Action<long> handler)
		{
			this.formerNamesReceived += handler;
		}

		public void RemoveNameChangedHandler(System.Action<long> handler)
		{
			this.formerNamesReceived -= handler;
		}

		/// <summary>
		/// Handles the reply to creating a club. On success, every cached club loses its applied
		/// flag and is reported through factionChanged, whether or not its flag flipped. The local
		/// player becomes Master of the new club, whose record is seeded locally. createResult gets
		/// the retcode whether or not the request succeeded.
		/// </summary>
		public void HandleFactionCreate(LANRAREL.IO.Protocol rpc)
		{
			Debug.Log("OnFactionCreateRe");
			LANRAREL.FactionCreate_Re re = rpc as LANRAREL.FactionCreate_Re;
			if (re.retcode == 0)
			{
				foreach (var pair in this.factions)
				{
					if (pair.Value.IsJoined())
					{
						pair.Value.SetJoined(false);
					}
					if (null != this.factionChanged)
					{
						this.factionChanged(pair.Key);
					}
				}
				
				// Captured before the fields are overwritten, so roleFactionChanged can report the
				// old id and name ahead of the new ones.
				long originaldiff = this.factionId;
				string originalname = this.factionName;
				
				this.factionId = re.factionid;
				this.factionName = re.factionname.ToString();
				this.factionSimpleName = re.factionsimplename.ToString();
				this.rankPosition = 0;
				this.SetCurrentTitle(Metadata.ClubTitle.Master);
				this.selfContribution = 0;
				
				// The new record is filled locally instead of waiting for a details reply: level
				// 1, one member, no money, the local player as master, and the creation time taken
				// from the client's server clock.
				ClubInfo newDiff = ClubInfo.GetOrCreate(re.factionid, this.factions);
				newDiff.FactionName = re.factionname.ToString();
				newDiff.SimpleName = re.factionsimplename.ToString();
				newDiff.AbdicateId = 0L;
				newDiff.AbdicateTime = 0;
				newDiff.CreateTime = Game.Instance.CurrentTimeServer;
				newDiff.Money = 0;
				newDiff.Level = 1;
				newDiff.Population = 1;
				newDiff.MasterName = LocalPlayer.GetInstance().DisplayName();
				newDiff.MasterGender = LocalPlayer.GetInstance().CurrentGender();
				newDiff.MasterRoleId = LocalPlayer.GetInstance().GetId();
				newDiff.MarkUpdated();
				if (null != this.factionChanged)
				{
					this.factionChanged(this.factionId);
				}
				if (null != this.roleFactionChanged)
				{
					this.roleFactionChanged(LocalPlayer.GetInstance().GetId(), originaldiff, originalname, this.factionId, this.factionName);
				}
			}
			if (null != this.createResult)
			{
				this.createResult(re.retcode);
			}
		}

		/// <summary>
		/// Handles the reply to answering an application. Flags 0 and 1 are the answers that touch
		/// pendingApplyCount. On success the count drops by one and inviteResult gets 0, the
		/// applicant name and the flag. On failure the count is left alone and SendFactionEx is
		/// sent; HandleFactionEx sets the count from a full apply list.
		/// </summary>
		public void HandleInviteResult(LANRAREL.IO.Protocol rpc)
		{
			Debug.Log("OnFactionInviteRe");
			LANRAREL.FactionInvite_Re re = rpc as LANRAREL.FactionInvite_Re;
			if (re.retcode == 0)
			{
				if (re.flag == 1 || re.flag == 0)
				{
					--this.pendingApplyCount;
				}
				if (null != this.inviteResult)
				{
					this.inviteResult(0, re.inviteename.ToString(), (byte)re.flag);
				}
			}
			else if (re.flag == 1 || re.flag == 0)
			{
				RequestSender.SendFactionEx();
			}
		}

		/// <summary>
		/// Handles a club details reply. The cached record is overwritten field by field and its
		/// officer titles are rebuilt. The member list is replaced only when the reply carries
		/// members, so a reply without them keeps an earlier list. If the club is the local
		/// player's, its level and names are copied to the local fields.
		/// </summary>
		public void HandleFactionInfo(LANRAREL.IO.Protocol rpc)
		{
			Debug.Log("OnFactionInfoRe");
			LANRAREL.FactionInfo_Re re = rpc as LANRAREL.FactionInfo_Re;
			if (re.retcode == 0)
			{
				ClubInfo diff = ClubInfo.GetOrCreate(re.factionid, this.factions);
				diff.AbdicateId = re.abdicate_id;
				diff.AbdicateTime = re.abdicate_time;
				diff.Announcement = re.announce.ToString();
				diff.Contribution = re.contribution;
				diff.CreateTime = re.createtime;
				diff.FactionId = re.factionid;
				diff.FactionName = re.factionname.ToString();
				diff.SimpleName = re.factionsimplename.ToString();
				diff.Money = re.faction_money;
				diff.Level = re.level;
				diff.LevelRank = re.level_rank;
				diff.LastWeekLevelRank = re.last_week_level_rank;
				diff.MasterRoleId = re.master;
				diff.MasterName = re.mastername.ToString();
				diff.MasterGender = (Metadata.Gender)re.mastergender;
				diff.OfficerTitles.Clear();
				foreach (object obj in re.faction_officer_title_vec)
				{
					LANRAREL.Rpcdata.GFactionOfficerTitle value = obj as LANRAREL.Rpcdata.GFactionOfficerTitle;
					diff.OfficerTitles.Add((Metadata.ClubTitle)(int)value.title_index, value.title_str.ToString());
				}
				if (re.members.Count > 0)
				{
					diff.Members = re.members.ToList();
					// The comparison is negated, so the list runs from the row CompareTo ranks
					// highest down to the lowest. The binary searches in HandleJoinNotify and
					// ResortMember depend on this descending order.
					diff.Members.Sort((LANRAREL.Rpcdata.MemberInfo a, LANRAREL.Rpcdata.MemberInfo b) => { return -a.CompareTo(b); });
				}
				diff.Online = re.online;
				diff.Population = re.population;
				diff.MarkUpdated();
				if (this.factionId == re.factionid)
				{
					this.factionLevel = re.level;
					this.factionName = re.factionname.ToString();
					this.factionSimpleName = re.factionsimplename.ToString();
				}
				// The local player's row, if present, supplies contribution, title and sign-in
				// state. Each changed value fires its own callback, and contributionChanged
				// receives the previous total, not the new one.
				if (re.members.Count > 0)
				{
					for (int i = 0; i < diff.Members.Count; ++i)
					{
						LANRAREL.Rpcdata.MemberInfo info = diff.Members[i];
						if (info.roleid == LocalPlayer.GetInstance().GetId())
						{
							if (this.selfContribution != info.contribution_total)
							{
								long originalc = this.selfContribution;
								this.selfContribution = info.contribution_total;
								if (null != this.contributionChanged)
								{
									this.contributionChanged(LocalPlayer.GetInstance().GetId(), originalc);
								}
							}
							
							if ((int)this.CurrentTitle() != info.title)
							{
								Metadata.ClubTitle origin = this.CurrentTitle();
								this.SetCurrentTitle((Metadata.ClubTitle)info.title);
								if (null != this.titleChanged)
								{
									this.titleChanged(LocalPlayer.GetInstance().GetId(), origin, this.CurrentTitle());
								}
							}
				
							// Both branches store the values; only an actual change in time or
							// count fires signInChanged.
							if (this.signInTime != info.signin_time || this.signInTimes != info.signin_times)
							{
								this.signInTime = info.signin_time;
								this.signInTimes = info.signin_times;
								if (null != this.signInChanged)
								{ this.signInChanged(); }
							}
							else
							{
								this.signInTime = info.signin_time;
								this.signInTimes = info.signin_times;
							}
						}
					}
					// membersLoaded fires only for replies that carried a member list. It fires
					// after the local row sync and before the general factionChanged.
					if (null != this.membersLoaded)
					{
						this.membersLoaded(re.factionid);
					}
				}
				if (null != this.factionChanged)
				{
					this.factionChanged(re.factionid);
				}
			}
		}

		/// <summary>
		/// Handles one page of the club list. Each brief entry updates or creates its cached club
		/// and fires factionChanged for it. The entries are then passed in order to
		/// factionPageReceived, with the page number and total club count. On failure the page
		/// callback still fires, but with null instead of a list, unlike the empty list a
		/// successful page with no clubs gives.
		/// </summary>
		public void HandleFactionList(LANRAREL.IO.Protocol rpc)
		{
			Debug.Log("OnFactionListRe");
			LANRAREL.FactionList_Re re = rpc as LANRAREL.FactionList_Re;
			List<LANRAREL.Rpcdata.FactionInfoBrief> output = new List<LANRAREL.Rpcdata.FactionInfoBrief>();
			if (re.retcode == 0)
			{
				foreach (object obj in re.list)
				{
					LANRAREL.Rpcdata.FactionInfoBrief item = obj as LANRAREL.Rpcdata.FactionInfoBrief;
					ClubInfo diff = ClubInfo.GetOrCreate(item.factionid, this.factions);
					diff.FactionName = item.factionname.ToString();
					diff.SimpleName = item.factionsimplename.ToString();
					diff.Level = item.level;
					diff.LevelRank = item.level_rank;
					diff.MasterGender = (Metadata.Gender)item.mastergender;
					diff.MasterName = item.mastername.ToString();
					diff.Population = item.population;
					diff.ServerId = item.server_id;
					diff.MarkUpdated();
					diff.OfficerTitles.Clear();
					foreach (object obj2 in item.faction_officer_title_vec)
					{
						LANRAREL.Rpcdata.GFactionOfficerTitle titem = obj2 as LANRAREL.Rpcdata.GFactionOfficerTitle;
						diff.OfficerTitles.Add((Metadata.ClubTitle)(int)titem.title_index, titem.title_str.ToString());
					}
					if (this.factionId == item.factionid)
					{
						this.factionLevel = item.level;
						this.factionName = item.factionname.ToString();
						this.factionSimpleName = item.factionsimplename.ToString();
					}
					if (null != this.factionChanged)
					{
						this.factionChanged(item.factionid);
					}
					output.Add(item);
				}
				this.LogFactionList(re.page, re.list);
				if (null != this.factionPageReceived)
				{
					this.factionPageReceived(re.page, re.total_faction_num, output);
				}
			}
			else if (null != this.factionPageReceived)
			{
				this.factionPageReceived(re.page, re.total_faction_num, null);
			}
		}

		/// <summary>
		/// Writes a debug listing of a page, numbering entries as if each page holds ten: page 3,
		/// entry 4 is logged as index 24.
		/// </summary>
		private void LogFactionList(int page, LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.FactionInfoBrief> input)
		{
			StringBuilder sb = new StringBuilder();
			
			for (int i = 0; i < input.Count; ++i)
			{
				LANRAREL.Rpcdata.FactionInfoBrief factionInfo = input[i];
				sb.AppendFormat(
					"index:{0},level_rank:{1},name:{2},level:{3}, master:{4}\r\n",
					(page -1) * 10 + i, factionInfo.level_rank, factionInfo.factionname.ToString(), factionInfo.level, factionInfo.mastername.ToString()
				);
			}
			
			Debug.Log("Recieve Club List Page " + page);
			Debug.Log(sb.ToString());
		}

		/// <summary>
		/// Handles a club search reply. Found clubs update the cache exactly as list pages do. The
		/// raw reply goes to queryResult instead of a built list, and it goes there whether the
		/// search succeeded or failed.
		/// </summary>
		public void HandleFactionQuery(LANRAREL.IO.Protocol rpc)
		{
			LANRAREL.FactionQuery_Re re = rpc as LANRAREL.FactionQuery_Re;
			if (re.retcode == 0)
			{
				foreach (object obj in re.list)
				{
					LANRAREL.Rpcdata.FactionInfoBrief item = obj as LANRAREL.Rpcdata.FactionInfoBrief;
					ClubInfo diff = ClubInfo.GetOrCreate(item.factionid, this.factions);
					diff.FactionName = item.factionname.ToString();
					diff.SimpleName = item.factionsimplename.ToString();
					diff.Level = item.level;
					diff.LevelRank = item.level_rank;
					diff.MasterGender = (Metadata.Gender)item.mastergender;
					diff.MasterName = item.mastername.ToString();
					diff.Population = item.population;
					diff.ServerId = item.server_id;
					diff.MarkUpdated();
					diff.OfficerTitles.Clear();
					foreach (object obj2 in item.faction_officer_title_vec)
					{
						LANRAREL.Rpcdata.GFactionOfficerTitle titem = obj2 as LANRAREL.Rpcdata.GFactionOfficerTitle;
						diff.OfficerTitles.Add((Metadata.ClubTitle)(int)titem.title_index, titem.title_str.ToString());
					}
					if (this.factionId == item.factionid)
					{
						this.factionLevel = item.level;
						this.factionName = item.factionname.ToString();
						this.factionSimpleName = item.factionsimplename.ToString();
					}
					if (null != this.factionChanged)
					{
						this.factionChanged(item.factionid);
					}
				}
				this.LogFactionList(re.page, re.list);
			} 
			if (null != this.queryResult)
			{
				this.queryResult(re);
			}
		}

		/// <summary>
		/// Handles a level-up reply, but only while the local player is in a club. The level is
		/// written to the record under this.factionId, not an id from the reply. A levelupNotify
		/// line formatted with the new level goes to club chat when that string is configured.
		/// </summary>
		public void HandleFactionUpgrade(LANRAREL.IO.Protocol rpc)
		{
			LANRAREL.FactionUpgrade_Re re = rpc as LANRAREL.FactionUpgrade_Re;
			if (re.retcode == 0 && !IsNoFaction(this.factionId))
			{
				ClubInfo diff = ClubInfo.GetOrCreate(this.factionId, this.factions);
				diff.Level = re.level;
				if (null != this.factionChanged)
				{
					this.factionChanged(this.factionId);
				}
				
				{
					string message = this.GetStrings().levelupNotify;
					if (!string.IsNullOrEmpty(message))
					{
						message = string.Format(message, re.level);
						ChatMessenger.AddFactionMessage(message);
					}
				}
			}
		}

		/// <summary>
		/// Handles a change of club master. Both roles must be found by FindMember, or nothing
		/// happens. The chat line depends on who the local player is: the old master, the new
		/// master, or a bystander, each with its own string and arguments.
		/// </summary>
		public void HandleMasterUpdate(LANRAREL.IO.Protocol rpc)
		{
			LANRAREL.FactionMasterUpdateNotify notify = rpc as LANRAREL.FactionMasterUpdateNotify;
			long factionDBId = InvalidFactionId;
			int memberIndex = -1;
			int anotherIndex = -1;
			// factionDBId is shared by both lookups. The first fills in the club id, so the second
			// looks for the new master inside that same club.
			LANRAREL.Rpcdata.MemberInfo oldMaster = this.FindMember(notify.old_master, ref factionDBId, ref memberIndex);
			LANRAREL.Rpcdata.MemberInfo newMaster = this.FindMember(notify.new_master, ref factionDBId, ref anotherIndex);
			
			if (null != oldMaster && null != newMaster)
			{
				// 发送传位提示
				{
					string promoteMsg = this.GetStrings().masterAbdicateForOther;
					if (notify.old_master == LocalPlayer.GetInstance().GetId())
					{
						promoteMsg = this.GetStrings().masterAbdicateForOldMaster;
						if (!string.IsNullOrEmpty(promoteMsg))
						{
							promoteMsg = string.Format(promoteMsg, newMaster.name.ToString());
						}
					}
					else if (notify.new_master == LocalPlayer.GetInstance().GetId())
					{
						promoteMsg = this.GetStrings().masterAbdicateForTarget;
						if (!string.IsNullOrEmpty(promoteMsg))
						{
							promoteMsg = string.Format(promoteMsg, oldMaster.name.ToString());
						}
					}
					else if (!string.IsNullOrEmpty(promoteMsg))
					{
						promoteMsg = string.Format(promoteMsg, oldMaster.name.ToString(), newMaster.name.ToString());
					}
					
					if (!string.IsNullOrEmpty(promoteMsg))
					{
						ChatMessenger.AddFactionMessage(promoteMsg);
					}
				}
				
				// The two rows swap titles. Afterwards each row's current title is the other row's
				// previous one, so each titleChanged call passes the other row's value as the old
				// title. For example, the old master is reported as going from Master to the new
				// master's former title.
				byte swapTitle = oldMaster.title;
				oldMaster.title = newMaster.title;
				newMaster.title = swapTitle;

				if (null != this.titleChanged)
				{
					this.titleChanged(oldMaster.roleid, (Metadata.ClubTitle)newMaster.title, (Metadata.ClubTitle)oldMaster.title);
					this.titleChanged(newMaster.roleid, (Metadata.ClubTitle)oldMaster.title, (Metadata.ClubTitle)newMaster.title);
				}
				// A details request for the local club follows, so the member list and master
				// fields are refreshed from the server.
				RequestSender.SendFactionInfo(this.GetFactionId(), 1);
			}
		}

		/// <summary>
		/// Handles the reply to appointing a member. A new title value greater than the current one
		/// is treated as a demotion and any other value as a promotion, so larger ClubTitle values
		/// rank lower. The hint names the title through GetTitleName: against the local club for
		/// the local player, and against the club FindMember found for anyone else.
		/// </summary>
		public void HandleAppoint(LANRAREL.IO.Protocol rpc)
		{
			LANRAREL.FactionAppoint_Re re = rpc as LANRAREL.FactionAppoint_Re;
			if (re.retcode == 0)
			{
				long factionDBId = InvalidFactionId;
				int memberIndex = -1;
				LANRAREL.Rpcdata.MemberInfo callee = this.FindMember(re.candidate, ref factionDBId, ref memberIndex);
				if (null != callee)
				{			
					string hint = string.Empty;
					if (callee.title < re.title)
					{
						if (re.candidate == LocalPlayer.GetInstance().GetId())
						{
							hint = this.GetStrings().demotionHintForTarget;
							if (!string.IsNullOrEmpty(hint))
							{
								hint = string.Format(hint, this.GetTitleName((Metadata.ClubTitle)re.title, this.factionId));
							}
						}
						else
						{
							hint = this.GetStrings().demotionNotifyForOther;
							if (!string.IsNullOrEmpty(hint))
							{
								hint = string.Format(hint, callee.name.ToString(), this.GetTitleName((Metadata.ClubTitle)re.title, factionDBId));
							}
						}
					}
					else
					{
						if (re.candidate == LocalPlayer.GetInstance().GetId())
						{
							hint = this.GetStrings().promotionHintForTarget;
							if (!string.IsNullOrEmpty(hint))
							{
								hint = string.Format(hint, this.GetTitleName((Metadata.ClubTitle)re.title, this.factionId));
							}
						}
						else
						{
							hint = this.GetStrings().promotionHintForOther;
							if (!string.IsNullOrEmpty(hint))
							{
								hint = string.Format(hint, callee.name.ToString(), this.GetTitleName((Metadata.ClubTitle)re.title, factionDBId));
							}
						}
					}

					// The row's title is written before ResortMember runs, because the resort
					// compares rows as they now stand. The local selfTitle is kept in step when
					// the appointee is the local player.
					Metadata.ClubTitle origin = (Metadata.ClubTitle)callee.title;
					callee.title = (byte)re.title;

					if(re.candidate == LocalPlayer.GetInstance().GetId())
					{	// set club title change
						this.SetCurrentTitle((Metadata.ClubTitle)re.title);
					}
					
					// Only a row found inside a loaded member list has an index. A row built by
					// FindMember's scene-player fallback leaves memberIndex at -1, and nothing is
					// moved.
					if (memberIndex >= 0)
					{
						ClubInfo item = ClubInfo.GetOrCreate(factionDBId, this.factions);
						if (null != item.Members && item.Members.Count > memberIndex)	// order in list change
						{
							// ResortMember returns the row's new index, which equals the old one
							// when the row stayed put; memberMoved fires with both either way.
							int newMemberIndex = item.ResortMember(memberIndex);
							if (null != this.memberMoved)
							{
								this.memberMoved(re.candidate, factionDBId, memberIndex, newMemberIndex);
							}
						}
					}
					
					if(null != this.titleChanged)
					{
						this.titleChanged(re.candidate, origin, (Metadata.ClubTitle)re.title);
					}
					
					Debug.Log("hint:" + hint);
					if(!string.IsNullOrEmpty(hint))
					{
						ChatMessenger.AddFactionMessage(hint);
					}
				}
			}
		}

		/// <summary>
		/// Handles a donation notice. The donor's running total rises by the notice amount. For the
		/// local player the base is selfContribution; for anyone else it is the member row. The
		/// club total rises too. If the row's total changed, ResortMember may move it, and
		/// memberMoved fires only when the index really changed.
		/// </summary>
		public void HandleContributeNotify(LANRAREL.IO.Protocol rpc)
		{
			LANRAREL.FactionContributeNotify notify = rpc as LANRAREL.FactionContributeNotify;
			long factionRecordId = InvalidFactionId;
			int memberIndex = -1;
			LANRAREL.Rpcdata.MemberInfo member = this.FindMember(notify.roleid, ref factionRecordId, ref memberIndex);
			int originalContribution = 0;
			if (notify.roleid == LocalPlayer.GetInstance().GetId())
			{
				originalContribution = this.selfContribution;
				this.selfContribution += notify.contribute;
			}
			else if (null != member)
			{
				originalContribution = member.contribution_total;
			}

			if (null != member)
			{
				member.contribution_total = originalContribution + notify.contribute;
			}
			
			ClubInfo faction = ClubInfo.GetOrCreate(factionRecordId, this.factions);
			faction.Contribution += notify.contribute;

			int recalculatedIndex = memberIndex;
			if (null != member && originalContribution != member.contribution_total)
			{
				recalculatedIndex = faction.ResortMember(memberIndex);
			}
			
			{
				// The chat line names the donor, the donation method and the amount. A flag past
				// the end of the configured contribute_method list prints as undefined instead of
				// indexing out of range.
				string value = this.GetStrings().contribute_hint;
				if (null != value)
				{
					value = string.Format(value,
						notify.rolename.ToString(), this.GetStrings().contribute_method.Length > notify.flag ?
						this.GetStrings().contribute_method[notify.flag] : "undefined", notify.contribute);
					ChatMessenger.AddFactionMessage(value);
				}
			}
			
			// contributionChanged receives the total from before this donation, the same
			// convention the other handlers use.
			if (null != this.contributionChanged)
			{
				this.contributionChanged(notify.roleid, originalContribution);
			}

			if (recalculatedIndex != memberIndex && null != this.memberMoved)
			{
				this.memberMoved(notify.roleid, faction.FactionId, memberIndex, recalculatedIndex);
			}
			
			// factionChanged reports the local player's club, not the donor's, and only while the
			// local player is in one.
			if (null != this.factionChanged && !IsNoFaction(this.factionId))
			{
				this.factionChanged(this.factionId);
			}
		}

		/// <summary>
		/// Handles the local sign-in reply. On success the count rises by one, the time becomes the
		/// current server time, and a popup shows the contribution gained and the new total. On
		/// failure the popup shows the text stored for the retcode.
		/// </summary>
		public void HandleSignIn(LANRAREL.IO.Protocol rpc)
		{
			LANRAREL.FactionSignIn_Re re = rpc as LANRAREL.FactionSignIn_Re;
			if (re.retcode == 0)
			{
				++this.signInTimes;
				this.signInTime = Game.Instance.CurrentTimeServer;
				string str = this.GetStrings().signInSuccessHint;
				str = string.Format(str, re.contribution, re.contribution_total);
				SysMessageController.Popup(str);
				
				if (null != this.signInChanged)
				{
					this.signInChanged();
				}
			}
			else
			{
				SysMessageController.PopupById(re.retcode);
			}
		}

		/// <summary>
		/// Replaces a club's former-name list without checking a retcode, then fires
		/// formerNamesReceived with the club id.
		/// </summary>
		public void HandleFormerNames(LANRAREL.IO.Protocol rpc)
		{
			LANRAREL.GetFactionFormerName_Re re = rpc as LANRAREL.GetFactionFormerName_Re;
			ClubInfo faction = ClubInfo.GetOrCreate(re.faction_id, this.factions);
			faction.FormerNames = re.former_names.ToList();
			
			Debug.Log("OnFactionFormerNameRe for " + re.faction_id + ", count:" + re.former_names.Count);
			if (null != this.formerNamesReceived)
			{
				this.formerNamesReceived(re.faction_id);
			}
		}

		/// <summary>
		/// Handles the reply to claiming a rank award. Each obtained item with a known template
		/// becomes a bracketed color-and-name tag, and items with an amount above one get an X and
		/// the amount appended. The tags are joined with commas, placed into rankAwardSucc, and
		/// shown both as a popup and in club chat.
		/// </summary>
		public void HandleTopRankAward(LANRAREL.IO.Protocol rpc)
		{
			LANRAREL.FactionTopRankAward_Re re = rpc as LANRAREL.FactionTopRankAward_Re;
			if (0 == re.retcode)
			{
				string str = this.GetStrings().rankAwardSucc;
				StringBuilder builder = new StringBuilder();
				foreach (object obj in re.obtain_items)
				{
					LANRAREL.Rpcdata.GPair item = obj as LANRAREL.Rpcdata.GPair;
					int amount = item.value;
					Metadata.IvtrItemTemplate template = Metadata.Template.GetValue(item.key) as Metadata.IvtrItemTemplate;
					if (null != template)
					{
						// "X6" prints the color as six uppercase hex digits, so a name_color of
						// 255 becomes 0000FF.
						string itemInfo = string.Format("[{0}][{1}][-]", template.name_color.ToString("X6"), template.name);
						if (amount > 1)
						{
							builder.AppendFormat("{0}X{1},", itemInfo, amount.ToString());
						}
						else
						{
							builder.AppendFormat("{0},", itemInfo);
						}
					}
				}
				// Every item adds a trailing comma, so cutting the last character turns "A,B,"
				// into "A,B". If no item had a template, the builder is empty and nothing is cut.
				if (builder.Length > 0)
				{
					builder.Remove(builder.Length - 1, 1);
				}
				
				if (!string.IsNullOrEmpty(str))
				{
					str = string.Format(str, builder.ToString());
					SysMessageController.Popup(str);
					ChatMessenger.AddFactionMessage(str);
				}
			}
			else
			{
				SysMessageController.PopupById(re.retcode);
			}
		}

		/// <summary>
		/// Handles the invitations and applications addressed to the local player. Invite icon
		/// messages are all removed and then rebuilt, one per invitation, so repeated replies do
		/// not pile up duplicates. The joined flag on cached clubs, which here marks an outstanding
		/// application, is brought in line with the set of applied club ids.
		/// </summary>
		public void HandleRoleFactionEx(LANRAREL.IO.Protocol rpc)
		{
			Debug.Log("OnRoleFactionExRe");
			LANRAREL.RoleFactionEx_Re re = rpc as LANRAREL.RoleFactionEx_Re;
			this.invites = re.invite_factions.ToList();
			this.applies = re.apply_factions.ToList();
			
			// Only invite-type club messages are cleared here; application and other types stay.
			LeftMessageIconController.RemoveMessages(delegate (LeftMessage message) {
				return message is LeftMessage.ClubMessage2 && (message as LeftMessage.ClubMessage2).ClubEventType == LeftMessage.ClubMessage2.Type.Invite;
			});
			
			foreach (LANRAREL.Rpcdata.RoleFactionInvite rfi in this.invites)
			{
				LeftMessage.ClubMessage2 msg = new LeftMessage.ClubMessage2();
				msg.ClubId = rfi.factionid;
				msg.ClubName = rfi.factionname.ToString();
				msg.InviterName = string.Empty;
				LeftMessageIconController.AddMessage(msg);
			}
			
			// Once the loop below runs, the set holds only ids whose cached flag was already true
			// and ids with no cached club, because ids whose flag was just turned on are removed.
			// The last loop writes the apply record's name and population into those remaining
			// clubs and marks them joined.
			HashSet<long> factionIds = this.applies.MapTo<LANRAREL.Rpcdata.RoleFactionApply, long>((item) => { return item.factionid; }).ToHashSet<long>();
			foreach (var pair in this.factions)
			{
				if (null != pair.Value && pair.Value.IsJoined() != factionIds.Contains(pair.Key))
				{
					pair.Value.SetJoined(factionIds.Contains(pair.Key));
					if (null != this.factionChanged)
					{
						this.factionChanged(pair.Key);
					}
					factionIds.Remove(pair.Key);
				}
			}
			
			foreach (LANRAREL.Rpcdata.RoleFactionApply rfa in this.applies)
			{
				if (factionIds.Contains(rfa.factionid))
				{
					ClubInfo diff = ClubInfo.GetOrCreate(rfa.factionid, this.factions);
					diff.FactionId = rfa.factionid;
					diff.FactionName = rfa.factionname.ToString();
					diff.Population = rfa.faction_population;
					diff.SetJoined(true);
				}
			}
			
			if (null != this.appliesChanged)
			{
				this.appliesChanged();
			}
		}

		/// <summary>
		/// Handles the local club's sent invitations and received applications. pendingApplyCount
		/// is reset to the number of applications, and both lists go to their callbacks. The
		/// application icon is always removed, then added back only when applications exist and the
		/// local title has ManageApply.
		/// </summary>
		public void HandleFactionEx(LANRAREL.IO.Protocol rpc)
		{
			Debug.Log("OnFactionExRe");
			LANRAREL.FactionEx_Re re = rpc as LANRAREL.FactionEx_Re;
			List<LANRAREL.Rpcdata.GFactionInvite> factioninvitelist = re.invite_vec.ToList();
			List<LANRAREL.Rpcdata.GFactionApply> factionapplylist = re.apply_vec.ToList();
			this.pendingApplyCount = factionapplylist.Count;
			
			if (null != this.factionInvitesReceived)
			{
				this.factionInvitesReceived(factioninvitelist);
			}
			
			if (null != this.factionAppliesReceived)
			{
				this.factionAppliesReceived(factionapplylist);
			}
			
			LeftMessageIconController.RemoveMessages(delegate (LeftMessage message) {
				return message is LeftMessage.ClubMessage2 && (message as LeftMessage.ClubMessage2).ClubEventType == LeftMessage.ClubMessage2.Type.Apply;
			});
			// GetTitleManagePowers reads the raw config arrays, not the sets LoadConfig built. It
			// returns an empty array for an unconfigured title, so ToHashSet always runs on a
			// non-null array.
			if (factionapplylist.Count > 0 && this.GetTitleManagePowers(this.CurrentTitle()).ToHashSet().Contains(Metadata.ClubManageOperation.ManageApply))
			{
				Debug.Log("Added Faction Apply");
				LeftMessage.ClubMessage2 msg = new LeftMessage.ClubMessage2();
				msg.ClubId = this.factionId;
				msg.ClubEventType = LeftMessage.ClubMessage2.Type.Apply;
				LeftMessageIconController.AddMessage(msg);
			}
		}

		/// <summary>
		/// Handles the reply to expelling a member. It builds a leave reply carrying only the
		/// expellee's id and name and passes it to ApplyLeave, which does all the cache and
		/// callback work. No chat line is posted here.
		/// </summary>
		public void HandleExpel(LANRAREL.IO.Protocol rpc)
		{
			Debug.Log("OnFactionExpelRe");
			LANRAREL.FactionExpel_Re re = rpc as LANRAREL.FactionExpel_Re;
			LANRAREL.FactionLeave_Re round = new LANRAREL.FactionLeave_Re();
			round.roleid = re.expellee;
			round.rolename = re.expellee_name;
			if (re.retcode == 0)
			{
				this.ApplyLeave(round);
			}
		}

		/// <summary>
		/// Handles a leave reply or notice. The chat line uses the local club name when the local
		/// player left, and the leaver's name otherwise. It is posted before ApplyLeave, which
		/// would clear the local club name.
		/// </summary>
		public void HandleLeave(LANRAREL.IO.Protocol rpc)
		{
			Debug.Log("OnFactionLeaveRe");
			LANRAREL.FactionLeave_Re re = rpc as LANRAREL.FactionLeave_Re;
			if (0 == re.retcode)
			{
				string leaveClubHint = this.GetStrings().leaveClubNotifySelf;
				if (re.roleid != LocalPlayer.GetInstance().GetId())
				{
					leaveClubHint = this.GetStrings().leaveClubNotifyOther;
					if (!string.IsNullOrEmpty(leaveClubHint))
					{
						leaveClubHint = string.Format(leaveClubHint, re.rolename.ToString());
					}
				}
				else
				{
					if (!string.IsNullOrEmpty(leaveClubHint))
					{
						leaveClubHint = string.Format(leaveClubHint, this.GetFactionName());
					}
				}
				
				if (!string.IsNullOrEmpty(leaveClubHint))
				{
					ChatMessenger.AddFactionMessage(leaveClubHint);
				}
				this.ApplyLeave(re);
			}
		}

		/// <summary>
		/// Handles a refused application. The club's applied flag is cleared and the first matching
		/// entry is removed from applies. Then appliesChanged and factionChanged fire, and a system
		/// chat line names the club.
		/// </summary>
		public void HandleApplyDeny(LANRAREL.IO.Protocol rpc)
		{
			Debug.Log("OnFactionApplyDenyNotify");
			LANRAREL.FactionApplyDenyNotify notify = rpc as LANRAREL.FactionApplyDenyNotify;
			
			ClubInfo faction = ClubInfo.GetOrCreate(notify.factionid, this.factions);
			faction.SetJoined(false);

			for (int i = 0; i < this.applies.Count; ++i)
			{
				if (this.applies[i].factionid == notify.factionid)
				{
					this.applies.RemoveAt(i);
					break;
				}
			}
			if (null != this.appliesChanged)
			{
				this.appliesChanged();
			}
			
			if (null != this.factionChanged)
			{
				this.factionChanged(notify.factionid);
			}
			
			{
				string value = this.GetStrings().denyApplyHint;
				if (!string.IsNullOrEmpty(value))
				{
					value = string.Format(value, notify.factionname.ToString());
					ChatMessenger.AddSystemMessage(value);
				}
			}
		}

		/// <summary>
		/// Shared by HandleLeave and HandleExpel. FindMember runs first, while the local club id is
		/// still set, to get the leaver's club and row index. When the local player leaves, the
		/// own-club fields are cleared, every club icon message is removed, and every applied flag
		/// is cleared. If a row was found, it is removed, the population drops, and the club may
		/// lose its master id.
		/// </summary>
		private void ApplyLeave(LANRAREL.FactionLeave_Re re)
		{
			if (0 == re.retcode)
			{
				long originalId = InvalidFactionId;
				string originalName = null;
				int memberIndex = -1;
				long diffCont = 0;
				LANRAREL.Rpcdata.MemberInfo info = this.FindMember(re.roleid, ref originalId, ref memberIndex);
				if (re.roleid == LocalPlayer.GetInstance().GetId())
				{
					originalId = this.factionId;
					originalName = this.factionName;
					this.factionId = InvalidFactionId;
					this.factionLevel = -1;
					this.factionName = string.Empty;
					this.factionSimpleName = string.Empty;
					diffCont = this.selfContribution;
					this.rankPosition = 0;
					this.selfContribution = 0;
					
					LeftMessageIconController.RemoveMessages(delegate(LeftMessage input) {
						return input is LeftMessage.ClubMessage2;
					});
					
					foreach (var pair in this.factions)
					{
						if (pair.Value.IsJoined())
						{
							pair.Value.SetJoined(false);
							// The club just left is skipped here; it gets its own factionChanged
							// below once the leaver's row has been handled.
							if (null != this.factionChanged && pair.Key != originalId)
							{
								this.factionChanged(pair.Key);
							}
						}
					}
				}
				if (null != info)
				{
					// diffCont ends as the found row's total. If no row was found, it is the old
					// selfContribution for the local player and 0 for anyone else.
					diffCont = info.contribution_total;
					ClubInfo faction = ClubInfo.GetOrCreate(originalId, this.factions);
					if (null != faction.Members && memberIndex >= 0 && memberIndex < faction.Members.Count)
					{
						faction.Members.RemoveAt(memberIndex);
					}
					--faction.Population;
					if (!string.IsNullOrEmpty(faction.FactionName))
					{
						originalName = faction.FactionName;
					}
					// When the master leaves, MasterRoleId becomes 0 and a details request is
					// sent, so the new master comes from the server.
					if (faction.MasterRoleId == re.roleid)
					{
						faction.MasterRoleId = 0L;
						RequestSender.SendFactionInfo(originalId, 1);
					}
					if (null != this.factionChanged)
					{
						this.factionChanged(originalId);
					}
				}
				// memberRemoved needs a real club id. For another role that FindMember could not
				// place, originalId is still InvalidFactionId, so the callback is skipped.
				if (null != this.memberRemoved && !IsNoFaction(originalId))
				{
					this.memberRemoved(re.roleid, originalId);
				}
				
				if (null != this.roleFactionChanged)
				{
					// The new club id is passed as -1 and the new name as empty, in the
					// old-then-new order every roleFactionChanged call uses.
					this.roleFactionChanged(re.roleid, originalId, originalName, -1, string.Empty);
				}

				if (null != this.contributionChanged)
				{
					this.contributionChanged(re.roleid, diffCont);
				}
			}
		}

		/// <summary>
		/// Handles the reply to dismissing the local club. dismissed fires first, while the local
		/// fields still hold the old values. Then they are cleared and roleFactionChanged reports
		/// the move to no club. The cache entry is removed only after that, so handlers of that
		/// call can still read the club.
		/// </summary>
		public void HandleDismiss(LANRAREL.IO.Protocol rpc)
		{
			Debug.Log("OnFactionDismissRe");
			LANRAREL.FactionDismiss_Re re = rpc as LANRAREL.FactionDismiss_Re;
			if (0 == re.retcode)
			{
				if(null != this.dismissed)
				{
					this.dismissed();
				}
				long originalId = this.factionId;
				string originalName = this.factionName;
				this.factionId = InvalidFactionId;
				this.factionLevel = -1;
				this.factionName = string.Empty;
				this.factionSimpleName = string.Empty;
				this.rankPosition = 0;
				this.selfContribution = 0;
				
				if (null != this.roleFactionChanged)
				{
					this.roleFactionChanged(LocalPlayer.GetInstance().GetId(), originalId, originalName, this.factionId, this.factionName);
				}
				this.factions.Remove(originalId);
			}
		}

		/// <summary>
		/// Stores the local player's rank position and reuses contributionChanged to announce it,
		/// with the current contribution as the second argument.
		/// </summary>
		public void SetRank(int period)
		{
			this.rankPosition = period;
			if (null != this.contributionChanged)
			{
				this.contributionChanged(LocalPlayer.GetInstance().GetId(), this.selfContribution);
			}
		}

		/// <summary>
		/// Handles a room-wide title rename broadcast for clubs other than the local one;
		/// broadcasts about the local club are ignored here. The club's officer titles are rebuilt,
		/// and a system chat line lists every title name.
		/// </summary>
		public void HandleRoomTitleNameBroadcast(LANRAREL.Command command)
		{
			LANRAREL.RoomBroadCastFactionModifyTitleName broadcast = command as LANRAREL.RoomBroadCastFactionModifyTitleName;
			if (broadcast.factionid != this.GetFactionId())
			{
				ClubInfo diff = ClubInfo.GetOrCreate(broadcast.factionid, this.factions);
				diff.OfficerTitles.Clear();
				foreach (object obj in broadcast.faction_officer_title_vec)
				{
					LANRAREL.Rpcdata.GFactionOfficerTitle item = obj as LANRAREL.Rpcdata.GFactionOfficerTitle;
					diff.OfficerTitles.Add((Metadata.ClubTitle)(int)item.title_index, item.title_str.ToString());
				}
				if (null != this.factionChanged)
				{
					this.factionChanged(broadcast.factionid);
				}
				{
					string value = this.GetStrings().modifyTitleNotifyOther;
					if (!string.IsNullOrEmpty(value))
					{
						// There is one slot per title except the first enum value, and title_index
						// n goes into slot n-1. Slots the broadcast leaves empty get the default
						// name of title n. If ClubTitle had four values there would be three
						// slots, and a broadcast naming only index 2 would fill slot 1 and use
						// defaults for titles 1 and 3.
						string[] titles = new string[Enum.GetValues(typeof(Metadata.ClubTitle)).Length - 1];
						foreach (object obj in broadcast.faction_officer_title_vec)
						{
							LANRAREL.Rpcdata.GFactionOfficerTitle item = obj as LANRAREL.Rpcdata.GFactionOfficerTitle;
							if (item.title_index <= titles.Length)
							{
								titles[item.title_index - 1] = item.title_str.ToString();
							}
						}
						for (int i = 0; i < titles.Length; ++i)
						{
							if (null == titles[i])
							{
								titles[i] = this.GetDefaultTitleName((Metadata.ClubTitle)(i + 1));
							}
						}
						value = string.Format(value, diff.FactionName, string.Join(",", titles));
						ChatMessenger.AddSystemMessage(value);
					}
				}
			}
		}

		/// <summary>
		/// Handles a title rename broadcast to club members. It works like the room version but
		/// accepts any club id, the local one included, and the title list goes to club chat
		/// instead of system chat.
		/// </summary>
		public void HandleTitleNameBroadcast(LANRAREL.IO.Protocol rpc)
		{
			LANRAREL.BroadCastFactionModifyTitleName broadcast = rpc as LANRAREL.BroadCastFactionModifyTitleName;
			
			ClubInfo diff = ClubInfo.GetOrCreate(broadcast.factionid, this.factions);
			diff.OfficerTitles.Clear();
			foreach (object obj in broadcast.faction_officer_title_vec)
			{
				LANRAREL.Rpcdata.GFactionOfficerTitle item = obj as LANRAREL.Rpcdata.GFactionOfficerTitle;
				diff.OfficerTitles.Add((Metadata.ClubTitle)(int)item.title_index, item.title_str.ToString());
			}
			if (null != this.factionChanged)
			{
				this.factionChanged(broadcast.factionid);
			}
			
			{
				string value = this.GetStrings().modifyTitleNotifyClubMember;
				if (!string.IsNullOrEmpty(value))
				{
					string[] titles = new string[Enum.GetValues(typeof(Metadata.ClubTitle)).Length - 1];
					foreach (object obj in broadcast.faction_officer_title_vec)
					{
						LANRAREL.Rpcdata.GFactionOfficerTitle item = obj as LANRAREL.Rpcdata.GFactionOfficerTitle;
						if (item.title_index <= titles.Length)
						{
							titles[item.title_index - 1] = item.title_str.ToString();
						}
					}
					for (int i = 0; i < titles.Length; ++i)
					{
						if (null == titles[i])
						{
							titles[i] = this.GetDefaultTitleName((Metadata.ClubTitle)(i + 1));
						}
					}
					value = string.Format(value, string.Join(",", titles));
					ChatMessenger.AddFactionMessage(value);
				}
			}
		}

		/// <summary>
		/// Handles a club rename broadcast. The cached names always change. For the local club, the
		/// local name fields follow, the line goes to club chat, and the former-name list is
		/// requested again. Other clubs get a system chat line instead. Both lines show the former
		/// full and short names, then the new ones.
		/// </summary>
		public void HandleNameBroadcast(LANRAREL.IO.Protocol rpc)
		{
			LANRAREL.BroadCastFactionModifyName notify = rpc as LANRAREL.BroadCastFactionModifyName;

			ClubInfo diff = ClubInfo.GetOrCreate(notify.factionid, this.factions);
			diff.FactionName = notify.new_faction_name.ToString();
			diff.SimpleName = notify.new_faction_simplename.ToString();

			if (notify.factionid == this.factionId)
			{
				{
					string value = this.GetStrings().modifyNameNotify;
					if (null != value)
					{
						value = string.Format(value, notify.former_faction_name.ToString(), notify.former_faction_simplename.ToString(), diff.FactionName, diff.SimpleName);
						ChatMessenger.AddFactionMessage(value);
					}
				}
				
				this.factionName = diff.FactionName;
				this.factionSimpleName = diff.SimpleName;
				RequestSender.SendGetFactionFormerName(notify.factionid);
			}
			else
			{
				{
					string value = this.GetStrings().modifyNameNotifyOther;
					if (null != value)
					{
						value = string.Format(value, notify.former_faction_name.ToString(), notify.former_faction_simplename.ToString(), diff.FactionName, diff.SimpleName);
						ChatMessenger.AddSystemMessage(value);
					}
				}
			}
			if (null != this.factionChanged)
			{
				this.factionChanged(notify.factionid);
			}
		}

		/// <summary>
		/// Handles a join notice for any role. If a member list is loaded, the new row goes into
		/// its sorted place and the population rises; a role already in the list is neither added
		/// again nor counted. If no list is loaded, only the population rises, and memberAdded gets
		/// -1 as the index.
		/// </summary>
		public void HandleJoinNotify(LANRAREL.IO.Protocol rpc)
		{
			Debug.Log("OnFactionJoinNotify");
			LANRAREL.FactionJoinNotify notify = rpc as LANRAREL.FactionJoinNotify;

			long factionRecordId = InvalidFactionId;
			int memberIndex = -1;
			LANRAREL.Rpcdata.MemberInfo callee = this.FindMember(notify.roleid, ref factionRecordId, ref memberIndex);
			
			ClubInfo faction = ClubInfo.GetOrCreate(notify.factionid, this.factions);
			faction.FactionName = notify.factionname.ToString();
			
			bool added = false;
			if (null != faction.Members)
			{
				for(int i = 0; i < faction.Members.Count; ++i)
				{
					if(faction.Members[i].roleid == notify.roleid)
					{
						added = true;
						break;
					}
				}
				if(!added)
				{
					// Binary search over the descending list for the first row that compares below
					// the new one. Equal rows stay ahead of it, so ties keep arrival order. Taking
					// CompareTo as comparing numbers, rows 9, 7, 5 and a new 7 end with left at 2,
					// placing the new row between 7 and 5.
					int left = 0;
					int right = faction.Members.Count;
					while(right > left)
					{ 
						int middle = (left + right) / 2;
						
						if (faction.Members[middle].CompareTo(notify.info) >= 0)
						{
							left = middle + 1;
						}
						else
						{
							right = middle;
						}
					}
					faction.Members.Insert(left, notify.info);
					faction.Population++;
					if (null != this.memberAdded)
					{
						this.memberAdded(left, notify.info);
					}
				}
			}
			else
			{
				faction.Population++;
				if (null != this.memberAdded)
				{
					this.memberAdded(-1, notify.info);
				}
			}
			
			faction.MarkUpdated();
			if (null != this.factionChanged)
			{
				this.factionChanged(notify.factionid);
			}

			// When the local player is the one who joined, the own-club fields are set: level
			// starts at 1 and the short name stays blank until a later update. Every cached club
			// loses its applied flag and is reported, the role's invite and apply lists are
			// requested again, and recommend and invite icons are removed.
			if (notify.roleid == LocalPlayer.GetInstance().GetId())
			{
				this.factionId = notify.factionid;
				this.factionName = notify.factionname.ToString();
				this.factionLevel = 1;
				this.pendingApplyCount = 0;
				this.factionSimpleName = string.Empty;
				
				foreach (var pair in this.factions)
				{
					if (pair.Value.IsJoined())
					{
						pair.Value.SetJoined(false);
					}
					if (null != this.factionChanged)
					{
						this.factionChanged(pair.Key);
					}
				}
				RequestSender.SendRoleFactionEx();
				
				LeftMessageIconController.RemoveMessages(delegate(LeftMessage input) {
					return input is LeftMessage.ClubMessage2
						&& ((input as LeftMessage.ClubMessage2).ClubEventType == LeftMessage.ClubMessage2.Type.Recommend
							|| (input as LeftMessage.ClubMessage2).ClubEventType == LeftMessage.ClubMessage2.Type.Invite);
				});
				
				// autoJoin picks which icon message marks the join, and it is cleared right after,
				// so it covers one join only.
				if(this.IsAutoJoin())
				{
					LeftMessage.ClubMessage2 msg = new LeftMessage.ClubMessage2();
					msg.ClubId = notify.factionid;
					msg.ClubName = this.factionName;
					msg.ClubEventType = LeftMessage.ClubMessage2.Type.AgreeInvite;
					LeftMessageIconController.AddMessage(msg);
				}
				else
				{
					LeftMessage.ClubMessage2 msg = new LeftMessage.ClubMessage2();
					msg.ClubId = notify.factionid;
					msg.ClubName = this.factionName;
					msg.ClubEventType = LeftMessage.ClubMessage2.Type.ClubJoin;
					LeftMessageIconController.AddMessage(msg);
				}
				this.SetAutoJoin(false);
				
				{
					// show hint
					string hint = this.GetStrings().joinSuccessHint2;
					if (null != hint)
					{
						hint = string.Format(hint, this.factionName);
						ChatMessenger.AddFactionMessage(hint);
					}
				}
			}
			else if (this.HasManageOperation(this.GetSelfTitle(), Metadata.ClubManageOperation.ManageApply))
			{
				RequestSender.SendFactionEx();
			}
			
			if (null != this.roleFactionChanged)
			{
				// For a join the old club is always reported as InvalidFactionId, with a null
				// name.
				this.roleFactionChanged(notify.roleid, InvalidFactionId, null, notify.factionid, notify.factionname.ToString());
			}
		}

		/// <summary>
		/// Adds an icon message naming the inviting club and the inviter; its event type is not set
		/// here.
		/// </summary>
		public void HandleInviteNotify(LANRAREL.IO.Protocol rpc)
		{
			LANRAREL.FactionInviteNotify notify = rpc as LANRAREL.FactionInviteNotify;
			LeftMessage.ClubMessage2 msg = new LeftMessage.ClubMessage2();
			msg.ClubId = notify.factionid;
			msg.ClubName = notify.factionname.ToString();
			msg.InviterName = notify.invitername.ToString();
			LeftMessageIconController.AddMessage(msg);
		}

		/// <summary>
		/// Adds a recommendation icon message naming the club and the recommending role.
		/// </summary>
		public void HandleRecommendNotify(LANRAREL.IO.Protocol rpc)
		{
			Debug.Log("OnClubRecommendNotify");
			LANRAREL.FactionRecommendNotify notify = rpc as LANRAREL.FactionRecommendNotify;
			LeftMessage.ClubMessage2 msg = new LeftMessage.ClubMessage2();
			msg.ClubId = notify.faction_info.factionid;
			msg.ClubName = notify.faction_info.factionname.ToString();
			msg.InviterName = notify.rolename.ToString();
			msg.ClubEventType = LeftMessage.ClubMessage2.Type.Recommend;
			LeftMessageIconController.AddMessage(msg);
		}

		/// <summary>
		/// Handles an application reply. The club is looked up or created even on failure. Flags 0
		/// and 3 clear the club's applied flag; flag 2 sets it and posts a system chat line. That
		/// line is formatted with the cached name before the reply's name overwrites it.
		/// </summary>
		public void HandleApplyResult(LANRAREL.IO.Protocol rpc)
		{
			LANRAREL.FactionApply_Re re = rpc as LANRAREL.FactionApply_Re;
			
			ClubInfo faction = ClubInfo.GetOrCreate(re.factionid, this.factions);
			if (re.retcode == 0)
			{
				if (re.flag == 0 || re.flag == 3)
				{	
					faction.SetJoined(false);
				}
				else if (re.flag == 2)
				{
					faction.SetJoined(true);
					string value = this.GetStrings().applySucc;
					if (!string.IsNullOrEmpty(value))
					{
						value = string.Format(value, faction.FactionName);
						ChatMessenger.AddSystemMessage(value);
					}
				}
				faction.FactionName = re.factionname.ToString();
				if (null != this.factionChanged)
				{
					this.factionChanged(re.factionid);
				}
			}
		}

		/// <summary>
		/// Handles a notice that someone applied to the local club. The lists are always requested
		/// again, and an application icon is added when the local title has ManageApply in the
		/// config arrays.
		/// </summary>
		public void HandleApplyNotify(LANRAREL.IO.Protocol rpc)
		{
			LANRAREL.FactionApplyNotify notify = rpc as LANRAREL.FactionApplyNotify;

			RequestSender.SendFactionEx();

			if (this.GetTitleManagePowers(this.CurrentTitle()).ToHashSet().Contains(Metadata.ClubManageOperation.ManageApply))
			{
				LeftMessage.ClubMessage2 msg = new LeftMessage.ClubMessage2();
				msg.ClubId = this.factionId;
				msg.ClubEventType = LeftMessage.ClubMessage2.Type.Apply;
				LeftMessageIconController.AddMessage(msg);
			}
		}

		/// <summary>
		/// Handles a notice updating one role's club name, level, short name and title. The cached
		/// club takes the new values, and a loaded member row takes the new title, with
		/// titleChanged fired for other roles only. For the local player the own-club fields are
		/// replaced and titleChanged comes from the selfTitle comparison, so that player is
		/// reported once.
		/// </summary>
		public void HandleInfoUpdateNotify(LANRAREL.Command command)
		{
			Debug.Log("OnFactionInfoUpdateNotify");
			LANRAREL.FactionInfoUpdateNotify datae = command as LANRAREL.FactionInfoUpdateNotify;

			ClubInfo faction = ClubInfo.GetOrCreate(datae.factionid, this.factions);
			faction.FactionName = datae.factionname.ToString();
			faction.Level = datae.factionlevel;
			faction.SimpleName = datae.factionsimplename.ToString();
			if (null != faction.Members)
			{
				int index = -1;
				long id = datae.factionid;
				// id starts as the notice's club id, so FindMember searches that club's rows.
				LANRAREL.Rpcdata.MemberInfo member = this.FindMember(datae.roleid, ref id, ref index);
				if (null != member && member.roleid == datae.roleid)
				{
					Metadata.ClubTitle originalTitle = (Metadata.ClubTitle)member.title;
					member.title = (byte)datae.factiontitle;
					if (member.roleid != LocalPlayer.GetInstance().GetId() && null != this.titleChanged)
					{
						this.titleChanged(datae.roleid, originalTitle, (Metadata.ClubTitle)datae.factiontitle);
					}
				}
			}
			if (datae.roleid == LocalPlayer.GetInstance().GetId())
			{
				this.factionId = datae.factionid;
				this.factionLevel = datae.factionlevel;
				this.factionName = datae.factionname.ToString();
				this.factionSimpleName = datae.factionsimplename.ToString();
				ClubInfo faction2 = ClubInfo.GetOrCreate(this.factionId, this.factions);
				if ((int)this.CurrentTitle() != datae.factiontitle)
				{
					Metadata.ClubTitle origin = this.CurrentTitle();
					this.SetCurrentTitle((Metadata.ClubTitle)datae.factiontitle);
					if (null != this.titleChanged)
					{
						this.titleChanged(datae.roleid, origin, this.CurrentTitle());
					}
				}
			}
			faction.MarkUpdated();
			if (null != this.factionChanged)
			{
				this.factionChanged(faction.FactionId);
			}
		}

		/// <summary>
		/// Handles the local donation reply. A popup confirms the amount, the contribute panel of
		/// the main club UI is closed, and contributionChanged fires with the current
		/// selfContribution, a value that HandleContributeNotify raises, not this handler.
		/// </summary>
		public void HandleContributeResult(LANRAREL.Command command)
		{
			LANRAREL.FactionContribute_Re re = command as LANRAREL.FactionContribute_Re;
			if (re.retcode == 0)
			{
				{
					string value = this.GetStrings().contribute_success;
					if (null != value)
					{
						value = string.Format(value, re.contribute);
						
						SysMessageController.Popup(value);
					}
				}
				ClubController k = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
				k.ToggleContribute(false);
				if (null != this.contributionChanged)
				{
					this.contributionChanged(LocalPlayer.GetInstance().GetId(), this.selfContribution);
				}
			}
			else
			{
				SysMessageController.PopupById(re.retcode);
			}
		}

		/// <summary>
		/// Handles an announcement change. The local author gets a club chat line, and the text is
		/// stored on the local club's cached record. factionChanged fires for the local club even
		/// when the change failed.
		/// </summary>
		public void HandleAnnounceResult(LANRAREL.IO.Protocol rpc)
		{
			LANRAREL.FactionAnnounce_Re re = rpc as LANRAREL.FactionAnnounce_Re;
			if (re.retcode == 0)
			{
				if (re.roleid == LocalPlayer.GetInstance().GetId())
				{
					string value = this.GetStrings().modifyAnnounceSucc;
					ChatMessenger.AddFactionMessage(value);
				}
				ClubInfo diff = ClubInfo.GetOrCreate(this.factionId, this.factions);
				diff.Announcement = re.announce.ToString();
			}
			if (null != this.factionChanged)
			{
				this.factionChanged(this.factionId);
			}
		}

		/// <summary>
		/// Handles the reply to renaming the titles. On success the full title list, with defaults
		/// for titles the reply leaves out, is shown in club chat and as a popup. titleModifyResult
		/// always receives the retcode.
		/// </summary>
		public void HandleTitleNameResult(LANRAREL.Command command)
		{
			LANRAREL.FactionModifyTitleName_Re re = command as LANRAREL.FactionModifyTitleName_Re;
			if (0 == re.retcode)
			{
				{
					string value = this.GetStrings().modifyTitleSucc;
					string[] titles = new string[Enum.GetValues(typeof(Metadata.ClubTitle)).Length - 1];
					foreach (object obj in re.faction_officer_title_vec)
					{
						LANRAREL.Rpcdata.GFactionOfficerTitle item = obj as LANRAREL.Rpcdata.GFactionOfficerTitle;
						if (item.title_index <= titles.Length)
						{
							titles[item.title_index - 1] = item.title_str.ToString();
						}
					}
					for (int i = 0; i < titles.Length; ++i)
					{
						if (null == titles[i])
						{
							titles[i] = this.GetDefaultTitleName((Metadata.ClubTitle)(i + 1));
						}
					}
					value = string.Format(value, string.Join(",", titles));
					ChatMessenger.AddFactionMessage(value);
					
					SysMessageController.Popup(value);
				}
			}
			else
			{
				SysMessageController.PopupById(re.retcode);
			}
			if (null != this.titleModifyResult)
			{
				this.titleModifyResult(re.retcode);
			}
		}

		/// <summary>
		/// Handles the local rename reply. On success the line goes to chat and to a popup, and the
		/// cached and local names change while the local player is in a club. nameModifyResult
		/// always receives the retcode.
		/// </summary>
		public void HandleNameResult(LANRAREL.Command command)
		{
			LANRAREL.FactionModifyName_Re re = command as LANRAREL.FactionModifyName_Re;
			if (re.retcode == 0)
			{
				{
					string value = this.GetStrings().modifyNameSucc;
					value = string.Format(value, re.new_faction_name.ToString(), re.new_faction_simplename.ToString());
					
					ChatMessenger.AddFactionMessage(value);
					SysMessageController.Popup(value);
				}

				if (!IsNoFaction(this.factionId))
				{
					ClubInfo diff = ClubInfo.GetOrCreate(this.factionId, this.factions);
					diff.FactionName = re.new_faction_name.ToString();
					diff.SimpleName = re.new_faction_simplename.ToString();
					this.factionName = diff.FactionName;
					this.factionSimpleName = diff.SimpleName;

					if (null != this.factionChanged)
					{
						this.factionChanged(this.factionId);
					}
				}
			}
			else
			{
				SysMessageController.PopupById(re.retcode);
			}
			if (null != this.nameModifyResult)
			{
				this.nameModifyResult(re.retcode);
			}
		}

		/// <summary>
		/// Returns the shared instance, building one first if the field is null.
		/// </summary>
		public static PlayerIdMapper GetInstance()
		{
			if (null == instance)
			{
				instance = new PlayerIdMapper();
			}
			return PlayerIdMapper.instance;
		}

		public static PlayerIdMapper Instance()
		{
			return GetInstance();
		}

		/// <summary>
		/// Reads ClubConfig and ClubString once and builds the per-title sets used by HasOperation
		/// and HasManageOperation. Both arrays get one slot per ClubTitle value. Slot i is filled
		/// only from a non-empty config row i, so a title without a row keeps null and has no
		/// operations.
		/// </summary>
		public static void LoadConfig()
		{
			if (configLoaded)
			{
				return;
			}
			GetInstance().config = Metadata.Config.Item<Metadata.ClubConfig>();
			GetInstance().strings = Metadata.Config.Item<Metadata.ClubString>();
			GetInstance().titleManagePowers = new HashSet<Metadata.ClubManageOperation>[Enum.GetValues(typeof(Metadata.ClubTitle)).Length];
			GetInstance().titlePowers = new HashSet<Metadata.ClubOperation>[Enum.GetValues(typeof(Metadata.ClubTitle)).Length];
			for (int i = 0; i < GetInstance().titleManagePowers.Length; ++i)
			{
				if (instance.config != null && instance.config.titleManagePowerConfig != null && instance.config.titleManagePowerConfig.Length > i
				    && instance.config.titleManagePowerConfig[i] != null && instance.config.titleManagePowerConfig[i].Length > 0)
				{
					GetInstance().titleManagePowers[i] = instance.config.titleManagePowerConfig[i].ToHashSet();
				}
				if (instance.config != null && instance.config.titlePowerConfig != null && instance.config.titlePowerConfig.Length > i
				    && instance.config.titlePowerConfig[i] != null && instance.config.titlePowerConfig[i].Length > 0)
				{
					GetInstance().titlePowers[i] = instance.config.titlePowerConfig[i].ToHashSet();
				}
			}
			if (GetInstance().config != null)
			{
				configLoaded = true;
			}
		}

		/// <summary>
		/// Public entry to ResetState; no callbacks fire.
		/// </summary>
		public void Reset()
		{
			this.ResetState();
		}
		
		/// <summary>
		/// Every id at or below zero means no club, so both InvalidFactionId and 0 count.
		/// </summary>
		public static bool IsNoFaction(long factionId)
		{
			return factionId <= 0;
		}
		
		/// <summary>
		/// Falls back to 1 while no config is loaded.
		/// </summary>
		public int GetMaxLevel()
		{
			if (this.config == null)
			{
				return 1;
			}
			return this.config.maxLevel;
		}
		
		/// <summary>
		/// Levels are 1-based, so level n reads levelInfos[n-1]. Level 0, a level past the table,
		/// or a missing config gives the default ClubLevelInfo.
		/// </summary>
		public Metadata.ClubLevelInfo GetLevelInfo(int level)
		{
			if (level < 1 || this.config == null ||
			    this.config.levelInfos == null ||
			    this.config.levelInfos.Length < level)
			{
				return default(Metadata.ClubLevelInfo);
			}
			return this.config.levelInfos[level - 1];
		}
		
		/// <summary>
		/// Without a loaded config a fresh, unshared ClubConfig is returned, so callers read its
		/// default fields instead of null; GetStrings does the same for ClubString.
		/// </summary>
		public Metadata.ClubConfig GetConfig()
		{
			if (this.config == null)
			{
				return new Metadata.ClubConfig();
			}
			return this.config;
		}
		
		public Metadata.ClubString GetStrings()
		{
			if (this.strings == null)
			{
				return new Metadata.ClubString();
			}
			return this.strings;
		}
		
		/// <summary>
		/// Returns the raw config row for the title, indexed by (int)title, or an empty array when
		/// there is none. Unlike HasOperation, it ignores the sets LoadConfig built.
		/// </summary>
		public Metadata.ClubOperation[] GetTitlePowers(Metadata.ClubTitle title)
		{
			if (this.config == null || this.config.titlePowerConfig == null 
			    || this.config.titlePowerConfig.Length <= (int)title 
			    || this.config.titlePowerConfig[(int)title] == null)
			{
				return new Metadata.ClubOperation[0];
			}
			return this.config.titlePowerConfig[(int)title];
		}
		
		public Metadata.ClubManageOperation[] GetTitleManagePowers(Metadata.ClubTitle title)
		{
			if (this.config == null || this.config.titleManagePowerConfig == null 
			    || this.config.titleManagePowerConfig.Length <= (int)title 
			    || this.config.titleManagePowerConfig[(int)title] == null)
			{
				return new Metadata.ClubManageOperation[0];
			}
			return this.config.titleManagePowerConfig[(int)title];
		}
		
		public void OnLevelUpdated(int level)
		{
		}
		
		/// <summary>
		/// True when the local player is in a club and signInTime falls in the same 86400-unit
		/// bucket of server time as now, by integer division. For example, 172799 and 172800 land
		/// in buckets 1 and 2, so they count as different days.
		/// </summary>
		public bool HasSignedInToday()
		{
			return this.factionId > 0 && this.signInTime / 86400 == Game.Instance.CurrentTimeServer / 86400;
		}
		
		/// <summary>
		/// An unknown id gets a new cache entry, so an unknown club yields its empty former-name
		/// list.
		/// </summary>
		public List<LANRAREL.Rpcdata.DBFactionFormerNameInfo> GetFormerNames(long factionId)
		{
			ClubInfo f = ClubInfo.GetOrCreate(factionId, this.factions);
			return f.FormerNames;
		}
		
		/// <summary>
		/// Whether the club's data has been received (a list, query or details reply named it).
		/// </summary>
		public bool HasFactionInfo(long factionId)
		{
			ClubInfo club;
			return this.factions.TryGetValue(factionId, out club) && club.FactionName != null;
		}

		/// <summary>
		/// The getters below return the cached value and stamp the club with MarkSynced. An unknown
		/// id gives a marker value (-1, null, Both, 1 or empty) and adds nothing to the cache.
		/// </summary>
		public long GetMasterRoleId(long factionId)
		{
			if (this.factions.ContainsKey(factionId))
			{
				this.factions[factionId].MarkSynced();
				return this.factions[factionId].MasterRoleId;
			}
			return -1L;
		}
		
		public string GetMasterName(long factionId)
		{
			if (this.factions.ContainsKey(factionId))
			{
				this.factions[factionId].MarkSynced();
				return this.factions[factionId].MasterName;
			}
			return null;
		}
		
		public Metadata.Gender GetMasterGender(long factionId)
		{
			if (this.factions.ContainsKey(factionId))
			{
				this.factions[factionId].MarkSynced();
				return this.factions[factionId].MasterGender;
			}
			return Metadata.Gender.Both;
		}
		
		public string GetFactionName(long factionId)
		{
			if (this.factions.ContainsKey(factionId))
			{
				this.factions[factionId].MarkSynced();
				return this.factions[factionId].FactionName;
			}
			return null;
		}
		
		public int GetFactionRank(long factionId)
		{
			if (this.factions.ContainsKey(factionId))
			{
				this.factions[factionId].MarkSynced();
				return this.factions[factionId].LevelRank;
			}
			return -1;
		}
		
		public string GetFactionSimpleName(long factionId)
		{
			if (this.factions.ContainsKey(factionId))
			{
				this.factions[factionId].MarkSynced();
				return this.factions[factionId].SimpleName;
			}
			return null;
		}
		    
		public int GetFactionLevel(long factionId)
		{
			if (this.factions.ContainsKey(factionId))
			{
				this.factions[factionId].MarkSynced();
				return this.factions[factionId].Level;
			}
			return 1;
		}
		    
		public int GetContribution(long factionId)
		{
			if (this.factions.ContainsKey(factionId))
			{
				this.factions[factionId].MarkSynced();
				return this.factions[factionId].Contribution;
			}
			return -1;
		}
		
		/// <summary>
		/// Clamps the level to the last table row: with five levels, level 7 reads row 5. A level
		/// of 0 or less, or no table, gives -1.
		/// </summary>
		public int GetLevelContributeRequirement(int level)
		{
			if (level > 0 && this.GetConfig().levelInfos != null)
			{
				if(level > this.GetConfig().levelInfos.Length)
				{
					level = this.GetConfig().levelInfos.Length;
				}
				return this.GetConfig().levelInfos[level - 1].contribute;
			}
			return -1;
		}
		
		public int GetMemberCount(long factionId)
		{
			if (this.factions.ContainsKey(factionId))
			{
				this.factions[factionId].MarkSynced();
				return this.factions[factionId].Population;
			}
			return -1;
		}
		    
		/// <summary>
		/// Uses the table row for the cached level; a cached level of 0 gets the default
		/// ClubLevelInfo from GetLevelInfo.
		/// </summary>
		public int GetMaxPopulation(long factionId)
		{
			if (this.factions.ContainsKey(factionId) && this.factions[factionId].Level >= 0)
			{
				this.factions[factionId].MarkSynced();
				return this.GetLevelInfo(this.factions[factionId].Level).maxPopulation;
			}
			return -1;
		}
		    
		public string GetAnnouncement(long factionId)
		{
			if (this.factions.ContainsKey(factionId))
			{
				this.factions[factionId].MarkSynced();
				return this.factions[factionId].Announcement;
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Unknown clubs count as level 1 through GetFactionLevel, and a level above the table is
		/// clamped to its last row.
		/// </summary>
		public string GetBadgeIcon(long factionId)
		{
			int indexOfLevel = this.GetFactionLevel(factionId);
			if (indexOfLevel > this.GetConfig().levelInfos.Length)
			{
				indexOfLevel = this.GetConfig().levelInfos.Length;
			}
			return this.GetLevelInfo(indexOfLevel).badgeIcon;
		}
		
		/// <summary>
		/// Null means the club is not cached; otherwise this returns the club's applied flag.
		/// </summary>
		public bool? IsApplying(long factionId)
		{
			if (this.factions.ContainsKey(factionId))
			{
				this.factions[factionId].MarkSynced();
				return this.factions[factionId].IsJoined();
			}
			return null;
		}
		
		/// <summary>
		/// Checks the sets LoadConfig built, so it answers false before LoadConfig runs and for any
		/// title with no config row.
		/// </summary>
		public bool HasManageOperation(Metadata.ClubTitle title, Metadata.ClubManageOperation operation)
		{
			return this.titleManagePowers != null && this.titleManagePowers.Length > (int)title 
				&& this.titleManagePowers[(int)title] != null && this.titleManagePowers[(int)title].Contains(operation);
		}
		
		public bool HasOperation(Metadata.ClubTitle title, Metadata.ClubOperation operation)
		{
			return this.titlePowers != null && this.titlePowers.Length > (int)title 
				&& this.titlePowers[(int)title] != null && this.titlePowers[(int)title].Contains(operation);
		}
		
		/// <summary>
		/// Finds a role's member row. factionRecordId is both a hint and an output: if it is not a
		/// real club id, the role's scene Player may supply one, and failing that every cached list
		/// is searched. With a club id, memberIndex is tried first. If nothing is found but the
		/// Player belongs to a club, a new MemberInfo is built from it; that row is in no list, and
		/// memberIndex is left as passed.
		/// </summary>
		public LANRAREL.Rpcdata.MemberInfo FindMember(long roleid, ref long factionRecordId, ref int memberIndex)
		{
			LANRAREL.Rpcdata.MemberInfo member = null;
			Player pp = null;
			if (factionRecordId <= 0)
			{
				pp = ItemRegistry.GetInstance().FindById(roleid);
				if (pp != null && pp.ClubId() > 0)
				{
					Debug.Log("Got Club Info From PlayerManage, Yes!");
					factionRecordId = pp.ClubId();
				}
			}
			// With no club id, every cached club with a loaded list is searched in dictionary
			// order until the role turns up, and each searched club is stamped with MarkSynced.
			if (factionRecordId <= 0)
			{
				foreach (var faction in this.factions)
				{
					if (null != faction.Value.Members)
					{
						faction.Value.MarkSynced();
						for (int i = 0; i < faction.Value.Members.Count; ++i)
						{
							LANRAREL.Rpcdata.MemberInfo info = faction.Value.Members[i];
							if (info.roleid == roleid)
							{
								member = info;
								factionRecordId = faction.Value.FactionId;
								memberIndex = i;
								break;
							}
						}
					}
					if (null != member)
					{
						break;
					}
				}
			}
			else
			{
				ClubInfo faction = ClubInfo.GetOrCreate(factionRecordId, this.factions);
				// memberIndex is a fast path: if the row at that index already has the role id, no
				// search runs. Otherwise the club's list is scanned from the start.
				if (memberIndex < 0 || null == faction.Members || faction.Members.Count <= memberIndex
				    || faction.Members[memberIndex].roleid != roleid)
				{
					if (null != faction.Members)
					{
						faction.MarkSynced();
						for (int i = 0; i < faction.Members.Count; ++i)
						{
							LANRAREL.Rpcdata.MemberInfo info = faction.Members[i];
							if (info.roleid == roleid)
							{
								member = info;
								memberIndex = i;
								break;
							}
						}
					}
				}
				else
				{
					member = faction.Members[memberIndex];
				}
			}
			// Fallback for roles with no cached row. The scene Player, looked up again if it was
			// not fetched earlier, supplies the fields.
			if (null == member)
			{
				if (null == pp)
				{
					pp = ItemRegistry.GetInstance().FindById(roleid);
				}
				if (null != pp && !IsNoFaction(pp.ClubId()))
				{
					member = new LANRAREL.Rpcdata.MemberInfo();
					member.gender = (sbyte)pp.CurrentGender();
					member.level = pp.DisplayLevel();
					member.name = new LANRAREL.Common.Octets(pp.DisplayName());
					member.online = 1;
					member.roleid = pp.GetId();
					member.title = (byte)pp.ClubTitleKind();
					
					// If the cache has no name for the Player's club, the club's name and level
					// are seeded from the Player's ClubTitleName and ClubBadgeLevel.
					ClubInfo faction = ClubInfo.GetOrCreate(pp.ClubId(), this.factions);
					if (faction.FactionName == null)
					{
						faction.FactionName = pp.ClubTitleName();
						faction.Level = pp.ClubBadgeLevel();
					}
				}
			}
			return member;
		}
		
		/// <summary>
		/// Wraps FindMember with index -1, so the club's list is searched from the start.
		/// </summary>
		public LANRAREL.Rpcdata.MemberInfo FindMemberInFaction(long memberRoleId, long factionRecordId)
		{
			long factionId = factionRecordId;
			int memberIndex = -1;
			return this.FindMember(memberRoleId, ref factionId, ref memberIndex);
		}
		
		/// <summary>
		/// Finds a role's title. The scene Player is checked first, then the local club's list,
		/// then every other cached list. Member is returned if none of them has the role.
		/// </summary>
		public Metadata.ClubTitle GetRoleTitle(long memberRoleId)
		{
			Player pp = ItemRegistry.GetInstance().FindById(memberRoleId);
			if (null != pp)
			{
				return (Metadata.ClubTitle)ItemRegistry.GetInstance().FindById(memberRoleId).ClubTitleKind();
			}
			else
			{
				if (this.factionId > 0)
				{
					ClubInfo faction = ClubInfo.GetOrCreate(this.factionId, this.factions);
					if (null != faction.Members)
					{
						foreach (LANRAREL.Rpcdata.MemberInfo info in faction.Members)
						{
							if (info.roleid == memberRoleId)
							{
								return (Metadata.ClubTitle)info.title;
							}
						}
					}
				}
				foreach (var pair in this.factions)
				{
					if (pair.Value.FactionId != this.factionId && null != pair.Value.Members)
					{
						foreach (LANRAREL.Rpcdata.MemberInfo info in pair.Value.Members)
						{
							if (info.roleid == memberRoleId)
							{
								return (Metadata.ClubTitle)info.title;
							}
						}
					}
				}
			}
			return Metadata.ClubTitle.Member;
		}
		
		/// <summary>
		/// Uses the club's custom officer title when one exists, and otherwise the default title
		/// name indexed by (int)title.
		/// </summary>
		public string GetTitleName(Metadata.ClubTitle title, long factionId)
		{
			if (this.factions.ContainsKey(factionId) && this.factions[factionId].OfficerTitles.ContainsKey(title))
			{
				return this.factions[factionId].OfficerTitles[title];
			}
			return this.GetStrings().defaultTitles[(int)title];
		}
		
		/// <summary>
		/// Bounds-checked default title; gives an empty string when the table is missing or too
		/// short.
		/// </summary>
		public string GetDefaultTitleName(Metadata.ClubTitle title)
		{
			if (this.GetStrings().defaultTitles != null && this.GetStrings().defaultTitles.Length > (int)title)
			{
				return this.GetStrings().defaultTitles[(int)title];
			}
			return string.Empty;
		}
		
		public Dictionary<Metadata.ClubTitle, string> GetOfficerTitles(long factionId)
		{
			if (this.factions.ContainsKey(factionId))
			{
				return this.factions[factionId].OfficerTitles;
			}
			return new Dictionary<Metadata.ClubTitle, string>();
		}
		    
		/// <summary>
		/// Returns the cached list object itself. Null means the club is unknown or its members
		/// were never loaded.
		/// </summary>
		public List<LANRAREL.Rpcdata.MemberInfo> GetMembers(long factionId)
		{
			if (this.factions.ContainsKey(factionId))
			{
				return this.factions[factionId].Members;
			}
			return null;
		}

		public int GetJoinTime()
		{
			// Returns 0 when no row for the local player is found.
			LANRAREL.Rpcdata.MemberInfo info = this.FindMemberInFaction(LocalPlayer.GetInstance().GetId(), this.factionId);
			if (null == info)
			{
				return 0;
			}
			return info.join_time;
		}
		
		public int GetPendingApplyCount()
		{
			return this.pendingApplyCount;
		}
		
		/// <summary>
		/// Maps last week's rank to a 1-based award tier, reading awardRanks as ascending cut-offs.
		/// With awardRanks {3, 10, 20}, rank 2 gives 1, rank 7 gives 2, rank 20 gives 3, and rank
		/// 25 or an unset rank gives -1. The last cut-off is checked before the loop.
		/// </summary>
		public int GetAwardRank()
		{
			ClubInfo faction = ClubInfo.GetOrCreate(this.factionId, this.factions);
			if (faction.LastWeekLevelRank > 0 && this.GetConfig().awardRanks != null
			    && this.GetConfig().awardRanks.Length > 0
			    && faction.LastWeekLevelRank <= this.GetConfig().awardRanks[this.GetConfig().awardRanks.Length - 1])
			{
				for (int i = 0; i < this.GetConfig().awardRanks.Length; ++i)
				{
					if(faction.LastWeekLevelRank <= this.GetConfig().awardRanks[i])
					{
						return (i + 1);
					}
				}
			}
			return -1;
		}
		
		public List<LANRAREL.Rpcdata.RoleFactionApply> GetApplies()
		{
			return this.applies;
		}
		
		public List<LANRAREL.Rpcdata.RoleFactionInvite> GetInvites()
		{
			return this.invites;
		}
		
		public long GetFactionId()
		{
			return this.factionId;
		}
		
		public int GetFactionLevel()
		{
			return this.factionLevel;
		}
		
		public string GetFactionName()
		{
			return this.factionName;
		}
		
		public string GetFactionSimpleName()
		{
			return this.factionSimpleName;
		}
		
		public int GetRankPosition()
		{
			return this.rankPosition;
		}
		
		public int GetSelfContribution()
		{
			return this.selfContribution;
		}
		
		public Metadata.ClubTitle GetSelfTitle()
		{
			return this.CurrentTitle();
		}
		
		public string GetSelfTitleName()
		{
			return this.GetTitleName(this.GetSelfTitle(), this.factionId);
		}
		
		/// <summary>
		/// Syncs the local club id and title from the role's info. A changed id fires
		/// roleFactionChanged, and a changed title fires titleChanged.
		/// </summary>
		public void ApplyRoleInfo(LANRAREL.Rpcdata.GRoleInfo info)
		{
			if (this.factionId != info.factionid)
			{
				long originId = this.factionId;
				string origin = this.factionName;
				this.factionId = info.factionid;
				if (null != this.roleFactionChanged)
				{
					this.roleFactionChanged(LocalPlayer.GetInstance().GetId(), originId, origin, this.factionId, this.factionName);
				}
			}
			
			if ((int)this.CurrentTitle() != info.factiontitle)
			{
				Metadata.ClubTitle origin = this.CurrentTitle();
				this.SetCurrentTitle((Metadata.ClubTitle)info.factiontitle);
				if (null != this.titleChanged)
				{
					this.titleChanged(LocalPlayer.GetInstance().GetId(), origin, this.CurrentTitle());
				}
			}
		}

		/// <summary>
		/// Returns the local state to no club and the Member title without firing callbacks. Cached
		/// clubs stay; only their applied flags are cleared.
		/// </summary>
		private void ResetState()
		{
			this.factionId = InvalidFactionId;
			this.factionLevel = -1;
			this.factionName = string.Empty;
			this.factionSimpleName = string.Empty;
			this.rankPosition = 0;
			this.SetCurrentTitle(Metadata.ClubTitle.Member);
			this.selfContribution = 0;
			this.applies.Clear();
			this.pendingApplyCount = 0;
			this.invites.Clear();
			this.signInTime = 0;
			this.SetAutoJoin(false);
			foreach (var pair in this.factions)
			{
				if (pair.Value != null)
				{
					pair.Value.SetJoined(false);
				}
			}
		}
		
		/// <summary>
		/// Drops cached clubs except the local player's and, in PlayRoom and WaitRoom worlds, the
		/// clubs of players listed by NoteRegistry.GetInstance() and LookerManager.GetInstance(). Keys are
		/// copied first because removing from a Dictionary while enumerating it throws.
		/// </summary>
		public void PruneStaleFactions()
		{
			var list = this.factions.Keys.ToList<long>();
			if (LocalPlayer.GetInstance() != null)
			{
				list.Remove(LocalPlayer.GetInstance().ClubId());
			}
			if (WorldBase.Current() != null)
			{
				if (WorldBase.Current().WorldType() == Metadata.WorldType.PlayRoom 
				    || WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom)
				{
					// Clubs of players in these registries are kept only when ItemRegistry finds
					// the player; players it cannot find protect no club.
					foreach (RankPlayer item in NoteRegistry.GetInstance())
					{
						Player p = ItemRegistry.GetInstance().FindById(item.a);
						if (p != null)
						{
							list.Remove(p.ClubId());
						}
					}
					foreach (RankPlayer item in LookerManager.GetInstance())
					{
						Player p = ItemRegistry.GetInstance().FindById(item.a);
						if (p != null)
						{
							list.Remove(p.ClubId());
						}
					}
				}
			}
			foreach (long key in list)
			{
				this.factions.Remove(key);
			}
		}

		public bool IsAutoJoin()
		{return this.autoJoin;}
		public void SetAutoJoin(bool value)
		{this.autoJoin =value;}

		private Metadata.ClubTitle CurrentTitle()
		{return this.selfTitle;}
		private void SetCurrentTitle(Metadata.ClubTitle value)
		{
			Debug.Log("Set to " + value.ToString());
			this.selfTitle =value;
		}

		/// <summary>
		/// Timestamps based on UnityEngine.Time.time. MarkUpdated records when data arrived, and
		/// MarkSynced records when the data was last read or searched. IsUpdateExpired measures
		/// from LastSyncTime and IsSyncExpired from LastUpdateTime; each returns true once more
		/// than interval seconds have passed.
		/// </summary>
		class CooldownTimer
		{
			// Fields
			public float LastUpdateTime = 0.0f;
			public float LastSyncTime = 0.0f;
			
			public void MarkUpdated()
			{this.LastUpdateTime =UnityEngine.Time.time;}
			public void MarkSynced()
			{this.LastSyncTime =UnityEngine.Time.time;}
			public bool IsUpdateExpired(float interval)
			{return UnityEngine.Time.time - this.LastSyncTime > interval;}
			public bool IsSyncExpired(float interval)
			{return UnityEngine.Time.time - this.LastUpdateTime > interval;}
		}
		
		/// <summary>
		/// Cached data for one club. Fields start at -1 or null until a reply fills them. joined
		/// marks an outstanding application by the local player, read through IsJoined.
		/// </summary>
		class ClubInfo : CooldownTimer
		{
			// Fields
			private bool joined = false;
			public long FactionId = InvalidFactionId;
			public string FactionName = null;
			public string SimpleName = null;
			public long MasterRoleId = -1;
			public string MasterName = null;
			public Metadata.Gender MasterGender = Metadata.Gender.Both;
			public int Population = -1;
			public short Online = -1;
			public sbyte Level = -1;
			public int LevelRank = -1;
			public int LastWeekLevelRank = -1;
			public string Announcement = null;
			public int CreateTime = -1;
			public int Contribution = -1;
			public int Money = -1;
			public int AbdicateTime = -1;
			public long AbdicateId = -1;
			public int ServerId = -1;
			public Dictionary<Metadata.ClubTitle, string> OfficerTitles = new Dictionary<Metadata.ClubTitle, string>();
			public List<LANRAREL.Rpcdata.MemberInfo> Members = null;
			public List<LANRAREL.Rpcdata.DBFactionFormerNameInfo> FormerNames = new List<LANRAREL.Rpcdata.DBFactionFormerNameInfo>();
			
			/// <summary>
			/// Returns the cached entry, or adds a new one carrying only the id, so callers that
			/// only read still grow the dictionary.
			/// </summary>
			public static ClubInfo GetOrCreate(long factionId, Dictionary<long, ClubInfo> factions)
			{
				ClubInfo info = null;
				if (!factions.TryGetValue(factionId, out info))
				{
					info = new ClubInfo();
					info.FactionId = factionId;
					factions.Add(factionId, info);
				}
				return info;
			}
			
			/// <summary>
			/// Moves the row at index to its sorted place in the descending list after its values
			/// changed, and returns the new index. It first searches the rows above for the first
			/// one that compares below it; if there is none, it searches from index down. Taking
			/// CompareTo as comparing scores, [9,7,5,3] with row 1 changed to 4 gives low 3, ending
			/// as [9,5,4,3] with index 2.
			/// </summary>
			public int ResortMember(int index)
			{
				if (null == this.Members || this.Members.Count <= index || index < 0)
				{
					return index;
				}
				int low = 0;
				int high = index;
				while (high > low)
				{
					int middle = (low + high) / 2;
					if (this.Members[middle].CompareTo(this.Members[index]) >= 0)
					{
						low = middle + 1;
					}
					else
					{
						high = middle;
					}
				}
				if (low >= index)
				{
					low = index;
					high = this.Members.Count;
					while (high > low)
					{
						int middle = (low + high) / 2;
						if (this.Members[middle].CompareTo(this.Members[index]) > 0)
						{
							low = middle + 1;
						}
						else
						{
							high = middle;
						}
					}
				}
				// If low is index or index+1, the row already sits between the right neighbours
				// and stays. Otherwise the row is inserted at low before its old copy is removed,
				// and the old copy sits at index+1 when low is above it. For [9,7,8,3] with index
				// 2, low is 1: insert gives [9,8,7,8,3], removing position 3 gives [9,8,7,3], and
				// 1 is returned.
				if (low == index || low == index + 1)
				{
					return index;
				}
				this.Members.Insert(low, this.Members[index]);
				this.Members.RemoveAt(low <= index ? index + 1 : index);
				return low > index ? low - 1 : low;
			}
			
			public bool IsJoined()
			{return this.joined;}
			public void SetJoined(bool value)
			{this.joined =value;}
		}
	}
}
