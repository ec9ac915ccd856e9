/*
 * Counts how many judgement records each 768-tick span of the chart should get, matching the
 * records the judges produce. A short mark adds one to its span. A long mark adds one for each
 * 24-tick step from its start to its end, inclusive. Notes whose Bounds is true are skipped.
 */
using System.Collections.Generic;
using App.Layout;

namespace Activities
{
    class MeasureIndexer : VerifySectionCounter
    {
        public MeasureIndexer(IEnumerable<HitNote> members)
        {
            DebugLog.Assert(null != members);

            VerifyValues = _GetThreshold(members);
            JudgeCounts = new int[VerifyValues.Length];
        }

        private int[] _GetThreshold(IEnumerable<HitNote> groups)
        {
            int minilogic = HoldNoteJudge.TickInterval();
            List<int> list = new List<int>();
            foreach (HitNote group in groups)
            {
                if (group.Bounds())
                {
                    continue;
                }

                foreach (HitMark member in group.Children())
                {
                    int logicalTime = member.GetPosition();
                    if (!member.IsLong())
                    {
                        IncrementAt(list, Judge(logicalTime));

                        continue;
                    }
                    int bitOffset = member.GetLength();
                    // For example, start 700 with length 96 gives steps 700, 724 and 748 in span
                    // 0, and 772 and 796 in span 1.
                    for (int i = logicalTime; i <= logicalTime + bitOffset; i += minilogic)
                    {
                        IncrementAt(list, Judge(i));
                    }
                }
            }
            return list.ToArray();
        }

        public static int Judge(int logicalTime)
        {
            const int span = 768;
            return logicalTime / span;
        }
    }
}
