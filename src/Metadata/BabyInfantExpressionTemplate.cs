/*
 * Holds one baby-infant expression entry keyed by mettle and mood, with expression and effect
 * names, an effect path and two play times. It uses the child expression layout without the
 * activity field, so the two streams are not interchangeable.
 */
using System;
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class BabyInfantExpressionTemplate : Template
    {
        public int mettle;
        public int mood;
        public string expression_name;
        public float play_time;
        public string gfx_name;
        public string gfx_path;
        public float gfx_play_time;

        protected override void _Load(BinaryReader reader)
        {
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
            // gfx_play_time and play_time are unflagged floats and always consume four bytes each.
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
