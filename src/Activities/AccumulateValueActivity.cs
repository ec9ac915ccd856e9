using LANRAREL;
using Metadata;

namespace Activities
{
    /// <summary>
    /// A running total of top-ups (or of spending) that reaches one stage after another; the
    /// server's accumulate notices keep the total.
    /// </summary>
    public class AccumulateValueActivity : ActivityAward
    {
        private uint accumulate;

        private AccumulateValueActivityTemplate GetTemplate()
        {
            return Template as AccumulateValueActivityTemplate;
        }

        public override bool HandleCommand(Command cmd)
        {
            AccumulateValueActivityTemplate template = GetTemplate();
            bool charge = template.value_type == AccumulateValueActivityTemplate.ValueType.Charge || template.value_type == AccumulateValueActivityTemplate.ValueType.DailyCharge;
            ActivityAccumulateChargeNotify chargeNotify = cmd as ActivityAccumulateChargeNotify;
            ActivityAccumulateComsumeNotify consumeNotify = cmd as ActivityAccumulateComsumeNotify;
            if (charge && chargeNotify != null && chargeNotify.info.activity_id == template.id)
            {
                accumulate = chargeNotify.info.accumulate;
            }
            else if (!charge && consumeNotify != null && consumeNotify.info.activity_id == template.id)
            {
                accumulate = consumeNotify.info.accumulate;
            }
            else
            {
                return false;
            }
            if (Callback != null)
            {
                Callback();
            }
            return true;
        }

        /// <summary>
        /// The first stage the total has not reached, or -1 once every stage is reached.
        /// </summary>
        public int GetNextStageIndex()
        {
            AccumulateValueActivityStage[] stages = GetTemplate().stages;
            for (int i = 0; i < stages.Length; i++)
            {
                if (accumulate < stages[i].value_need)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The total a stage needs.
        /// </summary>
        public float GetValueNeeded(int stage)
        {
            return GetTemplate().stages[stage].value_need;
        }

        /// <summary>
        /// What the total still lacks for a stage, 0 once reached.
        /// </summary>
        public float GetValueLacking(int stage)
        {
            return System.Math.Max(0f, GetValueNeeded(stage) - accumulate);
        }
    }
}
