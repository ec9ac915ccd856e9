/*
 * A static constructor builds, once, a table that maps item type ids to lists of type ids, plus a
 * short list of base types. Keys 0 through 100 all exist, most with an empty list; only 1 to 8, 33
 * and 34 are filled.
 */
using System.Collections.Generic;

namespace Gameplay {
    internal static class ItemCompatibilityTable {
        /// <summary>
        /// Each filled list contains its own key, and the relation is not symmetric: 33 lists 2 but
        /// 34 does not, and 2 lists 33 but not 34. Indexing a key outside 0–100 throws
        /// KeyNotFoundException.
        /// </summary>
        public static Dictionary<int, List<int>> CompatibilityMap;

        public static List<int> BaseItemTypes;
        static ItemCompatibilityTable() {
            CompatibilityMap = new Dictionary<int, List<int>>();
            BaseItemTypes = new List<int>();

            // Filled first so every id up to 100 yields a list; the assignments below replace the
            // lists for the populated keys.
            for (int i = 0; i < 101; i++) {
                CompatibilityMap[i] = new List<int>();
            }
            List<int> list = new List<int>();
            list.Add(2);
            list.Add(3);
            list.Add(4);
            list.Add(7);
            list.Add(8);
            list.Add(6);
            list.Add(33);
            list.Add(34);
            CompatibilityMap[6] = list;

            list = new List<int>();
            list.Add(2);
            list.Add(3);
            list.Add(7);
            list.Add(8);
            list.Add(6);
            list.Add(33);
            list.Add(34);
            CompatibilityMap[7] = list;



            list = new List<int>();
            list.Add(3);
            list.Add(4);
            list.Add(7);
            list.Add(8);
            list.Add(6);
            list.Add(33);
            list.Add(34);
            CompatibilityMap[8] = list;
            list = new List<int>();
            list.Add(1);
            CompatibilityMap[1] = list;
            list = new List<int>();
            list.Add(5);
            list.Add(33);
            list.Add(34);
            CompatibilityMap[5] = list;
            list = new List<int>();
            list.Add(2);
            list.Add(7);
            list.Add(6);
            list.Add(33);
            CompatibilityMap[2] = list;
            list = new List<int>();
            list.Add(3);
            list.Add(7);
            list.Add(8);
            list.Add(6);
            list.Add(33);
            list.Add(34);
            CompatibilityMap[3] = list;
            list = new List<int>();
            list.Add(4);
            list.Add(8);
            list.Add(6);
            list.Add(33);
            list.Add(34);
            CompatibilityMap[4] = list;
            list = new List<int>();
            list.Add(33);
            list.Add(4);
            list.Add(8);
            list.Add(3);
            list.Add(7);
            list.Add(5);
            list.Add(2);
            list.Add(34);
            list.Add(6);
            CompatibilityMap[33] = list;
            list = new List<int>();
            list.Add(33);
            list.Add(4);
            list.Add(8);
            list.Add(3);
            list.Add(7);
            list.Add(5);
            list.Add(34);
            list.Add(6);
            CompatibilityMap[34] = list;

            // Kept in insertion order 2, 1, 3, 4, 5.
            BaseItemTypes.Add(2);
            BaseItemTypes.Add(1);
            BaseItemTypes.Add(3);
            BaseItemTypes.Add(4);
            BaseItemTypes.Add(5);
        }


    }
}
