/*
 * Describes an upgrade-award activity holding two int arrays, levels and awards, alongside the
 * shared ActivityTemplate fields. _Load reads fields in alphabetical name order, so awards is read
 * first and levels falls between layout_type and name.
 */
using System;
using System.IO;
namespace Metadata
{
    [System.Serializable]
    public class UpgradeAwardActivityTemplate : ActivityTemplate
    {
        /// <summary>
        /// levels and awards are loaded independently, and their lengths are not compared.
        /// </summary>
        public int[] levels;
        public int[] awards;
        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                // Flat int arrays have one presence flag for the whole array and none per element,
                // so true, 2, 10, 20 gives [10, 20], while a false flag leaves awards null.
                awards = new int[reader.ReadInt32()];
                for (int i = 0; i < awards.Length; i++)
                {
                    awards[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                button_icon = reader.ReadString();
            }
            cate = (ActivityCategory)Enum.Parse(typeof(ActivityCategory), reader.ReadString());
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
                // Uses the same flag-then-count encoding as awards.
                levels = new int[reader.ReadInt32()];
                for (int i = 0; i < levels.Length; i++)
                {
                    levels[i] = reader.ReadInt32();
                }
            }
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
