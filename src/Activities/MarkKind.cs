/*
 * Mark kinds numbered -1 to 3, with None2 as -1.
 */
namespace Activities
{
    public enum MarkKind
    {
        None2 = -1,
        c,
        Soft,
        Hard,
        Aeration
    }
}
