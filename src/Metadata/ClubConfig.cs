/*
 * Reads club settings and one nested text block from a binary stream into public fields.
 * ClubConfig._Load walks the stream field by field and hands each per-level entry to
 * ClubLevelInfo.Load. CoverSelectConfig._Load hands its InterfaceString to that object's Load on
 * the same reader, so nested data sits inline between the parent's fields. Each loader reads
 * fields in alphabetical order of their names, not declaration order; reference-typed fields sit
 * behind a boolean presence flag, value types are read unconditionally, and enums travel as
 * member-name strings.
 */
using System;


using System.IO;






#pragma warning disable 414



namespace Metadata

{
    #region ClubLevelInfo



    /// <summary>
    /// A struct filled in place by Load; a field whose presence flag is false is not assigned, so
    /// it keeps whatever value the struct held before the call.
    /// </summary>
    [System.Serializable]

    public struct ClubLevelInfo

        : ISerializableMetadataLoadable

    {



        public int maxPopulation;



        public int maxMinisterNumber;



        public int contribute;



        public string badgeIcon;



        public int[] taskIDs;



        #region ISerializableMetadataLoadable



        /// <summary>
        /// Reads badgeIcon, contribute, maxMinisterNumber, maxPopulation, taskIDs in that
        /// alphabetical order; a new field must take the position the writer gave it, or every
        /// later value shifts and is misread.
        /// </summary>
        public void Load(BinaryReader reader)

        {



            if (reader.ReadBoolean())

            {

                this.badgeIcon = reader.ReadString();

            }

            this.contribute = reader.ReadInt32();

            this.maxMinisterNumber = reader.ReadInt32();

            this.maxPopulation = reader.ReadInt32();

            if (reader.ReadBoolean())

            {

                // An Int32 count precedes that many raw Int32 values with no per-element flag:
                // true, 2, 10, 11 gives taskIDs {10, 11}; true then 0 gives an empty array; false
                // leaves taskIDs unassigned; a negative count makes the array creation throw
                // OverflowException.
                this.taskIDs = new int[reader.ReadInt32()];

                for (int i = 0; i < this.taskIDs.Length; ++i)

                {

                    this.taskIDs[i] = reader.ReadInt32();

                }

            }

        }



        #endregion ISerializableMetadataLoadable



    }



    #endregion ClubLevelInfo



    #region ClubConfig



    [System.Serializable]

    public class ClubConfig

        : Config

