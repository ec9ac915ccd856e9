/*
 * Game state for the dancing phase: entering sets the director's leisure state to b and starts the
 * dance, and leaving sets it to c. A progress value is passed on to the director as its countdown.
 */
namespace DanceGame
{
    public class DancingSceneAction : global::App.Layout.GameState
    {
        public int Priority() { return 6; }
        public string Name() { return "StarGameCourse.State.Dancing"; }

        public class DancingSceneContext : global::App.Layout.HostOptions
        {
        }

        public void OnEnter(global::App.Layout.HostOptions g)
        {
            DanceDirector m = DanceDirector.GetInstance();
            m.SetLeisureState(LeisureState.b);
            m.StartDance();
        }

        public void OnLeave(global::App.Layout.HostOptions g)
        {
            DanceDirector.GetInstance().SetLeisureState(LeisureState.c);
        }

        /// <summary>
        /// The value passes unchanged to DanceDirector.SetCountdown.
        /// </summary>
        public void SetProgress(int g)
        {
            DanceDirector.GetInstance().SetCountdown(g);
        }
    }
}
