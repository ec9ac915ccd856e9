/*
 * Describes an activity with a title, a list of text lines, a time string and one award given as
 * an item id and count, on top of the shared ActivityTemplate fields. _Load reads its own and
 * inherited fields interleaved in alphabetical name order from one BinaryReader. As a result,
 * award_count comes before award_id and title is read last.
 */
using System;
using System.IO;
namespace Metadata
{
    [System.Serializable]
    public class DivineTuneActivityTemplate : ActivityTemplate
    {
        public string title;
        public string[] texts;
        public string time;
        public int award_id;
        public int award_count;
        protected override void _Load(BinaryReader reader)
        {
            // The award is stored as two plain ints rather than as an ActivityAwardConfig object,
            // so no factory call happens in this load.
            award_count = reader.ReadInt32();
            award_id = reader.ReadInt32();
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
            if (reader.ReadBoolean())
            {
                // texts has an array flag, a count and then a flag per element, so flags true, 2,
                // false, true give [null, text], and code reading texts has to allow null entries.
                texts = new string[reader.ReadInt32()];
                for (int i = 0; i < texts.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        texts[i] = reader.ReadString();
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                // time is kept as a string and is not parsed during loading.
                time = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                title = reader.ReadString();
            }
        }
    }
}
