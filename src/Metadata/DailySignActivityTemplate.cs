/*
 * Daily sign-in activity data: a per-day award, milestone awards unlocked at a sign-in count, and
 * the items needed to re-sign a missed day. DailySignAccumulateAward is read as a nested record
 * inside the template. The template loader repeats every base template read, with its own fields
 * interleaved in alphabetical name order.
 */
using System;

namespace Metadata
{
    [Serializable]
    public class DailySignAccumulateAward : SerializableMetadata
    {
        public int sign_combo;      //累计日期
        public string button_name;  //按钮显示
        public ActivityAwardConfig award;   //道具
        public string reward_hint;  //领取提示
        protected override void _Load(System.IO.BinaryReader reader)
        {
            // The award is polymorphic: the type name picks the subclass from the factory, and
            // that subclass's loader continues on the same reader.
            if (reader.ReadBoolean()) 
            {
                award = (ActivityAwardConfig)Metadata.SerializeObjectFactory.Create(reader.ReadString());
                award.Load(reader);
            }
            if (reader.ReadBoolean())
                button_name = reader.ReadString();
            if (reader.ReadBoolean())
                reward_hint = reader.ReadString();
            // sign_combo has no presence flag, so it is always present in the stream, unlike the
            // flagged fields before it.
            sign_combo = reader.ReadInt32();
        }
    }

    [Serializable]
    public class DailySignActivityTemplate : ActivityTemplate
    {
        /// <summary>
        /// resign_item and resign_item_count are loaded as separate arrays, each with its own
        /// count; the loader does not tie their lengths together.
        /// </summary>
        public int[] resign_item;
        public int[] resign_item_count;     //补签道具需求数量
        public ActivityAwardConfig daily_sign_award;    //每日签到奖励
        public DailySignAccumulateAward[] accumulate_sign_awards;
        public string resign_hint;
        protected override void _Load(System.IO.BinaryReader reader)
        {
            // A false flag leaves the whole array null, which is different from a present array of
            // length zero.
            if (reader.ReadBoolean()) 
            {
                accumulate_sign_awards = new DailySignAccumulateAward[reader.ReadInt32()];
                for (int i = 0; i < accumulate_sign_awards.Length; ++i) 
                {
                    if (reader.ReadBoolean()) 
                    {
                        // The cast throws InvalidCastException if the factory builds some other
                        // type; a false element flag leaves that slot null.
                        accumulate_sign_awards[i] = (DailySignAccumulateAward)Metadata.SerializeObjectFactory.Create(reader.ReadString());
                        accumulate_sign_awards[i].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean())
                button_icon = reader.ReadString();
            // The category name must match an ActivityCategory member, or Enum.Parse throws.
            cate = (ActivityCategory)System.Enum.Parse(typeof(ActivityCategory), reader.ReadString());
            if (reader.ReadBoolean()) 
            {
                daily_sign_award = (ActivityAwardConfig)Metadata.SerializeObjectFactory.Create(reader.ReadString());
                daily_sign_award.Load(reader);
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
                resign_hint = reader.ReadString();
            if (reader.ReadBoolean()) 
            {
                // Plain int elements carry no per-element flag, unlike the award array above; a
                // negative count makes the array allocation throw.
                resign_item = new int[reader.ReadInt32()];
                for (int i = 0; i < resign_item.Length; ++i) 
                {
                    resign_item[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean()) 
            {
                resign_item_count = new int[reader.ReadInt32()];
                for (int i = 0; i < resign_item_count.Length; ++i) 
                {
                    resign_item_count[i] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
                reward_hint = reader.ReadString();
            if (reader.ReadBoolean())
                short_desc = reader.ReadString();
        }
    }
}
