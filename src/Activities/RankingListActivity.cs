/*
 * Defines two activity types. One has no behaviour beyond ActivityAward. The other tracks
 * per-chapter stage rewards in a 64-bit mask set from server notifies and replies. Its state
 * becomes Completed when a chapter meets a condition whose mask bit is still clear.
 */
using System.Collections.Generic;
using Metadata;
using LANRAREL;
using UnityEngine;
using Gameplay;

namespace Activities
{
    /// <summary>
    /// Adds nothing to ActivityAward; CreateActivity uses it for ranking-list templates.
    /// </summary>
    public class RankingListActivity : ActivityAward
    {
    }

    public class SceneAwardActivity : ActivityAward
    {
        /// <summary>
        /// Two bits per chapter: bit (chapter-1)*2 for pass type 1 and the next bit for pass type
        /// 2. Example: chapter 3, pass type 2 is bit 5.
        /// </summary>
        private long obtainMask;

        public SceneAwardActivity()
        {
        }
        /// <summary>
        /// Type 3525 replaces the whole mask. A successful 3524 reply sets one bit. Callback and
        /// the award-status event fire for every command offered, handled or not, but only these
        /// two types return true.
        /// </summary>
        public override bool HandleCommand(LANRAREL.Command command)
        {
            bool result = false;
            switch (command.type)
            {
            case 3525:
                StageObtainRmoneyRewardInfoNotify stageObtainRmoneyRewardInfoNotify = command as StageObtainRmoneyRewardInfoNotify; 
                obtainMask = stageObtainRmoneyRewardInfoNotify.stage_reward_obtain_mask;
                result = true;
                break;
            case 3524:
                StageObtainRmoneyReward_Re stageObtainRmoneyReward_Re = command as StageObtainRmoneyReward_Re;
                if (stageObtainRmoneyReward_Re.retcode == 0)
                {
                    // The sum is masked with 63 before shifting, keeping the shift within a long's
                    // 64 bits. Chapters past 32 would wrap onto low bits.
                    obtainMask |= 1L << ((stageObtainRmoneyReward_Re.chapterid - 1) * 2 + (stageObtainRmoneyReward_Re.passtype - 1) & 63);
                }
                result = true;
                break;
            }
            if (Callback != null)
            {
                Callback();
            }
            ActivityManager.GetInstance().RaiseAwardStatusChanged();
            return result;
        }

        /// <summary>
        /// Tests the even (pass type 1) bit for the chapter. Despite the name, it only reads the
        /// mask.
        /// </summary>
        public bool SetInfoId(int chapterId)
        {
            return 0L != (obtainMask & 1L << (chapterId - 1) * 2);
        }

        /// <summary>
        /// Tests the odd (pass type 2) bit for the chapter.
        /// </summary>
        public bool IsChapterRewardObtained(int chapterId)
        {
            return 0L != (obtainMask & 1L << (chapterId - 1) * 2 + 1);
        }

        /// <summary>
        /// Completed if any chapter has all its sub-stages cleared with its first bit clear, or has
        /// equal badge-weight sums for the two flag settings with its second bit clear. Otherwise
        /// None, which is also the result when Template is not a SceneAwardActivityTemplate.
        /// </summary>
        public override AwardEntry.AwardState GetState()
        {
            SceneAwardActivityTemplate sceneAwardActivityTemplate = Template as SceneAwardActivityTemplate;
            if (sceneAwardActivityTemplate != null)
            {
            	StageTemplate stageTemplate = Metadata.Template.GetValue(sceneAwardActivityTemplate.stage_id) as StageTemplate;
                using (IEnumerator<ChapterTemplate> enumerator = ((IEnumerable<ChapterTemplate>)stageTemplate.chapters).GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ChapterTemplate chapterTemplate = enumerator.Current;
                        if (StageManager.GetInstance().AreSubStagesCleared(chapterTemplate.id, false) && !this.SetInfoId(chapterTemplate.id))
                        {
                            return AwardEntry.AwardState.Completed;
                        }
                        if (StageManager.GetInstance().SumBadgeWeights(chapterTemplate.id, true, false) == StageManager.GetInstance().SumBadgeWeights(chapterTemplate.id, false, false) && !this.IsChapterRewardObtained(chapterTemplate.id))
                        {
                            return AwardEntry.AwardState.Completed;
                        }
                    }
                }
            }
            return AwardEntry.AwardState.None;
        }
    }
}
