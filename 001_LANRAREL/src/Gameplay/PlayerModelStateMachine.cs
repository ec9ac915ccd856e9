using ActivityControllers;
using Gameplay;
using App.Layout;
using LANRAREL;
using Metadata;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Final step of the room interaction. It completes inside Begin, marks the interaction ended,
    /// never blocks, and reports that the room is no longer kept open.
    /// </summary>
    internal class RoomExitState : InteractionActionBase
    {
        public RoomExitState(Player actor, Template template, Player acceptor) : base(actor, template, acceptor)
        {

        }

        protected override StepResult Begin()
        {
            this.Ended = true;
            this.Waiting = false;
            // The menu is hidden on the client of either participant, not only the actor's.
            if (this.Actor as LocalPlayer != null || this.Acceptor as LocalPlayer != null)
            {
                MainMenuController winnerDeadController = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
                winnerDeadController.SetMenuVisible(false);
            }
            // Only the actor's client sends the result, so the acceptor's side sends nothing. The
            // value is 1 here, against 0 from the setup and ready steps.
            if (this.Actor as LocalPlayer != null)
            {
                global::App.Layout.DebugLog.LogFormatted("RoomActionPerform Send!! end_action = 1", new object[0]);
                RoomActionPerform roomActionPerform = new RoomActionPerform();
                roomActionPerform.end_action = 1;
                ProtocolSender.SendCommand(roomActionPerform);
            }
            return StepResult.Done;
        }

        protected override StepResult Finish()
        {
            this.Waiting = false;
            if (!ExtendedString.IsNullOrEmpty(this.EndGfxName))
            {
                this.Actor.RemoveGfxByName(this.EndGfxName);
            }
            return StepResult.Done;
        }

        protected override StepResult Abort()
        {
            this.Waiting = false;
            return StepResult.Cancelled;
        }

        protected override bool IsBlocking()
        {
            return false;
        }

        public override bool KeepsRoomOpen()
        {
            return false;
        }
    }

    /// <summary>
    /// Puts the room stand, walk and extra clips and ActionSpeed on both players and keeps running
    /// until finished. Abort puts each one back.
    /// </summary>
    internal class RoomReadyState : InteractionActionBase
    {
        private string standClip;

        private string walkClip;

        private float actorSpeed;

        private float acceptorSpeed;

        private bool applied;

        private Vector3 startPosition;

        private Vector3 endPosition;

        public RoomReadyState(Player actor, Template template, Player acceptor) : base(actor, template, acceptor)
        {
        }

        protected override StepResult Begin()
        {
            this.Waiting = false;
            // This is read before MoveSpeed overwrites it, because Abort restores exactly this
            // value.
            this.actorSpeed = this.Actor.GetForward();
            this.Actor.CurrentStandClipName(this.StandAction);
            this.Actor.CurrentWalkClipName(this.MoveAction);
            this.Actor.ExtraClipName(this.ExtraAction);
            this.Actor.ExtraClipAltName(this.ExtraAltAction);
            this.Actor.MoveSpeed(this.ActionSpeed);
            this.acceptorSpeed = this.Acceptor.GetForward();
            this.Acceptor.CurrentStandClipName(this.StandAcceptorAction);
            this.Acceptor.CurrentWalkClipName(this.MoveAcceptorAction);
            this.Acceptor.MoveSpeed(this.ActionSpeed);
            // This is set only after every override is applied. Abort restores nothing unless it
            // is set, so a cancel before Begin never pushes the zero default speeds into the
            // players.
            this.applied = true;
            if (this.Actor as LocalPlayer != null)
            {
                global::App.Layout.DebugLog.LogFormatted("RoomActionPerform Send!! end_action = 0", new object[0]);
                RoomActionPerform roomActionPerform = new RoomActionPerform();
                roomActionPerform.end_action = 0;
                ProtocolSender.SendCommand(roomActionPerform);
            }
            return StepResult.Running;
        }

        protected override StepResult Finish()
        {
            this.Waiting = false;
            if (!ExtendedString.IsNullOrEmpty(this.EndGfxName))
            {
                this.Actor.RemoveGfxByName(this.EndGfxName);
            }
            this.Actor.HasBody();
            this.Actor.PositionDirty(false);
            return StepResult.Ready;
        }

        protected override StepResult Abort()
        {
            this.Waiting = false;
            if (this.applied)
            {
                this.Actor.ResetStandClip();
                this.Actor.ResetWalkClip();
                this.Actor.MoveSpeed(this.actorSpeed);
                // Extra clips have no reset call, so clearing them to empty is how they are
                // undone. The acceptor's extra clips are never set by this step, so they are not
                // cleared.
                this.Actor.ExtraClipName(string.Empty);
                this.Actor.ExtraClipAltName(string.Empty);
                this.Acceptor.ResetStandClip();
                this.Acceptor.ResetWalkClip();
                this.Acceptor.MoveSpeed(this.acceptorSpeed);
            }
            return StepResult.Cancelled;
        }

        public override bool KeepsRoomOpen()
        {
            return true;
        }
    }

    /// <summary>
    /// Changes only the stand clips and the actor's extra clip, with no walk clips or speed. Abort
    /// therefore has only those three to undo.
    /// </summary>
    internal class RoomSetupState : InteractionActionBase
    {
        bool applied;

        public RoomSetupState(Player actor, Template template, Player acceptor) : base(actor, template, acceptor)
        {

        }

        protected override StepResult Begin()
        {
            this.Waiting = false;
            this.Actor.CurrentStandClipName(this.StandAction);
            this.Actor.ExtraClipName(this.ExtraAction);
            this.Acceptor.CurrentStandClipName(this.StandAcceptorAction);
            this.applied = true;
            if (this.Actor as LocalPlayer != null)
            {
                global::App.Layout.DebugLog.LogFormatted("RoomActionPerform Send!! end_action = 1", new object[0]);
                RoomActionPerform roomActionPerform = new RoomActionPerform();
                roomActionPerform.end_action = 0;
                ProtocolSender.SendCommand(roomActionPerform);
            }
            return StepResult.Running;
        }

        protected override StepResult Finish()
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~_DonePrepare");
            this.Waiting = false;
            if (!ExtendedString.IsNullOrEmpty(this.EndGfxName))
            {
                this.Actor.RemoveGfxByName(this.EndGfxName);
            }
            this.Actor.HasBody();
            return StepResult.Ready;
        }

        protected override StepResult Abort()
        {
            this.Waiting = false;
            if (applied)
            {
                this.Actor.ResetStandClip();
                this.Actor.ExtraClipName(string.Empty);
                this.Acceptor.ResetStandClip();
            }
            return StepResult.Cancelled;
        }

        public override bool KeepsRoomOpen()
        {
            return true;
        }
    }

    /// <summary>
    /// Acts on the actor alone and leaves the acceptor's animations and speed untouched.
    /// </summary>
    internal class RoomSwitchState : SingleActionTask
    {
        private float savedSpeed;

        private bool applied;

        public RoomSwitchState(Player actor, Template template, Player acceptor) : base(actor, template, acceptor)
        {
        }

        protected override StepResult Begin()
        {
            // Saved before MoveSpeed replaces it, so Abort can restore it.
            this.savedSpeed = this.Actor.GetForward();
            this.Actor.CurrentStandClipName(this.StandAction);
            this.Actor.CurrentWalkClipName(this.MoveAction);
            this.Actor.ExtraClipName(this.ExtraAction);
            this.Actor.ExtraClipAltName(this.ExtraAltAction);
            this.Actor.MoveSpeed(this.ActionSpeed);
            this.applied = true;
            return StepResult.Running;
        }

        protected override StepResult Finish()
        {
            this.Waiting = false;
            this.Actor.PositionDirty(false);
            if (!ExtendedString.IsNullOrEmpty(this.EndGfxName))
            {
                this.Actor.RemoveGfxByName(this.EndGfxName);
            }
            this.Actor.HasBody();
            // The main menu comes back only on the local player's client and only when the step
            // finishes. Abort leaves the menu as it is.
            if (this.Actor.SceneKind() == PlayerRole.Local)
            {
                MainMenuController deadController = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
                deadController.SetMenuVisible(true);
            }
            return StepResult.Ready;
        }

        protected override StepResult Abort()
        {
            this.Waiting = false;
            if (this.applied)
            {
                this.Actor.ResetStandClip();
                this.Actor.ResetWalkClip();
                this.Actor.MoveSpeed(this.savedSpeed);
                this.Actor.ExtraClipAltName(string.Empty);
                this.Actor.ExtraClipName(string.Empty);
            }
            return StepResult.Cancelled;
        }

        public override bool KeepsRoomOpen()
        {
            return true;
        }
    }
}
