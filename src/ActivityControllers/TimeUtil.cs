/*
 * Converts fixed-width digit strings and Unix second counts into DateTime values.
 */
using System;

namespace ActivityControllers
{
    internal static class TimeUtil
    {
        /// <summary>
        /// Reads a yyyyMMddHHmmss prefix of fixed-width fields. Each field is parsed only if the
        /// string is long enough to hold it, and missing time fields stay zero, so an eight-digit
        /// string gives midnight of that day.
        /// </summary>
        public static DateTime ParseTimestamp(string time)
        {
            int year = 0;
            int month = 0;
            int day = 0;
            int hour = 0;
            int min = 0;
            int ss = 0;
            if (time.Length >= 4)
            {
                year = int.Parse(time.Substring(0, 4));
            }
            if (time.Length >= 6)
            {
                month = int.Parse(time.Substring(4, 2));
            }
            if (time.Length >= 8)
            {
                day = int.Parse(time.Substring(6, 2));
            }
            if (time.Length >= 10)
            {
                hour = int.Parse(time.Substring(8, 2));
            }
            if (time.Length >= 12)
            {
                min = int.Parse(time.Substring(10, 2));
            }
            if (time.Length >= 14)
            {
                ss = int.Parse(time.Substring(12, 2));
            }
            DateTime result = new DateTime(year, month, day, hour, min, ss);
            return result;
        }

        public static DateTime FromUnixSeconds(long seconds)
        {
            TimeSpan timeSpan = TimeSpan.FromSeconds((double)seconds);
            // Adds the seconds to the UTC epoch, then converts to the machine's local time zone;
            // 86400 gives exactly one day after the epoch in UTC before conversion.
            return (TimeUtil.epoch + timeSpan).ToLocalTime();
        }

        private static DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    }
}
