/*
 * Reads a tree of horoscope data. The top level holds an array of HoroscopeItem entries and a task
 * id. Each item holds an optional AstrolabeConfig, a background picture string, an array of
 * CollectionConfig entries, an id and a display name. Collections and astrolabes each hold male
 * and female arrays of reward entries (ExchangeItem and AwardItem), and both parse a StarType from
 * a string with Enum.Parse. Every level is built the same way: a presence flag, then a type name
 * for SerializeObjectFactory.Create, then the object's own Load on the same reader, so the whole
 * tree is read depth first in one pass.
 */
using System;
using System.IO;
using System.Runtime;

namespace Metadata
{
    [Serializable]
    internal class HoroscopeConfig : Config
    {
        public HoroscopeConfig()
        {
        }

        /// <summary>
        /// Reads the item array first, then the unflagged task id, then the inherited name. A
        /// nested item that reads too few or too many bytes shifts both of the later reads.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.horoscopeItems = new HoroscopeConfig.HoroscopeItem[reader.ReadInt32()];
                // Slots whose flag is false stay null, so code walking horoscopeItems must allow
                // null entries.
                for (int i = 0; i < this.horoscopeItems.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.horoscopeItems[i] = (HoroscopeConfig.HoroscopeItem)SerializeObjectFactory.Create(reader.ReadString());
                        this.horoscopeItems[i].Load(reader);
                    }
                }
            }
            // Always read, even when horoscopeItems is absent.
            this.horoscopeTaskID = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
        }

        public HoroscopeConfig.HoroscopeItem[] horoscopeItems;

        public int horoscopeTaskID;

        [Serializable]
        public class HoroscopeItem : SerializableMetadata
        {
            public HoroscopeItem()
            {
            }

            /// <summary>
            /// Reads in the order astrolabe_config, backgroundPic, collection_configs,
            /// horoscope_id, horoscope_name. The astrolabe's whole subtree, award arrays included,
            /// comes before the picture string in the stream.
            /// </summary>
            protected override void _Load(BinaryReader reader)
            {
                if (reader.ReadBoolean())
                {
                    // A false flag leaves astrolabe_config null, and the next byte read is then
                    // the flag for backgroundPic.
                    this.astrolabe_config = (HoroscopeConfig.HoroscopeItem.AstrolabeConfig)SerializeObjectFactory.Create(reader.ReadString());
                    this.astrolabe_config.Load(reader);
                }
                if (reader.ReadBoolean())
                {
                    this.backgroundPic = reader.ReadString();
                }
                if (reader.ReadBoolean())
                {
                    this.collection_configs = new HoroscopeConfig.HoroscopeItem.CollectionConfig[reader.ReadInt32()];
                    for (int i = 0; i < this.collection_configs.Length; i++)
                    {
                        if (reader.ReadBoolean())
                        {
                            // Each collection is created by type name and then loads its reward
                            // arrays and star fields before the flag of the next slot is read.
                            this.collection_configs[i] = (HoroscopeConfig.HoroscopeItem.CollectionConfig)SerializeObjectFactory.Create(reader.ReadString());
                            this.collection_configs[i].Load(reader);
                        }
                    }
                }
                // Unflagged, so every item carries an id even when all its other fields are
                // absent.
                this.horoscope_id = reader.ReadInt32();
                if (reader.ReadBoolean())
                {
                    this.horoscope_name = reader.ReadString();
                }
            }

            public int horoscope_id;

            public string horoscope_name;

            public HoroscopeConfig.HoroscopeItem.CollectionConfig[] collection_configs;

            public HoroscopeConfig.HoroscopeItem.AstrolabeConfig astrolabe_config;

            public string backgroundPic;

            [Serializable]
            public class CollectionConfig : SerializableMetadata
            {
                public CollectionConfig()
                {
                }

                /// <summary>
                /// Reads, in order: female rewards, female show id, is_big, male rewards, male show
                /// id, cost number, star id, and finally the star type name.
                /// </summary>
                protected override void _Load(BinaryReader reader)
                {
                    if (reader.ReadBoolean())
                    {
                        this.female_exchange_items = new HoroscopeConfig.HoroscopeItem.CollectionConfig.ExchangeItem[reader.ReadInt32()];
                        for (int i = 0; i < this.female_exchange_items.Length; i++)
                        {
                            if (reader.ReadBoolean())
                            {
                                // Reward entries use the same flag, type name and Load pattern.
                                // The cast throws if the created object is not an ExchangeItem.
                                this.female_exchange_items[i] = (HoroscopeConfig.HoroscopeItem.CollectionConfig.ExchangeItem)SerializeObjectFactory.Create(reader.ReadString());
                                this.female_exchange_items[i].Load(reader);
                            }
                        }
                    }
                    this.female_show_item_id = reader.ReadInt32();
                    // A plain data boolean, unlike the flag bytes around it, which only mark
                    // whether the next field is present.
                    this.is_big = reader.ReadBoolean();
                    if (reader.ReadBoolean())
                    {
                        this.male_exchange_items = new HoroscopeConfig.HoroscopeItem.CollectionConfig.ExchangeItem[reader.ReadInt32()];
                        for (int j = 0; j < this.male_exchange_items.Length; j++)
                        {
                            if (reader.ReadBoolean())
                            {
                                this.male_exchange_items[j] = (HoroscopeConfig.HoroscopeItem.CollectionConfig.ExchangeItem)SerializeObjectFactory.Create(reader.ReadString());
                                this.male_exchange_items[j].Load(reader);
                            }
                        }
                    }
                    this.male_show_item_id = reader.ReadInt32();
                    this.star_cost_num = reader.ReadInt32();
                    this.star_id = reader.ReadInt32();
                    // The star type is stored as text and parsed by Enum.Parse, which is
                    // case-sensitive here. It throws ArgumentException for a string that is
                    // neither a StarType name nor a number. Since this is the last read, a failure
                    // leaves every other field of this collection already set.
                    this.star_type = (StarType)Enum.Parse(typeof(StarType), reader.ReadString());
                }

                public int star_id;

                public StarType star_type;

                public int star_cost_num;

                /// <summary>
                /// Entries may be null where their slot flag was false, and the same holds for
                /// female_exchange_items.
                /// </summary>
                public HoroscopeConfig.HoroscopeItem.CollectionConfig.ExchangeItem[] male_exchange_items;

                public HoroscopeConfig.HoroscopeItem.CollectionConfig.ExchangeItem[] female_exchange_items;

                public int male_show_item_id;

                public int female_show_item_id;

                public bool is_big;

                [Serializable]
                public class ExchangeItem : SerializableMetadata
                {
                    public ExchangeItem()
                    {
                    }

                    /// <summary>
                    /// Every field except item_desc is unflagged, so each entry has a fixed layout
                    /// apart from that one optional string: three singles, three UInt32 colors, an
                    /// Int32, a boolean, the flagged string, then four Int32 values. Without a
                    /// description an entry takes 12 + 12 + 4 + 1 + 1 + 4 + 12 = 46 bytes.
                    /// </summary>
                    protected override void _Load(BinaryReader reader)
                    {
                        this.brightness_1 = reader.ReadSingle();
                        this.brightness_2 = reader.ReadSingle();
                        this.brightness_3 = reader.ReadSingle();
                        this.color_1 = reader.ReadUInt32();
                        this.color_2 = reader.ReadUInt32();
                        this.color_3 = reader.ReadUInt32();
                        this.expire = reader.ReadInt32();
                        // is_binding is a data value; the boolean read right after it is the
                        // presence flag for item_desc.
                        this.is_binding = reader.ReadBoolean();
                        if (reader.ReadBoolean())
                        {
                            this.item_desc = reader.ReadString();
                        }
                        this.item_id = reader.ReadInt32();
                        this.texture_1 = reader.ReadInt32();
                        this.texture_2 = reader.ReadInt32();
                        this.texture_3 = reader.ReadInt32();
                    }

                    public int item_id;

                    public string item_desc;

                    public uint color_1;

                    public uint color_2;

                    public uint color_3;

                    public int texture_1;

                    public int texture_2;

                    public int texture_3;

                    public float brightness_1;

                    public float brightness_2;

                    public float brightness_3;

                    public int expire;

                    public bool is_binding;
                }
            }

            [Serializable]
            public class AstrolabeConfig : SerializableMetadata
            {
                public AstrolabeConfig()
                {
                }

                /// <summary>
                /// Reads awardBroadcast, cost_star_type, female awards, female show id, male
                /// awards, male show id and open cost, in that order.
                /// </summary>
                protected override void _Load(BinaryReader reader)
                {
                    if (reader.ReadBoolean())
                    {
                        this.awardBroadcast = new string[reader.ReadInt32()];
                        for (int i = 0; i < this.awardBroadcast.Length; i++)
                        {
                            if (reader.ReadBoolean())
                            {
                                this.awardBroadcast[i] = reader.ReadString();
                            }
                        }
                    }
                    // Read with no presence flag, so a string must always be present at this
                    // point. An unknown name throws ArgumentException before either award array is
                    // read.
                    this.cost_star_type = (StarType)Enum.Parse(typeof(StarType), reader.ReadString());
                    if (reader.ReadBoolean())
                    {
                        this.female_award_items = new HoroscopeConfig.HoroscopeItem.AstrolabeConfig.AwardItem[reader.ReadInt32()];
                        for (int j = 0; j < this.female_award_items.Length; j++)
                        {
                            if (reader.ReadBoolean())
                            {
                                this.female_award_items[j] = (HoroscopeConfig.HoroscopeItem.AstrolabeConfig.AwardItem)SerializeObjectFactory.Create(reader.ReadString());
                                this.female_award_items[j].Load(reader);
                            }
                        }
                    }
                    this.female_show_item_id = reader.ReadInt32();
                    if (reader.ReadBoolean())
                    {
                        this.male_award_items = new HoroscopeConfig.HoroscopeItem.AstrolabeConfig.AwardItem[reader.ReadInt32()];
                        for (int k = 0; k < this.male_award_items.Length; k++)
                        {
                            if (reader.ReadBoolean())
                            {
                                this.male_award_items[k] = (HoroscopeConfig.HoroscopeItem.AstrolabeConfig.AwardItem)SerializeObjectFactory.Create(reader.ReadString());
                                this.male_award_items[k].Load(reader);
                            }
                        }
                    }
                    this.male_show_item_id = reader.ReadInt32();
                    this.open_cost_star_num = reader.ReadInt32();
                }

                public StarType cost_star_type;

                public int open_cost_star_num;

                public HoroscopeConfig.HoroscopeItem.AstrolabeConfig.AwardItem[] male_award_items;

                public HoroscopeConfig.HoroscopeItem.AstrolabeConfig.AwardItem[] female_award_items;

                public int male_show_item_id;

                public int female_show_item_id;

                /// <summary>
                /// Entries may be null where their per-entry flag was false.
                /// </summary>
                public string[] awardBroadcast;

                [Serializable]
                public class AwardItem : SerializableMetadata
                {
                    public AwardItem()
                    {
                    }

                    /// <summary>
                    /// Same layout as ExchangeItem, except that a single-precision probability sits
                    /// between item_id and the three texture ids. That makes an entry without a
                    /// description 46 + 4 = 50 bytes long.
                    /// </summary>
                    protected override void _Load(BinaryReader reader)
                    {
                        this.brightness_1 = reader.ReadSingle();
                        this.brightness_2 = reader.ReadSingle();
                        this.brightness_3 = reader.ReadSingle();
                        this.color_1 = reader.ReadUInt32();
                        this.color_2 = reader.ReadUInt32();
                        this.color_3 = reader.ReadUInt32();
                        this.expire = reader.ReadInt32();
                        this.is_binding = reader.ReadBoolean();
                        if (reader.ReadBoolean())
                        {
                            this.item_desc = reader.ReadString();
                        }
                        this.item_id = reader.ReadInt32();
                        this.probability = reader.ReadSingle();
                        this.texture_1 = reader.ReadInt32();
                        this.texture_2 = reader.ReadInt32();
                        this.texture_3 = reader.ReadInt32();
                    }

                    public int item_id;

                    public string item_desc;

                    public uint color_1;

                    public uint color_2;

                    public uint color_3;

                    public int texture_1;

                    public int texture_2;

                    public int texture_3;

                    public float brightness_1;

                    public float brightness_2;

                    public float brightness_3;

                    public int expire;

                    public bool is_binding;

                    public float probability;
                }
            }
        }
    }
}
