/*
 * Reads, in alphabetical order, a first-recharge hint string, the inherited name, an optional
 * array of further hint strings, and an activity id.
 */
using System;

namespace Metadata
{
    [Serializable]
    internal class RechargeHintConfig : Config
    {
        public string first_recharge_hint;

        public int not_first_hint_activity_id;

        public string[] not_first_hint;

        public RechargeHintConfig()
        {
        }

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.first_recharge_hint = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.not_first_hint = new string[reader.ReadInt32()];
                for (int i = 0; i < this.not_first_hint.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.not_first_hint[i] = reader.ReadString();
                    }
                }
            }
            // The activity id is a bare Int32 read after the array; when the not_first_hint flag
            // is false, these four bytes follow that flag directly.
            this.not_first_hint_activity_id = reader.ReadInt32();
        }
    }
}
