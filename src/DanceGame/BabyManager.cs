/*
 * Keeps client-side baby state in two BabyCollection lists: own for the local player and other for
 * the last other role asked about. CollectionOf picks the list by comparing a role id with the
 * local player's id. The protocol handlers (OnXxxRe/OnXxxNotify) are called from outside with a
 * Protocol. The command handlers are hooked to MessageBus by RegisterHandlers. Both kinds find a
 * baby in the matching list or in both lists, update its brief or its stage record, and then raise
 * the events. CBabyCommonInfo.detail is decoded by BabyDetail.ApplyCommonInfo into the record type
 * of the baby's stage. Clear resets the lists and flags for a new login.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Gameplay;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Rpcdata;
using ListItems;
using ActivityControllers;
using Metadata;

namespace DanceGame
{
	/// <summary>
	/// The babies the client knows: the local player's own list and the list of the role being
	/// viewed, each baby with its brief, its stage data and its equipment. The baby protocols and
	/// commands land here, update the lists and raise the events the baby screens listen to.
	/// The demo baby models are the base class's.
	/// </summary>
	public class BabyManager : Gameplay.DemoBabyManager
	{
		/// <summary>
		/// A baby's growth stage, as the server numbers it (CBabyBriefInfo.stage): 1 pregnancy,
		/// 2 cradle (GBabyStage2Info), 3 infant (GBabyStage3Info), 4 child (GBabyStage4Info).
		/// </summary>
		public enum BabyStage
		{
			/// <summary>
			/// Stage reports 0 for a detail without a brief; the server's stages run from 1 to 4.
			/// </summary>
			None = 0,
			a = None,
			PREGNANCY = 1,
			Cradle = 2,
			/// <summary>
			/// Each alias has the value of the stage it is set to, so (BabyStage)2 equals Cradle,
			/// Stage2 and b alike. Because the values repeat, a switch can name only one of them
			/// per stage; a second case for an alias would be a duplicate case label.
			/// </summary>
			Stage2 = Cradle,
			b = Cradle,
			Infant = 3,
			Stage3 = Infant,
			c = Infant,
			Child = 4,
			d = Child,
			Adult = Child,
			STAGE_ADULT = Child
		}

		/// <summary>
		/// One baby of a list: the brief the list carries, and what BabyGet and the stage notifies
		/// add to it.
		/// </summary>
		public class BabyDetail : ListItemData
		{
			/// <summary>
			/// OnListGetRe replaces Brief as a whole. The stage, name and gender handlers edit its
			/// fields in place. Id and Stage fall back to 0 and None when it is null.
			/// </summary>
			public CBabyBriefInfo Brief;
			/// <summary>GBabyStage1Info..GBabyStage4Info, by stage; null until fetched.</summary>
			public MarshalData StageInfo;
			/// <summary>
			/// Filled by BabyEquipmentGet_Re. It survives a list refresh only when OnListGetRe
			/// reuses this detail object, which happens when the stage is unchanged.
			/// </summary>
			public RpcDataVector<GInventory> items;
			/// <summary>
			/// Set by OnWorkInfoGetRe. It is cleared when the work is cancelled or finishes, and
			/// when the baby moves up a stage.
			/// </summary>
			public GBabyWorkInfo working_info;
			/// <summary>
			/// Only a child (stage 4) gets this: the extra record that may follow GBabyStage4Info
			/// in the detail blob. It is null for other stages or when the blob ends after the
			/// stage record.
			/// </summary>
			public CBabyStage4ExtraInfo baby_common_data;
			/// <summary>1 while a finished work's reward waits to be taken.</summary>
			public int awardState;

			/// <summary>
			/// ApplyCommonInfo, SyncBrief and the name and gender handlers write into Brief, so a
			/// detail they touch needs a non-null brief.
			/// </summary>
			public BabyDetail(CBabyBriefInfo brief)
			{
				Brief = brief;
			}

			public long Id
			{
				get { return Brief == null ? 0L : Brief.id; }
			}

			public BabyStage Stage
			{
				get { return Brief == null ? BabyStage.None : (BabyStage)Brief.stage; }
			}

			/// <summary>
			/// Read-only aliases that return Brief, Stage or StageInfo unchanged; to change the
			/// data, set Brief or StageInfo.
			/// </summary>
			public CBabyBriefInfo brief_info { get { return Brief; } }
			public CBabyBriefInfo rpcData { get { return Brief; } }
			public CBabyBriefInfo m_data { get { return Brief; } }
			public CBabyBriefInfo Info { get { return Brief; } }
			public CBabyBriefInfo info { get { return Brief; } }
			public BabyStage curStage { get { return Stage; } }
			public BabyStage detail_in_stage { get { return Stage; } }
			public MarshalData Data { get { return StageInfo; } }
			public MarshalData childInfo { get { return StageInfo; } }
			public MarshalData baby_data { get { return StageInfo; } }
			public MarshalData m_pBaby { get { return StageInfo; } }

			/// <summary>Takes the stage data of a BabyGet answer: stage and detail blob.</summary>
			public void ApplyCommonInfo(CBabyCommonInfo common)
			{
				// The stage is taken first so that Stage agrees with the record decoded below. A
				// stage number outside 1..4 matches no case and leaves StageInfo null.
				Brief.stage = common.stage;
				// Both fields are cleared before decoding so nothing of the previous stage
				// survives a short blob or an unknown stage.
				StageInfo = null;
				baby_common_data = null;
				// The stage record is read from the start of common.detail. For a child, one more
				// record may follow it in the same stream.
				OctetsStream os = new OctetsStream(common.detail);
				switch ((BabyStage)common.stage)
				{
				case BabyStage.PREGNANCY:
					StageInfo = Read<GBabyStage1Info>(os);
					break;
				case BabyStage.Cradle:
					StageInfo = Read<GBabyStage2Info>(os);
					break;
				case BabyStage.Infant:
					StageInfo = Read<GBabyStage3Info>(os);
					break;
				case BabyStage.Child:
					StageInfo = Read<GBabyStage4Info>(os);
					// The extra record is read only after a stage record was read and while the
					// stream is not at eos.
					if (StageInfo != null && !os.eos())
					{
						baby_common_data = Read<CBabyStage4ExtraInfo>(os);
					}
					break;
				}
				// The reward flag follows the server. It is 1 only when a child's extra record has
				// has_reward nonzero, and 0 for every other stage or when that record is missing.
				awardState = (baby_common_data != null && baby_common_data.has_reward != 0) ? 1 : 0;
				// Copies the decoded name and gender back, so the brief the lists show agrees with
				// the stage record.
				SyncBrief();
			}

			/// <summary>Copies name and gender of the stage data into the brief.</summary>
			public void SyncBrief()
			{
				// StageInfo holds one record, so at most one of these casts succeeds. A stage-1
				// record sets only gender, so the brief's name stays as it was.
				GBabyStage2Info s2 = StageInfo as GBabyStage2Info;
				GBabyStage3Info s3 = StageInfo as GBabyStage3Info;
				GBabyStage4Info s4 = StageInfo as GBabyStage4Info;
				GBabyStage1Info s1 = StageInfo as GBabyStage1Info;
				if (s1 != null) { Brief.gender = s1.gender; }
				if (s2 != null) { Brief.gender = s2.gender; Brief.name = s2.name; }
				if (s3 != null) { Brief.gender = s3.gender; Brief.name = s3.name; }
				if (s4 != null) { Brief.gender = s4.gender; Brief.name = s4.name; }
			}

			/// <summary>
			/// Returns null at the end of the stream, so an empty blob gives no stage data instead
			/// of a record of default values.
			/// </summary>
			private static T Read<T>(OctetsStream os) where T : MarshalData, new()
			{
				if (os.eos())
				{
					return null;
				}
				T data = new T();
				data.unmarshal(os);
				return data;
			}
		}

		/// <summary>A role's babies and the two parents they share.</summary>
		public class BabyCollection
		{
			/// <summary>
			/// The ids and names are set together by SetParents from a BabyGet answer. OnListGetRe
			/// sets only the ids and blanks the names when the pair of ids changes.
			/// </summary>
			public long Parent1Id;
			public string Parent1Name = string.Empty;
			public int Parent1Gender;
			public long Parent2Id;
			public string Parent2Name = string.Empty;
			public int Parent2Gender;
			public List<BabyDetail> Details = new List<BabyDetail>();

			/// <summary>
			/// Read-only aliases of the parent fields and of Details.
			/// </summary>
			public long ownerBrother { get { return Parent1Id; } }
			public string brother { get { return Parent1Name; } }
			public int brotherGender { get { return Parent1Gender; } }
			public long ownerSister { get { return Parent2Id; } }
			public string sister { get { return Parent2Name; } }
			public int sisterGender { get { return Parent2Gender; } }
			public List<BabyDetail> babyDetails { get { return Details; } }

			/// <summary>
			/// Returns the first detail with this id, or null. A detail whose Brief is null counts
			/// as id 0, so Find(0) can match it.
			/// </summary>
			public BabyDetail Find(long babyId)
			{
				return Details.Find(d => d.Id == babyId);
			}

			/// <summary>
			/// Overwrites ids, names and genders of both parents at once from a BabyGet answer.
			/// </summary>
			public void SetParents(CBabyCommonInfo common)
			{
				Parent1Id = common.parent1;
				Parent1Name = common.parent1_name.getString();
				Parent1Gender = common.parent1_gender;
				Parent2Id = common.parent2;
				Parent2Name = common.parent2_name.getString();
				Parent2Gender = common.parent2_gender;
			}
		}

		/// <summary>The list item of the "start breeding" entry.</summary>
		public class StartBreedItemData : ListItemData
		{
		}

		/// <summary>client_data of BabyListGet: 0 opens the baby screen, 2 refreshes a personal card.</summary>
		public const int ListForBabyScreen = 0;
		public const int ListForPersonalCard = 2;
		/// <summary>client_data of BabyWorkInfoGet: 2 to choose a job, else for the making screen.</summary>
		public const int WorkInfoForJob = 2;

		/// <summary>
		/// Read from Config on every access. get_display_name treats a null config as one with no
		/// default names.
		/// </summary>
		public static BabyConfig BabyConfig2
		{
			get { return Config.Item<BabyConfig>(); }
		}

		/// <summary>
		/// Created once with the class; Instance and GetInstance return this same object.
		/// </summary>
		private static readonly BabyManager instance = new BabyManager();

		public static BabyManager Instance() { return instance; }
		public static BabyManager GetInstance() { return instance; }

		/// <summary>
		/// Raise calls these directly after the state is updated, so handlers read the new data. An
		/// exception in a handler leaves the rest of the calling method unrun.
		/// </summary>
		public event Action OnShowBabyInfo;
		public event Action OnBabyListChanged;
		public event Action OnCurrentBabyChanged;
		public event Action OnDemoBabyChanged;
		public event Action<MarshalData> OnOpenFeed;
		public event Action OnFeedCooldownCleared;
		public event Action<long> OnBabyBorn;
		public event Action<bool> BriefInfoChanged;

		/// <summary>
		/// Both lists are readonly fields. OnListGetRe replaces their Details lists, and Clear
		/// empties them.
		/// </summary>
		private readonly BabyCollection own = new BabyCollection();
		private readonly BabyCollection other = new BabyCollection();
		/// <summary>
		/// Starts empty, and each FilterFormulas call replaces it. GetMakeFormula indexes into the
		/// last filtered array.
		/// </summary>
		private ItemMakeFormulaTemplate[] formulas = new ItemMakeFormulaTemplate[0];

		/// <summary>The role whose babies are shown.</summary>
		public long ViewedRoleId { get; set; }
		/// <summary>
		/// Aliases that read and write ViewedRoleId.
		/// </summary>
		public long ViewRoleId { get { return ViewedRoleId; } set { ViewedRoleId = value; } }
		public long SelectedRoleId { get { return ViewedRoleId; } set { ViewedRoleId = value; } }
		public long CurrentRoleId { get { return ViewedRoleId; } set { ViewedRoleId = value; } }
		public long CurRoleId { get { return ViewedRoleId; } set { ViewedRoleId = value; } }
		public long focusRoleId { get { return ViewedRoleId; } set { ViewedRoleId = value; } }
		public long _playerID { get { return ViewedRoleId; } set { ViewedRoleId = value; } }

		/// <summary>The baby to select when the list next refreshes; 0 for none.</summary>
		public long FocusBabyId { get; set; }
		/// <summary>The index of the selected baby in the viewed list.</summary>
		public int CurSelectedIndex { get; set; }
		/// <summary>Whether the server says the local player has had a baby.</summary>
		public bool HasCreatedFirstBaby { get; private set; }
		/// <summary>The work data of the last BabyWorkInfoGet answer.</summary>
		public GBabyWorkInfo WorkInfo { get; private set; }
		/// <summary>
		/// Alias of WorkInfo.
		/// </summary>
		public GBabyWorkInfo BabyWorkInfo { get { return WorkInfo; } }

		/// <summary>
		/// Aliases of the local player's list.
		/// </summary>
		public BabyCollection OwnBabies { get { return own; } }
		public BabyCollection SelfParents { get { return own; } }
		public BabyCollection _playerSelf { get { return own; } }
		public BabyCollection curBabyParentInfoData { get { return own; } }
		/// <summary>
		/// Aliases of the other role's list.
		/// </summary>
		public BabyCollection OtherBabies { get { return other; } }
		public BabyCollection ViewParents { get { return other; } }
		public BabyCollection _playerOther { get { return other; } }
		public BabyCollection searchForPeterParentInfoData { get { return other; } }

		public bool HasBaby
		{
			// The server flag alone can make this true, before any list has been fetched.
			get { return own.Details.Count > 0 || HasCreatedFirstBaby; }
		}

		/// <summary>A couple breeds with the couple's item; a single player with the other one.</summary>
		public bool isCoupleBreed
		{
			get
			{
				// A lover with a positive id counts as a couple. A missing main info or lover
				// reads as single.
				CoupleManager.CoupleInfo couple = CoupleManager.Instance().mainInfo;
				return couple != null && couple.lover != null && couple.lover.id > 0L;
			}
		}

		private static long LocalId()
		{
			// Gives 0 when there is no local player. Then a role id of 0 picks own and every other
			// id picks other.
			Player player = LocalPlayer.GetInstance();
			return player == null ? 0L : player.GetId();
		}

		private BabyCollection CollectionOf(long roleId)
		{
			return roleId == LocalId() ? own : other;
		}

		/// <summary>The list of the viewed role.</summary>
		public BabyCollection ViewedBabies()
		{
			return CollectionOf(ViewedRoleId);
		}

		public BabyDetail CurFromFetchedData()
		{
			List<BabyDetail> details = ViewedBabies().Details;
			// The index is not clamped. For example, index 3 in a list of 3 gives null, as does
			// any negative index.
			if (CurSelectedIndex < 0 || CurSelectedIndex >= details.Count)
			{
				return null;
			}
			return details[CurSelectedIndex];
		}

		/// <summary>The selected baby of the viewed list.</summary>
		public BabyDetail GetBabyDetail()
		{
			return CurFromFetchedData();
		}

		private BabyDetail FindDetail(long babyId)
		{
			// own is searched first, so a baby present in both lists resolves to the own copy.
			// Handlers use this when the answer does not say whose baby it is.
			return own.Find(babyId) ?? other.Find(babyId);
		}

		public static string get_display_name(string name, int gender)
		{
			if (!string.IsNullOrEmpty(name))
			{
				return name;
			}
			string[] defaults = BabyConfig2 == null ? null : BabyConfig2.baby_default_name;
			// Gender 0 takes the second default name and any other gender the first. With two
			// defaults, gender 0 gives defaults[1] and gender 1 gives defaults[0].
			int slot = gender == 0 ? 1 : 0;
			// Gives an empty string when the config, its default name array or the chosen slot is
			// missing.
			if (defaults == null || slot >= defaults.Length)
			{
				return string.Empty;
			}
			return defaults[slot];
		}

		public static string GetNameAndSex(string name, int gender)
		{
			return get_display_name(name, gender);
		}

		/// <summary>The names of a list, comma separated; empty without babies.</summary>
		public string GetBabyInfo(bool self)
		{
			BabyCollection collection = self ? own : other;
			StringBuilder names = new StringBuilder();
			foreach (BabyDetail detail in collection.Details)
			{
				// Details without a brief are skipped and add no comma.
				if (detail.Brief == null)
				{
					continue;
				}
				if (names.Length > 0)
				{
					names.Append(',');
				}
				// An unnamed baby falls back to its gender's default name. For example, babies
				// named Lin and unnamed give "Lin," followed by that default.
				names.Append(get_display_name(detail.Brief.name.getString(), detail.Brief.gender));
			}
			return names.ToString();
		}

		#region making formulas

		/// <summary>Keeps the visible formulas of one skill, in template order.</summary>
		public void FilterFormulas(ItemMakeType type)
		{
			// Template order is kept. A new call replaces the whole array, so earlier indexes into
			// GetMakeFormula may point at other formulas.
			List<ItemMakeFormulaTemplate> kept = new List<ItemMakeFormulaTemplate>();
			foreach (ItemMakeFormulaTemplate formula in Template.Items<ItemMakeFormulaTemplate>())
			{
				if (formula.itemMakeType == type && !formula.is_hide)
				{
					kept.Add(formula);
				}
			}
			formulas = kept.ToArray();
		}

		public ItemMakeFormulaTemplate[] GetMakeFormulas()
		{
			return formulas;
		}

		public ItemMakeFormulaTemplate GetMakeFormula(int index)
		{
			if (index < 0 || index >= formulas.Length)
			{
				return null;
			}
			return formulas[index];
		}

		#endregion

		#region actions and expressions by mood

		public List<BabyInfantIdleActionTemplate> GetInfantIdleActions(int mood)
		{
			// Each of these queries filters every template of its kind on every call and returns
			// the matches found.
			return Template.Items<BabyInfantIdleActionTemplate>().FindAll(t => t.mood == mood);
		}

		public List<BabyChildIdleActionTemplate> GetChildIdleActions(int mettle, int mood, int activity)
		{
			return Template.Items<BabyChildIdleActionTemplate>().FindAll(t => t.mettle == mettle && t.mood == mood && t.activity == activity);
		}

		public List<BabyInfantExpressionTemplate> GetInfantExpressions(int mettle, int mood)
		{
			return Template.Items<BabyInfantExpressionTemplate>().FindAll(t => t.mettle == mettle && t.mood == mood);
		}

		public List<BabyChildExpressionTemplate> GetChildExpressions(int mettle, int mood, int activity)
		{
			return Template.Items<BabyChildExpressionTemplate>().FindAll(t => t.mettle == mettle && t.mood == mood && t.activity == activity);
		}

		/// <summary>The lines of a mettle and mood the trait value has opened.</summary>
		public List<BabyChildLanguageTemplate> GetChildLanguages(int mettle, int mood, int traitValue)
		{
			// A line is included once traitValue reaches its min_open_mettle_value. For example, a
			// threshold of 30 is in at 30 and out at 29.
			return Template.Items<BabyChildLanguageTemplate>().FindAll(t => t.mettle == mettle && t.mood == mood && t.min_open_mettle_value <= traitValue);
		}

		#endregion

		#region protocols (handed over by SessionController)

		/// <summary>BabyWorkInfoGet_Re: the work data, for the making screen or the job choice.</summary>
		public HandleResult OnWorkInfoGetRe(Protocol p)
		{
			BabyWorkInfoGet_Re re = (BabyWorkInfoGet_Re)p;
			// On failure only the skill controller's refresh flag is reset and the code is shown;
			// WorkInfo keeps its previous value and no event fires.
			if (re.retcode != 0)
			{
				BabySkillController.IsRefreshing = false;
				SysMessageController.PopupById(re.retcode);
				return HandleResult.OK;
			}
			// WorkInfo is updated even when the baby is in neither list.
			WorkInfo = re.work_info;
			BabyDetail detail = FindDetail(re.babyid);
			if (detail != null)
			{
				detail.working_info = re.work_info;
			}
			// client_data picks what happens next: WorkInfoForJob opens the job dialog, and any
			// other value refreshes the making items.
			if (re.client_data == WorkInfoForJob)
			{
				UIControllerProvider.GetBabyInfo().OpenChooseJobDialog();
			}
			else
			{
				UIControllerProvider.GetBabySkill().RefreshMakeItems();
			}
			Raise(OnCurrentBabyChanged);
			return HandleResult.OK;
		}

		/// <summary>BabyWorkCancel_Re: the baby stops working.</summary>
		public HandleResult OnWorkCancelRe(Protocol p)
		{
			BabyWorkCancel_Re re = (BabyWorkCancel_Re)p;
			if (Failed(re.retcode)) { return HandleResult.OK; }
			BabyDetail detail = FindDetail(re.babyid);
			if (detail != null)
			{
				detail.working_info = null;
				// in_work is held only in a child's extra record, so other stages have nothing to
				// clear here.
				if (detail.baby_common_data != null)
				{
					detail.baby_common_data.in_work = 0;
				}
			}
			Raise(OnCurrentBabyChanged);
			return HandleResult.OK;
		}

		/// <summary>BabyWorkFinishNotify: the work is done and its reward waits.</summary>
		public HandleResult OnWorkFinishNotify(Protocol p)
		{
			// A notify carries no retcode and always applies. Both awardState and has_reward are
			// set so the detail matches what ApplyCommonInfo would derive from the same record.
			BabyWorkFinishNotify notify = (BabyWorkFinishNotify)p;
			BabyDetail detail = FindDetail(notify.babyid);
			if (detail != null)
			{
				detail.awardState = 1;
				detail.working_info = null;
				if (detail.baby_common_data != null)
				{
					detail.baby_common_data.in_work = 0;
					detail.baby_common_data.has_reward = 1;
				}
			}
			Raise(OnCurrentBabyChanged);
			return HandleResult.OK;
		}

		/// <summary>BabyCreateNotify: a pregnancy joins the local player's list.</summary>
		public HandleResult OnCreateNotify(Protocol p)
		{
			BabyCreateNotify notify = (BabyCreateNotify)p;
			// The flag is set first, so HasBaby is true even before the list is fetched.
			HasCreatedFirstBaby = true;
			// An existing row with this id is reused, so a repeated notify adds no second row.
			BabyDetail detail = own.Find(notify.babyid);
			if (detail == null)
			{
				CBabyBriefInfo brief = new CBabyBriefInfo();
				brief.id = notify.babyid;
				brief.owner = notify.baby.owner;
				brief.gender = notify.baby.gender;
				// The brief is built from the notify at the pregnancy stage; the stage record
				// itself comes from notify.baby below.
				brief.stage = (byte)BabyStage.PREGNANCY;
				detail = new BabyDetail(brief);
				own.Details.Add(detail);
			}
			detail.StageInfo = notify.baby;
			// The list selects this baby on its next refresh.
			FocusBabyId = notify.babyid;
			Raise(OnBabyListChanged);
			// true marks the change as the local player's own list.
			Raise(BriefInfoChanged, true);
			return HandleResult.OK;
		}

		/// <summary>BabyGet_Re: one baby's stage data, for the screen, a feed or a baby in the world.</summary>
		public HandleResult OnBabyGetRe(Protocol p)
		{
			BabyGet_Re re = (BabyGet_Re)p;
			if (Failed(re.retcode)) { return HandleResult.OK; }
			CBabyCommonInfo common = re.target_baby_data;
			// The parents are stored on the target role's list before the baby is looked up.
			BabyCollection collection = CollectionOf(re.target_roleid);
			collection.SetParents(common);
			// The answer carries the baby id only inside the blob. A throwaway detail decodes it
			// first, and StageId reads the id from the stage record; a blob that decodes to
			// nothing gives id 0.
			BabyDetail probe = new BabyDetail(new CBabyBriefInfo());
			probe.ApplyCommonInfo(common);
			long babyId = StageId(probe.StageInfo);
			// The target role's list is searched first, then both lists.
			BabyDetail detail = collection.Find(babyId) ?? FindDetail(babyId);
			if (detail != null)
			{
				// Equipment stays with the detail across the update.
				RpcDataVector<GInventory> keepItems = detail.items;
				detail.ApplyCommonInfo(common);
				detail.items = keepItems;
			}
			else
			{
				// An unknown baby is added to no list; the probe only carries the data to the
				// events below.
				detail = probe;
				detail.Brief.id = babyId;
				detail.Brief.owner = re.target_roleid;
			}
			// client_data is the BabyRequestType sent with the request. CLONE_ITEM passes the
			// stage record to OnOpenFeed, UIPANEL raises OnCurrentBabyChanged, and any other value
			// raises no event.
			switch ((BabyRequestType)re.client_data)
			{
			case BabyRequestType.CLONE_ITEM:
				Raise(OnOpenFeed, detail.StageInfo);
				break;
			case BabyRequestType.UIPANEL:
				Raise(OnCurrentBabyChanged);
				break;
			}
			return HandleResult.OK;
		}

		/// <summary>BabyListGet_Re: a role's list, for the baby screen or a personal card.</summary>
		public HandleResult OnListGetRe(Protocol p)
		{
			BabyListGet_Re re = (BabyListGet_Re)p;
			if (Failed(re.retcode)) { return HandleResult.OK; }
			bool self = re.target_roleid == LocalId();
			BabyCollection collection = self ? own : other;
			// When the parent pair differs from the stored pair, the old names are blanked. New
			// names arrive only with a BabyGet answer.
			if (collection.Parent1Id != re.info.parent1 || collection.Parent2Id != re.info.parent2)
			{
				collection.Parent1Name = string.Empty;
				collection.Parent2Name = string.Empty;
			}
			collection.Parent1Id = re.info.parent1;
			collection.Parent2Id = re.info.parent2;
			List<BabyDetail> details = new List<BabyDetail>();
			// Rows are rebuilt in the server's order. A known baby at the same stage keeps its
			// object, with its stage record, equipment and work state, and takes the new brief. A
			// new baby or a changed stage starts a fresh detail.
			foreach (CBabyBriefInfo brief in re.info.babys)
			{
				BabyDetail detail = collection.Find(brief.id);
				if (detail == null || detail.Brief.stage != brief.stage)
				{
					detail = new BabyDetail(brief);
				}
				else
				{
					detail.Brief = brief;
				}
				details.Add(detail);
			}
			// Babies missing from the answer drop out of the list here.
			collection.Details = details;
			// Only a non-empty own list sets the flag; an empty list never clears it.
			if (self && details.Count > 0)
			{
				HasCreatedFirstBaby = true;
			}
			// A personal-card refresh stops after its event and leaves ViewedRoleId unchanged.
			if (re.client_data == ListForPersonalCard)
			{
				Raise(BriefInfoChanged, self);
				return HandleResult.OK;
			}
			// Any other client_data makes this role the viewed one. Only ListForBabyScreen also
			// raises OnShowBabyInfo; for example, 1 refreshes the list without opening the info.
			ViewedRoleId = re.target_roleid;
			Raise(OnBabyListChanged);
			if (re.client_data == ListForBabyScreen)
			{
				Raise(OnShowBabyInfo);
			}
			return HandleResult.OK;
		}

		/// <summary>BabyEquipmentGet_Re: what the baby wears, for its demo model.</summary>
		public HandleResult OnEquipmentGetRe(Protocol p)
		{
			BabyEquipmentGet_Re re = (BabyEquipmentGet_Re)p;
			if (Failed(re.retcode)) { return HandleResult.OK; }
			// The target role's list is searched first, then both lists.
			BabyDetail detail = CollectionOf(re.target_roleid).Find(re.target_babyid) ?? FindDetail(re.target_babyid);
			if (detail != null)
			{
				detail.items = re.equipment;
			}
			// Raised even when the baby was found in neither list.
			Raise(OnDemoBabyChanged);
			return HandleResult.OK;
		}

		/// <summary>BabyStage1UpgradeNotify: the pregnancy is born into the cradle.</summary>
		public HandleResult OnStage1UpgradeNotify(Protocol p)
		{
			BabyStage1UpgradeNotify notify = (BabyStage1UpgradeNotify)p;
			// The pregnancy record is replaced by the cradle record, and the baby takes the id
			// that record carries.
			Upgrade(notify.stage1_babyid, notify.stage2_baby.id, BabyStage.Cradle, notify.stage2_baby);
			return HandleResult.OK;
		}

		/// <summary>BabyStage2UpgradeNotify: the cradle baby becomes an infant.</summary>
		public HandleResult OnStage2UpgradeNotify(Protocol p)
		{
			BabyStage2UpgradeNotify notify = (BabyStage2UpgradeNotify)p;
			Upgrade(notify.stage2_babyid, notify.stage3_baby.id, BabyStage.Infant, notify.stage3_baby);
			return HandleResult.OK;
		}

		/// <summary>BabyStage3UpgradeNotify: the infant becomes a child.</summary>
		public HandleResult OnStage3UpgradeNotify(Protocol p)
		{
			BabyStage3UpgradeNotify notify = (BabyStage3UpgradeNotify)p;
			Upgrade(notify.stage3_babyid, notify.stage4_baby.id, BabyStage.Child, notify.stage4_baby);
			return HandleResult.OK;
		}

		/// <summary>BabyDelete_Re: abandoning started (delete time set) or was taken back.</summary>
		public HandleResult OnDeleteRe(Protocol p)
		{
			BabyDelete_Re re = (BabyDelete_Re)p;
			if (Failed(re.retcode)) { return HandleResult.OK; }
			BabyDetail detail = FindDetail(re.babyid);
			if (detail != null)
			{
				// delete_time goes onto whichever stage record the baby holds; with no record
				// loaded, it is not stored.
				SetDeleteTime(detail.StageInfo, re.delete_time);
			}
			Raise(OnCurrentBabyChanged);
			return HandleResult.OK;
		}

		/// <summary>BabyDeleteCompleteNotify: the abandoned baby leaves the lists.</summary>
		public HandleResult OnDeleteCompleteNotify(Protocol p)
		{
			BabyDeleteCompleteNotify notify = (BabyDeleteCompleteNotify)p;
			// The baby is removed from both lists. The selection goes back to 0 and the events
			// fire only when a row was removed.
			int removed = own.Details.RemoveAll(d => d.Id == notify.babyid) + other.Details.RemoveAll(d => d.Id == notify.babyid);
			if (removed > 0)
			{
				CurSelectedIndex = 0;
				Raise(OnBabyListChanged);
				Raise(BriefInfoChanged, true);
			}
			return HandleResult.OK;
		}

		/// <summary>BabyModifyNameNotify.</summary>
		public HandleResult OnModifyNameNotify(Protocol p)
		{
			BabyModifyNameNotify notify = (BabyModifyNameNotify)p;
			BabyDetail detail = FindDetail(notify.babyid);
			if (detail != null)
			{
				// The name is written to both the brief and the stage record, so a later SyncBrief
				// keeps it. A stage-1 record has no name field.
				detail.Brief.name = notify.baby_name;
				GBabyStage2Info s2 = detail.StageInfo as GBabyStage2Info;
				GBabyStage3Info s3 = detail.StageInfo as GBabyStage3Info;
				GBabyStage4Info s4 = detail.StageInfo as GBabyStage4Info;
				if (s2 != null) { s2.name = notify.baby_name; }
				if (s3 != null) { s3.name = notify.baby_name; }
				if (s4 != null) { s4.name = notify.baby_name; }
			}
			Raise(OnBabyListChanged);
			Raise(OnCurrentBabyChanged);
			return HandleResult.OK;
		}

		/// <summary>BabyChangeAstrologyNotify: the pregnancy's sign was chosen.</summary>
		public HandleResult OnChangeAstrologyNotify(Protocol p)
		{
			BabyChangeAstrologyNotify notify = (BabyChangeAstrologyNotify)p;
			BabyDetail detail = FindDetail(notify.babyid);
			// The sign exists only on a stage-1 record; other stages take nothing, but the event
			// still fires.
			GBabyStage1Info s1 = detail == null ? null : detail.StageInfo as GBabyStage1Info;
			if (s1 != null)
			{
				s1.astrology = (byte)notify.baby_astrology;
			}
			Raise(OnCurrentBabyChanged);
			return HandleResult.OK;
		}

		/// <summary>BabyChangeGenderNotify: the pregnancy's gender was chosen.</summary>
		public HandleResult OnChangeGenderNotify(Protocol p)
		{
			BabyChangeGenderNotify notify = (BabyChangeGenderNotify)p;
			BabyDetail detail = FindDetail(notify.babyid);
			if (detail != null)
			{
				// The brief and the stage-1 record are both updated, so SyncBrief does not undo
				// the change.
				detail.Brief.gender = (byte)notify.baby_gender;
				GBabyStage1Info s1 = detail.StageInfo as GBabyStage1Info;
				if (s1 != null)
				{
					s1.gender = (byte)notify.baby_gender;
				}
			}
			Raise(OnBabyListChanged);
			Raise(OnCurrentBabyChanged);
			return HandleResult.OK;
		}

		/// <summary>BabyTalentWingUnactivate_Re: the local player's wing choice.</summary>
		public HandleResult OnTalentWingUnactivateRe(Protocol p)
		{
			BabyTalentWingUnactivate_Re re = (BabyTalentWingUnactivate_Re)p;
			if (Failed(re.retcode)) { return HandleResult.OK; }
			// A failed answer leaves the wing as it was.
			SetUnactiveWing(re.babyid, re.unactive_wing);
			return HandleResult.OK;
		}

		/// <summary>BabyTalentWingUnactivateNotify: a viewed baby's wing changed.</summary>
		public HandleResult OnTalentWingUnactivateNotify(Protocol p)
		{
			BabyTalentWingUnactivateNotify notify = (BabyTalentWingUnactivateNotify)p;
			SetUnactiveWing(notify.target_babyid, notify.unactive_wing);
			return HandleResult.OK;
		}

		private void SetUnactiveWing(long babyId, byte wing)
		{
			BabyDetail detail = FindDetail(babyId);
			// Only a child's record holds the wing; for other stages only the event fires.
			GBabyStage4Info s4 = detail == null ? null : detail.StageInfo as GBabyStage4Info;
			if (s4 != null)
			{
				s4.unactive_wing = wing;
			}
			Raise(OnCurrentBabyChanged);
		}

		private void Upgrade(long oldId, long newId, BabyStage stage, MarshalData stageInfo)
		{
			// An old id found in neither list is ignored and no event fires.
			BabyDetail detail = FindDetail(oldId);
			if (detail == null)
			{
				return;
			}
			// The id can change with the stage, so the brief takes newId. Work, the extra record
			// and the reward flag belong to the old stage and are reset. SyncBrief then copies the
			// new record's name and gender.
			detail.Brief.id = newId;
			detail.Brief.stage = (byte)stage;
			detail.StageInfo = stageInfo;
			detail.working_info = null;
			detail.baby_common_data = null;
			detail.awardState = 0;
			detail.SyncBrief();
			// The list selects the upgraded baby on its next refresh.
			FocusBabyId = newId;
			Raise(OnBabyListChanged);
			Raise(OnCurrentBabyChanged);
		}

		private static long StageId(MarshalData stageInfo)
		{
			// Gives 0 for null or any other record type.
			if (stageInfo is GBabyStage1Info) { return ((GBabyStage1Info)stageInfo).id; }
			if (stageInfo is GBabyStage2Info) { return ((GBabyStage2Info)stageInfo).id; }
			if (stageInfo is GBabyStage3Info) { return ((GBabyStage3Info)stageInfo).id; }
			if (stageInfo is GBabyStage4Info) { return ((GBabyStage4Info)stageInfo).id; }
			return 0L;
		}

		private static void SetDeleteTime(MarshalData stageInfo, int deleteTime)
		{
			if (stageInfo is GBabyStage1Info) { ((GBabyStage1Info)stageInfo).delete_time = deleteTime; }
			if (stageInfo is GBabyStage2Info) { ((GBabyStage2Info)stageInfo).delete_time = deleteTime; }
			if (stageInfo is GBabyStage3Info) { ((GBabyStage3Info)stageInfo).delete_time = deleteTime; }
			if (stageInfo is GBabyStage4Info) { ((GBabyStage4Info)stageInfo).delete_time = deleteTime; }
		}

		#endregion

		#region commands

		/// <summary>Listens to the baby commands; called when the game (re)starts.</summary>
		public void RegisterHandlers()
		{
			// Each command is registered under this owner name with the value 3000, and each
			// handler returns true.
			const string owner = "BabyManager";
			MessageBus.Register(owner, BabyCommonInfoNotify.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnCommonInfo));
			MessageBus.Register(owner, BabyBornNow_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnBornNow));
			MessageBus.Register(owner, BabyStage2Feed_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnCradleFed));
			MessageBus.Register(owner, BabyStage3Feed_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnInfantFed));
			MessageBus.Register(owner, BabyStage4Feed_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnChildFed));
			MessageBus.Register(owner, BabyStage2ClearFeedColddown_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnCooldownCleared));
			MessageBus.Register(owner, BabyStage3ClearFeedColddown_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnCooldownCleared));
			// For these six answers only a failure is acted on here; success changes no state in
			// this class.
			MessageBus.Register(owner, BabyChangeName_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnRetcode));
			MessageBus.Register(owner, BabyChooseGender_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnRetcode));
			MessageBus.Register(owner, BabyChooseAstrology_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnRetcode));
			MessageBus.Register(owner, BabyCreate_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnRetcode));
			MessageBus.Register(owner, BabyStage2Upgrade_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnRetcode));
			MessageBus.Register(owner, BabyStage3Upgrade_Re.COMMAND_TYPE, 3000, new MessageBus.CommandHandler(OnRetcode));
		}

		private bool OnCommonInfo(Command command)
		{
			// Any nonzero value counts as true.
			HasCreatedFirstBaby = ((BabyCommonInfoNotify)command).has_created_first_baby != 0;
			return true;
		}

		private bool OnBornNow(Command command)
		{
			BabyBornNow_Re re = (BabyBornNow_Re)command;
			if (Failed(re.retcode)) { return true; }
			Raise(OnBabyBorn, re.babyid);
			return true;
		}

		/// <summary>
		/// Copies growth, cooldown and today's feed count. A baby that is not at the cradle stage
		/// takes nothing, but the event still fires.
		/// </summary>
		private bool OnCradleFed(Command command)
		{
			BabyStage2Feed_Re re = (BabyStage2Feed_Re)command;
			if (Failed(re.retcode)) { return true; }
			BabyDetail detail = FindDetail(re.babyid);
			GBabyStage2Info s2 = detail == null ? null : detail.StageInfo as GBabyStage2Info;
			if (s2 != null)
			{
				s2.growth_value = re.growth_value;
				s2.feed_colddown_time = re.feed_colddown_time;
				s2.today_feed_count = re.today_feed_count;
			}
			Raise(OnCurrentBabyChanged);
			return true;
		}

		private bool OnInfantFed(Command command)
		{
			BabyStage3Feed_Re re = (BabyStage3Feed_Re)command;
			if (Failed(re.retcode)) { return true; }
			BabyDetail detail = FindDetail(re.babyid);
			GBabyStage3Info s3 = detail == null ? null : detail.StageInfo as GBabyStage3Info;
			if (s3 != null)
			{
				s3.growth_value = re.growth_value;
				s3.feed_colddown_time = re.feed_colddown_time;
				s3.today_feed_count = re.today_feed_count;
			}
			Raise(OnCurrentBabyChanged);
			return true;
		}

		private bool OnChildFed(Command command)
		{
			BabyStage4Feed_Re re = (BabyStage4Feed_Re)command;
			if (Failed(re.retcode)) { return true; }
			BabyDetail detail = FindDetail(re.babyid);
			GBabyStage4Info s4 = detail == null ? null : detail.StageInfo as GBabyStage4Info;
			if (s4 != null)
			{
				// A child's feed updates energy only.
				s4.energy_value = re.energy_value;
			}
			Raise(OnCurrentBabyChanged);
			return true;
		}

		private bool OnCooldownCleared(Command command)
		{
			// One handler serves both clear answers; whichever cast succeeds decides where retcode
			// and babyid are read.
			BabyStage2ClearFeedColddown_Re cradle = command as BabyStage2ClearFeedColddown_Re;
			BabyStage3ClearFeedColddown_Re infant = command as BabyStage3ClearFeedColddown_Re;
			int retcode = cradle != null ? cradle.retcode : infant.retcode;
			long babyId = cradle != null ? cradle.babyid : infant.babyid;
			if (Failed(retcode)) { return true; }
			BabyDetail detail = FindDetail(babyId);
			if (detail != null)
			{
				GBabyStage2Info s2 = detail.StageInfo as GBabyStage2Info;
				GBabyStage3Info s3 = detail.StageInfo as GBabyStage3Info;
				// The cooldown is zeroed on whichever of the two records the baby holds.
				if (s2 != null) { s2.feed_colddown_time = 0; }
				if (s3 != null) { s3.feed_colddown_time = 0; }
			}
			// This answer raises OnFeedCooldownCleared, not OnCurrentBabyChanged.
			Raise(OnFeedCooldownCleared);
			return true;
		}

		/// <summary>Answers whose only news is a failure code.</summary>
		private bool OnRetcode(Command command)
		{
			// Starts at 0, so a command of none of these types shows nothing.
			int retcode = 0;
			if (command is BabyChangeName_Re) { retcode = ((BabyChangeName_Re)command).retcode; }
			else if (command is BabyChooseGender_Re) { retcode = ((BabyChooseGender_Re)command).retcode; }
			else if (command is BabyChooseAstrology_Re) { retcode = ((BabyChooseAstrology_Re)command).retcode; }
			else if (command is BabyCreate_Re) { retcode = ((BabyCreate_Re)command).retcode; }
			else if (command is BabyStage2Upgrade_Re) { retcode = ((BabyStage2Upgrade_Re)command).retcode; }
			else if (command is BabyStage3Upgrade_Re) { retcode = ((BabyStage3Upgrade_Re)command).retcode; }
			Failed(retcode);
			return true;
		}

		/// <summary>Shows a failure code; true when there was one.</summary>
		private static bool Failed(int retcode)
		{
			// A nonzero code is shown as a popup and returns true, so the caller just returns.
			if (retcode != 0)
			{
				SysMessageController.PopupById(retcode);
			}
			return retcode != 0;
		}

		#endregion

		/// <summary>Forgets every list, for a new login.</summary>
		public void Clear()
		{
			// The lists are emptied in place. Parent fields, formulas and event subscriptions are
			// kept.
			own.Details.Clear();
			other.Details.Clear();
			ViewedRoleId = 0L;
			FocusBabyId = 0L;
			CurSelectedIndex = 0;
			HasCreatedFirstBaby = false;
			WorkInfo = null;
		}

		private static void Raise(Action handler)
		{
			// An event with no subscribers is null, so the check keeps the call from throwing.
			if (handler != null)
			{
				handler();
			}
		}

		private static void Raise<T>(Action<T> handler, T arg)
		{
			if (handler != null)
			{
				handler(arg);
			}
		}
	}
}
