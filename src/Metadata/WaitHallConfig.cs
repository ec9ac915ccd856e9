/*
 * Reads four integer hall values and two optional strings; the ints carry no flags, with
 * freeHallLowLev read first and the other three last, following name order.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class WaitHallConfig : Config
    {
        public int newhandHallLowLev;
        public int normalHallLowLev;
        public int pvpHallLowLev;
        public int freeHallLowLev;
        public string hall_unlock;

        protected override void _Load(BinaryReader reader)
        {
            this.freeHallLowLev = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                this.hall_unlock = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            this.newhandHallLowLev = reader.ReadInt32();
            this.normalHallLowLev = reader.ReadInt32();
            this.pvpHallLowLev = reader.ReadInt32();
        }
    }
}
