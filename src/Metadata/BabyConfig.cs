/*
 * Holds the baby-system settings: item ids, limits, cooldowns, party layout, work-space values and
 * many display strings. They are filled from a binary stream by the _Load overrides.
 * BabyConfig._Load reads its own scalars and strings and, for each nested SerializableMetadata
 * value, reads a type-name string, builds the object through SerializeObjectFactory.Create and
 * hands it the same reader. That object consumes its own fields before the outer read goes on. The
 * order of reads in every _Load is the wire format, so a writer of this data must emit the fields
 * in exactly that sequence.
 */
using System.IO;
namespace Metadata{ 
/// <summary>
/// Top-level config object. Every field is public and set by _Load. Any field whose presence flag
/// reads false keeps the value it held before the call: null for a fresh object, or a stale value
/// if the instance is loaded twice.
/// </summary>
[System.Serializable]
public class BabyConfig : Config
{
	// the serialized data
	[System.Serializable]
	public class BabyBreedString : SerializableMetadata
	{
		/// <summary>
		/// Ten optional text fields. On the wire each one is a Boolean flag, followed by a
		/// length-prefixed string only when the flag is true.
		/// </summary>
		public string breed_explain1;
		public string breed_explain2;
		public string prenatal_edu_explain;
		public string breed_start_desc;
		public string breed_start_hint1;
		public string breed_start_hint2;
		public string breed_baby_invite_hint;
		public string breeding_hint;
		public string breeding_desc;
		public string breeding_desc2;

