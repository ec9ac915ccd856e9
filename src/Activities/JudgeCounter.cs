/*
 * Turns a timing gap into a grade and then a judge type. It counts that type in one of six slots
 * and plays the type's judgement effect.
 */
using DanceGame;

namespace Activities
{
    internal class JudgeCounter
    {
        // 动画时间
        private const float AnimationSeconds = 0.3f;

        private int _hitUiDisplayPos;

        private readonly int[] _judgeCounts = new int[6];

        public JudgeCounter()
        {
            
        }

        public void Judge(float gapSeconds)
        {
            JudgeGrade grade = MBVosPanel.GetVosGrade(gapSeconds);
            JudgeType judgedType = MBVosPanel.GetJudgeType(grade);
            _judgeCounts[(int)judgedType]++;
            MBVosJudge.Play(judgedType);
        }
    }
}
