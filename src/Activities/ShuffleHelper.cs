/*
 * Builds random tile patterns of small integers in two ways. Shuffle clears the array to -1, then
 * FillRange places one run of a single value at a random spot and fills the gaps on each side with
 * shorter runs. Values come from 0 to level - 1, and a run that touches a filled neighbour avoids
 * that neighbour's value. Separately, ApplyRandomRule draws one template of a given tier by
 * weight, and ApplyRule replaces its negative placeholders with distinct random values. A static
 * candidate buffer is shared by all FillRange calls.
 */
namespace Activities
{
    using System;
    using UnityEngine;

    public class ShuffleHelper
    {
        /// <summary>
        /// FillRange refills this buffer on entry and finishes reading it before it recurses, so
        /// nested calls may overwrite it safely. It only ever grows.
        /// </summary>
        private static int[] candidates = null;
        private static ShuffleRule[] rules;

        /// <summary>
        /// Builds 31 rules: entries 0 to 22 have five-slot templates in tiers 1 to 5, and entries
        /// 23 to 30 have four-slot templates in tiers 1 to 3. Within a template, equal negatives
        /// end up as one value and different negatives as different values.
        /// </summary>
        static ShuffleHelper()
        {
            ShuffleRule[] table = new ShuffleRule[0x1f];
            ShuffleRule rule = new ShuffleRule {
                Tier = 1,
                Weight = 1f,
                Template = new int[] { -1, -1, -1, -1, -1 }
            };
            table[0] = rule;
            rule = new ShuffleRule {
                Tier = 2,
                Weight = 0.5f,
                Template = new int[] { -1, -1, -1, -1, -2 }
            };
            table[1] = rule;
            rule = new ShuffleRule {
                Tier = 2,
                Weight = 0.5f,
                Template = new int[] { -2, -1, -1, -1, -1 }
            };
            table[2] = rule;
            rule = new ShuffleRule {
                Tier = 3,
                Weight = 0.1f,
                Template = new int[] { -1, -1, -1, -2, -3 }
            };
            table[3] = rule;
            rule = new ShuffleRule {
                Tier = 3,
                Weight = 0.1f,
                Template = new int[] { -2, -1, -1, -1, -3 }
            };
            table[4] = rule;
            rule = new ShuffleRule {
                Tier = 3,
                Weight = 0.1f,
                Template = new int[] { -2, -3, -1, -1, -1 }
            };
            table[5] = rule;
            rule = new ShuffleRule {
                Tier = 3,
                Weight = 0.1f,
                Template = new int[] { -2, -2, -1, -1, -1 }
            };
            table[6] = rule;
            rule = new ShuffleRule {
                Tier = 3,
                Weight = 0.1f,
                Template = new int[] { -1, -1, -1, -2, -2 }
            };
            table[7] = rule;
            rule = new ShuffleRule {
                Tier = 4,
                Weight = 0.1f,
                Template = new int[] { -1, -1, -2, -3, -4 }
            };
            table[8] = rule;
            rule = new ShuffleRule {
                Tier = 4,
                Weight = 0.1f,
                Template = new int[] { -1, -1, -2, -2, -3 }
            };
            table[9] = rule;
            rule = new ShuffleRule {
                Tier = 4,
                Weight = 0.1f,
                Template = new int[] { -1, -1, -2, -3, -3 }
            };
            table[10] = rule;
            rule = new ShuffleRule {
                Tier = 4,
                Weight = 0.1f,
                Template = new int[] { -2, -3, -4, -1, -1 }
            };
            table[11] = rule;
            rule = new ShuffleRule {
                Tier = 4,
                Weight = 0.1f,
                Template = new int[] { -2, -2, -3, -1, -1 }
            };
            table[12] = rule;
            rule = new ShuffleRule {
                Tier = 4,
                Weight = 0.1f,
                Template = new int[] { -2, -3, -3, -1, -1 }
            };
            table[13] = rule;
            rule = new ShuffleRule {
                Tier = 4,
                Weight = 0.1f,
                Template = new int[] { -2, -3, -1, -1, -4 }
            };
            table[14] = rule;
            rule = new ShuffleRule {
                Tier = 4,
                Weight = 0.1f,
                Template = new int[] { -2, -2, -1, -1, -3 }
            };
            table[15] = rule;
            rule = new ShuffleRule {
                Tier = 4,
                Weight = 0.1f,
                Template = new int[] { -2, -1, -1, -3, -4 }
            };
            table[0x10] = rule;
            rule = new ShuffleRule {
                Tier = 4,
                Weight = 0.1f,
                Template = new int[] { -2, -1, -1, -3, -3 }
            };
            table[0x11] = rule;
            rule = new ShuffleRule {
                Tier = 5,
                Weight = 0.1f,
                Template = new int[] { -1, -2, -3, -4, -5 }
            };
            table[0x12] = rule;
            rule = new ShuffleRule {
                Tier = 5,
                Weight = 0.1f,
                Template = new int[] { -1, -2, -1, -3, -4 }
            };
            table[0x13] = rule;
            rule = new ShuffleRule {
                Tier = 5,
                Weight = 0.1f,
                Template = new int[] { -1, -2, -3, -1, -4 }
            };
            table[20] = rule;
            rule = new ShuffleRule {
                Tier = 5,
                Weight = 0.1f,
                Template = new int[] { -1, -2, -3, -4, -1 }
            };
            table[0x15] = rule;
            rule = new ShuffleRule {
                Tier = 5,
                Weight = 0.1f,
                Template = new int[] { -1, -2, -1, -3, -1 }
            };
            table[0x16] = rule;
            rule = new ShuffleRule {
                Tier = 1,
                Weight = 0.1f,
                Template = new int[] { -1, -1, -1, -1 }
            };
            table[0x17] = rule;
            rule = new ShuffleRule {
                Tier = 2,
                Weight = 0.1f,
                Template = new int[] { -1, -1, -1, -2 }
            };
            table[0x18] = rule;
            rule = new ShuffleRule {
                Tier = 2,
                Weight = 0.1f,
                Template = new int[] { -2, -1, -1, -1 }
            };
            table[0x19] = rule;
            rule = new ShuffleRule {
                Tier = 3,
                Weight = 0.1f,
                Template = new int[] { -2, -1, -1, -2 }
            };
            table[0x1a] = rule;
            rule = new ShuffleRule {
                Tier = 3,
                Weight = 0.1f,
                Template = new int[] { -1, -1, -2, -2 }
            };
            table[0x1b] = rule;
            rule = new ShuffleRule {
                Tier = 3,
                Weight = 0.1f,
                Template = new int[] { -2, -1, -1, -3 }
            };
            table[0x1c] = rule;
            rule = new ShuffleRule {
                Tier = 3,
                Weight = 0.1f,
                Template = new int[] { -1, -1, -2, -3 }
            };
            table[0x1d] = rule;
            rule = new ShuffleRule {
                Tier = 3,
                Weight = 0.1f,
                Template = new int[] { -2, -3, -1, -1 }
            };
            table[30] = rule;
            rules = table;
        }

