/*
 * Reads wait-hall text settings: five optional strings, including the inherited name, and an
 * optional list of hall names, in name order.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class WaitHallString : Config
    {
        public string roomNameEmpty;
        public string defaultRoomName;
        public string normalHallLevLimit;
        public string[] hallName;
        public string testCloseAward;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.defaultRoomName = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // Each entry has its own flag; with count 4 and flags true,true,false,true the
                // array holds three strings and a null at index 2.
                this.hallName = new string[reader.ReadInt32()];
                for (int i = 0; i < this.hallName.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.hallName[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.normalHallLevLimit = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // roomNameEmpty is read after normalHallLevLimit though it is declared first, so
                // the stream order, not the field list, decides the layout.
                this.roomNameEmpty = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.testCloseAward = reader.ReadString();
            }
        }
    }
}
