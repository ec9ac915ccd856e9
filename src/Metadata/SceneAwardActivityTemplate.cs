/*
 * Describes an activity that adds a single stage_id to the shared ActivityTemplate fields. _Load
 * reads every inherited field in alphabetical order, with strings behind presence flags and cate
 * as an ActivityCategory member name. It reads stage_id last because that name sorts after
 * short_desc.
 */
using System;
using System.IO;
namespace Metadata
{
    [System.Serializable]
    public class SceneAwardActivityTemplate : ActivityTemplate
    {
        public int stage_id;
        protected override void _Load(BinaryReader reader)
        {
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
            // stage_id is an unflagged int read only after all inherited values, so any layout
            // change above shifts where it is taken from.
            stage_id = reader.ReadInt32();
        }
    }
}
