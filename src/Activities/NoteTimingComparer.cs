/*
 * Sorts chart objects in ascending order of their GetPosition values.
 */
namespace Activities
{
    internal class NoteTimingComparer : System.Collections.Generic.IComparer<ChartObject>
    {
        public int Compare(ChartObject h, ChartObject i)
        {
            return h.GetPosition().CompareTo(i.GetPosition());
        }
    }
}
