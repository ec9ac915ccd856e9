/*
 * Reads an optional name and a flagged array of ExchangeItem entries. Each entry holds an Int32
 * count and a StarType parsed from text, and slots whose flag is false stay null.
 */
using System;
using System.IO;
using System.Runtime;

namespace Metadata
{
    [Serializable]
    internal class StarExchangeConfig : Config
    {
        public StarExchangeConfig()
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
                this.starsExchangeBindR = new StarExchangeConfig.ExchangeItem[reader.ReadInt32()];
                for (int i = 0; i < this.starsExchangeBindR.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.starsExchangeBindR[i] = (StarExchangeConfig.ExchangeItem)SerializeObjectFactory.Create(reader.ReadString());
                        this.starsExchangeBindR[i].Load(reader);
                    }
                }
            }
        }

        public StarExchangeConfig.ExchangeItem[] starsExchangeBindR;

        [Serializable]
        public class ExchangeItem : SerializableMetadata
        {
            public ExchangeItem()
            {
            }

            /// <summary>
            /// The Int32 count is read before the type string, so the stream has to hold them in
            /// that order.
            /// </summary>
            protected override void _Load(BinaryReader reader)
            {
                this.bindRNum = reader.ReadInt32();
                // Enum.Parse is case-sensitive here and throws ArgumentException for a string that
                // is neither a StarType name nor a number.
                this.type = (StarType)Enum.Parse(typeof(StarType), reader.ReadString());
            }

            public StarType type;

            public int bindRNum;
        }
    }
}
