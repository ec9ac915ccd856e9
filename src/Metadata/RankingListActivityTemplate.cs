/*
 * Describes a ranking-list activity whose rewards are two jagged int arrays, awards and counts,
 * alongside the shared ActivityTemplate fields. _Load reads its own and inherited fields in
 * alphabetical name order. That puts awards first and places counts between cate and
 * detail_button_name. Both jagged arrays use the same encoding, with flags at the outer and row
 * levels but none per number.
 */
using System;
using System.IO;
namespace Metadata
{
    [System.Serializable]
    public class RankingListActivityTemplate : ActivityTemplate
    {
        /// <summary>
        /// Loading does not tie awards rows to counts rows, and equal outer or row lengths are not
        /// checked.
        /// </summary>
        public int[][] awards;
        public int[][] counts;
        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                // The outer flag and count come first, then each row has its own flag, and a false
                // row flag leaves that row null; for example true, 2, true, 3, 5, 6, 7, false
                // gives awards = [[5, 6, 7], null].
                awards = new int[reader.ReadInt32()][];
                for (int i = 0; i < awards.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        awards[i] = new int[reader.ReadInt32()];
                        for (int j = 0; j < awards[i].Length; j++)
                        {
                            // Row values are plain 4-byte ints with no flags.
                            awards[i][j] = reader.ReadInt32();
                        }
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                button_icon = reader.ReadString();
            }
            cate = (ActivityCategory)Enum.Parse(typeof(ActivityCategory), reader.ReadString());
            if (reader.ReadBoolean())
            {
                counts = new int[reader.ReadInt32()][];
                for (int i = 0; i < counts.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        counts[i] = new int[reader.ReadInt32()];
                        for (int j = 0; j < counts[i].Length; j++)
                        {
                            counts[i][j] = reader.ReadInt32();
                        }
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                detail_button_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                detail_desc = reader.ReadString();
            }
            detailInterface = reader.ReadInt32();
            id = reader.ReadInt32();
            is_show_awardlist = reader.ReadBoolean();
            is_show_detail = reader.ReadBoolean();
            is_visible = reader.ReadBoolean();
            layout_type = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                name = reader.ReadString();
            }
            priority = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                reward_hint = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                short_desc = reader.ReadString();
            }
        }
    }
}
