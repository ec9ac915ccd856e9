/*
 * Counts judgements per verify section and checks them against target values. An index outside the
 * arrays is ignored by Judge, reported invalid, fails IsPassed and yields 0 as its verify value.
 */
using System.Collections.Generic;

using App.Layout;

namespace Activities
{
    internal class VerifySectionCounter
    {
        protected int[] VerifyValues;
        protected int[] JudgeCounts;

        public void Judge(int idxVerifySection)
        {
            if (idxVerifySection >= 0 && idxVerifySection < JudgeCounts.Length)
            {
                JudgeCounts[idxVerifySection]++;
                DebugLog.Log(VerifyValues[idxVerifySection] >= JudgeCounts[idxVerifySection], "verifyData= {0}, judgeCount={1}, idxVerifySection={2}", VerifyValues[idxVerifySection], JudgeCounts[idxVerifySection], idxVerifySection);
            }
        }

        public bool IsValidIndex(int idxVerifySection)
        {
            return idxVerifySection >= 0 && idxVerifySection < JudgeCounts.Length;
        }

        /// <summary>
        /// Passes only on an exact match, so a section whose count went past its target fails.
        /// </summary>
        public bool IsPassed(int idxVerifySection)
        {
            if (!this.IsValidIndex(idxVerifySection))
                return false;
            return JudgeCounts[idxVerifySection] == VerifyValues[idxVerifySection];
        }

        public int GetVerifyValue(int idxVerifySection)
        {
            if (this.IsValidIndex(idxVerifySection))
                return VerifyValues[idxVerifySection];
            return 0;
        }

        /// <summary>
        /// First pads the list with zeros up to index. For an empty list and index 2, three zeros
        /// are added and counts[2] becomes 1.
        /// </summary>
        protected void IncrementAt(List<int> counts, int index)
        {
            int missing = index + 1 - counts.Count;
            if (missing > 0)
                counts.AddRange(new int[missing]);
            counts[index]++;
        }
    }
}