		/// <summary>
		/// The reads run in the field names' alphabetical order, not the declaration order, so
		/// breed_baby_invite_hint comes first and prenatal_edu_explain last. Reordering these lines
		/// would put each string into the wrong field without any error.
		/// </summary>
		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean())
			    this.breed_baby_invite_hint = reader.ReadString();
			if (reader.ReadBoolean())
			    this.breed_explain1 = reader.ReadString();
			if (reader.ReadBoolean())
			    this.breed_explain2 = reader.ReadString();
			if (reader.ReadBoolean())
			    this.breed_start_desc = reader.ReadString();
			if (reader.ReadBoolean())
			    this.breed_start_hint1 = reader.ReadString();
			if (reader.ReadBoolean())
			    this.breed_start_hint2 = reader.ReadString();
			if (reader.ReadBoolean())
			    this.breeding_desc = reader.ReadString();
			if (reader.ReadBoolean())
			    this.breeding_desc2 = reader.ReadString();
			if (reader.ReadBoolean())
			    this.breeding_hint = reader.ReadString();
			if (reader.ReadBoolean())
			    this.prenatal_edu_explain = reader.ReadString();
		}
	}
	public BabyBreedString coupleBBStrings;
	public string modify_horoscope_title;
	/// <summary>
	/// A name/time string pair. On the wire horoscope_name comes before horoscope_time, and each
	/// has its own presence flag, so either can be null after loading.
	/// </summary>
	[System.Serializable]
	public class HoroscopeTimeString : SerializableMetadata
	{
		public string horoscope_time;
		public string horoscope_name;

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean())
			    this.horoscope_name = reader.ReadString();
			if (reader.ReadBoolean())
			    this.horoscope_time = reader.ReadString();
		}
	}
	public HoroscopeTimeString[] horoscopeTimes;
	/// <summary>
	/// Two item ids stored as two raw Int32 values with no presence flags, always 8 bytes.
	/// </summary>
	[System.Serializable]
	public class BabyBreedItem : SerializableMetadata
	{
		public int itemID;
		public int item2ID;

		protected override void _Load(BinaryReader reader)
		{
			// item2ID is read before itemID. If the two lines were swapped, the two ids would
			// trade values and nothing would detect it.
			this.item2ID = reader.ReadInt32();
			this.itemID = reader.ReadInt32();
		}
	}
	public BabyBreedItem coupleBreedItem;
	/// <summary>
	/// Mixes unflagged Int32 fields with flagged strings. With both strings absent it takes 4 + 1 +
	/// 1 + 4 = 10 bytes; each present string adds its length-prefixed encoding.
	/// </summary>
	[System.Serializable]
	public class BabyUseItem : SerializableMetadata
	{
		public int itemID;
		public string itemPriceDesc;
		public int itemUsedResult;
		public string itemUsedDesc;

		protected override void _Load(BinaryReader reader)
		{
			// itemID, then the price text, then the used text, then itemUsedResult. Both ints are
			// always present, and the strings sit between them on the wire.
			this.itemID = reader.ReadInt32();
			if (reader.ReadBoolean())
			    this.itemPriceDesc = reader.ReadString();
			if (reader.ReadBoolean())
			    this.itemUsedDesc = reader.ReadString();
			this.itemUsedResult = reader.ReadInt32();
		}
	}
	public BabyUseItem[] growSpeedupItems;
	public BabyUseItem[] babyFosterItems;
	public BabyUseItem[] cradlePeriodFeedItems;
	public BabyUseItem[] infantPeriodFeedItems;
	public BabyUseItem[] childPeriodFeedItems;
	public int[] growthMaxValues;
	public int[] natureMaxValues;
	/// <summary>
	/// Three Int32 values with no flags, always 12 bytes.
	/// </summary>
	[System.Serializable]
	public class BabyConvertItem : SerializableMetadata
	{
		public int type;
		public int itemID;
		public int percentage;

		/// <summary>
		/// The read order is itemID, percentage, type, which differs from the declaration order
		/// type, itemID, percentage.
		/// </summary>
		protected override void _Load(BinaryReader reader)
		{
			this.itemID = reader.ReadInt32();
			this.percentage = reader.ReadInt32();
			this.type = reader.ReadInt32();
		}
	}
	public BabyConvertItem[] convertItems;
	/// <summary>
	/// One flagged int array followed by one unflagged int.
	/// </summary>
	[System.Serializable]
	public class BabyTalentWingItem : SerializableMetadata
	{
		public int talentStarMaxValue;
		public int[] item_ids;

		protected override void _Load(BinaryReader reader)
		{
			// For a present array of 3 ids the record is 1 flag byte, a 4-byte count, 12 bytes of
			// ids, then 4 bytes for talentStarMaxValue: 21 bytes. A count of 0 gives an empty
			// array, not null. A false flag leaves item_ids null and goes straight to
			// talentStarMaxValue.
			if (reader.ReadBoolean())
			{
			    this.item_ids = new int[reader.ReadInt32()];
			    for (int i = 0; i < item_ids.Length; ++i)
			    {
					this.item_ids[i] = reader.ReadInt32();
			    }
			}
			this.talentStarMaxValue = reader.ReadInt32();
		}
	}
	/// <summary>
	/// Holds one Int32 followed by a flagged array of nested BabyTalentWingItem objects.
	/// </summary>
	[System.Serializable]
	public class BabyTalent : SerializableMetadata
	{
		public int talentMaxValue;
		public BabyTalentWingItem[] talentWingItems;

		protected override void _Load(BinaryReader reader)
		{
			this.talentMaxValue = reader.ReadInt32();
			if (reader.ReadBoolean())
			{
			    // Each slot has its own flag, so the array can hold null entries where the flag
			    // was false. The array length still equals the count read here.
			    this.talentWingItems = new BabyTalentWingItem[reader.ReadInt32()];
			    for (int i = 0; i < talentWingItems.Length; ++i)
			    {
			    	if (reader.ReadBoolean())
			    	{
						// The string read here is passed to SerializeObjectFactory.Create to
						// choose the object to build. The cast then requires the result to be a
						// BabyTalentWingItem, and a different type throws InvalidCastException.
						// The next Load call reads that object's fields from the same reader
						// before the loop moves on.
						this.talentWingItems[i] = (BabyTalentWingItem)SerializeObjectFactory.Create(reader.ReadString());
						this.talentWingItems[i].Load(reader);
					}
			    }
			}
		}
	}
	public BabyTalent talentSetting;
	public int reNameCardId;
	public int clearFeedCDItemId;
	public int modifyHoroscopeItemId;
	public int modifyGenderItemId;
	public int chooseTalentWingItemId;
	public int rareMakeFactorItemId;
	public int itemLockHolderItemId;
	public int breed_duration;
	public int feed_count_per_day;
	public int breedSpeedupItem;
	public int feed_cooling_time;
	/// <summary>
	/// Layout data for a party: bless item ids, values and panel texts, with an _end variant of the
	/// values and panels, room ids, and two position lists.
	/// </summary>
	[System.Serializable]
	public class BabyParty : SerializableMetadata
	{
		public string desc;
		public int[] blessItems;
		public int[] blessVaule;
		public string[] blessPanel;
		public int[] blessVaule_end;
		public string[] blessPanel_end;
		public int[] partyRooms;
		public VECTOR3[] boyPos;
		public VECTOR3[] girlPos;

		protected override void _Load(BinaryReader reader)
		{
			// The nine members are read in name order: blessItems, blessPanel, blessPanel_end,
			// blessVaule, blessVaule_end, boyPos, desc, girlPos, partyRooms. This interleaves int
			// arrays, string arrays and vectors.
			if (reader.ReadBoolean())
			{
			    this.blessItems = new int[reader.ReadInt32()];
			    for (int i = 0; i < blessItems.Length; ++i)
			    {
					this.blessItems[i] = reader.ReadInt32();
			    }
			}
			if (reader.ReadBoolean())
			{
			    this.blessPanel = new string[reader.ReadInt32()];
			    for (int i = 0; i < blessPanel.Length; ++i)
			    {
			    	// String arrays carry a flag per element, while the int arrays above do not.
			    	// In a string array with count 2 and element flags false, true, entry 0 stays
			    	// null and only entry 1 is read.
			    	if (reader.ReadBoolean())
					    this.blessPanel[i] = reader.ReadString();
			    }
			}
			if (reader.ReadBoolean())
			{
			    this.blessPanel_end = new string[reader.ReadInt32()];
			    for (int i = 0; i < blessPanel_end.Length; ++i)
			    {
			    	if (reader.ReadBoolean())
					    this.blessPanel_end[i] = reader.ReadString();
			    }
			}
			if (reader.ReadBoolean())
			{
			    this.blessVaule = new int[reader.ReadInt32()];
			    for (int i = 0; i < blessVaule.Length; ++i)
			    {
					this.blessVaule[i] = reader.ReadInt32();
			    }
			}
			if (reader.ReadBoolean())
			{
			    this.blessVaule_end = new int[reader.ReadInt32()];
			    for (int i = 0; i < blessVaule_end.Length; ++i)
			    {
					this.blessVaule_end[i] = reader.ReadInt32();
			    }
			}
			if (reader.ReadBoolean())
			{
			    this.boyPos = new VECTOR3[reader.ReadInt32()];
			    for (int i = 0; i < boyPos.Length; ++i)
			    {
			    	// C# evaluates the three ReadSingle calls left to right, so the first float in
			    	// the stream becomes the first constructor argument. Each position takes 12
			    	// bytes with no per-element flag.
			    	this.boyPos[i] = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
			    }
			}
			if (reader.ReadBoolean())
			    this.desc = reader.ReadString();
			if (reader.ReadBoolean())
			{
			    this.girlPos = new VECTOR3[reader.ReadInt32()];
			    for (int i = 0; i < girlPos.Length; ++i)
			    {
			    	this.girlPos[i] = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
			    }
			}
			if (reader.ReadBoolean())
			{
			    this.partyRooms = new int[reader.ReadInt32()];
			    for (int i = 0; i < partyRooms.Length; ++i)
			    {
					this.partyRooms[i] = reader.ReadInt32();
			    }
			}
		}
	}
	public BabyParty babyParty;
	/// <summary>
	/// A pair of Int32 values, jobLevel then jobLevelMaxExp, always 8 bytes.
	/// </summary>
	[System.Serializable]
	public class BabyWorkMaxExp : SerializableMetadata
	{
		public int jobLevel;
		public int jobLevelMaxExp;

		protected override void _Load(BinaryReader reader)
		{
			this.jobLevel = reader.ReadInt32();
			this.jobLevelMaxExp = reader.ReadInt32();
		}
	}
	/// <summary>
	/// A jagged array. The outer array, each row and each element are all guarded by their own
	/// flags, so a row or a single entry can be null while its neighbours are set.
	/// </summary>
	public BabyWorkMaxExp[][] babyWorkMaxExps;
	public string baby_born_hint;
	public string baby_born_hint1;
	public string baby_born_now_hint;
	public string convert_desc;
	public string convert_invalid_hint;
	public string growth_period_hint;
	public string eat_full_hint;
	public string feed_select_hint;
	public string clear_feedcd_hint;
	public string clear_feedcd_hint2;
	public string rest_feedcount_hint;
	public string feedcd_desc;
	public string feed_hint1;
	public string feed_hint2;
	public string abandon_desc;
	public string abandon_hint;
	public string growth_to_infant_hint1;
	public string growth_to_infant_hint2;
	public string modify_gender_hint;
	public string[] baby_gender_name;
	public string modify_horoscope_hint;
	public string modify_horoscope_success_hint;
	public string modify_sex_success_hint;
	public string nonmodify_horoscope_hint;
	public string nonmodify_gender_hint;
	public string modify_horoscope_open_hint;
	public string take_out_baby_hint;
	public string create_party_room_hint1;
	public string create_party_room_hint2;
	public string hold_party_hint;
	public string room_name_suffix;
	public string enter_child_hint;
	public string choose_wing_hint;
	public string party_room_expire_hint;
	public string party_not_take_hint;
	public string party_wrong_take_hint;
	public string talent_foster_hint;
	public string make_success_hint;
	public string stuff_item_desc;
	public string stuff_item_stat1;
	public string stuff_item_stat2;
	public string rare_factor_invalid;
	public string rare_factor_desc;
	public string talent_wing_set_hint;
	public string partycd_desc;
	public string talent_hint;
	public string obtain_bless_item_hint;
	public string secret_job_open_hint;
	public string instant_see_hint;
	public string later_see_hint;
	public string[] baby_job_names;
	public string job_level_hint1;
	public string job_level_hint2;
	public string active_wing_hint1;
	public string active_wing_hint2;
	public string active_wing_hint3;
	public string active_wing_hint4;
	public string active_wing_hint5;
	public string birth_time_fmt;
	public string[] baby_period_strings;
	public string[] baby_default_name;
	public string[] parent_label_name;
	public int[] baby_default_portrait_action_ids;
	public int[] activity_level_values;
	public string[] babyNatureNames;
	public string babyWorkSpaceUpdateCharge;
	/// <summary>
	/// Unlike the other nested types, this class does not derive from SerializableMetadata and has
	/// no _Load. It is only marked Serializable.
	/// </summary>
	[System.Serializable]
	public class BabyBirthHornInfo
	{
		public string panelBackName;
		public string[] contents;
		public string[] contensSingle;
		public HornType hornType;
	}
	public BabyBirthHornInfo[] babyBirthHorn;
	public string[] baby_obtain_item_notifys;
	public VECTOR3 baby_pos_offset;
	public string cannot_take_baby_hint;
	public string cannot_retake_baby_hint;
	public string cannot_open_babyShop_hint;
	public string babyfinishWork_hint;
	public string otherbabyfinishWork_hint;
	public string workSpaceUpdateCharge;
	public string errorBabyWorking_hint;
	public string chooseJob_hint;
	public string selfBabyWorkReward;
	public string selfWorkSpaceReward;
	public string workFinishAlready;
	public string BabyworkNumberFull;
	public int BabyWorkMaxNumberPerday;
	public int WorkSpaceHotThreshold;
	public string workStopedByOther;
	public string workForbidden;
	public string lastTimeToWork;
	public string rewardsGottonAlready;
	// hotThreshold bound
	public int hotThresholdBound0;
	public int hotThresholdBound1;
	public int hotThresholdBound2;
	public int hotThresholdBound3;
	public int hotThresholdBound4;
	public int hotThresholdBound5;
	public int hotThresholdBound6;
	public int hotThresholdBound7;
	public int hotThresholdBound8;
	public int hotThresholdBound9;
	public int todayAdditionalWorkTime;
	public int CashPerMin4BabyWorkAcc;
	public string UseOutBabyWorkChances;
	public string UseExpCardSuc;
	public string BabyWorkAccCharge;
	public string[] jobNames;
	public int UpdateWorkSpaceMoney;
	public int UnLockWorkSpaceMoney;
	public int AccWorkSpaceMoney;
	public string HotExchangeInstruction;
	public string ErrNotEnoughMoney;
	public string ErrCannotWorkInMySelf;
	public string StopMyWorkHint;
	public string Hungry2Work;
	public string WorkBabyExpGet;
	public string BabyRewardsInstruction;
	public string babyStartWork;
	public string babyWorking;
	public string notShowBaby;
	public string noBabyShowMsg;
	public string noBabyShowBuyConfirm;
	public string baby_delete_hint;

	/// <summary>
	/// Reads every stored field of this config in one pass. The order is the field names sorted
	/// alphabetically without regard to case, with '_' sorting before letters (abandon_desc,
	/// abandon_hint, AccWorkSpaceMoney, and so on). It is not the declaration order. A new field
	/// has to be inserted at the matching spot in both this method and whatever writes the data, or
	/// every later read shifts.
	/// </summary>
	protected override void _Load(BinaryReader reader)
	{
		// A flagged string is one Boolean followed, only when it is true, by a length-prefixed
		// string. When the flag is false nothing more is read and the field is left unchanged.
		if (reader.ReadBoolean())
		    this.abandon_desc = reader.ReadString();
		if (reader.ReadBoolean())
		    this.abandon_hint = reader.ReadString();
		// Int fields have no presence flag and always take 4 bytes, so they cannot be omitted from
		// the stream.
		this.AccWorkSpaceMoney = reader.ReadInt32();
		if (reader.ReadBoolean())
		    this.active_wing_hint1 = reader.ReadString();
		if (reader.ReadBoolean())
		    this.active_wing_hint2 = reader.ReadString();
		if (reader.ReadBoolean())
		    this.active_wing_hint3 = reader.ReadString();
		if (reader.ReadBoolean())
		    this.active_wing_hint4 = reader.ReadString();
		if (reader.ReadBoolean())
		    this.active_wing_hint5 = reader.ReadString();
		if (reader.ReadBoolean())
		{
		    // The pattern for int arrays is flag, then Int32 count, then that many Int32 values
		    // with no per-element flags. A count of 0 yields an empty array. A negative count
		    // makes the array allocation throw OverflowException, which ends the load part way
		    // through.
		    this.activity_level_values = new int[reader.ReadInt32()];
		    for (int i = 0; i < activity_level_values.Length; ++i)
		    {
				this.activity_level_values[i] = reader.ReadInt32();
		    }
		}
		if (reader.ReadBoolean())
		    this.baby_born_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.baby_born_hint1 = reader.ReadString();
		if (reader.ReadBoolean())
		    this.baby_born_now_hint = reader.ReadString();
		if (reader.ReadBoolean())
		{
		    // String arrays repeat the count pattern, but every element carries its own flag, so
		    // individual names can be null.
		    this.baby_default_name = new string[reader.ReadInt32()];
		    for (int i = 0; i < baby_default_name.Length; ++i)
		    {
		    	if (reader.ReadBoolean())
				    this.baby_default_name[i] = reader.ReadString();
		    }
		}
		if (reader.ReadBoolean())
		{
		    this.baby_default_portrait_action_ids = new int[reader.ReadInt32()];
		    for (int i = 0; i < baby_default_portrait_action_ids.Length; ++i)
		    {
				this.baby_default_portrait_action_ids[i] = reader.ReadInt32();
		    }
		}
		if (reader.ReadBoolean())
		    this.baby_delete_hint = reader.ReadString();
		if (reader.ReadBoolean())
		{
		    this.baby_gender_name = new string[reader.ReadInt32()];
		    for (int i = 0; i < baby_gender_name.Length; ++i)
		    {
		    	if (reader.ReadBoolean())
				    this.baby_gender_name[i] = reader.ReadString();
		    }
		}
		if (reader.ReadBoolean())
		{
		    this.baby_job_names = new string[reader.ReadInt32()];
		    for (int i = 0; i < baby_job_names.Length; ++i)
		    {
		    	if (reader.ReadBoolean())
				    this.baby_job_names[i] = reader.ReadString();
		    }
		}
		if (reader.ReadBoolean())
		{
		    this.baby_obtain_item_notifys = new string[reader.ReadInt32()];
		    for (int i = 0; i < baby_obtain_item_notifys.Length; ++i)
		    {
		    	if (reader.ReadBoolean())
				    this.baby_obtain_item_notifys[i] = reader.ReadString();
		    }
		}
		if (reader.ReadBoolean())
		{
		    this.baby_period_strings = new string[reader.ReadInt32()];
		    for (int i = 0; i < baby_period_strings.Length; ++i)
		    {
		    	if (reader.ReadBoolean())
				    this.baby_period_strings[i] = reader.ReadString();
		    }
		}
		// This vector is read without a presence flag, so its three Single values (12 bytes) are
		// always in the stream.
		this.baby_pos_offset = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
		if (reader.ReadBoolean())
		    this.babyfinishWork_hint = reader.ReadString();
		if (reader.ReadBoolean())
		{
		    // Object arrays use flag, count, then for each slot a flag, a type-name string and the
		    // object's own fields. A slot whose flag is false stays null and consumes only that
		    // one byte.
		    this.babyFosterItems = new BabyUseItem[reader.ReadInt32()];
		    for (int i = 0; i < babyFosterItems.Length; ++i)
		    {
		    	if (reader.ReadBoolean())
		    	{
					// The cast throws if the factory builds something other than BabyUseItem. Load
					// must run before the loop advances, because the next slot's flag follows this
					// object's fields in the stream.
					this.babyFosterItems[i] = (BabyUseItem)SerializeObjectFactory.Create(reader.ReadString());
					this.babyFosterItems[i].Load(reader);
				}
		    }
		}
		if (reader.ReadBoolean())
		{
		    this.babyNatureNames = new string[reader.ReadInt32()];
		    for (int i = 0; i < babyNatureNames.Length; ++i)
		    {
		    	if (reader.ReadBoolean())
				    this.babyNatureNames[i] = reader.ReadString();
		    }
		}
		if (reader.ReadBoolean())
		{
			// A single nested object has the same layout as one array slot: flag, type name, then
			// the object's fields.
			this.babyParty = (BabyParty)SerializeObjectFactory.Create(reader.ReadString());
			this.babyParty.Load(reader);
		}
		if (reader.ReadBoolean())
		    this.BabyRewardsInstruction = reader.ReadString();
		if (reader.ReadBoolean())
		    this.babyStartWork = reader.ReadString();
		if (reader.ReadBoolean())
		    this.BabyWorkAccCharge = reader.ReadString();
		if (reader.ReadBoolean())
		    this.babyWorking = reader.ReadString();
		if (reader.ReadBoolean())
		{
		    // The outer count fixes the number of rows. Each row then has its own flag and count,
		    // so rows can differ in length, for example 3 entries in row 0 and 5 in row 1.
		    this.babyWorkMaxExps = new BabyWorkMaxExp[reader.ReadInt32()][];
		    for (int i = 0; i < babyWorkMaxExps.Length; ++i)
		    {
		    	if (reader.ReadBoolean())
		    	{
				    this.babyWorkMaxExps[i] = new BabyWorkMaxExp[reader.ReadInt32()];
				    for (int j = 0; j < babyWorkMaxExps[i].Length; ++j)
				    {
				    	if (reader.ReadBoolean())
				    	{
							// Each entry is built and loaded in place before the next entry's flag
							// is read, keeping the reader in step with the nested layout.
							this.babyWorkMaxExps[i][j] = (BabyWorkMaxExp)SerializeObjectFactory.Create(reader.ReadString());
							this.babyWorkMaxExps[i][j].Load(reader);
						}
				    }
				}
		    }
		}
		this.BabyWorkMaxNumberPerday = reader.ReadInt32();
		if (reader.ReadBoolean())
		    this.BabyworkNumberFull = reader.ReadString();
		if (reader.ReadBoolean())
		    this.babyWorkSpaceUpdateCharge = reader.ReadString();
		if (reader.ReadBoolean())
		    this.birth_time_fmt = reader.ReadString();
		// breed_duration and breedSpeedupItem are back-to-back unflagged ints, read in this order
		// because "breed_" sorts before "breedS".
		this.breed_duration = reader.ReadInt32();
		this.breedSpeedupItem = reader.ReadInt32();
		if (reader.ReadBoolean())
		    this.cannot_open_babyShop_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.cannot_retake_baby_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.cannot_take_baby_hint = reader.ReadString();
		this.CashPerMin4BabyWorkAcc = reader.ReadInt32();
		if (reader.ReadBoolean())
		{
		    this.childPeriodFeedItems = new BabyUseItem[reader.ReadInt32()];
		    for (int i = 0; i < childPeriodFeedItems.Length; ++i)
		    {
		    	if (reader.ReadBoolean())
		    	{
					this.childPeriodFeedItems[i] = (BabyUseItem)SerializeObjectFactory.Create(reader.ReadString());
					this.childPeriodFeedItems[i].Load(reader);
				}
		    }
		}
		if (reader.ReadBoolean())
		    this.choose_wing_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.chooseJob_hint = reader.ReadString();
		this.chooseTalentWingItemId = reader.ReadInt32();
		if (reader.ReadBoolean())
		    this.clear_feedcd_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.clear_feedcd_hint2 = reader.ReadString();
		this.clearFeedCDItemId = reader.ReadInt32();
		if (reader.ReadBoolean())
		    this.convert_desc = reader.ReadString();
		if (reader.ReadBoolean())
		    this.convert_invalid_hint = reader.ReadString();
		if (reader.ReadBoolean())
		{
		    this.convertItems = new BabyConvertItem[reader.ReadInt32()];
		    for (int i = 0; i < convertItems.Length; ++i)
		    {
		    	if (reader.ReadBoolean())
		    	{
					this.convertItems[i] = (BabyConvertItem)SerializeObjectFactory.Create(reader.ReadString());
					this.convertItems[i].Load(reader);
				}
		    }
		}
		if (reader.ReadBoolean())
		{
			// The couple-breeding strings object is read here under its field name's sorted
			// position, ahead of coupleBreedItem.
			this.coupleBBStrings = (BabyBreedString)SerializeObjectFactory.Create(reader.ReadString());
			this.coupleBBStrings.Load(reader);
		}
		if (reader.ReadBoolean())
		{
			this.coupleBreedItem = (BabyBreedItem)SerializeObjectFactory.Create(reader.ReadString());
			this.coupleBreedItem.Load(reader);
		}
		if (reader.ReadBoolean())
		{
		    this.cradlePeriodFeedItems = new BabyUseItem[reader.ReadInt32()];
		    for (int i = 0; i < cradlePeriodFeedItems.Length; ++i)
		    {
		    	if (reader.ReadBoolean())
		    	{
					this.cradlePeriodFeedItems[i] = (BabyUseItem)SerializeObjectFactory.Create(reader.ReadString());
					this.cradlePeriodFeedItems[i].Load(reader);
				}
		    }
		}
		if (reader.ReadBoolean())
		    this.create_party_room_hint1 = reader.ReadString();
		if (reader.ReadBoolean())
		    this.create_party_room_hint2 = reader.ReadString();
		if (reader.ReadBoolean())
		    this.eat_full_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.enter_child_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.ErrCannotWorkInMySelf = reader.ReadString();
		if (reader.ReadBoolean())
		    this.ErrNotEnoughMoney = reader.ReadString();
		if (reader.ReadBoolean())
		    this.errorBabyWorking_hint = reader.ReadString();
		// feed_cooling_time is read before feed_count_per_day, following name order rather than
		// the declaration order, where it comes later.
		this.feed_cooling_time = reader.ReadInt32();
		this.feed_count_per_day = reader.ReadInt32();
		if (reader.ReadBoolean())
		    this.feed_hint1 = reader.ReadString();
		if (reader.ReadBoolean())
		    this.feed_hint2 = reader.ReadString();
		if (reader.ReadBoolean())
		    this.feed_select_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.feedcd_desc = reader.ReadString();
		if (reader.ReadBoolean())
		{
		    this.growSpeedupItems = new BabyUseItem[reader.ReadInt32()];
		    for (int i = 0; i < growSpeedupItems.Length; ++i)
		    {
		    	if (reader.ReadBoolean())
		    	{
					this.growSpeedupItems[i] = (BabyUseItem)SerializeObjectFactory.Create(reader.ReadString());
					this.growSpeedupItems[i].Load(reader);
				}
		    }
		}
		if (reader.ReadBoolean())
		    this.growth_period_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.growth_to_infant_hint1 = reader.ReadString();
		if (reader.ReadBoolean())
		    this.growth_to_infant_hint2 = reader.ReadString();
		if (reader.ReadBoolean())
		{
		    this.growthMaxValues = new int[reader.ReadInt32()];
		    for (int i = 0; i < growthMaxValues.Length; ++i)
		    {
				this.growthMaxValues[i] = reader.ReadInt32();
		    }
		}
		if (reader.ReadBoolean())
		    this.hold_party_hint = reader.ReadString();
		if (reader.ReadBoolean())
		{
		    this.horoscopeTimes = new HoroscopeTimeString[reader.ReadInt32()];
		    for (int i = 0; i < horoscopeTimes.Length; ++i)
		    {
		    	if (reader.ReadBoolean())
		    	{
					this.horoscopeTimes[i] = (HoroscopeTimeString)SerializeObjectFactory.Create(reader.ReadString());
					this.horoscopeTimes[i].Load(reader);
				}
		    }
		}
		if (reader.ReadBoolean())
		    this.HotExchangeInstruction = reader.ReadString();
		// Ten consecutive unflagged Int32 values (40 bytes), bound 0 through 9 in order. None of
		// them can be skipped on the wire.
		this.hotThresholdBound0 = reader.ReadInt32();
		this.hotThresholdBound1 = reader.ReadInt32();
		this.hotThresholdBound2 = reader.ReadInt32();
		this.hotThresholdBound3 = reader.ReadInt32();
		this.hotThresholdBound4 = reader.ReadInt32();
		this.hotThresholdBound5 = reader.ReadInt32();
		this.hotThresholdBound6 = reader.ReadInt32();
		this.hotThresholdBound7 = reader.ReadInt32();
		this.hotThresholdBound8 = reader.ReadInt32();
		this.hotThresholdBound9 = reader.ReadInt32();
		if (reader.ReadBoolean())
		    this.Hungry2Work = reader.ReadString();
		if (reader.ReadBoolean())
		{
		    this.infantPeriodFeedItems = new BabyUseItem[reader.ReadInt32()];
		    for (int i = 0; i < infantPeriodFeedItems.Length; ++i)
		    {
		    	if (reader.ReadBoolean())
		    	{
					this.infantPeriodFeedItems[i] = (BabyUseItem)SerializeObjectFactory.Create(reader.ReadString());
					this.infantPeriodFeedItems[i].Load(reader);
				}
		    }
		}
		if (reader.ReadBoolean())
		    this.instant_see_hint = reader.ReadString();
		this.itemLockHolderItemId = reader.ReadInt32();
		if (reader.ReadBoolean())
		    this.job_level_hint1 = reader.ReadString();
		if (reader.ReadBoolean())
		    this.job_level_hint2 = reader.ReadString();
		if (reader.ReadBoolean())
		{
		    this.jobNames = new string[reader.ReadInt32()];
		    for (int i = 0; i < jobNames.Length; ++i)
		    {
		    	if (reader.ReadBoolean())
				    this.jobNames[i] = reader.ReadString();
		    }
		}
		if (reader.ReadBoolean())
		    this.lastTimeToWork = reader.ReadString();
		if (reader.ReadBoolean())
		    this.later_see_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.make_success_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.modify_gender_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.modify_horoscope_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.modify_horoscope_open_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.modify_horoscope_success_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.modify_horoscope_title = reader.ReadString();
		if (reader.ReadBoolean())
		    this.modify_sex_success_hint = reader.ReadString();
		this.modifyGenderItemId = reader.ReadInt32();
		this.modifyHoroscopeItemId = reader.ReadInt32();
		// name is not declared in this class, so it belongs to a base type. It is still read at
		// its sorted position among this class's fields, between modifyHoroscopeItemId and
		// natureMaxValues.
		if (reader.ReadBoolean())
		    this.name = reader.ReadString();
		if (reader.ReadBoolean())
		{
		    this.natureMaxValues = new int[reader.ReadInt32()];
		    for (int i = 0; i < natureMaxValues.Length; ++i)
		    {
				this.natureMaxValues[i] = reader.ReadInt32();
		    }
		}
		if (reader.ReadBoolean())
		    this.noBabyShowBuyConfirm = reader.ReadString();
		if (reader.ReadBoolean())
		    this.noBabyShowMsg = reader.ReadString();
		if (reader.ReadBoolean())
		    this.nonmodify_gender_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.nonmodify_horoscope_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.notShowBaby = reader.ReadString();
		if (reader.ReadBoolean())
		    this.obtain_bless_item_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.otherbabyfinishWork_hint = reader.ReadString();
		if (reader.ReadBoolean())
		{
		    this.parent_label_name = new string[reader.ReadInt32()];
		    for (int i = 0; i < parent_label_name.Length; ++i)
		    {
		    	if (reader.ReadBoolean())
				    this.parent_label_name[i] = reader.ReadString();
		    }
		}
		if (reader.ReadBoolean())
		    this.party_not_take_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.party_room_expire_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.party_wrong_take_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.partycd_desc = reader.ReadString();
		if (reader.ReadBoolean())
		    this.rare_factor_desc = reader.ReadString();
		if (reader.ReadBoolean())
		    this.rare_factor_invalid = reader.ReadString();
		// rareMakeFactorItemId and reNameCardId are adjacent unflagged ints, in that order.
		this.rareMakeFactorItemId = reader.ReadInt32();
		this.reNameCardId = reader.ReadInt32();
		if (reader.ReadBoolean())
		    this.rest_feedcount_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.rewardsGottonAlready = reader.ReadString();
		if (reader.ReadBoolean())
		    this.room_name_suffix = reader.ReadString();
		if (reader.ReadBoolean())
		    this.secret_job_open_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.selfBabyWorkReward = reader.ReadString();
		if (reader.ReadBoolean())
		    this.selfWorkSpaceReward = reader.ReadString();
		if (reader.ReadBoolean())
		    this.StopMyWorkHint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.stuff_item_desc = reader.ReadString();
		if (reader.ReadBoolean())
		    this.stuff_item_stat1 = reader.ReadString();
		if (reader.ReadBoolean())
		    this.stuff_item_stat2 = reader.ReadString();
		if (reader.ReadBoolean())
		    this.take_out_baby_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.talent_foster_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.talent_hint = reader.ReadString();
		if (reader.ReadBoolean())
		    this.talent_wing_set_hint = reader.ReadString();
		if (reader.ReadBoolean())
		{
			// The BabyTalent built here reads its own nested BabyTalentWingItem array, so this
			// single step can go three levels of factory-built objects deep.
			this.talentSetting = (BabyTalent)SerializeObjectFactory.Create(reader.ReadString());
			this.talentSetting.Load(reader);
		}
		// Three unflagged ints in name order: todayAdditionalWorkTime, UnLockWorkSpaceMoney,
		// UpdateWorkSpaceMoney.
		this.todayAdditionalWorkTime = reader.ReadInt32();
		this.UnLockWorkSpaceMoney = reader.ReadInt32();
		this.UpdateWorkSpaceMoney = reader.ReadInt32();
		if (reader.ReadBoolean())
		    this.UseExpCardSuc = reader.ReadString();
		if (reader.ReadBoolean())
		    this.UseOutBabyWorkChances = reader.ReadString();
		if (reader.ReadBoolean())
		    this.WorkBabyExpGet = reader.ReadString();
		if (reader.ReadBoolean())
		    this.workFinishAlready = reader.ReadString();
		if (reader.ReadBoolean())
		    this.workForbidden = reader.ReadString();
		// WorkSpaceHotThreshold is read here by its name order, well after the ten
		// hotThresholdBound values, even though the bounds are declared later.
		this.WorkSpaceHotThreshold = reader.ReadInt32();
		if (reader.ReadBoolean())
		    this.workSpaceUpdateCharge = reader.ReadString();
		// This is the final read. The reader is left just past this field, and anything that
		// follows in the stream is not consumed by this method.
		if (reader.ReadBoolean())
		    this.workStopedByOther = reader.ReadString();
	}
}
}
