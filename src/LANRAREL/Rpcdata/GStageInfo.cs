/*
 * Aggregates stage progress: a vector of Stage records, three IntVector lists, a vector of
 * GStageChallengeLetter entries and four int counters. marshal writes the nine fields in
 * declaration order, interleaving collections and ints, and unmarshal reads them in the same
 * order. Collection fields are filled in place, while ints are assigned from return values. Clone
 * passes each collection through its own Clone and copies the ints directly.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
    public class GStageInfo : MarshalData
    {
        /// <summary>
        /// passed_stages is marshaled first, so whatever it writes determines where
        /// unlocked_hide_stages and every later field begin.
        /// </summary>
        public RpcDataVector<Stage> passed_stages; //已通过章节
        public IntVector unlocked_hide_stages; //条件满足，已经激活的隐藏章节
        public int stars; //天外之心数量
        public int elite_stars; //精英天外之心数量
        public IntVector star_rewards;
        public IntVector elite_star_rewards;
        public RpcDataVector<GStageChallengeLetter> challenge_letters;  //一战到底榜上榜情况
        public int stage_point;
        public int not_draw_reward_item;

        public GStageInfo()
        {
            passed_stages = new RpcDataVector<Stage>();
            unlocked_hide_stages = new IntVector();
            stars = 0;
            elite_stars = 0;
            star_rewards = new IntVector();
            elite_star_rewards = new IntVector();
            challenge_letters = new RpcDataVector<GStageChallengeLetter>();
            stage_point = 0;
            not_draw_reward_item = 0;
        }

        public override object Clone()
        {
            GStageInfo o = new GStageInfo();
            o.passed_stages = (RpcDataVector<Stage>) passed_stages.Clone();
            o.unlocked_hide_stages = (IntVector) unlocked_hide_stages.Clone();
            o.stars = stars;
            o.elite_stars = elite_stars;
            o.star_rewards = (IntVector) star_rewards.Clone();
            o.elite_star_rewards = (IntVector) elite_star_rewards.Clone();
            o.challenge_letters = (RpcDataVector<GStageChallengeLetter>) challenge_letters.Clone();
            o.stage_point = stage_point;
            o.not_draw_reward_item = not_draw_reward_item;
            return o;
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(passed_stages);
            os.marshal(unlocked_hide_stages);
            os.marshal(stars);
            os.marshal(elite_stars);
            os.marshal(star_rewards);
            os.marshal(elite_star_rewards);
            os.marshal(challenge_letters);
            os.marshal(stage_point);
            os.marshal(not_draw_reward_item);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(passed_stages);
            os.unmarshal(unlocked_hide_stages);
            // stars and elite_stars are read between the two collection groups, matching their
            // position in marshal. Reading all the ints first would desynchronize the stream.
            stars = os.unmarshal_int();
            elite_stars = os.unmarshal_int();
            os.unmarshal(star_rewards);
            os.unmarshal(elite_star_rewards);
            os.unmarshal(challenge_letters);
            // stage_point and not_draw_reward_item are the last two ints and are read only after
            // challenge_letters has been consumed in full.
            stage_point = os.unmarshal_int();
            not_draw_reward_item = os.unmarshal_int();
            return os;
        }
    }
}
