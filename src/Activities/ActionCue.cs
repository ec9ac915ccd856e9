/*
 * Declares a cue: start tick, clip name and length in beats.
 */
namespace Activities
{
    public interface ActionCue
    {
        int GetStartTick();

        string GetClipName();

        int GetActionBeat();
    }
}
