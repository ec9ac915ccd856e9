/*
 * Holds one baby-child expression entry keyed by mettle, mood and activity, with its expression
 * and effect names, effect path and play times. _Load reads these in alphabetical field order,
 * each string behind a presence flag; a false flag leaves that string null.
 */
using System;
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class BabyChildExpressionTemplate : Template
    {
        public int mettle;
        public int mood;
        public int activity;
        public string expression_name;
        public float play_time;
        public string gfx_name;
        public string gfx_path;
        public float gfx_play_time;

        protected override void _Load(BinaryReader reader)
        {
            activity = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                expression_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                gfx_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                gfx_path = reader.ReadString();
            }
            // Floats carry no presence flag, so four bytes are always consumed here and for
            // play_time.
            gfx_play_time = reader.ReadSingle();
            id = reader.ReadInt32();
            mettle = reader.ReadInt32();
            mood = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
            play_time = reader.ReadSingle();
        }
    }
}