        public static void Shuffle(int[] tiles, int start, int end, int level)
        {
            Shuffle(tiles, start, end, level, null);
        }

        /// <summary>
        /// Clears the whole array, then clamps n = end - start + 1 into the range 1 to end and
        /// fills positions 0 to end - 1; positions from end onward stay -1. For example, start 2
        /// and end 6 give n = 5 over six positions (slack 1), while start 0 and end 6 give n = 7,
        /// clamped to 6, so one run covers 0 to 5.
        /// </summary>
        public static void Shuffle(int[] tiles, int start, int end, int level, int[] prohibit_ids)
        {
            for (int i = 0; i < tiles.Length; i++)
            {
                tiles[i] = -1;
            }
            int n = (end - start) + 1;
            if (n < 1)
            {
                n = 1;
            }
            else if (n > end)
            {
                n = end;
            }
            FillRange(tiles, 0, end - 1, n, level, prohibit_ids);
        }

        private static void FillRange(int[] tiles, int left, int right, int length, int level)
        {
            FillRange(tiles, left, right, length, level, null);
        }

        /// <summary>
        /// Writes one run of `length` copies of a chosen value inside [left, right], then recurses
        /// into the untouched gaps. It returns without writing when the range is empty or shorter
        /// than length.
        /// </summary>
        private static void FillRange(int[] tiles, int left, int right, int length, int level, int[] prohibit_ids)
        {
            if (left > right)
            {
                return;
            }
            int span = (right - left) + 1;
            int slack = span - length;
            int last = level - 1;
            if (slack < 0)
            {
                return;
            }
            if ((candidates == null) || (candidates.Length < level))
            {
                candidates = new int[level];
            }
            for (int i = 0; i < level; i++)
            {
                candidates[i] = i;
            }
            // The run's start is rounded from a random share of the slack; with span 5 and length
            // 3 (slack 2), r below 0.25 gives 0, below 0.75 gives 1, and otherwise 2.
            int offset = (int) ((UnityEngine.Random.value * slack) + 0.5f);
            // When the run starts at the left edge next to a filled tile, that tile's value is
            // swapped to the end of the live candidates and dropped by shrinking last.
            if ((offset == 0) && ((left > 0) && (tiles[left - 1] >= 0)))
            {
                for (int c = 0; c <= last; c++)
                {
                    if (candidates[c] == tiles[left - 1])
                    {
                        candidates[c] = candidates[last];
                        last--;
                        break;
                    }
                }
            }
            // The same exclusion applies when the run ends at the right edge and the tile after it
            // is already filled.
            if ((((left + offset) + length) - 1 == right) && ((right < (tiles.Length - 1)) && (tiles[(left + offset) + length] >= 0)))
            {
                for (int c = 0; c <= last; c++)
                {
                    if (candidates[c] == tiles[(left + offset) + length])
                    {
                        candidates[c] = candidates[last];
                        last--;
                        break;
                    }
                }
            }
            // (int)(r * last + 0.5) gives 0 to last, with the two ends half as likely; for last =
            // 2, r below 0.25 picks index 0, below 0.75 index 1, and otherwise index 2.
            int chosen = candidates[(int) ((UnityEngine.Random.value * last) + 0.5f)];
            // Each id in prohibit_ids that is still a live candidate replaces the chosen value.
            // After a match the search stops when Random.value exceeds 0.25, otherwise later ids
            // may replace it again. Recursive calls pass no ids, so this affects only the first
            // run.
            if ((prohibit_ids != null) && (prohibit_ids.Length > 0))
            {
                for (int p = 0; p < prohibit_ids.Length; p++)
                {
                    for (int c = 0; c <= last; c++)
                    {
                        if (prohibit_ids[p] == candidates[c])
                        {
                            chosen = candidates[c];
                            if (UnityEngine.Random.value > 0.25)
                            {
                                p = prohibit_ids.Length;
                            }
                            break;
                        }
                    }
                }
            }
            for (int j = 0; j < length; j++)
            {
                tiles[(left + j) + offset] = chosen;
            }
            int blockStart = left + offset;
            int blockEnd = ((left + offset) + length) - 1;
            // The left gap gets a run of 1 to min(length, gap) for r below 1, so runs never grow
            // longer than their parent; for example, gap 4 with length 3 and r = 0.5 gives
            // (int)2.5 = 2.
            if (blockStart > left)
            {
                int leftLength = Mathf.Min(length, blockStart - left);
                leftLength = (int) ((UnityEngine.Random.value * leftLength) + 1f);
                if (leftLength > length)
                {
                    leftLength = length;
                }
                FillRange(tiles, left, blockStart - 1, leftLength, level);
            }
            // The right gap is handled the same way, measured from blockEnd.
            if (blockEnd < right)
            {
                int rightLength = Mathf.Min(length, right - blockEnd);
                rightLength = (int) ((UnityEngine.Random.value * rightLength) + 1f);
                if (rightLength > length)
                {
                    rightLength = length;
                }
                FillRange(tiles, blockEnd + 1, right, rightLength, level);
            }
        }

