/*
 * Loads a recharge activity config whose stream mixes two nested record types, RechargeAward and
 * FirstRechargeItem, each created by type name and loading its own fields. Hint and word strings
 * and the inherited name sit between and after those lists, each behind a presence flag. Both
 * nested classes read their ints without flags, so their bodies have a fixed layout apart from the
 * one optional string in RechargeAward.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class RechargeActivityConfig : Config
    {
        public RechargeAward[] awards;
        public string firstRechargeAwardWord1;
        public string firstRechargeAwardWord2;
        public FirstRechargeItem[] items;
        public string firstRechargeHint;
        public string notFirstRechargeHint;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.awards = new RechargeAward[reader.ReadInt32()];
                for (int i = 0; i < this.awards.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        // Each element is a flag, then a type name, then the body; a RechargeAward
                        // body without reachVIPLevel takes 4 + 4 + 1 + 4 = 13 bytes.
                        this.awards[i] = (RechargeAward) SerializeObjectFactory.Create(reader.ReadString());
                        this.awards[i].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.firstRechargeAwardWord1 = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.firstRechargeAwardWord2 = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.firstRechargeHint = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.items = new FirstRechargeItem[reader.ReadInt32()];
                for (int i = 0; i < this.items.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.items[i] = (FirstRechargeItem) SerializeObjectFactory.Create(reader.ReadString());
                        this.items[i].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.notFirstRechargeHint = reader.ReadString();
            }
        }

        [Serializable]
        public class RechargeAward : SerializableMetadata
        {
            public int rechargeAmount;
            public int giftBagID_boy;
            public int giftBagID_girl;
            /// <summary>
            /// Held as a string, not a number; it is read only when its flag is true and otherwise
            /// stays null.
            /// </summary>
            public string reachVIPLevel;

            protected override void _Load(BinaryReader reader)
            {
                this.giftBagID_boy = reader.ReadInt32();
                this.giftBagID_girl = reader.ReadInt32();
                if (reader.ReadBoolean())
                {
                    this.reachVIPLevel = reader.ReadString();
                }
                // rechargeAmount comes last in the body even though it is declared first.
                this.rechargeAmount = reader.ReadInt32();
            }
        }

        [Serializable]
        public class FirstRechargeItem : SerializableMetadata
        {
            public int id;
            public int count;

            /// <summary>
            /// The body is exactly 8 bytes: count first, then id, the reverse of the declaration
            /// order.
            /// </summary>
            protected override void _Load(BinaryReader reader)
            {
                this.count = reader.ReadInt32();
                this.id = reader.ReadInt32();
            }
        }
    }
}
