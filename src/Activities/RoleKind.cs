/*
 * Two role kinds, numbered 0 and 1.
 */
namespace Activities
{
    public enum RoleKind
    {
        kSeat,
        c
    }
}
