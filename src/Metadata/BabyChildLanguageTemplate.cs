/*
 * Holds one baby-child language line with the mettle, mood and activity values it belongs to and a
 * min_open_mettle_value. _Load reads them in alphabetical field order, with language and name each
 * behind a presence flag.
 */
using System;
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class BabyChildLanguageTemplate : Template
    {
        public int mettle;
        public int mood;
        public int activity;
        public string language;
        public int min_open_mettle_value;

        protected override void _Load(BinaryReader reader)
        {
            activity = reader.ReadInt32();
            id = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                language = reader.ReadString();
            }
            mettle = reader.ReadInt32();
            // Read between mettle and mood because of the alphabetical layout, not the declaration
            // order.
            min_open_mettle_value = reader.ReadInt32();
            mood = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
        }
    }
}
