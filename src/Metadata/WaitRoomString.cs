/*
 * Reads nine optional message strings and the inherited name, each behind its own presence flag,
 * in an order sorted by name without regard to case. Declaration order does not match the stream:
 * kickOutConfirm is declared first but read third, and tobeHost1 and tobeHost2 are read before
 * toNormalHallMsg.
 */
namespace Metadata
{
    using System;
    using System.IO;

    [Serializable]
    internal class WaitRoomString : Config
    {
        public string kickOutConfirm;
        public string roomNum;
        public string modifyRoomNamePasswordMsg;
        public string toNormalHallMsg;
        public string alreadyInRoomMsg;
        public string kickOutMsg;
        public string appointLookerMsg;
        public string tobeHost1;
        public string tobeHost2;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.alreadyInRoomMsg = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.appointLookerMsg = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.kickOutConfirm = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.kickOutMsg = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.modifyRoomNamePasswordMsg = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.roomNum = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.tobeHost1 = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.tobeHost2 = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // toNormalHallMsg is the final value; a record with every field absent is just ten
                // bytes that each read as false, one per field including name.
                this.toNormalHallMsg = reader.ReadString();
            }
        }
    }
}
