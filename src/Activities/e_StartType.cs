/*
 * A start type with one value, GuessEntering, numbered 0.
 */
namespace Activities
{
    public enum e_StartType
    {
        GuessEntering
    }
}
