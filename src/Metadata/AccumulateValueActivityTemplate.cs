/*
 * Describes an activity that tracks an accumulated value and pays out through a list of stages.
 * _Load fills both inherited ActivityTemplate fields and its own fields from one BinaryReader, in
 * alphabetical order of field names ignoring case. Every read must therefore stay in step with the
 * stream layout. Optional strings and arrays are each preceded by a boolean presence flag, and
 * enums arrive as their member names.
 */
using System;
using System.IO;

namespace Metadata
{
    [System.Serializable]
    public class AccumulateValueActivityTemplate : ActivityTemplate
    {
        /// <summary>
        /// Members are matched by name when parsed, so renaming one stops any stream that stores
        /// the old name from loading; ValueAwardCumulativeActivityTemplate parses the same names.
        /// </summary>
        public enum ValueType
        {
            Charge,  // 充值 
            Consume, // 消费
            DailyCharge, //每日充值
            DailyConsume, //每日消费
        }

        public ValueType value_type;
        public int dailyPeriodInSecond;
        public string title_string;
        public string value_remain_string;
        public AccumulateValueActivityStage[] stages;

        protected override void _Load(BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                button_icon = reader.ReadString();
            }
            // cate has no presence flag; Enum.Parse is case-sensitive and throws ArgumentException
            // on text it cannot match to a member or a number.
            cate = (ActivityCategory)Enum.Parse(typeof(ActivityCategory), reader.ReadString());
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
                reward_hint = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                short_desc = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // A false flag leaves stages null; a true flag is followed by the length, and any
                // slot whose own flag is false stays null, so code that iterates stages has to
                // check both, e.g. flags true, 3, true, false, true give [stage, null, stage].
                stages = new AccumulateValueActivityStage[reader.ReadInt32()];
                for (int i = 0; i < stages.Length; i++)
                {
                    if (reader.ReadBoolean())
                    {
                        stages[i] = (AccumulateValueActivityStage)SerializeObjectFactory.Create(reader.ReadString());
                        stages[i].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                title_string = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                value_remain_string = reader.ReadString();
            }
            // Read last, so an unmatched name here throws after every other field has already been
            // assigned.
            value_type = (ValueType)Enum.Parse(typeof(ValueType), reader.ReadString());
        }
    }
}