        /// <summary>
        /// Builds cumulative weights over rules whose Tier equals level. For level 2 the thresholds
        /// are 0.5, 1.0, 1.1 and 1.2, so a roll of r * 1.2 = 0.7 picks table[2]. When no rule
        /// matches, tiles stay unchanged.
        /// </summary>
        private static void ApplyRandomRule(int[] tiles, int level)
        {
            float[] thresholds = new float[rules.Length];
            int[] ruleIndices = new int[rules.Length];
            int count = 0;
            float total = 0f;
            for (int i = 0; i < rules.Length; i++)
            {
                if (rules[i].Tier == level)
                {
                    thresholds[count] = total + rules[i].Weight;
                    ruleIndices[count] = i;
                    total = thresholds[count];
                    count++;
                }
            }
            if (count > 0)
            {
                float roll = UnityEngine.Random.value * total;
                for (int j = 0; j < count; j++)
                {
                    if (roll <= thresholds[j])
                    {
                        ApplyRule(tiles, rules[ruleIndices[j]]);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// tiles.Length must not exceed the template's length. Each placeholder, met first at
        /// position j, is replaced everywhere from j onward by a value drawn without replacement
        /// from 0 to length - 1. For example, {-2,-1,-1,-1,-1} might become {3,0,0,0,0}.
        /// </summary>
        private static void ApplyRule(int[] tiles, ShuffleRule cell)
        {
            int length = tiles.Length;
            if (length != 0)
            {
                int[] pool = new int[length];
                for (int i = 0; i < length; i++)
                {
                    pool[i] = i;
                    tiles[i] = cell.Template[i];
                }
                int remaining = length;
                for (int j = 0; j < length; j++)
                {
                    // Positions already replaced hold values of 0 or more, so only the first
                    // occurrence of each placeholder triggers a draw.
                    if (tiles[j] < 0)
                    {
                        int pick = (int) (UnityEngine.Random.value * remaining);
                        for (int k = j; k < length; k++)
                        {
                            if (tiles[k] == cell.Template[j])
                            {
                                tiles[k] = pool[pick];
                            }
                        }
                        // Moves the last live pool value into the used slot so the same value
                        // cannot be drawn again.
                        pool[pick] = pool[remaining - 1];
                        remaining--;
                    }
                }
            }
        }

        /// <summary>
        /// Tier is matched against the level passed to ApplyRandomRule, and Weight is the rule's
        /// relative chance among rules of that tier.
        /// </summary>
        public class ShuffleRule
        {
            public int Tier;
            public int[] Template;
            public float Weight;
        }
    }
}
