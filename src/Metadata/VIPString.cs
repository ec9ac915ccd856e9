/*
 * Loads VIP-related text: optional message strings, two optional string lists with per-element
 * flags, and a jagged integer table, all read in name order with the inherited name in the middle.
 * The table privilegePerLevel has an outer flag and count, then each row has its own flag, count
 * and integers, so rows may differ in length or be null.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class VIPString : Config
    {
        public string[] privilegeDesc;
        public string[] allprivilegename;
        public int[][] privilegePerLevel;
        public string vipPrivilegeNotify;
        public string rechargeHint1;
        public string rechargeHint2;
        public string rechargeHint3;
        public string getAwardWord;
        public string vipLevelNotEnough;
        public string vipLevelUpTips;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.allprivilegename = new string[reader.ReadInt32()];
                for (int i = 0; i < this.allprivilegename.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.allprivilegename[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.getAwardWord = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.privilegeDesc = new string[reader.ReadInt32()];
                for (int i = 0; i < this.privilegeDesc.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.privilegeDesc[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                // The outer count sizes only the row array; each row is allocated below from its
                // own count.
                this.privilegePerLevel = new int[reader.ReadInt32()][];
                for (int i = 0; i < this.privilegePerLevel.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        // Example: outer count 2, row 0 with flag true, count 3 and three ints,
                        // and row 1 with flag false gives a first row of three values and a null
                        // second row, consuming 1 + 4 + 1 + 4 + 12 + 1 = 23 bytes counting the
                        // field's leading flag.
                        this.privilegePerLevel[i] = new int[reader.ReadInt32()];
                        for (int index = 0; index < this.privilegePerLevel[i].Length; index++)
                        {
                            this.privilegePerLevel[i][index] = reader.ReadInt32();
                        }
                    }
                }
            }
            // The three recharge hints are separate fields read in numeric suffix order.
            if (reader.ReadBoolean())
            {
                this.rechargeHint1 = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.rechargeHint2 = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.rechargeHint3 = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.vipLevelNotEnough = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.vipLevelUpTips = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.vipPrivilegeNotify = reader.ReadString();
            }
        }
    }
}
