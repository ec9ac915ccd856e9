/*
 * Two unlock conditions, numbered 0 and 1.
 */
namespace Activities
{
    public enum StageUnlockCondition
    {
        a,
        b
    }
}
