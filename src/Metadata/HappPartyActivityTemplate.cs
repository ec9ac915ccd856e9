/*
 * Activity template with separate male and female award entries. Its loader repeats every base
 * template read and places the two awards between detailInterface and id, female first. Each award
 * is a flag, a factory type name, and that award's data.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class HappPartyActivityTemplate : ActivityTemplate
    {
        public ActivityAwardConfig happypartyMaleItem;
        public ActivityAwardConfig happypartyFemaleItem;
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
            // A false flag leaves the female award null; the next read then starts on the male
            // award's flag.
            if (reader.ReadBoolean()) 
            {
                // The factory builds the subclass named in the stream, and the cast fails if that
                // is not an award type. Load then reads that subclass's fields from the current
                // position.
                happypartyFemaleItem = (ActivityAwardConfig)Metadata.SerializeObjectFactory.Create(reader.ReadString());
                happypartyFemaleItem.Load(reader);
            }
            if (reader.ReadBoolean()) 
            {
                happypartyMaleItem = (ActivityAwardConfig)Metadata.SerializeObjectFactory.Create(reader.ReadString());
                happypartyMaleItem.Load(reader);
            }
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
