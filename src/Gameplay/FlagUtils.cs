/*
 * Small integer tests used as slot and bit-flag checks.
 */
namespace Gameplay {
    internal static class FlagUtils {


        /// <summary>
        /// True only for 0, 4, 6 and 7; anything outside 0–7 is false.
        /// </summary>
        public static bool IsSpecialSlot(int k) {
            if (k > 7 || k < 0) {
                return false;
            }

            if (k == 0 || k == 4 || k == 6 || k == 7) {
                return true;
            }

            return false;
        }

        public static bool IsPositive(int k) {
            return k > 0;
        }

        /// <summary>
        /// Bit tests: for 6, flags 4 and 2 are set and flag 1 is not.
        /// </summary>
        public static bool HasFlag4(int k) {
            return (k & 4) > 0;
        }

        public static bool HasFlag2(int k) {
            return (k & 2) > 0;
        }

        public static bool HasFlag1(int k) {
            return (k & 1) > 0;
        }

    }
}
