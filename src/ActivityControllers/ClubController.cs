/*
 * Keeps the client-side state behind the club (faction) screens: the paged list of all clubs, the
 * member and application lists of the player's own club, and which club the info panel is showing.
 * Player actions check input, raise confirm or purchase prompts, and then send requests through
 * RequestSender. Replies arrive through handlers registered on the PlayerIdMapper singleton in the
 * constructor; these update the cached lists and tell the bound UIClubRoot what to redraw. The
 * club list is fetched ten entries per page: visible rows queue their positions, a coroutine
 * periodically requests missing or stale pages, and list replies fill the page cache. BindRoot has
 * to supply the UI root before most UI callbacks run, and Unsubscribe undoes every registration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANRAREL;
using LANRAREL.Rpcdata;
using Metadata;
using DanceGame;
using Activities;
using ListItems;
using Gameplay;
using App.Layout;

namespace ActivityControllers
{
	/// <summary>
	/// 帮会主数据管理器
	/// </summary>
	public class ClubController : ControllerBase
	{
		/// <summary>
		/// List row for one join application; OnApplyListReceived builds these from the server's
		/// apply list.
		/// </summary>
		public class ClubApplication : ListItemData
		{
			public long RoleId;
			public string RoleName;
			public DateTime AppliedAt;
			public Gender Gender;
			public int Level;

			/// <summary>
			/// Returns whether FindMemberInFaction finds this RoleId among the members of the local
			/// player's own faction.
			/// </summary>
			public bool IsStillPending()
			{
				return PlayerIdMapper.Instance().FindMemberInFaction(RoleId, PlayerIdMapper.Instance().GetFactionId()) != null;
			}
		}

		/// <summary>
		/// Row for one member of the player's own club, built by RebuildMembers and OnMemberAdded;
		/// TitleName is resolved from Title through the club's custom title names.
		/// </summary>
		public class ClubMember : ListItemData
		{
			public long RoleId;
			public string RoleName;
			public Gender Gender;
			public long ContributionTotal;
			public short Level;
			public string TitleName;
			public ClubTitle Title;
		}

		/// <summary>
		/// One row of the all-clubs list. Index is the absolute position, page * 10 + slot, so the
		/// row at slot 3 of page 2 has Index 23. FactionId is set to -1 while a refetch of its page
		/// is pending.
		/// </summary>
		public class ClubListEntry
		{
			public int Index;
			public long FactionId;
			public int Rank;
			public string FactionName;
			public string MasterName;
			public Gender MasterGender;
			public int Level;
			public int Population;
			public int Score;
			private bool applyEnabled;

			public bool GetApplyEnabled()
			{
				return applyEnabled;
			}

			public void SetApplyEnabled(bool enabled)
			{
				applyEnabled = enabled;
			}

			/// <summary>
			/// Looks up the registered controller by its name and asks it to redraw the list row at
			/// this entry's Index; nothing happens when no controller is registered.
			/// </summary>
			public void RefreshEntry()
			{
				ClubController controller = UIControllerManager.GetUIController<ClubController>("UIClubMainController");
				if(controller != null)
					controller.UpdateClubEntry(Index);
			}
		}

		/// <summary>
		/// Entries per list page. Page arithmetic elsewhere (pos / 10, pos % 10, page * 10) uses
		/// the literal 10, so that literal has to stay in step with this value.
		/// </summary>
		private const int PAGE_SIZE = 10;
		private const int MAX_PAGE = 10;
		/// <summary>
		/// Keeps FetchLoop running; the coroutine ends on its next frame once this is false.
		/// </summary>
		private bool autoFetch;
		/// <summary>
		/// Exact club name from the last search; OnFactionQuery compares the results against it.
		/// </summary>
		private string findName;
		/// <summary>
		/// Id of the club shown in the info panel, or -1 when none is chosen. The getters use
		/// myClubId instead whenever this is not positive.
		/// </summary>
		private long myClubInfoId;
		/// <summary>
		/// Total reported by the last list or search reply; GetTotalClubCount returns it and
		/// RefreshClubList resets it to 0.
		/// </summary>
		private int pageCount;
		/// <summary>
		/// UI root set by BindRoot. Several callbacks use it without a null check, so it has to be
		/// bound before those callbacks fire.
		/// </summary>
		private UIClubRoot m_UIRoot;

		private int itemCallbackPos = -1;		//当前使用的Item下标，来自于Item回调
		/// <summary>
		/// Members of the player's own club in server order. Indexes match the UI rows, so each
		/// insert, removal and move is mirrored to m_UIRoot at the same index.
		/// </summary>
		public List<ClubMember> Members = new List<ClubMember>();
		/// <summary>
		/// Pending join applications, replaced wholesale by each apply-list reply.
		/// </summary>
		public List<ClubApplication> Applications = new List<ClubApplication>();
		
		/// <summary>
		/// Key:Page
		/// </summary>
		Dictionary<int,List<ClubListEntry>> pages = new Dictionary<int, List<ClubListEntry>>();
		/// <summary>
		/// 请求时间
		/// </summary>
		Dictionary<int,float> pageFetchTimes = new Dictionary<int, float>();
		/// <summary>
		/// Absolute positions of visible list rows that are waiting for data. QueuePendingFetch
		/// keeps them sorted ascending and free of duplicates, and FetchPendingPages relies on that
		/// order to check each page once before it empties the list.
		/// </summary>
		List<int> visableRequests = new List<int>();

		/// <summary>
		/// Faction id of the first entry on list page 0, set by OnClubListReceived; used as the
		/// fallback club when myClubInfoId is not positive.
		/// </summary>
		private long myClubId = -1;

		/// <summary>
		/// Registers every reply and change handler on the PlayerIdMapper singleton and on the
		/// static inventory events; each registration is paired with a removal in Unsubscribe.
		/// </summary>
		public ClubController(string name):base(name)
		{
			PlayerIdMapper.Instance().AddClubListHandler(OnClubListReceived);
			PlayerIdMapper.Instance().AddFactionChanged(new PlayerIdMapper.FactionIdHandler(OnClubInfoChanged));
			PlayerIdMapper.Instance().AddMembersLoaded(new PlayerIdMapper.FactionIdHandler(OnClubDetailReceived));
			PlayerIdMapper.Instance().AddCreateResultHandler(OnCreateResult);
			PlayerIdMapper.Instance().AddMemberAddedHandler(OnMemberAdded);
			PlayerIdMapper.Instance().AddMemberRemovedHandler(OnMemberRemoved);
			PlayerIdMapper.Instance().AddApplyListHandler(OnApplyListReceived);
			PlayerIdMapper.Instance().AddApplyOperateHandler(OnApplyOperate);
			PlayerIdMapper.Instance().AddDonateHandler(OnDonateResult);
			PlayerIdMapper.Instance().AddTitleChangeHandler(OnTitleChanged);
			PlayerIdMapper.Instance().AddRenameResultHandler(OnRenameResult);
			PlayerIdMapper.Instance().AddTitleModifyResultHandler(OnTitleModifyResult);
			PlayerIdMapper.Instance().AddMemberMovedHandler(OnMemberMoved);
			PlayerIdMapper.Instance().AddRoleFactionChanged(new PlayerIdMapper.RoleFactionChangedHandler<long, long, string, long, string>(OnPlayerClubChanged));
			PlayerIdMapper.Instance().AddNameChangedHandler(OnClubRenamed);
			PlayerIdMapper.Instance().AddQueryResultHandler(OnFactionQuery);

			ItemInventory.OnSlotRemoved += OnItemCountChange;
			ItemInventory.OnSlotAdded += OnItemCountChange;
			ItemInventory.OnCountChanged += OnItemCountChange;
		}

		/// <summary>
		/// Removes exactly the handlers added in the constructor. The inventory events are static,
		/// so without this step they keep a reference to this controller and keep invoking it.
		/// </summary>
		public override void Unsubscribe()
		{
			PlayerIdMapper.Instance().RemoveClubListHandler(OnClubListReceived);
			PlayerIdMapper.Instance().RemoveFactionChanged(new PlayerIdMapper.FactionIdHandler(OnClubInfoChanged));
			PlayerIdMapper.Instance().RemoveMembersLoaded(new PlayerIdMapper.FactionIdHandler(OnClubDetailReceived));
			PlayerIdMapper.Instance().RemoveCreateResultHandler(OnCreateResult);
			PlayerIdMapper.Instance().RemoveMemberAddedHandler(OnMemberAdded);
			PlayerIdMapper.Instance().RemoveMemberRemovedHandler(OnMemberRemoved);
			PlayerIdMapper.Instance().RemoveApplyListHandler(OnApplyListReceived);
			PlayerIdMapper.Instance().RemoveApplyOperateHandler(OnApplyOperate);
			PlayerIdMapper.Instance().RemoveDonateHandler(OnDonateResult);
			PlayerIdMapper.Instance().RemoveTitleChangeHandler(OnTitleChanged);
			PlayerIdMapper.Instance().RemoveRenameResultHandler(OnRenameResult);
			PlayerIdMapper.Instance().RemoveTitleModifyResultHandler(OnTitleModifyResult);
			PlayerIdMapper.Instance().RemoveMemberMovedHandler(OnMemberMoved);
			PlayerIdMapper.Instance().RemoveRoleFactionChanged(new PlayerIdMapper.RoleFactionChangedHandler<long, long, string, long, string>(OnPlayerClubChanged));
			PlayerIdMapper.Instance().RemoveNameChangedHandler(OnClubRenamed);
			PlayerIdMapper.Instance().RemoveQueryResultHandler(OnFactionQuery);

			ItemInventory.OnSlotRemoved -= OnItemCountChange;
			ItemInventory.OnSlotAdded -= OnItemCountChange;
			ItemInventory.OnCountChanged -= OnItemCountChange;
		}

		/// <summary>
		/// Stores the UI root that every refresh and show call goes through.
		/// </summary>
		public void BindRoot(UIClubRoot clubRoot)
		{
			m_UIRoot = clubRoot;
		}
		#region 界面控制
		/// <summary>
		/// When showing, picks the club the info panel starts on, requests the UI asynchronously
		/// and restarts the list from page 0. When hiding, it only forwards to the root if one is
		/// bound.
		/// </summary>
		public void ToggleMain(bool isShow)
		{
			if(isShow)
			{
				// IsNotInAnyClub is true when IsNoFaction rejects the current faction id. In that
				// case this branch views the player's own club and requests its info and former
				// names; otherwise myClubInfoId becomes -1 and the getters fall back to myClubId.
				if(IsNotInAnyClub())
				{
					myClubInfoId = PlayerIdMapper.Instance().GetFactionId();
					RequestSender.SendFactionInfo(myClubInfoId, false);
					RequestSender.SendGetFactionFormerName(PlayerIdMapper.Instance().GetFactionId());
				}
				else
				{
					myClubInfoId = -1;
				}

				// OnShowMainUI runs once the dialog is available; RefreshClubList below does not
				// wait for it.
				DialogManager.Instance().GetUI(typeof(UIClubRoot), OnShowMainUI);

				RefreshClubList();
			}
			else
			{
				if(m_UIRoot != null)
				{
					m_UIRoot.ShowMain(false, false);
				}
			}
		}

		/// <summary>
		/// Skips the local player's own row, so clicking on yourself opens no menu.
		/// </summary>
		public void OpenMemberMenu(ClubMember member)
		{
			if(member.RoleId != LocalPlayer.GetInstance().GetId())
			{
				PlayerMenuController menu = UIControllerManager.GetUIController<PlayerMenuController>("UIPlayerMenuController");
				menu.ShowPlayerMenu(member.RoleId, member.Gender, member.RoleName);
			}
		}

		public void ToggleApplyManage(bool isShow)
		{
			if(isShow)
			{
				DialogManager.Instance().GetUI(typeof(UIClubRoot), OnShowApplyManage);
			}
			else
			{
				if(m_UIRoot != null)
					m_UIRoot.ShowApplyManage(false);
			}
		}

		public void StartRoutine()
		{
			DialogManager.Instance().GetUI(typeof(UIClubRoot), OnShowCreateClub);
		}
		public void ToggleRename(bool isShow)
		{
			if(isShow)
			{
				DialogManager.Instance().GetUI(typeof(UIClubRoot), OnShowRenameClub);
			}
			else
			{
				if(m_UIRoot != null)
					m_UIRoot.ShowRenameClub(false);
			}
		}
		public void ToggleEditTitle(bool isShow)
		{
			if(isShow)
			{
				DialogManager.Instance().GetUI(typeof(UIClubRoot), OnShowTitleEdit);
			}
			else
				m_UIRoot.ShowEditTitleInEdit(null, false);
		}

		/// <summary>
		/// The flag does not show or hide anything: it is captured as the inter-server choice, and
		/// the horn panel is always opened, either local or inter-server.
		/// </summary>
		public void ToggleHornRecruit(bool isShow)
		{
			bool interserver = isShow;
			DialogManager.Instance().GetUI(typeof(UIClubRoot), delegate (Component obj) {
				m_UIRoot.ShowHornRecruit(interserver);
			});	
		}

		public void ToggleContribute(bool isShow)
		{
			if(isShow)
			{
				Name();
			}
			else
			{
				if(m_UIRoot != null)
				{
					m_UIRoot.ShowContribute(false);
				}
			}
		}
		/// <summary>
		/// 显示贡献管理界面
		/// </summary>
		public void Name()
		{
			DialogManager.Instance().GetUI(typeof(UIClubRoot), OnShowContribute);	
		}

		/// <summary>
		/// Returns true when the local player's title grants the Invite management power, found by
		/// scanning GetManageOperations.
		/// </summary>
		public bool IsReady()
		{
			foreach(ClubManageOperation op in GetManageOperations())
			{
				if(op == ClubManageOperation.Invite)
					return true;
			}
			return false;
		}

		/// <summary>
		/// The count comes from PlayerIdMapper, not from the Applications list, so this can be true
		/// before that list is loaded.
		/// </summary>
		public bool HasPendingApply()
		{
			return GetPendingApplyCount() > 0;
		}

		public int GetPendingApplyCount()
		{
			return PlayerIdMapper.Instance().GetPendingApplyCount();
		}

		public bool IsLocked()
		{
			return false;
		}
		#endregion

		#region 界面数据
		/// <summary>
		/// 查询的俱乐部是否是自己的俱乐部
		/// </summary>
		public bool IsCurrentClubSelected()
		{
			// True only when a club is chosen (id >= 0) and that club is the player's own faction.
			return myClubInfoId >= 0 && PlayerIdMapper.Instance().GetFactionId() == myClubInfoId;
		}

		public long GetPlayerId()
		{
			return PlayerIdMapper.Instance().GetFactionId();
		}

		public bool IsInAnyClub()
		{
			return !IsNotInAnyClub();
		}

		/// <summary>
		/// 捐献帮会资金TIPS
		/// </summary>
		public string GetContributeBlockReason()
		{
			// The exhausted-allowance check runs before the sign-in check, so at most one message
			// comes back; null means contributing is allowed.
			if(GetRemainingContribution() <= 0)
				return ErrorMessages.Instance().GetErrorMessage(1794);
			// The daily contribution is the day's sign-in, so contributing is blocked once the player
			// has signed in today.
			if(PlayerIdMapper.Instance().HasSignedInToday())
			{
				return ErrorMessages.Instance().GetErrorMessage(1799);
			}
			return null;
		}

		public string GetCooldownReason()
		{
			if(PlayerIdMapper.Instance().HasSignedInToday())
			{
				return ErrorMessages.Instance().GetErrorMessage(1797);
			}
			return null;
		}

		public int GetCreatorMinLevel()
		{
			return PlayerIdMapper.Instance().GetConfig().creatorMinLevel;
		}

		public string GetDefaultTitleName(ClubTitle title)
		{
			// Indexes the configured default-title array by the title's enum value. A missing
			// array or an out-of-range value gives an empty string instead of throwing.
			return PlayerIdMapper.Instance().GetStrings().defaultTitles == null || PlayerIdMapper.Instance().GetStrings().defaultTitles.Length <= (int)title ? string.Empty : PlayerIdMapper.Instance().GetStrings().defaultTitles[(int)title];
		}

		public string GetBadgeIcon()
		{
			// Always reads the badge from the level 1 entry, whatever the club's level is.
			return PlayerIdMapper.Instance().GetLevelInfo(1).badgeIcon;
		}

		public string GetTitlePowerDesc(ClubTitle title)
		{
			return PlayerIdMapper.Instance().GetStrings().titlePowerDesc == null || PlayerIdMapper.Instance().GetStrings().titlePowerDesc.Length <= (int)title ? string.Empty : PlayerIdMapper.Instance().GetStrings().titlePowerDesc[(int)title];
		}

		#region 面板信息
		public bool IsNotInAnyClub()
		{
			// Negates PlayerIdMapper.IsNoFaction for the current faction id, so it is true
			// whenever that check rejects the id.
			return !PlayerIdMapper.IsNoFaction(PlayerIdMapper.Instance().GetFactionId());
		}

		public bool IsApplyClosed()
		{
			return !PlayerIdMapper.Instance().IsAutoJoin();
		}

		public bool CanApplyToJoin()
		{
			// Combines that result with the auto-join flag; IsApplyClosed is simply the negation
			// of IsAutoJoin.
			return IsNotInAnyClub() && !IsApplyClosed();
		}

		public bool IsFeatureEnabled()
		{
			return true;
		}

		public bool CanEditClubSettings()
		{
			// Requires the viewed club to be the player's own and the player's title value to be 2
			// or lower, using the same lower-is-higher ordering as GetAvailableOperations.
			return IsCurrentClubSelected() && (int)PlayerIdMapper.Instance().GetSelfTitle() <= 2;
		}

		public int GetRemainingContribution()
		{
			// Returns the daily limit minus today's contribution, clamped at zero. With a limit of
			// 5000 and 1200 already given it returns 3800; with 6000 given it returns 0. The long
			// difference passes through a float before the int cast.
			return (int)Mathf.Max(0f, GetDailyContributeLimit() - GetContributedToday());
		}

		public int GetContributedToday()
		{
			// A negative value from the mapper is reported as zero, which keeps
			// GetRemainingContribution from rising above the limit.
			return Mathf.Max(0, PlayerIdMapper.Instance().GetSelfContribution());
		}

		public long GetDailyContributeLimit()
		{
			// Mathf.Max on ints gives an int that widens to long. A negative configured limit
			// becomes 0, and GetContributeBlockReason then returns its first message.
			return Mathf.Max(0, PlayerIdMapper.Instance().GetConfig().maxGameCoinContributePerManPerDay);
		}

		public int GetCreateCost()
		{
			return PlayerIdMapper.Instance().GetConfig().createMoneyValue;
		}

		public MoneyType GetCreateCostType()
		{
			return PlayerIdMapper.Instance().GetConfig().createMoneyType;
		}
		public int GetMoneyAmount(MoneyType type)
		{
			return LocalPlayer.GetInstance().GetMoneyAmount(type);
		}
		public int GetContributeCost()
		{
			return PlayerIdMapper.Instance().GetConfig().contributeGameCoinCost;
		}

		public MoneyType GetContributeCostType()
		{
			// Fixed at GameCoin, so ContributeGameCoin always takes its GameCoin recharge check.
			return MoneyType.GameCoin;
		}

		public string GetRecruitHornText()
		{
			// Falls back to a built-in format string when no horn text is configured; the player's
			// own club name fills {0}.
			return string.Format(PlayerIdMapper.Instance().GetStrings().recruitHornDefaultContent==null?"{0} hiring people":PlayerIdMapper.Instance().GetStrings().recruitHornDefaultContent, GetCurrentClubName());
		}

		public int GetRecruitHornItemCount()
		{
			// Counts the usable horn items in the bag by configured item id; SendHornRecruit makes
			// the same count before it sends.
			return GameSingleton.GetZeroTypeBagItems().CountAvailableById(PlayerIdMapper.Instance().GetConfig().recruitHornItemID);
		}

		public string GetRecruitHornDraft()
		{
			return string.Format(PlayerIdMapper.Instance().GetStrings().recruitHornDefaultContent==null?"{0} hiring people":PlayerIdMapper.Instance().GetStrings().recruitHornDefaultContent, GetCurrentClubName());
		}

		public int GetInterserverHornItemCount()
		{
			return GameSingleton.GetZeroTypeBagItems().CountAvailableById(PlayerIdMapper.Instance().GetConfig().recruitInterserverHornItemID);
		}


		public string GetTitleNameFor(ClubTitle title, long clubId)
		{
			return PlayerIdMapper.Instance().GetTitleName(title, clubId);
		}

		/// <summary>
		/// 名字颜色，根据性别区分
		/// </summary>
		public Color GetGenderColor(Gender gender)
		{
			// Indexes nameColors directly by the gender value, so the configured array needs an
			// entry for every Gender value or this throws.
			return ColorHelper.ToColor(PlayerIdMapper.Instance().GetConfig().nameColors[(int)gender]);
		}
		#endregion
		#region 查看帮会帮助信息
		public string GetMasterName()
		{
			// Uses the viewed club when myClubInfoId is positive and otherwise the first club on
			// list page 0; a null name becomes an empty string. The getters below use the same
			// fallback.
			long id = myClubInfoId > 0? myClubInfoId:  myClubId;
			string name = PlayerIdMapper.Instance().GetMasterName(id);
			if(name == null)
				return string.Empty;
			return name;
		}

		public Gender GetMasterGender()
		{
			long id = myClubInfoId > 0? myClubInfoId:  myClubId;
			return PlayerIdMapper.Instance().GetMasterGender(id);
		}

		public string GetClubName()
		{
			long id = myClubInfoId > 0? myClubInfoId:  myClubId;
			string name = PlayerIdMapper.Instance().GetFactionName(id);
			if(name == null)
				return string.Empty;
			return name;
		}

		/// <summary>
		/// Returns only the explicit selection, without the myClubId fallback that the other
		/// getters use.
		/// </summary>
		public long GetCurrentClubId()
		{
			return myClubInfoId;
		}

		public string GetClubDescription()
		{
			long id = myClubInfoId > 0? myClubInfoId:  myClubId;
			string name = PlayerIdMapper.Instance().GetFactionSimpleName(id);
			if(name == null)
				return string.Empty;
			return name;
		}

		public int GetClubLevel()
		{
			long id = myClubInfoId > 0? myClubInfoId:  myClubId;
			int level = PlayerIdMapper.Instance().GetFactionLevel(id);
			if(level<0)
				return 0;
			return level;
		}
		public int GetClubMemberCount()
		{
			long id = myClubInfoId > 0? myClubInfoId:  myClubId;
			// Takes its value from GetContribution for the chosen club; as in the neighbouring
			// getters, a negative result becomes 0.
			int count = PlayerIdMapper.Instance().GetContribution(id);
			if(count<0)
				return 0;
			return count;
		}
		public int GetNextLevelMemberLimit()
		{
			long id = myClubInfoId > 0? myClubInfoId:  myClubId;
			// Asks for the requirement of the level after the club's current one, so a level 3
			// club gets level 4's value.
			int count = PlayerIdMapper.Instance().GetLevelContributeRequirement(PlayerIdMapper.Instance().GetFactionLevel(id)+1);
			if(count<0)
				return 0;
			return count;
		}
		public int GetCurrentLevelMemberLimit()
		{
			long id = myClubInfoId > 0? myClubInfoId:  myClubId;
			int count = PlayerIdMapper.Instance().GetLevelContributeRequirement(PlayerIdMapper.Instance().GetFactionLevel(id));
			if(count<0)
				return 0;
			return count;
		}
		public int GetClubScore()
		{
			long id = myClubInfoId > 0? myClubInfoId:  myClubId;
			// Reads GetMemberCount for the chosen club.
			int count = PlayerIdMapper.Instance().GetMemberCount(id);
			if(count<0)
				return 0;
			return count;
		}
		public int GetClubRank()
		{
			long id = myClubInfoId > 0? myClubInfoId:  myClubId;
			// Reads GetMaxPopulation for the chosen club; OnClubListReceived fills
			// ClubListEntry.Score from the same call.
			int count = PlayerIdMapper.Instance().GetMaxPopulation(id);
			if(count<0)
				return 0;
			return count;
		}

		public string GetClubSummary()
		{
			long id = myClubInfoId > 0? myClubInfoId:  myClubId;
			string summary = PlayerIdMapper.Instance().GetAnnouncement(id);
			if(summary == null)
				return string.Empty;
			return summary;
		}

		public string GetDefaultAnnounce()
		{
			string announcement = PlayerIdMapper.Instance().GetStrings().defaultClubAnnounce;
			// The configured announcement is a format string whose {0} receives the viewed club's
			// name.
			announcement =string.Format(announcement, GetClubName());
			return announcement;
		}

		public string GetClubNotice()
		{
			long id = myClubInfoId > 0? myClubInfoId:  myClubId;
			// Returns the string from GetBadgeIcon for the chosen club as the notice text.
			string declaration = PlayerIdMapper.Instance().GetBadgeIcon(id); 
			if(declaration == null)
				return string.Empty;
			return declaration;
		}

		public ClubManageOperation[] GetManageOperations()
		{
			// Powers are looked up from the local player's own title, whichever club is being
			// viewed.
			return PlayerIdMapper.Instance().GetTitleManagePowers(PlayerIdMapper.Instance().GetSelfTitle());
		}

		public ClubOperation[] GetAvailableOperations(long roleID)
		{
			// Operations are offered only when the local rank value is less than the target's
			// rank value (a lower value ranks higher).
			if((int)PlayerIdMapper.Instance().GetSelfTitle() < (int)PlayerIdMapper.Instance().GetRoleTitle(roleID))
				return PlayerIdMapper.Instance().GetTitlePowers(PlayerIdMapper.Instance().GetSelfTitle());
			return new ClubOperation[0];
		}

		/// <summary>
		/// 操作类型中文显示
		/// </summary>
		/// <returns>The operation name.</returns>
		/// <param name="operation">Operation.</param>
		public string GetOperationName(ClubOperation operation)
		{
			// Uses the configured label when the array has an entry for the operation's enum
			// value, and the enum member name otherwise.
			if(PlayerIdMapper.Instance().GetStrings().targetOperationName != null
			   && PlayerIdMapper.Instance().GetStrings().targetOperationName.Length > (int)operation)
				return PlayerIdMapper.Instance().GetStrings().targetOperationName[(int)operation];
			return operation.ToString();
		}

		public string GetManageOperationName(ClubManageOperation operation)
		{
			if(PlayerIdMapper.Instance().GetStrings().manageOperationName != null
			   && PlayerIdMapper.Instance().GetStrings().manageOperationName.Length > (int)operation)
				return PlayerIdMapper.Instance().GetStrings().manageOperationName[(int)operation];
			return operation.ToString();
		}

		#endregion

		/// <summary>
		/// Same as GetClubNotice but always for the player's own faction, whichever club is being
		/// viewed.
		/// </summary>
		public string GetPlayerClubNotice()
		{
			long id = PlayerIdMapper.Instance().GetFactionId();
			string declaration = PlayerIdMapper.Instance().GetBadgeIcon(id);
			if(declaration == null)
				return string.Empty;
			return declaration;
		}

		public int GetClubLevelCap()
		{
			return PlayerIdMapper.Instance().GetMaxLevel();
		}

		public string GetCurrentClubName()
		{
			return PlayerIdMapper.Instance().GetFactionName();
		}

		public string GetCurrentClubShortName()
		{
			return PlayerIdMapper.Instance().GetFactionSimpleName();
		}

		public string GetClubTagline()
		{
			return PlayerIdMapper.Instance().GetSelfTitleName();
		}

		public string ToDisplayString(string text)
		{
			return text;
		}

		public int GetClubExperience()
		{
			return PlayerIdMapper.Instance().GetSelfContribution();
		}

		public int GetCurrentLevelIndex()
		{
			return PlayerIdMapper.Instance().GetFactionLevel();
		}

		public int GetCurrentLevelTaskCount()
		{
			ClubLevelInfo info = PlayerIdMapper.Instance().GetLevelInfo(GetCurrentLevelIndex());
			// A level entry with no task array counts as zero tasks.
			return info.taskIDs == null ? 0 : info.taskIDs.Length;
		}

		public int GetNextLevelTaskCount()
		{
			// Returns -1 when there is no level table or the current level already reaches its
			// length, so callers can tell "no next level" apart from a level that has no tasks.
			if(PlayerIdMapper.Instance().GetConfig().levelInfos == null ||PlayerIdMapper.Instance().GetFactionLevel()>=PlayerIdMapper.Instance().GetConfig().levelInfos.Length)
				return -1;
			ClubLevelInfo info = PlayerIdMapper.Instance().GetLevelInfo(GetCurrentLevelIndex() + 1);
			return info.taskIDs == null ? 0 : info.taskIDs.Length;
		}
		#endregion

		#region 界面操作
		/// <summary>
		/// 清除分页数据
		/// </summary>
		public void ClearPageCache()
		{
			// Drops only the cached pages. Fetch times and pageCount stay as they are, and
			// FetchPendingPages refetches any page it finds missing.
			pages.Clear();
		}

		public void OpenMasterMenu()
		{
			// Same fallback as the getters: the viewed club when its id is positive, otherwise
			// myClubId.
			if(myClubInfoId > 0)
				OpenPlayerMenu(PlayerIdMapper.Instance().GetMasterRoleId(myClubInfoId), PlayerIdMapper.Instance().GetMasterName(myClubInfoId), PlayerIdMapper.Instance().GetMasterGender(myClubInfoId));
			else
				OpenPlayerMenu(PlayerIdMapper.Instance().GetMasterRoleId(myClubId), PlayerIdMapper.Instance().GetMasterName(myClubId), PlayerIdMapper.Instance().GetMasterGender(myClubId));
		}

		public void OpenPlayerMenu(long roleid, string name, Gender gender)
		{
			PlayerMenuController menu = UIControllerManager.GetUIController<PlayerMenuController>("UIPlayerMenuController");
			menu.ShowPlayerMenu(roleid, gender, name);
		}

		public void KickMember(long roleid)
		{
			// Sends the request with operation code 2; the member list changes only when
			// OnMemberRemoved arrives.
			RequestSender.SendFactionApplyDefault(roleid, 2);
		}

		public void ApproveApplication(ClubApplication item)
		{
			// Approval and rejection use the same request and differ only in the last argument, 1
			// or 0; Applications is updated later by OnApplyOperate.
			RequestSender.SendFactionInvite(item.RoleId, item.RoleName, 1);
		}

		public void RejectApplication(ClubApplication item)
		{
			RequestSender.SendFactionInvite(item.RoleId, item.RoleName, 0);
		}

		/// <summary>
		/// Sends new title names only when they differ from the club's current ones, every
		/// non-empty name is valid, and the item check passes. Otherwise it shows a hint or a
		/// prompt and stops.
		/// </summary>
		public void SaveTitles(Dictionary<ClubTitle, string> titles)
		{
			bool hasChange = false;
			// A different entry count counts as a change; otherwise every submitted key has to
			// exist with the same text for there to be no change.
			if(PlayerIdMapper.Instance().GetOfficerTitles(GetPlayerId()).Count!=titles.Count)
				hasChange = true;
			else
			{
				string str;
				foreach(var kv in titles)
				{
					if(!PlayerIdMapper.Instance().GetOfficerTitles(GetPlayerId()).TryGetValue(kv.Key, out str) || kv.Value != str)
					{
						hasChange = true;
						break;
					}
				}
			}

			if(hasChange)
			{
				// Each non-empty name has to pass ValidateTitleName, and then the rename-title
				// item check runs; a true result from TryPromptHornPurchase ends the method
				// without sending.
				foreach(var kv in titles)
				{
					if(!string.IsNullOrEmpty(kv.Value))
						if(!ValidateTitleName(kv.Value))
							return;
				}
				///道具检查
				if(FastBuyController.TryPromptHornPurchase(PlayerIdMapper.Instance().GetConfig().renameTitleItemID, 1))
					return;

				string msg = PlayerIdMapper.Instance().GetStrings().modifyTitleConfirm;
				if(msg != null)
				{
					// One slot per ClubTitle value except value 0. With four enum values the array
					// has three slots, filled for titles 1 to 3 from the submitted names or the
					// defaults, then joined with commas into the confirm text.
					string[] array = new string[System.Enum.GetValues(typeof(ClubTitle)).Length - 1];
					for(int i=0;i<array.Length; i++)
						array[i] = titles.ContainsKey((ClubTitle)(i+1))? titles[(ClubTitle)(i+1)] : PlayerIdMapper.Instance().GetStrings().defaultTitles[i + 1];
					msg = string.Format(msg, ExtendedString.Join(",", array));
					PopupMessage popup = SysMessageController.Popup(msg, PopupMessage.MessageBoxStyle.Confirm);
					// The request goes out only if the player accepts the confirm popup;
					// cancelling sends nothing.
					popup.OnOk = delegate(MessageContext userdata){RequestSender.SendFactionModifyTitleNames(titles);};
				}
				else
					RequestSender.SendFactionModifyTitleNames(titles);
			}
			else
			{
				string txt = PlayerIdMapper.Instance().GetStrings().notModifyHint;
				SysMessageController.Popup(txt);
			}
		}

		public void SaveClubName(string newName, string newShortName)
		{
			// A change to either name counts. The item check runs before validation, so its prompt
			// can appear even for an invalid name.
			if(newName != GetCurrentClubName() || newShortName != GetCurrentClubShortName())
			{
				///道具检查
				if(FastBuyController.TryPromptHornPurchase(PlayerIdMapper.Instance().GetConfig().renameItemID, 1))
					return;
				if(!ValidateClubName(newName, newShortName))
					return;
				string msg = PlayerIdMapper.Instance().GetStrings().modifyNameConfirm;
				if(msg != null)
				{
					msg = string.Format(msg, newName, newShortName);
					PopupMessage popup = SysMessageController.Popup(msg, PopupMessage.MessageBoxStyle.Confirm);
					popup.OnOk = delegate(MessageContext userdata){RequestSender.SendFactionModifyName(newName, newShortName);};
				}
				else
					RequestSender.SendFactionModifyName(newName, newShortName);
			}
			else
			{
				string txt = PlayerIdMapper.Instance().GetStrings().notModifyHint;
				SysMessageController.Popup(txt);
			}
		}
		#endregion

		/// <summary>
		/// 请求帮会列表
		/// </summary>
		public void RefreshClubList()
		{
			// Clears the page cache and the total so the list redraws empty before page 0 is
			// requested again.
			pages.Clear();
			pageCount = 0;
			if(m_UIRoot != null && m_UIRoot.IsShowMain())
			{
				m_UIRoot.UpdateClubList();
			}

			RequestListPage(0);
		}

		public void SearchClub(string name)
		{
			findName = name;
			// Requests only the first PAGE_SIZE results for the name; OnFactionQuery then looks
			// for an exact match among them.
			RequestSender.SendFactionQuery(name, PAGE_SIZE, NetworkSession.Instance().ProfileIndex());
		}

		/// <summary>
		/// Shows at most one popup. Returns true only when the name length lies within
		/// clubNameLength[0] to clubNameLength[1] inclusive and the short name is exactly one
		/// character; a valid name with short name "AB" gets message 1791 and false.
		/// </summary>
		public bool ValidateClubName(string name, string shortname)
		{
			if(string.IsNullOrEmpty(name))
			{
				SysMessageController.Popup(PlayerIdMapper.Instance().GetStrings().inputNameDefaultMsg);
			}
			else
			{
				if(name.Length < PlayerIdMapper.Instance().GetConfig().clubNameLength[0])
				{
					SysMessageController.PopupById(1770);
				}
				else if(name.Length > PlayerIdMapper.Instance().GetConfig().clubNameLength[1])
				{
					SysMessageController.PopupById(1771);
				}
				else if(string.IsNullOrEmpty(shortname))
				{
					SysMessageController.Popup(PlayerIdMapper.Instance().GetStrings().inputAbbrevNameDefaultMsg);
				}
				else if(shortname.Length>1)
				{
					SysMessageController.PopupById(1791);//名字长度为1
				}
				else
					return true;
			}
			return false;
		}

		public bool ValidateTitleName(string title)
		{
			// The allowed range includes both ends: with limits 2 and 6, lengths 2 through 6 pass.
			if(title.Length > PlayerIdMapper.Instance().GetConfig().titleNameLength[1] || title.Length < PlayerIdMapper.Instance().GetConfig().titleNameLength[0])
			{
				SysMessageController.Popup(PlayerIdMapper.Instance().GetStrings().titleNameLengthIllegal);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks run in this order: names, creator level, each non-empty title, then currency. The
		/// first failure shows its message and stops. When a confirm text is configured, the create
		/// request is sent only after the player confirms.
		/// </summary>
		public void CreateClub(string name, string shortname , string[] titleNames)
		{
			if(!ValidateClubName(name, shortname))//输入为有效
				return;
			if(PlayerIdMapper.Instance().GetConfig().creatorMinLevel> LocalPlayer.GetInstance().DisplayLevel())
				SysMessageController.Popup(string.Format(PlayerIdMapper.Instance().GetStrings().levelNotEnough,PlayerIdMapper.Instance().GetConfig().creatorMinLevel));
			else
			{
				foreach(string title in titleNames)
				{
					if(!string.IsNullOrEmpty(title))
						if(!ValidateTitleName(title))
							return;
				}

				if(GetMoneyAmount(PlayerIdMapper.Instance().GetConfig().createMoneyType) >= PlayerIdMapper.Instance().GetConfig().createMoneyValue)
				{
					string msg = PlayerIdMapper.Instance().GetStrings().createConfirm;
					if(msg != null)
					{
						msg = string.Format(msg, name, shortname);
						PopupMessage popup = SysMessageController.Popup(msg, PopupMessage.MessageBoxStyle.Confirm);
						popup.OnConfirm = delegate(MessageContext userdata){RequestSender.SendFactionCreateWithTitles(name, shortname, titleNames);};
					}
					else
						RequestSender.SendFactionCreateWithTitles(name, shortname, titleNames);
				}
				else
					SysMessageController.Popup(PlayerIdMapper.Instance().GetStrings().moneyNotEnough);
			}
		}

		/// <summary>
		/// 捐献帮会资金
		/// </summary>
		public void ContributeGameCoin(int time)
		{
			// The total cost is the count times the per-contribution cost, for example 3 × 100 =
			// 300; when TryPromptRecharge returns true the contribution is not sent.
			if((GetContributeCostType() == MoneyType.GameCoin && RechargeController.TryPromptRecharge(time * GetContributeCost(), false))
			   ||(GetContributeCostType() == MoneyType.RAll && RechargeController.TryPromptRecharge(time * GetContributeCost(), true)))
				return;
			RequestSender.SendFactionContribute(time);
		}

		public void ReloadAll()
		{
			// Sends only the faction sign-in request.
			RequestSender.SendFactionSignIn();
		}

		public void SetClubAnnounce(string content)
		{
			RequestSender.SendFactionAnnounce(content);
		}

		/// <summary>
		/// Uses the inter-server horn item when asked. A non-positive item id skips sending and
		/// just hides the panel. With no horn in the bag, a confirm popup offers the fast-buy
		/// window instead of sending; otherwise the message is sent and the panel closed.
		/// </summary>
		public void SendHornRecruit(string content, bool isInterserver)
		{
			int itemID = PlayerIdMapper.Instance().GetConfig().recruitHornItemID;
			if(isInterserver)
				itemID = PlayerIdMapper.Instance().GetConfig().recruitInterserverHornItemID;
			if(itemID > 0)
			{
				int hornCount = GameSingleton.GetZeroTypeBagItems().CountAvailableById(itemID);
				string name = Template.GetValue(itemID).name;
				if(hornCount == 0)//喇叭不足提示是否购买
					SysMessageController.Popup(string.Format(Config.Item<ChatString>().buyHornMsg,name), PopupMessage.MessageBoxStyle.Confirm, true).OnOk = delegate (MessageContext context)
						{ 
							FastBuyController.OpenFastBuy(itemID);
						};
				else
				{
					RequestSender.SendFilteredHugeSpeaker(content, isInterserver);
					if(m_UIRoot != null)
						m_UIRoot.HideHornRecruit();
				}
			}
			else if(m_UIRoot != null)
				m_UIRoot.HideHornRecruit();
		}

		public void LeaveClub()
		{
			// Sends the faction top-rank award request and does nothing else.
			RequestSender.SendFactionTopRankAward();
		}

		/// <summary>
		/// Always marks page 0 as just fetched, which stops FetchPendingPages from re-requesting it
		/// for 10 seconds, but sends the request only while no total is known.
		/// </summary>
		public void RequestFirstPage()
		{
			pageFetchTimes[0] = Time.time;
			Debug.Log("Here");
			if(pageCount == 0)
				RequestSender.SendFactionList(0, PAGE_SIZE, NetworkSession.Instance().ProfileIndex());
		}

		/// <summary>
		/// Selects at once when the row's page is cached and holds a real FactionId. Otherwise it
		/// stores the position in itemCallbackPos, and OnClubListReceived selects it when that page
		/// arrives; index 37, for example, waits for page 3.
		/// </summary>
		public void SelectClubByIndex(int index)
		{
			if(pages.ContainsKey(index/10))
			{
				foreach(ClubListEntry item in pages[index/10])
				{
					if(item.Index == index && item.FactionId > 0)
					{
						SetCurrentClub(item.FactionId);
						return;
					}
				}
			}
			itemCallbackPos = index;
		}

		public void SetCurrentClub(long factionid)
		{
			// The previous id is kept so that both the old and the new selected rows are redrawn.
			long preChange = myClubInfoId;
			myClubInfoId = factionid;
			foreach(KeyValuePair<int, List<ClubListEntry>> kv in pages)
			{
				foreach(ClubListEntry item in kv.Value)
				{
					if(item.FactionId > 0 && item.FactionId == preChange)
						item.RefreshEntry();
					else if(item.FactionId > 0&& item.FactionId == factionid)
						item.RefreshEntry();
				}
			}
			// m_UIRoot is used without a check, so a root has to be bound before a club is
			// selected.
			m_UIRoot.UpdateClubInfo();
			RequestSender.SendFactionInfo(myClubInfoId, 1);
			RequestSender.SendGetFactionFormerName(myClubInfoId);
		}

		/// <summary>
		/// 请求可见条目所在的页，10秒内已请求过的页不再请求
		/// </summary>
		private void FetchPendingPages()
		{
			// lastPage holds the last page examined. Because visableRequests is sorted, each page
			// is decided once, at its first position: for [3, 7, 12], page 0 is checked at 3 and
			// reused for 7, and page 1 is checked at 12.
			int lastPage = -1;
			bool requested = false;
			for(int i = 0; i < visableRequests.Count; i++)
			{
				int pos = visableRequests[i];
				if(pos / 10 > lastPage)
				{
					lastPage = pos / 10;
					// A page is fetched again when it is not cached, has no fetch time, or was
					// fetched more than 10 seconds ago.
					if(!pages.ContainsKey(lastPage) || !pageFetchTimes.ContainsKey(lastPage) || Time.time - pageFetchTimes[lastPage] > 10f)
					{
						pageFetchTimes[lastPage] = Time.time;
						RequestListPage(lastPage);
						requested = true;
					}
					else
					{
						requested = false;
					}
				}
				// When a page has just been requested, its cached rows get FactionId -1 and are
				// redrawn, so they show as loading until the reply fills them again.
				if(requested && pages.ContainsKey(pos / 10) && pages[pos / 10].Count > pos % 10)
				{
					pages[pos / 10][pos % 10].FactionId = -1;
					UpdateClubEntry(pos);
				}
			}
			// Each batch is used up; rows have to be queued again to be fetched again.
			visableRequests.Clear();
		}

		/// <summary>
		/// Runs every frame while autoFetch is true and calls FetchPendingPages at most once every
		/// 2 seconds, and only when positions are queued. lastFetch starts at 0, so the first batch
		/// goes out as soon as Time.time passes 2.
		/// </summary>
		private IEnumerator FetchLoop()
		{
			float lastFetch = 0f;
			while(autoFetch)
			{
				if(Time.time - lastFetch > 2f && visableRequests.Count > 0)
				{
					lastFetch = Time.time;
					FetchPendingPages();
				}
				yield return null;
			}
		}

		/// <summary>
		/// Starts the coroutine only on a change from false to true; turning it off lets the
		/// running loop end on its own.
		/// </summary>
		public void SetFetchLoop(bool enable)
		{
			if(enable != autoFetch)
			{
				autoFetch = enable;
				if(enable)
					Game.StartCoroutine(FetchLoop());
			}
		}

		private void RequestListPage(int page)
		{
			// Requests one page of PAGE_SIZE entries; OnClubListReceived treats the page number in
			// the reply as one-based and subtracts 1.
			RequestSender.SendFactionList(page, PAGE_SIZE, NetworkSession.Instance().ProfileIndex());
		}

		public List<DBFactionFormerNameInfo> GetFormerNames()
		{
			// Former names are read for the viewed club only; with no club chosen the id is -1.
			return PlayerIdMapper.Instance().GetFormerNames(myClubInfoId);
		}

		/// <summary>
		/// RecruitInterServer and RecruitLocalServer pass true and false as the inter-server flag.
		/// Dismiss and Leave only open a confirm popup; the static handler sends the request when
		/// the player accepts.
		/// </summary>
		public void HandleManageOperation(ClubManageOperation op)
		{
			switch(op)
			{
				case ClubManageOperation.ChangeName:
					ToggleRename(true);
					break;
				case ClubManageOperation.ChangeTitleName:
					ToggleEditTitle(true);
					break;
				case ClubManageOperation.Dismiss:
					SysMessageController.Popup(string.Format(PlayerIdMapper.Instance().GetStrings().dissolveConfirm, GetCurrentClubName()), PopupMessage.MessageBoxStyle.Confirm).OnOk = ConfirmDissolveClub;
					break;
				case ClubManageOperation.ManageApply:
					ToggleApplyManage(true);
					break;
				case ClubManageOperation.RecruitInterServer:
					ToggleHornRecruit(true);
					break;
				case ClubManageOperation.RecruitLocalServer:
					ToggleHornRecruit(false);
					break;
				case ClubManageOperation.Leave:
					SysMessageController.Popup(string.Format(PlayerIdMapper.Instance().GetStrings().leaveConfirm, GetCurrentClubName()), PopupMessage.MessageBoxStyle.Confirm).OnOk = ConfirmQuitClub;
					break;
			}
		}

		/// <summary>
		/// 通过位置得到数据
		/// </summary>
		public ClubListEntry GetClubEntry(int pos)
		{
			// The pos >= 0 test rejects negative positions: -5 gives page 0 and slot -5 under C#
			// truncating division, which the count test alone would let through.
			int page = pos/10;
			if(pages.ContainsKey(page) && pages[page].Count> pos%10 && pos >= 0)
				return pages[page][pos%10];
			return null;
		}

		/// <summary>
		/// Binary search for the first element that is not below pos, with page and index as the
		/// low and high bounds; pos is then inserted there unless it is already present. For [2, 5,
		/// 9] and pos 6 the bounds settle at 2, giving [2, 5, 6, 9].
		/// </summary>
		public void QueuePendingFetch(int pos)
		{
			int page = 0;
			int index = visableRequests.Count;
			while(index > page)
			{
				int mid = (page + index) / 2;
				if(visableRequests[mid]<pos)
				{
					page = mid + 1;
				}
				else
				{
					index = mid;
				}
			}
			if(visableRequests.Count <= page ||visableRequests[page] != pos)
				visableRequests.Insert(page, pos);
		}

		/// <summary>
		/// Uses the same lower-bound search as QueuePendingFetch and removes pos only if it is
		/// present.
		/// </summary>
		public void DequeuePendingFetch(int pos)
		{
			int page = 0;
			int index = visableRequests.Count;
			while(index > page)
			{
				int mid = (page + index) / 2;
				if(visableRequests[mid]<pos)
				{
					page = mid + 1;
				}
				else
				{
					index = mid;
				}
			}
			if(visableRequests.Count > page &&visableRequests[page] == pos)
				visableRequests.RemoveAt(page);
		}

		/// <summary>
		/// 当前总的帮会数
		/// </summary>
		/// <returns>The club count.</returns>
		public int GetTotalClubCount()
		{
			// Holds the total from the last list or search reply, or 0 after RefreshClubList.
			return pageCount;
		}

		#region 协议接收
		private void OnClubListReceived(int pageIndex, int total, List<FactionInfoBrief> listFaction)
		{
			// The reply's page number is one-based. After this line pageIndex is the cache key, so
			// reply page 3 fills the entries with Index 20 to 29.
			pageIndex-=1;
			// A null list leaves the cache, the total and any pending selection untouched.
			if(null == listFaction)
			{
				return;
			}
			// The first entry on page 0 becomes myClubId, the fallback club; the info panel is
			// refreshed only when no club is explicitly chosen.
			if(pageIndex == 0&& listFaction.Count >0)//当第零页有数据时，数据中第1条数据用以刷新玩家帮会数据
			{
				myClubId = listFaction[0].factionid;
				if(myClubInfoId <=0)
					RefreshClubInfo();
			}
			Debug.Log("Get Page "+ (pageIndex+1)+ ", total is:" + total);
			// Completes a selection deferred by SelectClubByIndex or OnPlayerClubChanged once the
			// page holding its position arrives.
			if(itemCallbackPos>=0 && itemCallbackPos/10 == pageIndex && listFaction.Count > itemCallbackPos%10)
			{
				SetCurrentClub(listFaction[itemCallbackPos%10].factionid);
				itemCallbackPos = -1;
			}
			if(!pages.ContainsKey(pageIndex))
				pages.Add(pageIndex, new List<ClubListEntry>());
			for(int i=0;i<listFaction.Count;i++)
			{
				FactionInfoBrief data = listFaction[i];
				// Entries already cached for this page are overwritten in place. Only missing
				// slots get new entries, and their Index is fixed when they are created.
				if(pages[pageIndex].Count <= i)
				{
					pages[pageIndex].Add(new ClubListEntry(){Index = pageIndex*10+i});
				}
				pages[pageIndex][i].FactionId = data.factionid;
				pages[pageIndex][i].Level = data.level;
				pages[pageIndex][i].MasterName = data.mastername.ToString();
				pages[pageIndex][i].MasterGender = (Gender)data.mastergender;
				pages[pageIndex][i].FactionName = data.factionname.ToString();
				pages[pageIndex][i].Population = data.population;
				pages[pageIndex][i].Score = PlayerIdMapper.Instance().GetMaxPopulation(data.factionid);
				// IsApplying returns a nullable flag; a missing value is treated as not applying.
				pages[pageIndex][i].SetApplyEnabled(PlayerIdMapper.Instance().IsApplying(data.factionid).HasValue?PlayerIdMapper.Instance().IsApplying(data.factionid).Value:false);
			}
			// The whole list is redrawn only when the total changes; otherwise only this page's
			// rows are refreshed below.
			if(pageCount != total)
			{
				pageCount = total;
				RefreshList();
			}
			foreach(ClubListEntry item in pages[pageIndex])
			{
				item.RefreshEntry();
			}
		}

		/// <summary>
		/// 当前显示的帮会信息有所变化
		/// </summary>
		/// <param name="factionid">Factionid.</param>
		private void OnClubInfoChanged(long factionid)
		{
			// Makes three independent checks. It redraws the info panel if this is the viewed
			// club, relabels member titles and the host panel if it is the player's own club, and
			// copies fresh values into every cached list row with this id.
			if(myClubInfoId == factionid)
			{
				//刷新帮会信息
				RefreshClubInfo();
			}
			if(GetPlayerId() == factionid)
			{
				//刷新其他信息
				foreach(ClubMember item in Members)
				{
					item.TitleName = PlayerIdMapper.Instance().GetTitleName(item.Title, GetPlayerId());
					item.Refresh();
				}
				if(null != m_UIRoot)
				{
					m_UIRoot.UpdateHostInfo();
				}
			}
			foreach(KeyValuePair<int, List<ClubListEntry>> kv in pages)
			{
				foreach(ClubListEntry item in kv.Value)
				{
					if(item.FactionId == factionid)
					{
						item.Level = PlayerIdMapper.Instance().GetFactionLevel(factionid);
						item.MasterName = PlayerIdMapper.Instance().GetMasterName(factionid);
						item.FactionName = PlayerIdMapper.Instance().GetFactionName(factionid);
						item.Rank = PlayerIdMapper.Instance().GetFactionRank(factionid);
						item.SetApplyEnabled(PlayerIdMapper.Instance().IsApplying(factionid).HasValue?PlayerIdMapper.Instance().IsApplying(factionid).Value:false);
						item.Population = PlayerIdMapper.Instance().GetMemberCount(factionid);
						item.Score = PlayerIdMapper.Instance().GetMaxPopulation(factionid);
						item.MasterGender = PlayerIdMapper.Instance().GetMasterGender(factionid);
						item.RefreshEntry();
					}
				}
			}
		}

		/// <summary>
		/// 帮会数据完全刷新
		/// </summary>
		private void OnClubDetailReceived(long factionid)
		{
			// Only the player's own club is kept as a member list; loads for other clubs are
			// ignored.
			if(GetPlayerId() == factionid)
			{
				RebuildMembers();
			}
		}

		/// <summary>
		/// 得到成员列表
		/// </summary>
		private void RebuildMembers()
		{
			// The list is cleared first, so a null member set from the mapper leaves it empty, and
			// the UI is still told to redraw.
			Members.Clear();
			long clubid = GetPlayerId();
			if(PlayerIdMapper.Instance().GetMembers(clubid)!=null)
			{
				foreach(MemberInfo data in PlayerIdMapper.Instance().GetMembers(clubid))
				{
					ClubMember memberItem = new ClubMember();
					memberItem.Title = (ClubTitle)data.title;
					memberItem.ContributionTotal = data.contribution_total;
					memberItem.Gender = (Gender)data.gender;
					memberItem.RoleId = data.roleid;
					memberItem.Level = data.level;
					memberItem.RoleName = data.name.ToString();
					memberItem.TitleName = PlayerIdMapper.Instance().GetTitleName((ClubTitle)data.title,clubid);
					Members.Add(memberItem);
				}
			}
			RefreshMemberList();
		}

		private void OnCreateResult(int retcode)
		{
			// Only success is handled here; a non-zero code leaves the create panel open.
			if(retcode == 0)
			{
				m_UIRoot.ShowCreate(false);
				SysMessageController.Popup(string.Format(PlayerIdMapper.Instance().GetStrings().createClubSuccessHint, GetCurrentClubName()));
				m_UIRoot.ShowMain(true,true);
			}
		}

		private void OnMemberAdded(int index, MemberInfo data)
		{
			// Inserts at the server's index when it lies within 0 to Members.Count. An index
			// beyond the end means the local list is behind, so it is rebuilt from the mapper
			// instead: with 5 members, index 5 appends and index 7 rebuilds.
			if(data != null && index >= 0 && Members.Count >= index)
			{
				ClubMember memberItem = new ClubMember();
				memberItem.Title = (ClubTitle)data.title;
				memberItem.ContributionTotal = data.contribution_total;
				memberItem.Gender = (Gender)data.gender;
				memberItem.RoleId = data.roleid;
				memberItem.Level = data.level;
				memberItem.RoleName = data.name.ToString();
				memberItem.TitleName = PlayerIdMapper.Instance().GetTitleName((ClubTitle)data.title, GetPlayerId());
				Members.Insert(index, memberItem);
				if(m_UIRoot != null)
					m_UIRoot.AddMember(index);
			}
			else if(index >= 0 && Members.Count < index)
			{
				RebuildMembers();
			}
			// Application rows for the same role are redrawn so they pick up the change.
			foreach(ClubApplication application in Applications)
			{
				if(application.RoleId == data.roleid)
					application.Refresh();
			}
		}

		private void OnMemberRemoved(long roleID, long factionID)
		{
			// Compares against the viewed club id, not the player's own. The last row with this
			// role id is removed, and its UI row is deleted at the same index.
			if(factionID == myClubInfoId)
			{
				int index = -1;
				for(int i=0;i<Members.Count;i++)
				{
					if(Members[i].RoleId == roleID)
						index = i;
				}
				if(index != -1)
				{
					Members.RemoveAt(index);
					m_UIRoot.DelMember(index);
				}
			}
		}

		private void OnMemberMoved(long roleID, long factionID, int from, int to)
		{
			// Moves the row only when the row at from really holds this role, which guards against
			// a stale local order. The UI sees the move as a delete at from followed by an add at
			// to.
			if(factionID == myClubInfoId && Members.Count > from && Members[from].RoleId == roleID)
			{
				ClubMember member = Members[from];
				Members.RemoveAt(from);
				Members.Insert(to, member);
				if(m_UIRoot != null)
				{
					m_UIRoot.DelMember(from);
					m_UIRoot.AddMember(to);
				}
			}
		}

		private void OnClubRenamed(long factionid)
		{
			if(myClubInfoId == factionid)
				RefreshUsedName();
		}

		/// <summary>
		/// 当玩家帮会发生变化时
		/// </summary>
		private void OnPlayerClubChanged(long roleId, long newFactionId, string newFactionName, long oldFactionId, string oldFactionName)
		{
			// Both branches act only while the main panel is shown, and both restart the list from
			// page 0. The second branch, taken when IsNotInAnyClub is false, also clears the
			// viewed club and sets itemCallbackPos to 0, so the first club on page 0 is selected
			// when it arrives.
			if(IsNotInAnyClub() && m_UIRoot!=null&&m_UIRoot.IsShowMain())
			{
				m_UIRoot.ShowMain(true,true);
				RefreshClubList();
			}
			else if(!IsNotInAnyClub() && m_UIRoot!=null&&m_UIRoot.IsShowMain())
			{
				myClubInfoId = -1;
				m_UIRoot.ShowMain(true,false);
				itemCallbackPos = 0;
				RefreshClubList();
			}
		}

		/// <summary>
		/// 当有成员的称号变更时
		/// </summary>
		/// <param name="roleID">Role I.</param>
		/// <param name="oldTitle">Old title.</param>
		/// <param name="newTitle">New title.</param>
		private void OnTitleChanged(long roleID, ClubTitle oldTitle, ClubTitle newTitle)
		{
			if(Members != null)
			{
				foreach(ClubMember member in Members)
				{
					if(member.RoleId == roleID)
					{
						member.Title = newTitle;
						// Title names are resolved against the viewed club id.
						member.TitleName = GetTitleNameFor(newTitle, myClubInfoId);
						member.Refresh();
					}
				}
			}
		}

		private void OnRenameResult(int retCode)
		{
			if(retCode == 0)
				ToggleRename(false);
		}

		private void OnTitleModifyResult(int retCode)
		{
			if(retCode == 0 && m_UIRoot != null)
				m_UIRoot.ShowEditTitleInEdit(null, false);
		}

		private void OnDonateResult(long roleid, long contribution_total)
		{
			// The host panel is refreshed only for the local player's own contribution. Member
			// rows take the new total from the mapper's record, not from the event argument.
			if(roleid == LocalPlayer.GetInstance().GetId() && m_UIRoot != null)
			{
				m_UIRoot.UpdateHostInfo();
			}

			MemberInfo member = PlayerIdMapper.Instance().FindMemberInFaction(roleid, GetPlayerId());
			if(member != null)
			{
				for(int i=0;i<Members.Count;i++)
				{
					ClubMember item = Members[i];
					if(item.RoleId == roleid)
					{
						item.ContributionTotal = member.contribution_total;
						item.Refresh();
					}
				}
			}
		}

		private void OnApplyOperate(long roleid, string rolename, byte operation)
		{
			int index = -1;
			// Matches the application by role name, not by role id; the last matching row wins.
			for(int i=0;i<Applications.Count;i++)
			{
				if(Applications[i].RoleName == rolename)
					index = i;
			}
			if(index >= 0)
			{
				// Operation 0 removes the row and operation 1 redraws it; any other value only
				// redraws the apply history.
				switch(operation)
				{
					case 0:
						Applications.RemoveAt(index);
						if(m_UIRoot != null)
							m_UIRoot.UpdateApplyHistory();
						break;
					case 1:
						Applications[index].Refresh();
						break;
				}
				m_UIRoot.UpdateApplyHistory();
			}
		}

		private void OnApplyListReceived(List<GFactionApply> applyList)
		{
			// apply.time counts seconds from 1970-01-01, so 86400 becomes 1970-01-02 00:00; the
			// resulting DateTime carries no time zone.
			System.DateTime date = new System.DateTime(1970, 1, 1);
			Applications.Clear();
			foreach(GFactionApply apply in applyList)
			{
				ClubApplication item = new ClubApplication();
				item.Gender = (Gender)apply.gender;
				item.RoleId = apply.roleid;
				item.Level = apply.level;
				item.RoleName = apply.rolename.ToString();
				item.AppliedAt = date.AddSeconds(apply.time);
				Applications.Add(item);
			}
			if(m_UIRoot!=null)
				m_UIRoot.UpdateApplyHistory();
		}

		/// <summary>
		/// 当搜索接收完毕
		/// </summary>
		/// <param name="fq">Fq.</param>
		private void OnFactionQuery(FactionQuery_Re fq)
		{
			// On success the search panel closes. If no result's name matches findName exactly,
			// the method returns without a message.
			if(fq.retcode == 0)
			{
				m_UIRoot.ShowSearchClub(false);
				int index = -1;
				for(int i=0;i<fq.list.Count;i++)
				{
					if(fq.list[i].factionname.ToString() == findName)
					{
						// Converts the one-based result page and the slot into an absolute
						// position: page 3, slot 4 gives 24.
						index = i + (fq.page-1) * 10;
						break;
					}
				}
				if(index < 0)
					return;
				Debug.Log("Found Club at index:" + index);
				pageCount = fq.total_faction_num;
				if(null != m_UIRoot)
				{
					m_UIRoot.UpdateClubList();
				}
				if(null != m_UIRoot)
				{
					m_UIRoot.SelectInClubList(index);
				}
				// Records the page's fetch time and passes the results to OnClubListReceived,
				// which expects the one-based page number, so the found club's page is cached
				// without another request.
				pageFetchTimes[fq.page-1] = Time.time;
				OnClubListReceived(fq.page, pageCount, ExtendedEnumerable.ToList<FactionInfoBrief>(fq.list));
			}
			else
			{
				SysMessageController.PopupById(fq.retcode);
			}
		}

		/// <summary>
		/// Any inventory change, whatever the item, is forwarded to the UI root.
		/// </summary>
		private void OnItemCountChange(int armourType, int count)
		{
			Debug.Log("Item Change!");
			if(m_UIRoot != null)
				m_UIRoot.OnItemCountChange();
		}

		public void UpdateClubEntry(int dataPos)
		{
			if(m_UIRoot != null)
				m_UIRoot.UpdateClubInList(dataPos);
		}

		private void RefreshUsedName()
		{
			if(m_UIRoot != null)
				m_UIRoot.UpdateUsedName();
		}

		/// <summary>
		/// 公会信息已经改变
		/// </summary>
		private void RefreshClubInfo()
		{
			if(m_UIRoot != null)
				m_UIRoot.UpdateClubInfo();
		}

		private void RefreshList()
		{
			if(m_UIRoot != null)
				m_UIRoot.UpdateClubList();
		}

		/// <summary>
		/// 当公会成员增加或减少
		/// </summary>
		private void RefreshMemberList()
		{
			if(m_UIRoot != null)
				m_UIRoot.UpdateMemberList();
		}

		/// <summary>
		/// Requests extra faction data each time the main UI is shown; the second ShowMain argument
		/// is IsNotInAnyClub.
		/// </summary>
		private void OnShowMainUI(Component obj)
		{
			RequestSender.SendFactionEx();
			m_UIRoot.ShowMain(true, IsNotInAnyClub());
		}

		private void OnShowApplyManage(Component obj)
		{
			m_UIRoot.ShowApplyManage(true);
			RequestSender.SendFactionEx();
		}

		private void OnShowCreateClub(Component obj)
		{
			m_UIRoot.ShowCreate(true);
		}

		private void OnShowRenameClub(Component obj)
		{
			m_UIRoot.ShowRenameClub(true);
		}

		private void OnShowTitleEdit(Component obj)
		{
			// Fills the editor with the player's own club's current custom titles, the same source
			// SaveTitles compares against.
			Dictionary<ClubTitle, string> data = PlayerIdMapper.Instance().GetOfficerTitles(GetPlayerId());
			m_UIRoot.ShowEditTitleInEdit(data, true);
		}

		private void OnShowContribute(Component obj)
		{
			m_UIRoot.ShowContribute(true);
		}

		/// <summary>
		/// Static handlers used as the OnOk callbacks of the confirm popups; they send their
		/// request only after the player accepts.
		/// </summary>
		private static void ConfirmDissolveClub(MessageContext data)
		{
			RequestSender.SendFactionDismiss();
		}

		private static void ConfirmQuitClub(MessageContext data)
		{
			RequestSender.SendFactionLeave();
		}
		#endregion
	}
}
