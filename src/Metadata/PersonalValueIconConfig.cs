/*
 * Reads four optional IconConfig objects, for bind_cash, cash, exp and game_coin, followed by the
 * inherited name. Each IconConfig holds a flagged string array of icons and a flagged Int64 array
 * of value levels. The two arrays are read separately, and nothing here ties their lengths
 * together.
 */
using System;
using System.IO;
using System.Runtime;

namespace Metadata
{
    [Serializable]
    internal class PersonalValueIconConfig : Config
    {
        public PersonalValueIconConfig()
        {
        }

        /// <summary>
        /// The stream order is alphabetical, so bind_cash comes before cash even though cash is
        /// declared first. Any icon config that is absent stays null.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.bind_cash = (PersonalValueIconConfig.IconConfig)SerializeObjectFactory.Create(reader.ReadString());
                this.bind_cash.Load(reader);
            }
            if (reader.ReadBoolean())
            {
                this.cash = (PersonalValueIconConfig.IconConfig)SerializeObjectFactory.Create(reader.ReadString());
                this.cash.Load(reader);
            }
            if (reader.ReadBoolean())
            {
                this.exp = (PersonalValueIconConfig.IconConfig)SerializeObjectFactory.Create(reader.ReadString());
                this.exp.Load(reader);
            }
            if (reader.ReadBoolean())
            {
                this.game_coin = (PersonalValueIconConfig.IconConfig)SerializeObjectFactory.Create(reader.ReadString());
                this.game_coin.Load(reader);
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
        }

        public PersonalValueIconConfig.IconConfig cash;

        public PersonalValueIconConfig.IconConfig bind_cash;

        public PersonalValueIconConfig.IconConfig game_coin;

        public PersonalValueIconConfig.IconConfig exp;

        [Serializable]
        public class IconConfig : SerializableMetadata
        {
            public IconConfig()
            {
            }

            protected override void _Load(BinaryReader reader)
            {
                if (reader.ReadBoolean())
                {
                    // Icons may contain null entries where a per-entry flag was false.
                    this.icons = new string[reader.ReadInt32()];
                    for (int i = 0; i < this.icons.Length; i++)
                    {
                        if (reader.ReadBoolean())
                        {
                            this.icons[i] = reader.ReadString();
                        }
                    }
                }
                if (reader.ReadBoolean())
                {
                    // Value levels are 64-bit and read with ReadInt64 at eight bytes each, so a
                    // length of 3 consumes 24 bytes after the length itself.
                    this.value_level = new long[reader.ReadInt32()];
                    for (int j = 0; j < this.value_level.Length; j++)
                    {
                        this.value_level[j] = reader.ReadInt64();
                    }
                }
            }

            public long[] value_level;

            public string[] icons;
        }
    }
}
