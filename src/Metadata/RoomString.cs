/*
 * Config of room type labels and sprite names, held in two parallel string arrays, plus a change
 * message. Each array is a flag, a count, then strings each behind its own flag, so individual
 * entries can be null.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class RoomString : Config
    {
        public string[] room_type_string;
        public string[] room_type_sprite;
        public string roomTypeChange;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
                name = reader.ReadString();
            // room_type_sprite is read before room_type_string, following alphabetical field
            // order.
            if (reader.ReadBoolean()) 
            {
                room_type_sprite = new string[reader.ReadInt32()];
                for (int i = 0; i < room_type_sprite.Length; ++i) 
                {
                    if (reader.ReadBoolean())
                        room_type_sprite[i] = reader.ReadString();
                }
            }
            if (reader.ReadBoolean()) 
            {
                room_type_string = new string[reader.ReadInt32()];
                for (int i = 0; i < room_type_string.Length; ++i) 
                {
                    if (reader.ReadBoolean())
                        room_type_string[i] = reader.ReadString();
                }
            }
            if (reader.ReadBoolean())
                roomTypeChange = reader.ReadString();
        }
    }
}
