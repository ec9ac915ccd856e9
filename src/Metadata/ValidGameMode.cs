/*
 * Config listing the allowed game modes, stored in the stream as enum names.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class ValidGameMode : Config
    {
        public GameMode[] valid_mode_list;

        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
                name = reader.ReadString();
            if (reader.ReadBoolean()) 
            {
                // A false flag leaves the list null; a true flag with count zero gives an empty
                // list.
                valid_mode_list = new GameMode[reader.ReadInt32()];
                for (int i = 0; i < valid_mode_list.Length; ++i)
                {
                    // Entries have no per-item flag, and a name that GameMode does not define
                    // makes Enum.Parse throw, which aborts the load.
                    valid_mode_list[i] = (GameMode)Enum.Parse(typeof(GameMode), reader.ReadString());
                }
            }
        }
    }
}
