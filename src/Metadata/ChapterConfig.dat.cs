/*
 * Loads a chapter-level settings record of display strings, string and int arrays, and four energy
 * integers from a binary stream. _Load reads fields in case-insensitive alphabetical order of
 * their names, not their declaration order, so the read sequence must match the writer exactly.
 * Inserting or moving one read shifts every later value. Strings and arrays each carry a presence
 * flag; the int fields have none.
 */
using System;

namespace Metadata 
{
    [Serializable]
    public class ChapterConfig : Config 
    {
        public string success;

        public string fail;

        public string obtain_not_draw_award_hint;

        public string award_not_draw_hint;

        public string[] data_names;

        public string[] data_filter_format;

        public string[] condition_format;

        public string[] badge_name;

        public int[] decimal_place_config;

        public string link_word;

        public string energy_refill_hint;

        public string chapter_name_format;

        public string award_hint;

        public string star_reward_shop_hint;

        public int[] badge_weight;

        public int max_energy;

        public int energy_increase_time;

        public int energy_items;

        public int energy_increment_per_item;

        public ChapterConfig() 
        {
        }

        /// <summary>
        /// When a flag is false the field is not assigned, so it keeps its prior value, which is
        /// null on a freshly constructed instance.
        /// </summary>
        protected override void _Load(global::System.IO.BinaryReader reader) 
        {
            if (reader.ReadBoolean()) 
            {
                this.award_hint = reader.ReadString();
            }
            if (reader.ReadBoolean()) 
            {
                this.award_not_draw_hint = reader.ReadString();
            }
            if (reader.ReadBoolean()) 
            {
                // String arrays use two levels of flags: one for the array, then one per element;
                // e.g. true, 3, true, s, false, true, t yields three slots with the middle one
                // null. A negative count makes the array allocation throw OverflowException.
                this.badge_name = new string[reader.ReadInt32()];
                for (int i = 0; i < this.badge_name.Length; i++) 
                {
                    if (reader.ReadBoolean()) 
                    {
                        this.badge_name[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean()) 
            {
                // Int arrays have no per-element flag: after the count, exactly that many Int32
                // values follow back to back.
                this.badge_weight = new int[reader.ReadInt32()];
                for (int j = 0; j < this.badge_weight.Length; j++) 
                {
                    this.badge_weight[j] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean()) 
            {
                this.chapter_name_format = reader.ReadString();
            }
            if (reader.ReadBoolean()) 
            {
                this.condition_format = new string[reader.ReadInt32()];
                for (int k = 0; k < this.condition_format.Length; k++) 
                {
                    if (reader.ReadBoolean()) 
                    {
                        this.condition_format[k] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean()) 
            {
                this.data_filter_format = new string[reader.ReadInt32()];
                for (int l = 0; l < this.data_filter_format.Length; l++) 
                {
                    if (reader.ReadBoolean()) 
                    {
                        this.data_filter_format[l] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean()) 
            {
                this.data_names = new string[reader.ReadInt32()];
                for (int m = 0; m < this.data_names.Length; m++) 
                {
                    if (reader.ReadBoolean()) 
                    {
                        this.data_names[m] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean()) 
            {
                this.decimal_place_config = new int[reader.ReadInt32()];
                for (int n = 0; n < this.decimal_place_config.Length; n++) 
                {
                    this.decimal_place_config[n] = reader.ReadInt32();
                }
            }
            // These three integers are read unconditionally and in this order, which is
            // alphabetical rather than grouped with max_energy; max_energy is read further down,
            // after link_word.
            this.energy_increase_time = reader.ReadInt32();
            this.energy_increment_per_item = reader.ReadInt32();
            this.energy_items = reader.ReadInt32();
            if (reader.ReadBoolean()) 
            {
                this.energy_refill_hint = reader.ReadString();
            }
            if (reader.ReadBoolean()) 
            {
                this.fail = reader.ReadString();
            }
            if (reader.ReadBoolean()) 
            {
                this.link_word = reader.ReadString();
            }
            // Read without a flag between link_word and name; if the stream ends before these four
            // bytes, ReadInt32 throws EndOfStreamException.
            this.max_energy = reader.ReadInt32();
            if (reader.ReadBoolean()) 
            {
                // name is not declared in this class; it is inherited from Config and filled here
                // like the other optional strings.
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean()) 
            {
                this.obtain_not_draw_award_hint = reader.ReadString();
            }
            if (reader.ReadBoolean()) 
            {
                this.star_reward_shop_hint = reader.ReadString();
            }
            if (reader.ReadBoolean()) 
            {
                this.success = reader.ReadString();
            }
        }
    }
}
