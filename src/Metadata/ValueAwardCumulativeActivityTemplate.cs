/*
 * Describes an accumulated-value activity configured by a value step, an award count per step and
 * one award config, with its own title and remaining-value strings, daily period and value type.
 * _Load reads these and the shared ActivityTemplate fields interleaved in alphabetical name order.
 * That order makes award_count_per_step the first value read and value_type the last.
 */
using System;
using System.IO;
namespace Metadata
{
    [System.Serializable]
    public class ValueAwardCumulativeActivityTemplate : ActivityTemplate
    {
        public string title_string;
        public string remaining_string;
        public int dailyPeriodInSecond;
        public int value_step;
        public int award_count_per_step;
        /// <summary>
        /// Reuses the ValueType enum nested in AccumulateValueActivityTemplate, so both templates
        /// parse the same member names.
        /// </summary>
        public AccumulateValueActivityTemplate.ValueType value_type;
        public ActivityAwardConfig conf;
        protected override void _Load(BinaryReader reader)
        {
            award_count_per_step = reader.ReadInt32();
            if (reader.ReadBoolean())
            {
                button_icon = reader.ReadString();
            }
            cate = (ActivityCategory)Enum.Parse(typeof(ActivityCategory), reader.ReadString());
            if (reader.ReadBoolean())
            {
                // The award config is created from its type name and then loads itself from the
                // same reader before dailyPeriodInSecond is read; it sits after cate because of
                // the name order.
                conf = (ActivityAwardConfig)SerializeObjectFactory.Create(reader.ReadString());
                conf.Load(reader);
            }
            dailyPeriodInSecond = reader.ReadInt32();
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
                // remaining_string falls between priority and reward_hint in the alphabetical
                // order.
                remaining_string = reader.ReadString();
            }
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
                title_string = reader.ReadString();
            }
            value_step = reader.ReadInt32();
            // Parsed last and case-sensitively against the nested ValueType, so unknown text
            // throws ArgumentException after all other fields are already set.
            value_type = (AccumulateValueActivityTemplate.ValueType)Enum.Parse(typeof(AccumulateValueActivityTemplate.ValueType), reader.ReadString());
        }
    }
}
