/*
 * Defines four room-transition actions for a pair of players, each answering three staged hooks
 * with a NonDanceActionState. The ready, setup and switch actions swap in clip names and, for
 * ready and switch, a movement speed from the template in their first stage. Their third stage
 * restores those values only if the applied flag was set. When the initiator is a LocalPlayer, the
 * exit, ready and setup actions send a RoomActionPerform command from their first stage. Exit
 * sends end_action 1, while ready and setup send 0. Exit hides the main menu when either
 * participant is local, and the switch action's second stage shows it again for a local-role
 * initiator.
 */
using ActivityControllers;
using Gameplay;
using App.Layout;
using LANRAREL;
using Metadata;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Exit action whose stages report Ending, Ending, then Finished; IsInProgress and CanRun both
    /// return false.
    /// </summary>
    internal class RoomExitState : InteractionActionBase
    {
        public RoomExitState(Player actor, Template template, Player acceptor) : base(actor, template, acceptor)
        {

        }

        /// <summary>
        /// Marks the end as handled and hides the main menu before announcing the exit. The `as`
        /// casts test the runtime type, so a null or non-local participant skips each branch.
        /// </summary>
        protected override NonDanceActionState GetFirstState()
        {
            this.endHandled = true;
            this.isComplete = false;
            if (this.initiator as LocalPlayer != null || this.acceptor as LocalPlayer != null)
            {
                MainMenuController winnerDeadController = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
                winnerDeadController.SetMenuVisible(false);
            }
            // Only a local initiator sends the command, so the acceptor's side never sends its own
            // end_action.
            if (this.initiator as LocalPlayer != null)
            {
                global::App.Layout.DebugLog.LogFormatted("RoomActionPerform Send!! end_action = 1", new object[0]);
                RoomActionPerform roomActionPerform = new RoomActionPerform();
                roomActionPerform.end_action = 1;
                ProtocolSender.SendCommand(roomActionPerform);
            }
            return NonDanceActionState.Ending;
        }

        /// <summary>
        /// Drops the end-animation effect named by the template; a null or empty name skips the
        /// removal.
        /// </summary>
        protected override NonDanceActionState GetSecondState()
        {
            this.isComplete = false;
            if (!ExtendedString.IsNullOrEmpty(this.initiatorEndAnim))
            {
                this.initiator.RemoveGfxByName(this.initiatorEndAnim);
            }
            return NonDanceActionState.Ending;
        }

        protected override NonDanceActionState GetThirdState()
        {
            this.isComplete = false;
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

    /// <summary>
    /// Ready action: both players get template stand and walk clips plus a shared speed, and the
    /// second stage reports Looping until the third restores them.
    /// </summary>
    internal class RoomReadyState : InteractionActionBase
    {
        private string standClip;

        private string walkClip;

        /// <summary>
        /// The initiator's speed before this action changed it; the third stage writes it back.
        /// </summary>
        private float actorSpeed;

        /// <summary>
        /// The acceptor's speed before this action, restored the same way.
        /// </summary>
        private float acceptorSpeed;

        /// <summary>
        /// Set only by the first stage; if that stage never ran, the third stage leaves both
        /// players untouched.
        /// </summary>
        private bool applied;

        private Vector3 startPosition;

        private Vector3 endPosition;

        public RoomReadyState(Player actor, Template template, Player acceptor) : base(actor, template, acceptor)
        {
        }

        /// <summary>
        /// Each player's current speed must be read before MoveSpeed(vehicleOffset) overwrites it,
        /// or the restore in the third stage would put back vehicleOffset instead.
        /// </summary>
        protected override NonDanceActionState GetFirstState()
        {
            this.isComplete = false;
            this.actorSpeed = this.initiator.MoveSpeed();
            this.initiator.CurrentStandClipName(this.initiatorSecondaryAnim);
            this.initiator.CurrentWalkClipName(this.initiatorTertiaryAnim);
            this.initiator.ExtraClipName(this.initiatorSecondaryEndAnim);
            this.initiator.ExtraClipAltName(this.initiatorTertiaryEndAnim);
            // vehicleOffset is passed as the new speed for both players, so they move at the same
            // rate.
            this.initiator.MoveSpeed(this.vehicleOffset);
            this.acceptorSpeed = this.acceptor.MoveSpeed();
            // The acceptor gets only stand and walk clips; it gets no extra clips, so the third
            // stage does not clear any on it.
            this.acceptor.CurrentStandClipName(this.StandAcceptorAction);
            this.acceptor.CurrentWalkClipName(this.MoveAcceptorAction);
            this.acceptor.MoveSpeed(this.vehicleOffset);
            this.applied = true;
            if (this.initiator as LocalPlayer != null)
            {
                global::App.Layout.DebugLog.LogFormatted("RoomActionPerform Send!! end_action = 0", new object[0]);
                RoomActionPerform roomActionPerform = new RoomActionPerform();
                roomActionPerform.end_action = 0;
                ProtocolSender.SendCommand(roomActionPerform);
            }
            return NonDanceActionState.Running;
        }

        protected override NonDanceActionState GetSecondState()
        {
            this.isComplete = false;
            if (!ExtendedString.IsNullOrEmpty(this.initiatorEndAnim))
            {
                this.initiator.RemoveGfxByName(this.initiatorEndAnim);
            }
            this.initiator.HasBody();
            // Clears the initiator's position-dirty flag once the ready pose is in place.
            this.initiator.PositionDirty(false);
            return NonDanceActionState.Looping;
        }

        /// <summary>
        /// Undoes every change from the first stage: clips reset, speeds returned and both extra
        /// clip names emptied on the initiator.
        /// </summary>
        protected override NonDanceActionState GetThirdState()
        {
            this.isComplete = false;
            if (this.applied)
            {
                this.initiator.ResetStandClip();
                this.initiator.ResetWalkClip();
                this.initiator.MoveSpeed(this.actorSpeed);
                this.initiator.ExtraClipName(string.Empty);
                this.initiator.ExtraClipAltName(string.Empty);
                this.acceptor.ResetStandClip();
                this.acceptor.ResetWalkClip();
                this.acceptor.MoveSpeed(this.acceptorSpeed);
            }
            return NonDanceActionState.Finished;
        }

        public override bool CanRun()
        {
            return true;
        }
    }

    /// <summary>
    /// Setup action: like the ready action but swaps stand clips only, with no walk clip or speed
    /// change.
    /// </summary>
    internal class RoomSetupState : InteractionActionBase
    {
        /// <summary>
        /// Set in the first stage so the third stage resets stand clips only after they were
        /// replaced.
        /// </summary>
        bool applied;

        public RoomSetupState(Player actor, Template template, Player acceptor) : base(actor, template, acceptor)
        {

        }

        /// <summary>
        /// The initiator gets a stand clip and one extra clip, and the acceptor gets a stand clip;
        /// nothing else is saved because nothing else is changed.
        /// </summary>
        protected override NonDanceActionState GetFirstState()
        {
            this.isComplete = false;
            this.initiator.CurrentStandClipName(this.initiatorSecondaryAnim);
            this.initiator.ExtraClipName(this.initiatorSecondaryEndAnim);
            this.acceptor.CurrentStandClipName(this.StandAcceptorAction);
            this.applied = true;
            if (this.initiator as LocalPlayer != null)
            {
                global::App.Layout.DebugLog.LogFormatted("RoomActionPerform Send!! end_action = 1", new object[0]);
                RoomActionPerform roomActionPerform = new RoomActionPerform();
                roomActionPerform.end_action = 0;
                ProtocolSender.SendCommand(roomActionPerform);
            }
            return NonDanceActionState.Running;
        }

        protected override NonDanceActionState GetSecondState()
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~_DonePrepare");
            this.isComplete = false;
            if (!ExtendedString.IsNullOrEmpty(this.initiatorEndAnim))
            {
                this.initiator.RemoveGfxByName(this.initiatorEndAnim);
            }
            this.initiator.HasBody();
            return NonDanceActionState.Looping;
        }

        /// <summary>
        /// Resets exactly what the first stage set: both stand clips and the initiator's extra clip
        /// name.
        /// </summary>
        protected override NonDanceActionState GetThirdState()
        {
            this.isComplete = false;
            if (applied)
            {
                this.initiator.ResetStandClip();
                this.initiator.ExtraClipName(string.Empty);
                this.acceptor.ResetStandClip();
            }
            return NonDanceActionState.Finished;
        }

        public override bool CanRun()
        {
            return true;
        }
    }

    /// <summary>
    /// Switch action on the initiator alone: the same clip and speed swap as the ready action, plus
    /// reopening the main menu.
    /// </summary>
    internal class RoomSwitchState : SingleActionTask
    {
        /// <summary>
        /// Initiator speed captured before vehicleOffset replaces it; written back by the third
        /// stage.
        /// </summary>
        private float savedSpeed;

        private bool applied;

        public RoomSwitchState(Player actor, Template template, Player acceptor) : base(actor, template, acceptor)
        {
        }

        /// <summary>
        /// Unlike the other first stages, this one sends no network command and leaves isComplete
        /// as it was.
        /// </summary>
        protected override NonDanceActionState GetFirstState()
        {
            this.savedSpeed = this.initiator.MoveSpeed();
            this.initiator.CurrentStandClipName(this.initiatorSecondaryAnim);
            this.initiator.CurrentWalkClipName(this.initiatorTertiaryAnim);
            this.initiator.ExtraClipName(this.initiatorSecondaryEndAnim);
            this.initiator.ExtraClipAltName(this.initiatorTertiaryEndAnim);
            this.initiator.MoveSpeed(this.vehicleOffset);
            this.applied = true;
            return NonDanceActionState.Running;
        }

        protected override NonDanceActionState GetSecondState()
        {
            this.isComplete = false;
            this.initiator.PositionDirty(false);
            if (!ExtendedString.IsNullOrEmpty(this.initiatorEndAnim))
            {
                this.initiator.RemoveGfxByName(this.initiatorEndAnim);
            }
            this.initiator.HasBody();
            // Only an initiator whose SceneKind is PlayerRole.Local reopens the main menu, which
            // the exit action hid.
            if (this.initiator.SceneKind() == PlayerRole.Local)
            {
                MainMenuController deadController = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
                deadController.SetMenuVisible(true);
            }
            return NonDanceActionState.Looping;
        }

        /// <summary>
        /// Restores clips and speed only if the first stage applied them; both extra clip names are
        /// emptied.
        /// </summary>
        protected override NonDanceActionState GetThirdState()
        {
            this.isComplete = false;
            if (this.applied)
            {
                this.initiator.ResetStandClip();
                this.initiator.ResetWalkClip();
                this.initiator.MoveSpeed(this.savedSpeed);
                this.initiator.ExtraClipAltName(string.Empty);
                this.initiator.ExtraClipName(string.Empty);
            }
            return NonDanceActionState.Finished;
        }

        public override bool CanRun()
        {
            return true;
        }
    }
}
