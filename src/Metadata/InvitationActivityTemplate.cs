/*
 * Invitation activity template with two item values, standard and premium. Its loader repeats all
 * base template reads and inserts the two item reads between is_visible and layout_type, premium
 * before standard, following alphabetical field order.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class InvitationActivityTemplate : ActivityTemplate
    {
        public int item_standard;
        public int item_premium;
        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
                button_icon = reader.ReadString();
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
            // Both are unflagged ints carried by every record. Swapping these two reads would
            // silently exchange premium and standard.
            item_premium = reader.ReadInt32();
            item_standard = reader.ReadInt32();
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
