/*
 * Row data for an activity list entry: two award entries and a text label.
 */
namespace ActivityControllers
{
    public class ActivityItemData: global::DanceGame.ListItemData
    {
        public global::Activities.AwardEntry primaryTab;
        public global::Activities.AwardEntry secondaryTab;
        public string label;
    }
}
