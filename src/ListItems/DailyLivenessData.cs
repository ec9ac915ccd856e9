/*
 * Wraps one schedule entry as row data for the daily activity list.
 */
using Activities;
using DanceGame;

namespace ListItems
{
    public class DailyLivenessData : ListItemData
    {
        public OnlineSchedule.ScheduleEntry Record;

        public DailyLivenessData(OnlineSchedule.ScheduleEntry entry)
        {
            this.Record = entry;
        }
    }
}
