/*
 * Experience award. It reads the inherited condition and title itself, without calling the base
 * loader, then reads an unflagged 32-bit experience amount.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class ActivityAwardExp : ActivityAwardConfig
    {
        public int exp;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
                awardCondition = reader.ReadString();
            if (reader.ReadBoolean())
                awardTitle = reader.ReadString();
            exp = reader.ReadInt32();
        }

    }
}
