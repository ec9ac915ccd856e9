/*
 * Item award that reads the shared condition and title, then count before itemid. Swapping these
 * two reads would silently exchange their values.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class ActivityAwardItem : ActivityAwardConfig
    {
        public int itemid;
        public int count;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
                awardCondition = reader.ReadString();
            if (reader.ReadBoolean())
                awardTitle = reader.ReadString();
            count = reader.ReadInt32();
            itemid = reader.ReadInt32();
        }

    }
}
