/*
 * Defines configuration records and small value structs, each filled from a BinaryReader by
 * reading its fields one after another in a fixed sequence; the stream carries no field tags or
 * lengths, so a single misplaced byte shifts every later value. Each Config subclass overrides
 * _Load. A nested record is built by reading a type-name string, passing it to
 * SerializeObjectFactory.Create, casting the result and then calling Load on it, so the payload of
 * that type follows its name in the stream. Reference-typed fields, including the inherited name,
 * are preceded by a Boolean presence flag, and arrays by that flag plus an Int32 count. Fields are
 * read in alphabetical order of their names rather than in declaration order, so whatever writes
 * these streams must emit them in exactly the same order.
 */
namespace Metadata
{
	using System;
	using System.IO;
	
	/// <summary>
	/// Holds scoring, blood and bubble tables as plain floats and ints, jagged float arrays and
	/// RateInfo records; this class only fills them from the stream and does no arithmetic with
	/// them.
	/// </summary>
	[System.Serializable]
	internal class StarNumericalValueConfig : Config
	{
	    public System.Single[] noteBaseScoreTable;
	    /// <summary>
	    /// Jagged table: each row has its own presence flag in the stream, so a loaded table can
	    /// hold null rows next to rows of different lengths, and callers indexing [i][j] must allow
	    /// for both.
	    /// </summary>
	    public System.Single[][] noteAccuracyRateScoreTable;
	    /// <summary>
	    /// RateInfo elements carry no per-element presence flag, so once the array itself is
	    /// present every slot is filled with a created object.
	    /// </summary>
	    public RateInfo[] comboRateTable;
	    public System.Single specCoeff;
	    public System.Single modeCoeff;
	    public System.Single otherCoeff;
	    /// <summary>
	    /// Same jagged layout as noteAccuracyRateScoreTable: outer flag and count, then a flag and
	    /// count per row.
	    /// </summary>
	    public System.Single[][] bloodDecTable;
	    public System.Single[][] recoverIncTable;
	    public System.Single bloodFull;
	    public System.Single bloodAlert;
	    public System.Int32 missPunishPhase;
	    /// <summary>
	    /// Scalar fields such as this one have no presence flag; each is always exactly four bytes
	    /// in the stream.
	    /// </summary>
	    public System.Single aeratinBaseScore;
	    public RateInfo[] aeratinAmplifyRateTable;
	    public System.Single[] bubbleSpaceAccuracyRateScoreTable;
	    public System.Single[] bubbleSpacePerfectCombolRateScoreTable;
	    public RateInfo[] bubbleAeratinLevelTable;
	    public System.Single[] bubbleAeratinVauleIncTable;
	    public System.Single bubbleAeratinVauleDec;
	    public System.Int32[] bubbleAeratinNumTable;
		/// <summary>
		/// Reads every field of this class plus the inherited name, alphabetically by field name.
		/// An exception part-way through, for example EndOfStreamException from BinaryReader when
		/// the data is short, leaves the fields already read assigned and the rest unchanged.
		/// </summary>
		protected override void _Load(BinaryReader reader)
		{
	        // A false flag skips the whole block and assigns nothing, so aeratinAmplifyRateTable
	        // keeps its previous value, which is null on a new instance. A true flag with a count
	        // of 0 yields an empty array, so null and empty stay distinct.
	        if (reader.ReadBoolean())
	        {
	            // The count is used directly as the array size; a negative value makes the array
	            // creation throw OverflowException before any element is read.
	            this.aeratinAmplifyRateTable = new RateInfo[reader.ReadInt32()];
	            for (int i = 0; i < this.aeratinAmplifyRateTable.Length; i++)
	            {
	                // Each element begins with its own type-name string, read before its data, and
	                // the element's Load then consumes however many bytes that type needs, so
	                // element sizes are not fixed here.
	                this.aeratinAmplifyRateTable[i] = (RateInfo)SerializeObjectFactory.Create(reader.ReadString());
	                this.aeratinAmplifyRateTable[i].Load(reader);
	            }
	        }
	        // aeratinBaseScore and bloodAlert sit between two tables because of alphabetical
	        // ordering, not grouping by meaning.
	        this.aeratinBaseScore = reader.ReadSingle();
	        this.bloodAlert = reader.ReadSingle();
	        if (reader.ReadBoolean())
	        {
	            // Outer level: flag and row count. Example: two rows, the first absent and the
	            // second holding 3 floats, take 1 + 4 + 1 + 1 + 4 + 12 = 23 bytes.
	            this.bloodDecTable = new System.Single[reader.ReadInt32()][];
	            for (int i = 0; i < this.bloodDecTable.Length; i++)
	            {
	                // When a row flag is false, bloodDecTable[i] stays null and no row count
	                // follows; the next byte read is the following row's flag.
	                if (reader.ReadBoolean())
	                {
	                    this.bloodDecTable[i] = new System.Single[reader.ReadInt32()];
	                    for (int j = 0; j < this.bloodDecTable[i].Length; j++)
	                    {
	                        this.bloodDecTable[i][j] = reader.ReadSingle();
	                    }
	                }
	            }
	        }
	        // bloodFull comes after the whole bloodDecTable block, so any change to that block's
	        // layout moves this value as well.
	        this.bloodFull = reader.ReadSingle();
	        if (reader.ReadBoolean())
	        {
	            this.bubbleAeratinLevelTable = new RateInfo[reader.ReadInt32()];
	            for (int i = 0; i < this.bubbleAeratinLevelTable.Length; i++)
	            {
	                this.bubbleAeratinLevelTable[i] = (RateInfo)SerializeObjectFactory.Create(reader.ReadString());
	                this.bubbleAeratinLevelTable[i].Load(reader);
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            // Int32 elements, four bytes each, with no per-element flag.
	            this.bubbleAeratinNumTable = new System.Int32[reader.ReadInt32()];
	            for (int i = 0; i < this.bubbleAeratinNumTable.Length; i++)
	            {
	                this.bubbleAeratinNumTable[i] = reader.ReadInt32();
	            }
	        }
	        // The decrement scalar is read before the matching increment table because "Dec" sorts
	        // before "Inc".
	        this.bubbleAeratinVauleDec = reader.ReadSingle();
	        if (reader.ReadBoolean())
	        {
	            this.bubbleAeratinVauleIncTable = new System.Single[reader.ReadInt32()];
	            for (int i = 0; i < this.bubbleAeratinVauleIncTable.Length; i++)
	            {
	                this.bubbleAeratinVauleIncTable[i] = reader.ReadSingle();
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            this.bubbleSpaceAccuracyRateScoreTable = new System.Single[reader.ReadInt32()];
	            for (int i = 0; i < this.bubbleSpaceAccuracyRateScoreTable.Length; i++)
	            {
	                this.bubbleSpaceAccuracyRateScoreTable[i] = reader.ReadSingle();
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            this.bubbleSpacePerfectCombolRateScoreTable = new System.Single[reader.ReadInt32()];
	            for (int i = 0; i < this.bubbleSpacePerfectCombolRateScoreTable.Length; i++)
	            {
	                this.bubbleSpacePerfectCombolRateScoreTable[i] = reader.ReadSingle();
	            }
	        }
	        // comboRateTable uses the same per-element type-name-then-Load layout as
	        // aeratinAmplifyRateTable.
	        if (reader.ReadBoolean())
	        {
	            this.comboRateTable = new RateInfo[reader.ReadInt32()];
	            for (int i = 0; i < this.comboRateTable.Length; i++)
	            {
	                this.comboRateTable[i] = (RateInfo)SerializeObjectFactory.Create(reader.ReadString());
	                this.comboRateTable[i].Load(reader);
	            }
	        }
	        // missPunishPhase is the only Int32 scalar in this record; reading it as a float would
	        // misinterpret the bytes.
	        this.missPunishPhase = reader.ReadInt32();
	        this.modeCoeff = reader.ReadSingle();
	        // name is not declared in this class; it is inherited from Config, and its flag and
	        // string appear at its alphabetical place between modeCoeff and
	        // noteAccuracyRateScoreTable. BinaryReader.ReadString reads a length-prefixed string.
	        if (reader.ReadBoolean())
	        {
	            this.name = reader.ReadString();
	        }
	        if (reader.ReadBoolean())
	        {
	            // Like bloodDecTable, rows can be null or of unequal length, so nothing here
	            // guarantees a rectangular table.
	            this.noteAccuracyRateScoreTable = new System.Single[reader.ReadInt32()][];
	            for (int i = 0; i < this.noteAccuracyRateScoreTable.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.noteAccuracyRateScoreTable[i] = new System.Single[reader.ReadInt32()];
	                    for (int j = 0; j < this.noteAccuracyRateScoreTable[i].Length; j++)
	                    {
	                        this.noteAccuracyRateScoreTable[i][j] = reader.ReadSingle();
	                    }
	                }
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            this.noteBaseScoreTable = new System.Single[reader.ReadInt32()];
	            for (int i = 0; i < this.noteBaseScoreTable.Length; i++)
	            {
	                this.noteBaseScoreTable[i] = reader.ReadSingle();
	            }
	        }
	        this.otherCoeff = reader.ReadSingle();
	        // recoverIncTable uses the same row-flag layout as the other two jagged float tables.
	        if (reader.ReadBoolean())
	        {
	            this.recoverIncTable = new System.Single[reader.ReadInt32()][];
	            for (int i = 0; i < this.recoverIncTable.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.recoverIncTable[i] = new System.Single[reader.ReadInt32()];
	                    for (int j = 0; j < this.recoverIncTable[i].Length; j++)
	                    {
	                        this.recoverIncTable[i][j] = reader.ReadSingle();
	                    }
	                }
	            }
	        }
	        // specCoeff is the last value, so after it the reader is positioned at the first byte
	        // following this record.
	        this.specCoeff = reader.ReadSingle();
		}
	}
	
	/// <summary>
	/// Holds an optional array of strings; each entry has its own presence flag, so entries can be
	/// null.
	/// </summary>
	[System.Serializable]
	internal class VisitorCameraAniamtionConfig : Config
	{
	    public System.String[] clips;
		protected override void _Load(BinaryReader reader)
		{
	        if (reader.ReadBoolean())
	        {
	            // A count of 0 gives an empty array, while a false flag on the line above leaves
	            // clips unassigned.
	            this.clips = new System.String[reader.ReadInt32()];
	            for (int i = 0; i < this.clips.Length; i++)
	            {
	                // A false element flag leaves that slot null and consumes no string bytes, so
	                // the next byte is the next element's flag.
	                if (reader.ReadBoolean())
	                {
	                    this.clips[i] = reader.ReadString();
	                }
	            }
	        }
	        // Here name comes after clips, again purely by alphabetical order.
	        if (reader.ReadBoolean())
	        {
	            this.name = reader.ReadString();
	        }
		}
	}
	
	/// <summary>
	/// Holds three optional FaceParamConfig records, three EquipInfo arrays and two strings, all
	/// read alphabetically with presence flags.
	/// </summary>
	[System.Serializable]
	internal class DancePartnerConfig : Config
	{
	    public System.String parterner_Name;
	    public EquipInfo[] equips_boy;
	    public EquipInfo[] equips_girl;
	    public EquipInfo[] tutorial_partner_equips;
	    public FaceParamConfig diy_param_boy;
	    public FaceParamConfig diy_param_girl;
	    public FaceParamConfig diy_param_tutorial_partner;
		protected override void _Load(BinaryReader reader)
		{
	        if (reader.ReadBoolean())
	        {
	            // A single nested record: flag, then a type-name string for Create, then the
	            // record's own data consumed by its Load.
	            this.diy_param_boy = (FaceParamConfig)SerializeObjectFactory.Create(reader.ReadString());
	            this.diy_param_boy.Load(reader);
	        }
	        if (reader.ReadBoolean())
	        {
	            this.diy_param_girl = (FaceParamConfig)SerializeObjectFactory.Create(reader.ReadString());
	            this.diy_param_girl.Load(reader);
	        }
	        if (reader.ReadBoolean())
	        {
	            this.diy_param_tutorial_partner = (FaceParamConfig)SerializeObjectFactory.Create(reader.ReadString());
	            this.diy_param_tutorial_partner.Load(reader);
	        }
	        if (reader.ReadBoolean())
	        {
	            // EquipInfo elements have no per-element flag; every slot gets a type name and
	            // data, so none of them can be null after a successful load.
	            this.equips_boy = new EquipInfo[reader.ReadInt32()];
	            for (int i = 0; i < this.equips_boy.Length; i++)
	            {
	                this.equips_boy[i] = (EquipInfo)SerializeObjectFactory.Create(reader.ReadString());
	                this.equips_boy[i].Load(reader);
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            this.equips_girl = new EquipInfo[reader.ReadInt32()];
	            for (int i = 0; i < this.equips_girl.Length; i++)
	            {
	                this.equips_girl[i] = (EquipInfo)SerializeObjectFactory.Create(reader.ReadString());
	                this.equips_girl[i].Load(reader);
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            this.name = reader.ReadString();
	        }
	        // parterner_Name is read right after the inherited name, so the two string flags and
	        // strings sit next to each other in the stream.
	        if (reader.ReadBoolean())
	        {
	            this.parterner_Name = reader.ReadString();
	        }
	        if (reader.ReadBoolean())
	        {
	            // tutorial_partner_equips is read last, after both string fields, because of its
	            // position in the alphabet.
	            this.tutorial_partner_equips = new EquipInfo[reader.ReadInt32()];
	            for (int i = 0; i < this.tutorial_partner_equips.Length; i++)
	            {
	                this.tutorial_partner_equips[i] = (EquipInfo)SerializeObjectFactory.Create(reader.ReadString());
	                this.tutorial_partner_equips[i].Load(reader);
	            }
	        }
		}
	}
	
	/// <summary>
	/// Value type describing one section with a judge type, left and right bounds and an
	/// isDependOnBpm flag. Being a struct, it is copied on assignment, which matters for how its
	/// loaders call Load.
	/// </summary>
	[System.Serializable]
	public struct JudgeSection : ISerializableMetadataLoadable
	{
	    public JudgeType judge;
	    public System.Single left;
	    public System.Single right;
	    public System.Boolean isDependOnBpm;
		/// <summary>
		/// Reads isDependOnBpm, judge, left and right, in that order, with no presence flags;
		/// isDependOnBpm is a real value, not a presence flag.
		/// </summary>
		public void Load(BinaryReader reader)
		{
	        this.isDependOnBpm = reader.ReadBoolean();
	        // The judge is stored as text and parsed with Enum.Parse, which is case-sensitive
	        // here, also accepts a numeric string, and throws ArgumentException for a name
	        // JudgeType does not define.
	        this.judge = (JudgeType)System.Enum.Parse(typeof(JudgeType), reader.ReadString());
	        this.left = reader.ReadSingle();
	        this.right = reader.ReadSingle();
		}
	}
	
	/// <summary>
	/// Holds three jagged tables of JudgeSection values plus the inherited name.
	/// </summary>
	[System.Serializable]
	internal class StarModeJudgeConfig2 : Config
	{
	    public JudgeSection[][] starJudgeSections;
	    public JudgeSection[][] starTouchJudgeSections;
	    /// <summary>
	    /// Three levels deep: the outer array, the middle array and each innermost section array
	    /// each carry their own presence flag, so any level can contain nulls.
	    /// </summary>
	    public JudgeSection[][][] bubbleSpaceJudgeSections;
		protected override void _Load(BinaryReader reader)
		{
	        if (reader.ReadBoolean())
	        {
	            // Reading order for this table: outer flag and count, then for each i a flag and
	            // count, then for each j a flag and count, then the sections.
	            this.bubbleSpaceJudgeSections = new JudgeSection[reader.ReadInt32()][][];
	            for (int i = 0; i < this.bubbleSpaceJudgeSections.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.bubbleSpaceJudgeSections[i] = new JudgeSection[reader.ReadInt32()][];
	                    for (int j = 0; j < this.bubbleSpaceJudgeSections[i].Length; j++)
	                    {
	                        if (reader.ReadBoolean())
	                        {
	                            this.bubbleSpaceJudgeSections[i][j] = new JudgeSection[reader.ReadInt32()];
	                            for (int k = 0; k < this.bubbleSpaceJudgeSections[i][j].Length; k++)
	                            {
	                                // Each section is preceded by a type-name string even though
	                                // the element is a struct; the cast copies the created value
	                                // into the array slot.
	                                this.bubbleSpaceJudgeSections[i][j][k] = (JudgeSection)SerializeObjectFactory.Create(reader.ReadString());
	                                // Load is called on the array element itself, which is a
	                                // variable, so it fills the stored struct in place. If these
	                                // arrays became a List, the indexer would return a copy and
	                                // the loaded values would be lost without any compiler error.
	                                this.bubbleSpaceJudgeSections[i][j][k].Load(reader);
	                            }
	                        }
	                    }
	                }
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            this.name = reader.ReadString();
	        }
	        if (reader.ReadBoolean())
	        {
	            // starJudgeSections is two levels deep: the outer flag and count, then a flag and
	            // count per row, then the sections with type names.
	            this.starJudgeSections = new JudgeSection[reader.ReadInt32()][];
	            for (int i = 0; i < this.starJudgeSections.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.starJudgeSections[i] = new JudgeSection[reader.ReadInt32()];
	                    for (int j = 0; j < this.starJudgeSections[i].Length; j++)
	                    {
	                        this.starJudgeSections[i][j] = (JudgeSection)SerializeObjectFactory.Create(reader.ReadString());
	                        this.starJudgeSections[i][j].Load(reader);
	                    }
	                }
	            }
	        }
	        // starTouchJudgeSections follows the same two-level layout and is the last block, so
	        // the record ends after its final section.
	        if (reader.ReadBoolean())
	        {
	            this.starTouchJudgeSections = new JudgeSection[reader.ReadInt32()][];
	            for (int i = 0; i < this.starTouchJudgeSections.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.starTouchJudgeSections[i] = new JudgeSection[reader.ReadInt32()];
	                    for (int j = 0; j < this.starTouchJudgeSections[i].Length; j++)
	                    {
	                        this.starTouchJudgeSections[i][j] = (JudgeSection)SerializeObjectFactory.Create(reader.ReadString());
	                        this.starTouchJudgeSections[i][j].Load(reader);
	                    }
	                }
	            }
	        }
		}
	}
	
	/// <summary>
	/// Holds left and right bounds, in both a Beat and a Time form, for several difficulty groups
	/// and numbered tiers. There are 26 groups of four floats: newHand has three tiers, easy and
	/// normal have four, and hard, crazy and crazy2_ have five.
	/// </summary>
	[System.Serializable]
	internal class StarModeJudgeConfig : Config
	{
	    /// <summary>
	    /// bmpBoundary is the only Int32 here and the first value read.
	    /// </summary>
	    public System.Int32 bmpBoundary;
	    public System.Single newHand100LeftBeat;
	    public System.Single newHand100RightBeat;
	    public System.Single newHand80LeftBeat;
	    public System.Single newHand80RightBeat;
	    public System.Single newHand40LeftBeat;
	    public System.Single newHand40RightBeat;
	    public System.Single newHand100LeftTime;
	    public System.Single newHand100RightTime;
	    public System.Single newHand80LeftTime;
	    public System.Single newHand80RightTime;
	    public System.Single newHand40LeftTime;
	    public System.Single newHand40RightTime;
	    public System.Single easy100LeftBeat;
	    public System.Single easy100RightBeat;
	    public System.Single easy80LeftBeat;
	    public System.Single easy80RightBeat;
	    public System.Single easy60LeftBeat;
	    public System.Single easy60RightBeat;
	    public System.Single easy40LeftBeat;
	    public System.Single easy40RightBeat;
	    public System.Single easy100LeftTime;
	    public System.Single easy100RightTime;
	    public System.Single easy80LeftTime;
	    public System.Single easy80RightTime;
	    public System.Single easy60LeftTime;
	    public System.Single easy60RightTime;
	    public System.Single easy40LeftTime;
	    public System.Single easy40RightTime;
	    public System.Single normal100LeftBeat;
	    public System.Single normal100RightBeat;
	    public System.Single normal80LeftBeat;
	    public System.Single normal80RightBeat;
	    public System.Single normal60LeftBeat;
	    public System.Single normal60RightBeat;
	    public System.Single normal40LeftBeat;
	    public System.Single normal40RightBeat;
	    public System.Single normal100LeftTime;
	    public System.Single normal100RightTime;
	    public System.Single normal80LeftTime;
	    public System.Single normal80RightTime;
	    public System.Single normal60LeftTime;
	    public System.Single normal60RightTime;
	    public System.Single normal40LeftTime;
	    public System.Single normal40RightTime;
	    public System.Single hard100LeftBeat;
	    public System.Single hard100RightBeat;
	    public System.Single hard80LeftBeat;
	    public System.Single hard80RightBeat;
	    public System.Single hard60LeftBeat;
	    public System.Single hard60RightBeat;
	    public System.Single hard40LeftBeat;
	    public System.Single hard40RightBeat;
	    public System.Single hard20LeftBeat;
	    public System.Single hard20RightBeat;
	    public System.Single hard100LeftTime;
	    public System.Single hard100RightTime;
	    public System.Single hard80LeftTime;
	    public System.Single hard80RightTime;
	    public System.Single hard60LeftTime;
	    public System.Single hard60RightTime;
	    public System.Single hard40LeftTime;
	    public System.Single hard40RightTime;
	    public System.Single hard20LeftTime;
	    public System.Single hard20RightTime;
	    public System.Single crazy100LeftBeat;
	    public System.Single crazy100RightBeat;
	    public System.Single crazy80LeftBeat;
	    public System.Single crazy80RightBeat;
	    public System.Single crazy60LeftBeat;
	    public System.Single crazy60RightBeat;
	    public System.Single crazy40LeftBeat;
	    public System.Single crazy40RightBeat;
	    public System.Single crazy20LeftBeat;
	    public System.Single crazy20RightBeat;
	    public System.Single crazy100LeftTime;
	    public System.Single crazy100RightTime;
	    public System.Single crazy80LeftTime;
	    public System.Single crazy80RightTime;
	    public System.Single crazy60LeftTime;
	    public System.Single crazy60RightTime;
	    public System.Single crazy40LeftTime;
	    public System.Single crazy40RightTime;
	    public System.Single crazy20LeftTime;
	    public System.Single crazy20RightTime;
	    public System.Single crazy2_100LeftBeat;
	    public System.Single crazy2_100RightBeat;
	    public System.Single crazy2_80LeftBeat;
	    public System.Single crazy2_80RightBeat;
	    public System.Single crazy2_60LeftBeat;
	    public System.Single crazy2_60RightBeat;
	    public System.Single crazy2_40LeftBeat;
	    public System.Single crazy2_40RightBeat;
	    public System.Single crazy2_20LeftBeat;
	    public System.Single crazy2_20RightBeat;
	    public System.Single crazy2_100LeftTime;
	    public System.Single crazy2_100RightTime;
	    public System.Single crazy2_80LeftTime;
	    public System.Single crazy2_80RightTime;
	    public System.Single crazy2_60LeftTime;
	    public System.Single crazy2_60RightTime;
	    public System.Single crazy2_40LeftTime;
	    public System.Single crazy2_40RightTime;
	    public System.Single crazy2_20LeftTime;
	    public System.Single crazy2_20RightTime;
		/// <summary>
		/// Reads a fixed-size record with one Int32, 104 floats and the optional name. With the
		/// name flag false it consumes 4 + 416 + 1 = 421 bytes. Order follows text sorting: within
		/// a group "100" precedes "20", and the crazy2_ groups come between crazy100 and crazy20,
		/// with LeftBeat, LeftTime, RightBeat, RightTime inside each tier.
		/// </summary>
		protected override void _Load(BinaryReader reader)
		{
	        this.bmpBoundary = reader.ReadInt32();
	        this.crazy100LeftBeat = reader.ReadSingle();
	        this.crazy100LeftTime = reader.ReadSingle();
	        this.crazy100RightBeat = reader.ReadSingle();
	        this.crazy100RightTime = reader.ReadSingle();
	        this.crazy2_100LeftBeat = reader.ReadSingle();
	        this.crazy2_100LeftTime = reader.ReadSingle();
	        this.crazy2_100RightBeat = reader.ReadSingle();
	        this.crazy2_100RightTime = reader.ReadSingle();
	        this.crazy2_20LeftBeat = reader.ReadSingle();
	        this.crazy2_20LeftTime = reader.ReadSingle();
	        this.crazy2_20RightBeat = reader.ReadSingle();
	        this.crazy2_20RightTime = reader.ReadSingle();
	        this.crazy2_40LeftBeat = reader.ReadSingle();
	        this.crazy2_40LeftTime = reader.ReadSingle();
	        this.crazy2_40RightBeat = reader.ReadSingle();
	        this.crazy2_40RightTime = reader.ReadSingle();
	        this.crazy2_60LeftBeat = reader.ReadSingle();
	        this.crazy2_60LeftTime = reader.ReadSingle();
	        this.crazy2_60RightBeat = reader.ReadSingle();
	        this.crazy2_60RightTime = reader.ReadSingle();
	        this.crazy2_80LeftBeat = reader.ReadSingle();
	        this.crazy2_80LeftTime = reader.ReadSingle();
	        this.crazy2_80RightBeat = reader.ReadSingle();
	        this.crazy2_80RightTime = reader.ReadSingle();
	        this.crazy20LeftBeat = reader.ReadSingle();
	        this.crazy20LeftTime = reader.ReadSingle();
	        this.crazy20RightBeat = reader.ReadSingle();
	        this.crazy20RightTime = reader.ReadSingle();
	        this.crazy40LeftBeat = reader.ReadSingle();
	        this.crazy40LeftTime = reader.ReadSingle();
	        this.crazy40RightBeat = reader.ReadSingle();
	        this.crazy40RightTime = reader.ReadSingle();
	        this.crazy60LeftBeat = reader.ReadSingle();
	        this.crazy60LeftTime = reader.ReadSingle();
	        this.crazy60RightBeat = reader.ReadSingle();
	        this.crazy60RightTime = reader.ReadSingle();
	        this.crazy80LeftBeat = reader.ReadSingle();
	        this.crazy80LeftTime = reader.ReadSingle();
	        this.crazy80RightBeat = reader.ReadSingle();
	        this.crazy80RightTime = reader.ReadSingle();
	        this.easy100LeftBeat = reader.ReadSingle();
	        this.easy100LeftTime = reader.ReadSingle();
	        this.easy100RightBeat = reader.ReadSingle();
	        this.easy100RightTime = reader.ReadSingle();
	        this.easy40LeftBeat = reader.ReadSingle();
	        this.easy40LeftTime = reader.ReadSingle();
	        this.easy40RightBeat = reader.ReadSingle();
	        this.easy40RightTime = reader.ReadSingle();
	        this.easy60LeftBeat = reader.ReadSingle();
	        this.easy60LeftTime = reader.ReadSingle();
	        this.easy60RightBeat = reader.ReadSingle();
	        this.easy60RightTime = reader.ReadSingle();
	        this.easy80LeftBeat = reader.ReadSingle();
	        this.easy80LeftTime = reader.ReadSingle();
	        this.easy80RightBeat = reader.ReadSingle();
	        this.easy80RightTime = reader.ReadSingle();
	        this.hard100LeftBeat = reader.ReadSingle();
	        this.hard100LeftTime = reader.ReadSingle();
	        this.hard100RightBeat = reader.ReadSingle();
	        this.hard100RightTime = reader.ReadSingle();
	        this.hard20LeftBeat = reader.ReadSingle();
	        this.hard20LeftTime = reader.ReadSingle();
	        this.hard20RightBeat = reader.ReadSingle();
	        this.hard20RightTime = reader.ReadSingle();
	        this.hard40LeftBeat = reader.ReadSingle();
	        this.hard40LeftTime = reader.ReadSingle();
	        this.hard40RightBeat = reader.ReadSingle();
	        this.hard40RightTime = reader.ReadSingle();
	        this.hard60LeftBeat = reader.ReadSingle();
	        this.hard60LeftTime = reader.ReadSingle();
	        this.hard60RightBeat = reader.ReadSingle();
	        this.hard60RightTime = reader.ReadSingle();
	        this.hard80LeftBeat = reader.ReadSingle();
	        this.hard80LeftTime = reader.ReadSingle();
	        this.hard80RightBeat = reader.ReadSingle();
	        this.hard80RightTime = reader.ReadSingle();
	        // The name flag and string fall between the last hard value and the first newHand
	        // value, so the floats after it are offset by the string's length.
	        if (reader.ReadBoolean())
	        {
	            this.name = reader.ReadString();
	        }
	        // newHand has no 60 tier, so its 100 tier is followed directly by 40 and then 80.
	        this.newHand100LeftBeat = reader.ReadSingle();
	        this.newHand100LeftTime = reader.ReadSingle();
	        this.newHand100RightBeat = reader.ReadSingle();
	        this.newHand100RightTime = reader.ReadSingle();
	        this.newHand40LeftBeat = reader.ReadSingle();
	        this.newHand40LeftTime = reader.ReadSingle();
	        this.newHand40RightBeat = reader.ReadSingle();
	        this.newHand40RightTime = reader.ReadSingle();
	        this.newHand80LeftBeat = reader.ReadSingle();
	        this.newHand80LeftTime = reader.ReadSingle();
	        this.newHand80RightBeat = reader.ReadSingle();
	        this.newHand80RightTime = reader.ReadSingle();
	        this.normal100LeftBeat = reader.ReadSingle();
	        this.normal100LeftTime = reader.ReadSingle();
	        this.normal100RightBeat = reader.ReadSingle();
	        this.normal100RightTime = reader.ReadSingle();
	        this.normal40LeftBeat = reader.ReadSingle();
	        this.normal40LeftTime = reader.ReadSingle();
	        this.normal40RightBeat = reader.ReadSingle();
	        this.normal40RightTime = reader.ReadSingle();
	        this.normal60LeftBeat = reader.ReadSingle();
	        this.normal60LeftTime = reader.ReadSingle();
	        this.normal60RightBeat = reader.ReadSingle();
	        this.normal60RightTime = reader.ReadSingle();
	        this.normal80LeftBeat = reader.ReadSingle();
	        this.normal80LeftTime = reader.ReadSingle();
	        this.normal80RightBeat = reader.ReadSingle();
	        this.normal80RightTime = reader.ReadSingle();
		}
	}
	
	/// <summary>
	/// Holds position data as VECTOR3 values in one-, two- and three-level jagged arrays, plus two
	/// single positions.
	/// </summary>
	[System.Serializable]
	internal class TeamFormConfig : Config
	{
	    public VECTOR3[] spawnPoints;
	    public VECTOR3[][] lineForm;
	    public VECTOR3[] firstPoses;
	    public VECTOR3[][][] showTimePoses;
	    public VECTOR3 danceSuccPos;
	    public VECTOR3 beautySuccPos;
	    public VECTOR3[][] loversForm;
	    public VECTOR3[][][] loversShowTimePoses;
	    public VECTOR3[][] loversDanceEndPoses;
	    public VECTOR3[][] teamForm;
	    public VECTOR3[][][] teamShowTimePoses;
	    public VECTOR3[] teamDanceSuccPoses;
		protected override void _Load(BinaryReader reader)
		{
	        // Each VECTOR3 is three floats, 12 bytes. C# evaluates arguments left to right, so the
	        // first float read becomes the first constructor argument. Single positions have no
	        // presence flag.
	        this.beautySuccPos = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
	        this.danceSuccPos = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
	        if (reader.ReadBoolean())
	        {
	            // Flat VECTOR3 arrays have a flag and count but no per-element flag, so a present
	            // array of n points is 5 + 12n bytes.
	            this.firstPoses = new VECTOR3[reader.ReadInt32()];
	            for (int i = 0; i < this.firstPoses.Length; i++)
	            {
	                this.firstPoses[i] = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            // Two-level form: each row has its own flag and count, so rows may be null or of
	            // different lengths.
	            this.lineForm = new VECTOR3[reader.ReadInt32()][];
	            for (int i = 0; i < this.lineForm.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.lineForm[i] = new VECTOR3[reader.ReadInt32()];
	                    for (int j = 0; j < this.lineForm[i].Length; j++)
	                    {
	                        this.lineForm[i][j] = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
	                    }
	                }
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            this.loversDanceEndPoses = new VECTOR3[reader.ReadInt32()][];
	            for (int i = 0; i < this.loversDanceEndPoses.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.loversDanceEndPoses[i] = new VECTOR3[reader.ReadInt32()];
	                    for (int j = 0; j < this.loversDanceEndPoses[i].Length; j++)
	                    {
	                        this.loversDanceEndPoses[i][j] = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
	                    }
	                }
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            this.loversForm = new VECTOR3[reader.ReadInt32()][];
	            for (int i = 0; i < this.loversForm.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.loversForm[i] = new VECTOR3[reader.ReadInt32()];
	                    for (int j = 0; j < this.loversForm[i].Length; j++)
	                    {
	                        this.loversForm[i][j] = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
	                    }
	                }
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            // Three-level form. Example: 1 outer entry holding 1 middle entry of 2 points
	            // takes 1 + 4 + 1 + 4 + 1 + 4 + 24 = 39 bytes.
	            this.loversShowTimePoses = new VECTOR3[reader.ReadInt32()][][];
	            for (int i = 0; i < this.loversShowTimePoses.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.loversShowTimePoses[i] = new VECTOR3[reader.ReadInt32()][];
	                    for (int j = 0; j < this.loversShowTimePoses[i].Length; j++)
	                    {
	                        if (reader.ReadBoolean())
	                        {
	                            this.loversShowTimePoses[i][j] = new VECTOR3[reader.ReadInt32()];
	                            for (int k = 0; k < this.loversShowTimePoses[i][j].Length; k++)
	                            {
	                                this.loversShowTimePoses[i][j][k] = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
	                            }
	                        }
	                    }
	                }
	            }
	        }
	        // name is read between loversShowTimePoses and showTimePoses by alphabetical order.
	        if (reader.ReadBoolean())
	        {
	            this.name = reader.ReadString();
	        }
	        if (reader.ReadBoolean())
	        {
	            // showTimePoses uses the same three-level layout as loversShowTimePoses.
	            this.showTimePoses = new VECTOR3[reader.ReadInt32()][][];
	            for (int i = 0; i < this.showTimePoses.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.showTimePoses[i] = new VECTOR3[reader.ReadInt32()][];
	                    for (int j = 0; j < this.showTimePoses[i].Length; j++)
	                    {
	                        if (reader.ReadBoolean())
	                        {
	                            this.showTimePoses[i][j] = new VECTOR3[reader.ReadInt32()];
	                            for (int k = 0; k < this.showTimePoses[i][j].Length; k++)
	                            {
	                                this.showTimePoses[i][j][k] = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
	                            }
	                        }
	                    }
	                }
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            // spawnPoints is read late in the sequence despite being declared first.
	            this.spawnPoints = new VECTOR3[reader.ReadInt32()];
	            for (int i = 0; i < this.spawnPoints.Length; i++)
	            {
	                this.spawnPoints[i] = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            this.teamDanceSuccPoses = new VECTOR3[reader.ReadInt32()];
	            for (int i = 0; i < this.teamDanceSuccPoses.Length; i++)
	            {
	                this.teamDanceSuccPoses[i] = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            this.teamForm = new VECTOR3[reader.ReadInt32()][];
	            for (int i = 0; i < this.teamForm.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.teamForm[i] = new VECTOR3[reader.ReadInt32()];
	                    for (int j = 0; j < this.teamForm[i].Length; j++)
	                    {
	                        this.teamForm[i][j] = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
	                    }
	                }
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            // teamShowTimePoses is the last block, so the record ends after its innermost
	            // points.
	            this.teamShowTimePoses = new VECTOR3[reader.ReadInt32()][][];
	            for (int i = 0; i < this.teamShowTimePoses.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.teamShowTimePoses[i] = new VECTOR3[reader.ReadInt32()][];
	                    for (int j = 0; j < this.teamShowTimePoses[i].Length; j++)
	                    {
	                        if (reader.ReadBoolean())
	                        {
	                            this.teamShowTimePoses[i][j] = new VECTOR3[reader.ReadInt32()];
	                            for (int k = 0; k < this.teamShowTimePoses[i][j].Length; k++)
	                            {
	                                this.teamShowTimePoses[i][j][k] = new VECTOR3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
	                            }
	                        }
	                    }
	                }
	            }
	        }
		}
	}
	
	/// <summary>
	/// Value type holding one set of heart values; it is always read as exactly 12 bytes.
	/// </summary>
	[System.Serializable]
	public struct HeartInfo : ISerializableMetadataLoadable
	{
	    public System.Single heartFull;
	    public System.Int32 aerationNum;
	    public System.Single aerationAmplify;
		/// <summary>
		/// Reads aerationAmplify (float), aerationNum (Int32) and heartFull (float) with no
		/// presence flags, alphabetically and not in declaration order.
		/// </summary>
		public void Load(BinaryReader reader)
		{
	        this.aerationAmplify = reader.ReadSingle();
	        this.aerationNum = reader.ReadInt32();
	        this.heartFull = reader.ReadSingle();
		}
	}
	
	/// <summary>
	/// Holds an optional array of HeartInfo values plus the inherited name.
	/// </summary>
	[System.Serializable]
	internal class StarLoversConfig : Config
	{
	    public HeartInfo[] heartInfos;
		protected override void _Load(BinaryReader reader)
		{
	        if (reader.ReadBoolean())
	        {
	            this.heartInfos = new HeartInfo[reader.ReadInt32()];
	            for (int i = 0; i < this.heartInfos.Length; i++)
	            {
	                // As with JudgeSection, a type name precedes each struct, and Load runs on the
	                // array slot itself so the loaded values stay in the array.
	                this.heartInfos[i] = (HeartInfo)SerializeObjectFactory.Create(reader.ReadString());
	                this.heartInfos[i].Load(reader);
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            this.name = reader.ReadString();
	        }
		}
	}
	
	/// <summary>
	/// Holds a jagged bank of Question records; name is the first field read here because it sorts
	/// before questionBank.
	/// </summary>
	[System.Serializable]
	internal class StarDateQuestionBankConfig : Config
	{
	    public StarDateQuestionBankConfig.Question[][] questionBank;
		protected override void _Load(BinaryReader reader)
		{
	        if (reader.ReadBoolean())
	        {
	            this.name = reader.ReadString();
	        }
	        if (reader.ReadBoolean())
	        {
	            // Two levels of arrays, each with flags, followed by a flag per question.
	            this.questionBank = new StarDateQuestionBankConfig.Question[reader.ReadInt32()][];
	            for (int i = 0; i < this.questionBank.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.questionBank[i] = new StarDateQuestionBankConfig.Question[reader.ReadInt32()];
	                    for (int j = 0; j < this.questionBank[i].Length; j++)
	                    {
	                        // Unlike the RateInfo and EquipInfo arrays, each Question has its own
	                        // presence flag. When it is false the slot stays null and no type name
	                        // follows.
	                        if (reader.ReadBoolean())
	                        {
	                            this.questionBank[i][j] = (StarDateQuestionBankConfig.Question)SerializeObjectFactory.Create(reader.ReadString());
	                            this.questionBank[i][j].Load(reader);
	                        }
	                    }
	                }
	            }
	        }
		}
	    
	    /// <summary>
	    /// One question record of question strings, answer strings and an event name, read by its
	    /// own _Load.
	    /// </summary>
	    [System.Serializable]
	    public class Question : SerializableMetadata
	    {
	        public System.String[] question;
	        public System.String[] answers;
	        public System.String eventName;
	        
			/// <summary>
			/// Reads answers, eventName and then question, so the stream order is the reverse of
			/// how question and answers are declared.
			/// </summary>
			protected override void _Load(BinaryReader reader)
			{
	            if (reader.ReadBoolean())
	            {
	                this.answers = new System.String[reader.ReadInt32()];
	                // Each answer string has its own presence flag; a false flag leaves a null
	                // entry and reads nothing else.
	                for (int i = 0; i < this.answers.Length; i++)
	                {
	                    if (reader.ReadBoolean())
	                    {
	                        this.answers[i] = reader.ReadString();
	                    }
	                }
	            }
	            if (reader.ReadBoolean())
	            {
	                // eventName is a single optional string: one flag byte, then the
	                // length-prefixed text only if the flag is true.
	                this.eventName = reader.ReadString();
	            }
	            if (reader.ReadBoolean())
	            {
	                this.question = new System.String[reader.ReadInt32()];
	                for (int i = 0; i < this.question.Length; i++)
	                {
	                    if (reader.ReadBoolean())
	                    {
	                        this.question[i] = reader.ReadString();
	                    }
	                }
	            }
			}
		}
	}
	
	/// <summary>
	/// Holds a string array and a ShopType array with separate flags and counts; nothing here
	/// requires the two arrays to have equal lengths.
	/// </summary>
	[System.Serializable]
	internal class ShopMenuLevel1 : Config
	{
	    public System.String[] menu_names;
	    public ShopType[] types;
		protected override void _Load(BinaryReader reader)
		{
	        if (reader.ReadBoolean())
	        {
	            this.menu_names = new System.String[reader.ReadInt32()];
	            for (int i = 0; i < this.menu_names.Length; i++)
	            {
	                // Menu names may contain null entries when their flags are false.
	                if (reader.ReadBoolean())
	                {
	                    this.menu_names[i] = reader.ReadString();
	                }
	            }
	        }
	        if (reader.ReadBoolean())
	        {
	            this.name = reader.ReadString();
	        }
	        if (reader.ReadBoolean())
	        {
	            this.types = new ShopType[reader.ReadInt32()];
	            for (int i = 0; i < this.types.Length; i++)
	            {
	                // ShopType entries carry no per-element flag; each is a name string parsed by
	                // Enum.Parse, which throws ArgumentException for an unknown name.
	                this.types[i] = (ShopType)System.Enum.Parse(typeof(ShopType), reader.ReadString());
	            }
	        }
		}
	}
	
	/// <summary>
	/// Holds a jagged array of strings with flags at three levels (outer, row and element) plus the
	/// inherited name.
	/// </summary>
	[System.Serializable]
	internal class ShopMenuLevel2 : Config
	{
	    public System.String[][] menu_names;
		protected override void _Load(BinaryReader reader)
		{
	        if (reader.ReadBoolean())
	        {
	            this.menu_names = new System.String[reader.ReadInt32()][];
	            for (int i = 0; i < this.menu_names.Length; i++)
	            {
	                if (reader.ReadBoolean())
	                {
	                    this.menu_names[i] = new System.String[reader.ReadInt32()];
	                    for (int j = 0; j < this.menu_names[i].Length; j++)
	                    {
	                        // Element flags mean any single name can be null even inside a present
	                        // row.
	                        if (reader.ReadBoolean())
	                        {
	                            this.menu_names[i][j] = reader.ReadString();
	                        }
	                    }
	                }
	            }
	        }
	        // name is read after the whole menu_names block, so its position shifts with that
	        // block's size.
	        if (reader.ReadBoolean())
	        {
	            this.name = reader.ReadString();
	        }
		}
	}
}
