/*
 * Deserializes chapter badge award tables from a binary stream: two arrays of BadgeAward entries
 * plus the inherited name. _Load reads elite_awards, then name, then normal_awards, so the stream
 * order is not the declaration order. Each array and each element is preceded by a boolean
 * presence flag. Each present element also carries a type-name string, which
 * SerializeObjectFactory.Create turns into an instance before that instance's own Load reads its
 * two integers.
 */
using System;

namespace Metadata 
{
    [Serializable]
    public class ChapterBadgeAwardConfig : Config 
    {
        [Serializable]
        public class BadgeAward : SerializableMetadata 
        {
            public int badge_count;

            public int item_id;

            public BadgeAward() 
            {
            }

            /// <summary>
            /// Reads badge_count then item_id as raw Int32 values with no presence flag, so each
            /// entry always takes exactly 8 bytes.
            /// </summary>
            protected override void _Load(global::System.IO.BinaryReader reader) 
            {
                this.badge_count = reader.ReadInt32();
                this.item_id = reader.ReadInt32();
            }
        }

        public ChapterBadgeAwardConfig.BadgeAward[] normal_awards;

        public ChapterBadgeAwardConfig.BadgeAward[] elite_awards;

        public ChapterBadgeAwardConfig() 
        {
        }

        protected override void _Load(global::System.IO.BinaryReader reader) 
        {
            if (reader.ReadBoolean()) 
            {
                this.elite_awards = new ChapterBadgeAwardConfig.BadgeAward[reader.ReadInt32()];
                for (int i = 0; i < this.elite_awards.Length; i++) 
                {
                    if (reader.ReadBoolean()) 
                    {
                        // A false element flag leaves that slot null; e.g. a count of 2 with flags
                        // true, false yields one loaded entry and a null second slot.
                        this.elite_awards[i] = (ChapterBadgeAwardConfig.BadgeAward)SerializeObjectFactory.Create(reader.ReadString());
                        this.elite_awards[i].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean()) 
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean()) 
            {
                this.normal_awards = new ChapterBadgeAwardConfig.BadgeAward[reader.ReadInt32()];
                for (int j = 0; j < this.normal_awards.Length; j++) 
                {
                    if (reader.ReadBoolean()) 
                    {
                        this.normal_awards[j] = (ChapterBadgeAwardConfig.BadgeAward)SerializeObjectFactory.Create(reader.ReadString());
                        this.normal_awards[j].Load(reader);
                    }
                }
            }
        }
    }
}
