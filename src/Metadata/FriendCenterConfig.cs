/*
 * Reads a Config made up of hint strings, several string option lists, two unflagged Int32
 * settings, room ids, a list of time stages and a money type list. _Load reads them in
 * alphabetical field order, which differs from the declaration order below. Strings and arrays are
 * guarded by presence flags, while meetContinueTime and meetMatchWaitTime are read
 * unconditionally. The nested MeetTimeStage holds one begin and end pair and is created by type
 * name, then loaded from the same reader.
 */
using System;
using System.IO;
using System.Runtime;

namespace Metadata
{
    [Serializable]
    public class FriendCenterConfig : Config
    {
        public FriendCenterConfig()
        {
        }

        /// <summary>
        /// Reads the fields strictly in stream order. A missing flag byte or a truncated string
        /// throws from BinaryReader; the fields already read keep their values and the rest stay
        /// unchanged.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.abandonMatchResultHint = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.cancelMatchSystemHint = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.cancelMeetHint = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.inviteMeetHint = reader.ReadString();
            }
            // Each items array is a flag, an Int32 length, then for each entry a flag and, when
            // that flag is true, the string. Example: true, 2, true, a string, false gives a
            // two-slot array whose second slot is null.
            if (reader.ReadBoolean())
            {
                this.itemsAge = new string[reader.ReadInt32()];
                for (int i = 0; i < this.itemsAge.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.itemsAge[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.itemsCity = new string[reader.ReadInt32()];
                for (int j = 0; j < this.itemsCity.Length; j++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.itemsCity[j] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.itemsGender = new string[reader.ReadInt32()];
                for (int k = 0; k < this.itemsGender.Length; k++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.itemsGender[k] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.itemsMarry = new string[reader.ReadInt32()];
                for (int l = 0; l < this.itemsMarry.Length; l++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.itemsMarry[l] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.itemsMeetGender = new string[reader.ReadInt32()];
                for (int m = 0; m < this.itemsMeetGender.Length; m++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.itemsMeetGender[m] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.itemsVip = new string[reader.ReadInt32()];
                for (int n = 0; n < this.itemsVip.Length; n++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.itemsVip[n] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.meetActivityDoing = reader.ReadString();
            }
            // No flag comes before this Int32, so it is read even when the hint strings around it
            // are absent.
            this.meetContinueTime = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.meetDoing = reader.ReadString();
            }
            // Also unflagged; in the stream it falls between meetDoing and meetRooms.
            this.meetMatchWaitTime = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                // Room ids are plain Int32 values with no per-entry flag.
                this.meetRooms = new int[reader.ReadInt32()];
                for (int num = 0; num < this.meetRooms.Length; num++)
                {
                    this.meetRooms[num] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                this.meetTaskHint = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.meetTimeStages = new FriendCenterConfig.MeetTimeStage[reader.ReadInt32()];
                for (int num2 = 0; num2 < this.meetTimeStages.Length; num2++)
                {
                    if (reader.ReadBoolean())
                    {
                        // The type name chooses which object to create, and the cast throws if it
                        // is not a MeetTimeStage. The stage then reads its two Int32 values from
                        // the same reader.
                        this.meetTimeStages[num2] = (FriendCenterConfig.MeetTimeStage)SerializeObjectFactory.Create(reader.ReadString());
                        this.meetTimeStages[num2].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.moneyType = new string[reader.ReadInt32()];
                for (int num3 = 0; num3 < this.moneyType.Length; num3++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.moneyType[num3] = reader.ReadString();
                    }
                }
            }
            // The inherited name is read near the end, in its alphabetical place after moneyType
            // and before timeStr.
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.timeStr = reader.ReadString();
            }
        }

        /// <summary>
        /// Entries may be null where their flag was false, so code that walks this array must check
        /// each slot.
        /// </summary>
        public FriendCenterConfig.MeetTimeStage[] meetTimeStages;

        public int[] meetRooms;

        /// <summary>
        /// Always overwritten by _Load, whichever flagged fields are present.
        /// </summary>
        public int meetMatchWaitTime;

        public int meetContinueTime;

        public string[] moneyType;

        public string[] itemsMeetGender;

        public string[] itemsCity;

        public string[] itemsGender;

        public string[] itemsMarry;

        public string[] itemsVip;

        public string[] itemsAge;

        public string timeStr;

        public string abandonMatchResultHint;

        public string cancelMeetHint;

        public string cancelMatchSystemHint;

        public string meetTaskHint;

        public string inviteMeetHint;

        public string meetActivityDoing;

        public string meetDoing;

        /// <summary>
        /// Holds one stage as two Int32 values. beginTime is read before endTime, and both are
        /// stored exactly as read.
        /// </summary>
        [Serializable]
        public class MeetTimeStage : SerializableMetadata
        {
            public MeetTimeStage()
            {
            }

            protected override void _Load(BinaryReader reader)
            {
                this.beginTime = reader.ReadInt32();
                this.endTime = reader.ReadInt32();
            }

            public int beginTime;

            public int endTime;
        }
    }
}
