/*
 * Reads an optional name and a flagged array of ButItem entries, each pairing an item id with a
 * StarType parsed from text. Entries are created by type name through SerializeObjectFactory and
 * then load themselves from the same reader.
 */
using System;
using System.IO;
using System.Runtime;

namespace Metadata
{
    [Serializable]
    internal class StarBuyConfig : Config
    {
        public StarBuyConfig()
        {
        }

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.starsBuyCostItem = new StarBuyConfig.ButItem[reader.ReadInt32()];
                for (int i = 0; i < this.starsBuyCostItem.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.starsBuyCostItem[i] = (StarBuyConfig.ButItem)SerializeObjectFactory.Create(reader.ReadString());
                        this.starsBuyCostItem[i].Load(reader);
                    }
                }
            }
        }

        public StarBuyConfig.ButItem[] starsBuyCostItem;

        [Serializable]
        public class ButItem : SerializableMetadata
        {
            public ButItem()
            {
            }

            protected override void _Load(BinaryReader reader)
            {
                this.itemId = reader.ReadInt32();
                // Enum.Parse throws ArgumentException if the string is neither a StarType name nor
                // a number, and that stops the whole array read partway through.
                this.type = (StarType)Enum.Parse(typeof(StarType), reader.ReadString());
            }

            public StarType type;

            public int itemId;
        }
    }
}
