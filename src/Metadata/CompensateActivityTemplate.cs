/*
 * Activity template that adds a level requirement and separate male and female compensation
 * awards. It reads attendLevel first, then the shared template fields, with the two awards
 * inserted after the category, female before male. Each award is a flag, a factory type name, and
 * then that award's own data.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class CompensateActivityTemplate : ActivityTemplate
    {
        public int attendLevel;
        public ActivityAwardConfig compensateMaleItem;
        public ActivityAwardConfig compensateFemaleItem;
        protected override void _Load(System.IO.BinaryReader reader)
        {
            attendLevel = reader.ReadInt32();
            if (reader.ReadBoolean())
                button_icon = reader.ReadString();
            cate = (ActivityCategory)System.Enum.Parse(typeof(ActivityCategory), reader.ReadString());
            // When the flag is false the female award stays null, and the next read is the male
            // award's flag.
            if (reader.ReadBoolean()) 
            {
                // The factory builds the award subclass named in the stream, and the cast throws
                // if that type is not an ActivityAwardConfig.
                compensateFemaleItem = (ActivityAwardConfig)Metadata.SerializeObjectFactory.Create(reader.ReadString());
                compensateFemaleItem.Load(reader);
            }
            if (reader.ReadBoolean()) 
            {
                compensateMaleItem = (ActivityAwardConfig)Metadata.SerializeObjectFactory.Create(reader.ReadString());
                compensateMaleItem.Load(reader);
            }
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
