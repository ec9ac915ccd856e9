/*
 * Holds one ActivityAward as list item data for a list.
 */
namespace ActivityControllers
{

    public class ActivityEntry : DanceGame.ListItemData
    {
        public Activities.ActivityAward activity;

        public ActivityEntry() { }
    }


}
