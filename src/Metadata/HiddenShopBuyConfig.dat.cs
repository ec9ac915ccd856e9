/*
 * Reads a name and then one optional nested HiddenShopWord object from a binary stream; the
 * object's three strings are read by its own _Load.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class HiddenShopBuyConfig : Config
    {
        public HiddenShopBuyConfig.HiddenShopWord resign;

        public HiddenShopBuyConfig()
        {
        }

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // The type-name string comes before the object's data and is passed to
                // SerializeObjectFactory.Create. The result's Load continues on the same reader,
                // so the nested fields sit inline right after the name.
                this.resign = (HiddenShopBuyConfig.HiddenShopWord)SerializeObjectFactory.Create(reader.ReadString());
                this.resign.Load(reader);
            }
        }

        [Serializable]
        public class HiddenShopWord : SerializableMetadata
        {
            public string title;

            public string number_name;

            public string button_name;

            public HiddenShopWord()
            {
            }

            /// <summary>
            /// Reads button_name, number_name and title in alphabetical order, each behind its own
            /// flag; this is the reverse of their declaration order.
            /// </summary>
            protected override void _Load(System.IO.BinaryReader reader)
            {
                if (reader.ReadBoolean())
                {
                    this.button_name = reader.ReadString();
                }
                if (reader.ReadBoolean())
                {
                    this.number_name = reader.ReadString();
                }
                if (reader.ReadBoolean())
                {
                    this.title = reader.ReadString();
                }
            }
        }
    }
}
