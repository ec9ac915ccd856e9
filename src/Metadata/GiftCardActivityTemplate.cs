/*
 * Gift card activity with no fields of its own. Its loader repeats the base template reads in the
 * same order, so the stream layout matches a plain ActivityTemplate. Because base._Load is not
 * called, any change to the base field order has to be made here as well.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class GiftCardActivityTemplate : ActivityTemplate
    {
        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
                button_icon = reader.ReadString();
            // Throws if the category name is not defined in ActivityCategory.
            cate = (ActivityCategory)System.Enum.Parse(typeof(ActivityCategory), reader.ReadString());
            if (reader.ReadBoolean())
                detail_button_name = reader.ReadString();
            if (reader.ReadBoolean())
                detail_desc = reader.ReadString();
            detailInterface = reader.ReadInt32();
            id = reader.ReadInt32();
            is_show_awardlist = reader.ReadBoolean();
            is_show_detail = reader.ReadBoolean();
            is_visible = reader.ReadBoolean();
            layout_type = reader.ReadInt32();
            if (reader.ReadBoolean())
                name = reader.ReadString();
            priority = reader.ReadInt32();
            if (reader.ReadBoolean())
                reward_hint = reader.ReadString();
            if (reader.ReadBoolean())
                short_desc = reader.ReadString();
        }
    }
}
