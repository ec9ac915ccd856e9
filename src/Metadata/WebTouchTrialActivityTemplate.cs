/*
 * Describes an activity that adds one optional award config to the shared ActivityTemplate fields.
 * _Load reads the award first because its name sorts first, then every inherited field in
 * alphabetical order with each string behind a presence flag.
 */
using System;
using System.IO;
namespace Metadata
{
    [System.Serializable]
    public class WebTouchTrialActivityTemplate : ActivityTemplate
    {
        public ActivityAwardConfig award;
        protected override void _Load(BinaryReader reader)
        {
            // A false flag leaves award null; otherwise the type name selects the object through
            // SerializeObjectFactory.Create, and that object reads its own data next, so its full
            // layout is consumed before button_icon.
            if (reader.ReadBoolean())
            {
                award = (ActivityAwardConfig)SerializeObjectFactory.Create(reader.ReadString());
                award.Load(reader);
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
                name = reader.ReadString();
            }
            priority = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                reward_hint = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // short_desc is the final read, and nothing after it is consumed, so any trailing
                // bytes stay in the reader.
                short_desc = reader.ReadString();
            }
        }
    }
}
