/*
 * Describes an activity that adds a single award config and a title to the shared ActivityTemplate
 * fields. _Load reads everything from one BinaryReader in alphabetical field order, so the award
 * object comes first and title comes last.
 */
using System;
using System.IO;
namespace Metadata
{
    [System.Serializable]
    public class BlackMarketeerActivityTemplate : ActivityTemplate
    {
        public string title;
        public ActivityAwardConfig award;
        protected override void _Load(BinaryReader reader)
        {
            // When the flag is set, the award's concrete type name goes to
            // SerializeObjectFactory.Create and the created object reads its own data from the
            // same reader, so its whole layout is consumed before button_icon; the cast throws
            // InvalidCastException if the created object is not an ActivityAwardConfig.
            if (reader.ReadBoolean())
            {
                award = (ActivityAwardConfig)SerializeObjectFactory.Create(reader.ReadString());
                award.Load(reader);
            }
            if (reader.ReadBoolean())
            {
                button_icon = reader.ReadString();
            }
            // cate has no presence flag, so its member name is always present and must match an
            // ActivityCategory member.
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
                title = reader.ReadString();
            }
        }
    }
}
