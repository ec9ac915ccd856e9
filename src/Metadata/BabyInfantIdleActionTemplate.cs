/*
 * Holds a baby-infant idle action keyed by mood, with one action name and one effect name per
 * gender and a single effect play time. _Load reads fields alphabetically, and every string has a
 * presence flag and stays null when that flag is false.
 */
using System;
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class BabyInfantIdleActionTemplate : Template
    {
        public int mood;
        public string action_boy;
        public string gfx_boy;
        public string action_girl;
        public string gfx_girl;
        public string gfx_path;
        public float gfx_play_time;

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
            if (reader.ReadBoolean())
            {
                gfx_boy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                gfx_girl = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                gfx_path = reader.ReadString();
            }
            // There is one unflagged play time here, unlike the per-gender float arrays of the
            // child idle action.
            gfx_play_time = reader.ReadSingle();
            id = reader.ReadInt32();
            mood = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
        }
    }
}
