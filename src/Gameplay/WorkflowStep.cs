/*
 * Defines a single-action task that turns the initiator toward the acceptor when there is one,
 * then moves straight to the ending state, and always reports itself as neither runnable nor in
 * progress.
 */
namespace Gameplay
{
    internal class WorkflowStep : SingleActionTask
    {
        public WorkflowStep(Player player, Metadata.Template template, Player target) : base(player, template, target)
        {

        }

        protected override NonDanceActionState GetFirstState()
        {
            // With no acceptor the facing step is skipped, but endHandled is still set.
            if (this.acceptor != null)
            {
                this.initiator.FaceTowards(this.acceptor.GetPosition());
            }

            this.endHandled = true;
            return NonDanceActionState.Ending;
        }
        protected override NonDanceActionState GetSecondState()
        {
            this.isComplete = false;

            // A null or empty end animation name skips the graphic removal.
            if (!ExtendedString.IsNullOrEmpty(this.initiatorEndAnim))
            {
                this.initiator.RemoveGfxByName(this.initiatorEndAnim);
            }

            return NonDanceActionState.Ending;
        }
        protected override NonDanceActionState GetThirdState()
        {
            this.isComplete = false;
            // Cancel returns NonDanceActionState.Finished, while Begin and Continue return NonDanceActionState.Ending.
            return NonDanceActionState.Finished;
        }
        protected override bool IsInProgress()
        {
            return false;
        }

        public override bool CanRun()
        {
            return false;
        }
    }
}
