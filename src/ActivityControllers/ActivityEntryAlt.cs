/*
 * Holds one AwardEntry as list item data for a list.
 */
namespace ActivityControllers
{

    public class ActivityEntryAlt : DanceGame.ListItemData
    {
        public Activities.AwardEntry activityAlt;
        public ActivityEntryAlt() { }
    }
}
