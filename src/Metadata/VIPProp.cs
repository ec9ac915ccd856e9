/*
 * Reads one VIP level record: mostly integers plus two floats read without flags, two optional
 * strings and an optional integer list, in name order.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class VIPProp : SerializableMetadata
    {
        public int level;
        public int levelup_point;
        public string vip_icon;
        public int[] privileges;
        public string enter_room_sfx;
        public int levelup_gift_bag_boy;
        public int levelup_gift_bag_girl;
        public int daily_gift_bag;
        public int title;
        public float exp_ratio;
        public float money_ratio;
        public int valid_times;
        public int lessen_miss;

        protected override void _Load(BinaryReader reader)
        {
            // The record starts with daily_gift_bag, not level; level is the fifth value read.
            this.daily_gift_bag = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.enter_room_sfx = reader.ReadString();
            }
            // exp_ratio and money_ratio are 4-byte floats; the other numeric fields are 4-byte
            // ints.
            this.exp_ratio = reader.ReadSingle();
            this.lessen_miss = reader.ReadInt32();
            this.level = reader.ReadInt32();
            this.levelup_gift_bag_boy = reader.ReadInt32();
            this.levelup_gift_bag_girl = reader.ReadInt32();
            this.levelup_point = reader.ReadInt32();
            this.money_ratio = reader.ReadSingle();
            if (reader.ReadBoolean())
            {
                // With the flag false privileges stays null, and with count 0 it becomes an empty
                // array, so users of this field must handle both.
                this.privileges = new int[reader.ReadInt32()];
                for (int i = 0; i < this.privileges.Length; i++)
                {
                    this.privileges[i] = reader.ReadInt32();
                }
            }
            this.title = reader.ReadInt32();
            this.valid_times = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.vip_icon = reader.ReadString();
            }
        }
    }
}
