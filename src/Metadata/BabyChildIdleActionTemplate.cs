/*
 * Holds a baby-child idle action with separate boy and girl action names, effect lists and effect
 * play times, plus the mettle, mood and activity values it is tied to. _Load reads fields in
 * alphabetical name order from one BinaryReader. String arrays flag each element individually,
 * while float arrays flag only the array as a whole, so the two array encodings are not
 * interchangeable in the stream.
 */
using System;
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class BabyChildIdleActionTemplate : Template
    {
        public int mettle;
        public int mood;
        public int activity;
        public string action_boy;
        public string[] gfx_boys;
        public float[] gfx_play_time_boys;
        public string action_girl;
        public string[] gfx_girls;
        public float[] gfx_play_time_girls;
        public string gfx_path;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                action_boy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                action_girl = reader.ReadString();
            }
            activity = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                // The element count follows the array flag, then each element has its own flag and
                // an unflagged slot stays null; a negative count makes the array allocation throw
                // OverflowException.
                gfx_boys = new string[reader.ReadInt32()];
                for (int i = 0; i < gfx_boys.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        gfx_boys[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                gfx_girls = new string[reader.ReadInt32()];
                for (int i = 0; i < gfx_girls.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        gfx_girls[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                gfx_path = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // Unlike the string arrays, elements here have no per-element flag, so a count of
                // 2 consumes exactly two 4-byte floats; nothing ties this length to gfx_boys, so
                // the two may differ.
                gfx_play_time_boys = new float[reader.ReadInt32()];
                for (int i = 0; i < gfx_play_time_boys.Length; i++)
                {
                    gfx_play_time_boys[i] = reader.ReadSingle();
                }
            }
            if (reader.ReadBoolean())
            {
                gfx_play_time_girls = new float[reader.ReadInt32()];
                for (int i = 0; i < gfx_play_time_girls.Length; i++)
                {
                    gfx_play_time_girls[i] = reader.ReadSingle();
                }
            }
            // id and name come from the Template base and are read at their alphabetical positions
            // among this class's own fields.
            id = reader.ReadInt32();
            mettle = reader.ReadInt32();
            mood = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
        }
    }
}
