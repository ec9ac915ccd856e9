/*
 * Money award that reads condition and title, then three unflagged 32-bit amounts in the order
 * bindCash, cash, gameCoin, which is alphabetical rather than the declaration order.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class ActivityAwardMoney : ActivityAwardConfig
    {
        public int cash;
        public int bindCash;
        public int gameCoin;
        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
                awardCondition = reader.ReadString();
            if (reader.ReadBoolean())
                awardTitle = reader.ReadString();
            bindCash = reader.ReadInt32();
            cash = reader.ReadInt32();
            gameCoin = reader.ReadInt32();
        }

    }
}