    {

        #region Public Retrieve



        public int maxLevel;



        public ClubLevelInfo[] levelInfos;



        public int creatorMinLevel;



        public int createMoneyValue;



        /// <summary>
        /// Stored in the stream as the member name and parsed back with Enum.Parse, not as a
        /// number.
        /// </summary>
        public MoneyType createMoneyType;



        /// <summary>
        /// Jagged: the outer array and each row carry their own presence flag, so a row can be null
        /// even when the outer array exists.
        /// </summary>
        public ClubOperation[][] titlePowerConfig;



        public ClubManageOperation[][] titleManagePowerConfig;



        public int[] fireCountPerDay;



        public int joinLevelNeeded;



        public int recruitHornItemID;

        public int recruitInterserverHornItemID;



        public int contributeWhenSignup;



        public int maxGameCoinContributePerManPerDay;



        public int contributeGameCoinCost;



        public int[] rankAwardID;



        public int[] rankAwardLife;



        public int renameItemID;



        public int renameTitleItemID;



        public float badgeWidth;



        public float badgeHeight;



        public int[] clubNameLength;



        public int[] titleNameLength;



        public int[] nameColors;



        public int[] awardRanks;
        #endregion

        #region ISerializableMetadataLoadable

        /// <summary>
        /// Also reads the inherited name, which takes its sorted slot between maxLevel and
        /// nameColors rather than a fixed first or last position; a truncated stream makes
        /// BinaryReader throw EndOfStreamException with earlier fields set and later ones not.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.awardRanks = new int[reader.ReadInt32()];
                for (int i = 0; i < this.awardRanks.Length; ++i)
                {
                    this.awardRanks[i] = reader.ReadInt32();
                }
            }
            // badgeHeight precedes badgeWidth; both are 4-byte floats, so exchanging these two
            // reads would silently swap the values instead of failing.
            this.badgeHeight = reader.ReadSingle();
            this.badgeWidth = reader.ReadSingle();
            if (reader.ReadBoolean())
            {
                this.clubNameLength = new int[reader.ReadInt32()];
                for (int i = 0; i < this.clubNameLength.Length; ++i)
                {
                    this.clubNameLength[i] = reader.ReadInt32();
                }
            }
            this.contributeGameCoinCost = reader.ReadInt32();
            this.contributeWhenSignup = reader.ReadInt32();
            // Enum.Parse throws ArgumentException when the stored name matches no MoneyType
            // member, which aborts the load with every later field unread.
            this.createMoneyType = (MoneyType)Enum.Parse(
                typeof(MoneyType), reader.ReadString());
            this.createMoneyValue = reader.ReadInt32();
            this.creatorMinLevel = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.fireCountPerDay = new int[reader.ReadInt32()];
                for (int i = 0; i < this.fireCountPerDay.Length; ++i)
                {
                    this.fireCountPerDay[i] = reader.ReadInt32();
                }
            }
            this.joinLevelNeeded = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                // These struct elements carry no per-element presence flag, unlike the class
                // arrays in the other loaders; each element is a type-name string followed
                // directly by that element's own fields.
                this.levelInfos = new ClubLevelInfo[reader.ReadInt32()];
                for (int i = 0; i < this.levelInfos.Length; ++i)
                {
                    // The factory result is unboxed into ClubLevelInfo, throwing
                    // InvalidCastException if it is another type. Load is then called on the array
                    // element itself, which is a variable, so its assignments stick; loading a
                    // local copy would leave the slot unchanged.
                    this.levelInfos[i] = ((ClubLevelInfo)SerializeObjectFactory.Create(reader.ReadString()));
                    this.levelInfos[i].Load(reader);
                }
            }
            this.maxGameCoinContributePerManPerDay = reader.ReadInt32();
            this.maxLevel = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.nameColors = new int[reader.ReadInt32()];
                for (int i = 0; i < this.nameColors.Length; ++i)
                {
                    this.nameColors[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                this.rankAwardID = new int[reader.ReadInt32()];
                for (int i = 0; i < this.rankAwardID.Length; ++i)
                {
                    this.rankAwardID[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                this.rankAwardLife = new int[reader.ReadInt32()];
                for (int i = 0; i < this.rankAwardLife.Length; ++i)
                {
                    this.rankAwardLife[i] = reader.ReadInt32();
                }
            }
            this.recruitHornItemID = reader.ReadInt32();
            this.recruitInterserverHornItemID = reader.ReadInt32();
            this.renameItemID = reader.ReadInt32();
            this.renameTitleItemID = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                // A row is allocated only when its flag is true; a false row flag leaves that
                // index null and reads nothing more before the next row's flag.
                this.titleManagePowerConfig = new ClubManageOperation[reader.ReadInt32()][];
                for (int i = 0; i < this.titleManagePowerConfig.Length; ++i)
                {
                    if (reader.ReadBoolean())
                    {
                        this.titleManagePowerConfig[i] = new ClubManageOperation[reader.ReadInt32()];
                        for (int j = 0; j < this.titleManagePowerConfig[i].Length; ++j)
                        {
                            this.titleManagePowerConfig[i][j] = (ClubManageOperation)Enum.Parse(
                                typeof(ClubManageOperation), reader.ReadString());
                        }
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.titleNameLength = new int[reader.ReadInt32()];
                for (int i = 0; i < this.titleNameLength.Length; ++i)
                {
                    this.titleNameLength[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                // Same row-by-row layout as titleManagePowerConfig, with elements parsed as
                // ClubOperation names.
                this.titlePowerConfig = new ClubOperation[reader.ReadInt32()][];
                for (int i = 0; i < this.titlePowerConfig.Length; ++i)
                {
                    if (reader.ReadBoolean())
                    {
                        this.titlePowerConfig[i] = new ClubOperation[reader.ReadInt32()];
                        for (int j = 0; j < this.titlePowerConfig[i].Length; ++j)
                        {
                            this.titlePowerConfig[i][j] = (ClubOperation)Enum.Parse(
                                typeof(ClubOperation), reader.ReadString());
                        }
                    }
                }
            }
        }
        #endregion ISerializableMetadataLoadable
    }

    #endregion ClubConfig

    #region CoverSelectConfig

    [System.Serializable]
    public class CoverSelectConfig
        : Config
    {

        public InterfaceString gameModeSelect;



        [System.Serializable]

        public class InterfaceString

            : SerializableMetadata

        {



            public string title;

            #region ISerializableMetadataLoadable



            protected override void _Load(BinaryReader reader)

            {



                if (reader.ReadBoolean())

                {

                    this.title = reader.ReadString();

                }

            }



            #endregion ISerializableMetadataLoadable

        }





        #region ISerializableMetadataLoadable



        protected override void _Load(BinaryReader reader)

        {



            if (reader.ReadBoolean())

            {

                // The string read first goes to SerializeObjectFactory and the result is cast,
                // throwing InvalidCastException if it is not an InterfaceString; the nested Load
                // then consumes its own bytes before name is read.
                this.gameModeSelect = ((CoverSelectConfig.InterfaceString)SerializeObjectFactory.Create(reader.ReadString()));

                this.gameModeSelect.Load(reader);

            }

            if (reader.ReadBoolean())

            {

                this.name = reader.ReadString();

            }

        }



        #endregion ISerializableMetadataLoadable

    }



    #endregion CoverSelectConfig

}
