/*
 * Loads face animation settings from a binary stream. For both the wait room and the play room it
 * reads an array of animation names, an array of float probabilities, a lower and an upper time
 * bound, and a default animation name. It also reads combo animation names, combo counts and an
 * animation path. Arrays and strings sit behind presence flags, while the four time bounds are
 * bare floats. Reads follow alphabetical field order, so the wait room fields come last and the
 * inherited name sits between combo_num and playRoom_anim_name.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata
{
    [Serializable]
    class GeneralFaceAnimation: Config
    {
        /// <summary>
        /// Each name array is read with its own count, separately from its probability array, so
        /// nothing in this loader requires the two arrays to have the same length.
        /// </summary>
        public string[] waitRoom_anim_name = null;
        public float[] waitRoom_anim_prob = null;
        /// <summary>
        /// The time bounds are plain four-byte floats with no presence flag, so every completed
        /// load assigns them.
        /// </summary>
        public float waitRoom_timeRange_lower;
        public float waitRoom_timeRange_upper;
        public string waitRoom_default_anim_name;
        public string[] playRoom_anim_name = null;
        public float[] playRoom_anim_prob = null;
        public float playRoom_timeRange_lower;
        public float playRoom_timeRange_upper;
        public string playRoom_default_anim_name;
        public string[] combo_anim_name = null;
        public int[] combo_num = null;
        public string anim_path;
        protected override void _Load(BinaryReader reader)
        {
            // write anim_path
            if(reader.ReadBoolean())
            {
                this.anim_path = reader.ReadString();
            }
            // write combo_anim_name
            if(reader.ReadBoolean())
            {
                // String arrays can hold null entries: each element has its own presence flag, and
                // a false flag stores null.
                int combo_anim_namecount = reader.ReadInt32();
                this.combo_anim_name = new string[combo_anim_namecount];
                for(int combo_anim_name_i = 0; combo_anim_name_i < combo_anim_namecount; combo_anim_name_i++)
                {
                    if(reader.ReadBoolean())
                        this.combo_anim_name[combo_anim_name_i] = reader.ReadString();
                    else
                        this.combo_anim_name[combo_anim_name_i] = null;
                }
            }
            // write combo_num
            if(reader.ReadBoolean())
            {
                // combo_num holds bare Int32s with no per-element flag. A count of 3 consumes
                // twelve bytes after the count.
                int combo_numcount = reader.ReadInt32();
                this.combo_num = new int[combo_numcount];
                for(int combo_num_i = 0; combo_num_i < combo_numcount; combo_num_i++)
                    this.combo_num[combo_num_i] = reader.ReadInt32();
            }
            // write name
            if(reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            // write playRoom_anim_name
            if(reader.ReadBoolean())
            {
                int playRoom_anim_namecount = reader.ReadInt32();
                this.playRoom_anim_name = new string[playRoom_anim_namecount];
                for(int playRoom_anim_name_i = 0; playRoom_anim_name_i < playRoom_anim_namecount; playRoom_anim_name_i++)
                {
                    if(reader.ReadBoolean())
                        this.playRoom_anim_name[playRoom_anim_name_i] = reader.ReadString();
                    else
                        this.playRoom_anim_name[playRoom_anim_name_i] = null;
                }
            }
            // write playRoom_anim_prob
            if(reader.ReadBoolean())
            {
                // Probabilities are taken exactly as stored, with no range or sum check.
                int playRoom_anim_probcount = reader.ReadInt32();
                this.playRoom_anim_prob = new float[playRoom_anim_probcount];
                for(int playRoom_anim_prob_i = 0; playRoom_anim_prob_i < playRoom_anim_probcount; playRoom_anim_prob_i++)
                    this.playRoom_anim_prob[playRoom_anim_prob_i] = reader.ReadSingle();
            }
            // write playRoom_default_anim_name
            if(reader.ReadBoolean())
            {
                // In the play room block the default name comes before the two time bounds. With
                // flag 0 here, the reader goes straight from the probabilities to eight bytes of
                // float bounds.
                this.playRoom_default_anim_name = reader.ReadString();
            }
            // write playRoom_timeRange_lower
            playRoom_timeRange_lower = reader.ReadSingle();
            // write playRoom_timeRange_upper
            playRoom_timeRange_upper = reader.ReadSingle();
            // write waitRoom_anim_name
            if(reader.ReadBoolean())
            {
                int waitRoom_anim_namecount = reader.ReadInt32();
                this.waitRoom_anim_name = new string[waitRoom_anim_namecount];
                for(int waitRoom_anim_name_i = 0; waitRoom_anim_name_i < waitRoom_anim_namecount; waitRoom_anim_name_i++)
                {
                    if(reader.ReadBoolean())
                        this.waitRoom_anim_name[waitRoom_anim_name_i] = reader.ReadString();
                    else
                        this.waitRoom_anim_name[waitRoom_anim_name_i] = null;
                }
            }
            // write waitRoom_anim_prob
            if(reader.ReadBoolean())
            {
                int waitRoom_anim_probcount = reader.ReadInt32();
                this.waitRoom_anim_prob = new float[waitRoom_anim_probcount];
                for(int waitRoom_anim_prob_i = 0; waitRoom_anim_prob_i < waitRoom_anim_probcount; waitRoom_anim_prob_i++)
                    this.waitRoom_anim_prob[waitRoom_anim_prob_i] = reader.ReadSingle();
            }
            // write waitRoom_default_anim_name
            if(reader.ReadBoolean())
            {
                // The wait room block mirrors the play room: names, probabilities, default name,
                // then lower and upper bounds. Those bounds are the final eight bytes of this
                // config.
                this.waitRoom_default_anim_name = reader.ReadString();
            }
            // write waitRoom_timeRange_lower
            waitRoom_timeRange_lower = reader.ReadSingle();
            // write waitRoom_timeRange_upper
            waitRoom_timeRange_upper = reader.ReadSingle();
        }
    }
}
