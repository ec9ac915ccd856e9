/*
 * Converts between second counts, Unix timestamps and display strings. SplitDuration peels off
 * days, hours and minutes recursively, and FormatCountdown turns those parts into a countdown text
 * of the two largest units; FormatDuration builds its own string using unit names from the item
 * bag config.
 */
using UnityEngine;

namespace App.Layout
{
  internal static class TimeFormatter
  {
    private const int SecondsPerMinute = 60;
    private const int SecondsPerHour = 3600;
    private const int SecondsPerDay = 86400;

    /// <summary>
    /// Each call fills only the largest nonzero unit and recurses on the rest, so units never
    /// reached keep their incoming values and callers must start them at zero. For 90061: days 1,
    /// then 3661 gives hours 1, 61 gives minutes 1, and secs 1. A negative input yields no whole
    /// units and lands entirely in secs.
    /// </summary>
    public static void SplitDuration(int seconds, ref int days, ref int hours, ref int minutes, ref int secs)
    {
      int num1 = seconds / TimeFormatter.SecondsPerDay;
      int num2 = seconds / TimeFormatter.SecondsPerHour;
      int num3 = seconds / TimeFormatter.SecondsPerMinute;
      if (num1 > 0)
      {
        days = num1;
        seconds -= num1 * TimeFormatter.SecondsPerDay;
        TimeFormatter.SplitDuration(seconds, ref days, ref hours, ref minutes, ref secs);
      }
      else if (num2 > 0)
      {
        hours = num2;
        seconds -= num2 * TimeFormatter.SecondsPerHour;
        TimeFormatter.SplitDuration(seconds, ref days, ref hours, ref minutes, ref secs);
      }
      else if (num3 > 0)
      {
        minutes = num3;
        seconds -= num3 * TimeFormatter.SecondsPerMinute;
        TimeFormatter.SplitDuration(seconds, ref days, ref hours, ref minutes, ref secs);
      }
      else
        secs = seconds;
    }

    public static System.DateTime FromUnixTime(int seconds)
    {
      // The epoch value has an unspecified kind, which ToLocalTime treats as UTC before converting
      // to local time.
      return new System.DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(seconds).ToLocalTime();
    }

    public static int ToUnixTime(System.DateTime time)
    {
      // An input of unspecified kind is treated as local time; any fractional second is cut off by
      // the int cast.
      return (int) (time.ToUniversalTime() - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
    }

    public static string FormatCountdown(int endTime, int now, string noTimeText, string dayUnit, string hourUnit, string minuteUnit, string secondUnit, string finishedText, ref bool finished)
    {
      string str;
      // An endTime of 0 means no end time is set.
      if (endTime == 0)
      {
        str = noTimeText;
      }
      else
      {
        int num1 = endTime - now;
        int num2 = 0;
        int ch = num2;
        int cn = num2;
        int co = num2;
        int @do = num2;
        TimeFormatter.SplitDuration(num1, ref ch, ref cn, ref co, ref @do);
        // Only the two largest units are shown: 3725 seconds left gives "01" hours and "02"
        // minutes, and the seconds are dropped.
        if (ch > 0)
          str = ch.ToString() + dayUnit + cn.ToString("D02") + hourUnit;
        else if (cn > 0)
        {
          str = cn.ToString("D02") + hourUnit + co.ToString("D02") + minuteUnit;
        }
        else
        {
          // Zero or negative remaining time reaches this branch, since SplitDuration leaves
          // minutes at 0 and puts a negative rest in seconds. finished is only ever set to true
          // here, never cleared.
          if (co <= 0 && @do <= 0)
          {
            str = finishedText;
            finished = true;
          }
          else
          {
            co = co < 0 ? 0 : co;
            str = co.ToString("D02") + minuteUnit + @do.ToString("D02") + secondUnit;
          }
        }
      }
      return str;
    }

    public static string FormatDuration(int seconds)
    {
      Metadata.ItemBagConfig itemBagConfig = Metadata.Config.Item<Metadata.ItemBagConfig>();
      if (itemBagConfig == null)
        return string.Empty;
      // Built from seconds upward, each larger unit prepended only when its total is nonzero: 3661
      // gives "01" hour, "01" minute, "01" second with no day part, while 3601 keeps a "00" minute
      // between hour and second.
      string str = (seconds % TimeFormatter.SecondsPerMinute).ToString("D2") + itemBagConfig.second;
      int num1 = seconds / TimeFormatter.SecondsPerMinute;
      if (num1 != 0)
        str = (num1 % 60).ToString("D2") + itemBagConfig.minute + str;
      int num2 = num1 / 60;
      if (num2 != 0)
        str = (num2 % 24).ToString("D2") + itemBagConfig.hour + str;
      int num3 = num2 / 24;
      if (num3 != 0)
        str = num3.ToString() + itemBagConfig.day + str;
      return str;
    }
  }
}
