/*
 * A chart note that moves from Waiting to Running on its first Step, records the beat at which it
 * started, and then on each Step gives its controller the progress toward the note's beat. The
 * NoteController built by Initialize or InitializeWithMode draws and judges the note. Most calls
 * here forward to that controller and do nothing while it is null. Without a controller, a Running
 * note that is current advances its track once its beat arrives. Parent links pair two notes, and
 * Detach clears the pair from both ends.
 */
using System.IO;

using UnityEngine;

using DanceGame;
using ActivityControllers;
using Gameplay;

using Metadata;

namespace Activities
{
	public class AerationNote : ChartObject
	{
		public enum NoteState
		{
			Waiting = 0,	// Prepare
			Running = 1,	// Progress
			Finished = 2,	// Finish
		}

		/// <summary>
		/// Drives the tint that Update applies: Bright when set, Highlight otherwise.
		/// </summary>
		private bool isActive;
		private NoteController controller;
		/// <summary>
		/// Beat at which Activate ran; Step measures progress from this point.
		/// </summary>
		private int startBeat;
		/// <summary>
		/// Holds 1 / (note beat − startBeat), so multiplying the elapsed beats by it gives progress
		/// as a fraction of the wait.
		/// </summary>
		private float inverseDuration;
		/// <summary>
		/// Set only by InitializeWithMode, and only when the controller it creates is a
		/// MarkStarHitSlip; NoteVisual.Show reads it to remap swipe directions in touch mode.
		/// </summary>
		private bool isSwipeBound;
		/// <summary>
		/// Written by SetPosition, which hides the base version; NoteVisual.Show remaps directions
		/// differently for lane 0 and for any other lane.
		/// </summary>
		private int lane;

		NoteState state;
		float progress;
		PositionMarker data;
		/// <summary>
		/// Written by SetLength, which hides the base version; Deserialize writes the base length
		/// instead.
		/// </summary>
		int aerationCount;
		bool isFrozen;
		/// <summary>
		/// Partner note; Detach unpauses it and breaks the link.
		/// </summary>
		AerationNote parent;
		bool isPaused;

		NoteController.ControllerType controllerType;
		DynamicNoteGroup noteGroup;

		public AerationNote()
		{
			this.State(NoteState.Waiting);
			this.ControllerType(NoteController.ControllerType.Tap);
			isSwipeBound = false;
			lane = 0;
			this.IsPaused(false);
		}

		/// <summary>
		/// Fixes the timing, and fills AerationCount from the effect controller's sort key while it
		/// is still 0. Then it prepares and ticks the controller, and registers with the effect
		/// controller only when the count is positive.
		/// </summary>
		void Activate()
		{
			if(this.State() != NoteState.Waiting) {
				return;
			}

			this.InitTiming();

			NoteProcessor noteProcessor = NoteProcessor.GetInstance();
			AerationController aerationController = noteProcessor.EffectController();

			if( this.AerationCount() == 0 ) {
				this.SetLength(aerationController.GetSortKey(this));
			}

			this.Prepare();

			if( controller != null ) {
				controller.Tick();
			}
			else {
				App.Layout.DebugLog.Log("error");
			}

			if(this.AerationCount() > 0) 
			{
				aerationController.OnEntryStarted(this);
			}

			// Running is set last, so Step keeps retrying activation only if it returns
			// early above.
			this.State(NoteState.Running);
		}

		/// <summary>
		/// Example: a note at beat 140 activated at beat 100 gives b = 40 and inverseDuration =
		/// 0.025. A note activated on its own beat has b = 0, which is forced to 1 so the division
		/// stays finite.
		/// </summary>
		private void InitTiming()
		{
			global::DanceGame.MusicPlayback playback = global::DanceGame.MusicPlayback.GetCurrent();
			startBeat = playback.GetCurrentBeat();

			int b = base.GetPosition() - startBeat;

			if( b == 0 ) {
				b = 1;
			}

			inverseDuration = 1.0f / b;
		}

		/// <summary>
		/// Reapplies the tint from isActive on every call: Bright when active, Highlight otherwise.
		/// </summary>
		public override void Update()
		{
			if( controller != null ) {
				NoteController.TintKind tint = (this.IsActive()) ? NoteController.TintKind.Bright : NoteController.TintKind.Highlight;
				controller.SetTint(tint);
			}
		}

		/// <summary>
		/// Disposes the controller but keeps the reference, then marks the note Finished so that
		/// Step does nothing more.
		/// </summary>
		public override void Dispose()
		{
			if( controller != null ) {
				controller.Dispose();
			}

			this.State(NoteState.Finished);
		}

		public void Step()
		{
			switch( this.State() )
			{
			case NoteState.Waiting:
				this.Activate();
				break;

			case NoteState.Running:
				{
					global::DanceGame.MusicPlayback playback = global::DanceGame.MusicPlayback.GetCurrent();

					if(controller != null) {
						// Example: started at beat 100 with inverseDuration 0.025, beat 120 gives
						// 20 × 0.025 = 0.5, and the note's own beat 140 gives 1.0.
						float time = (playback.GetCurrentBeat() - startBeat) * inverseDuration;
						controller.SetProgress(time);
					}
					else if(this.IsCurrent() && playback.GetCurrentBeat() >= base.GetPosition()) {
						base.GetTrack().MoveNext();
					}
				}
				break;
			}
		}

		/// <summary>
		/// The assertion expects one call per note. The marker's step count becomes the base
		/// length, not AerationCount.
		/// </summary>
		public void Deserialize(BinaryReader rdr)
		{
			App.Layout.DebugLog.AssertCondition(null == Data());

			this.Data(new PositionMarker());
			
			Data().Load(rdr);
			
			base.SetLength(Data().GetStep());
		}

		public void Initialize(PositionMarker primary, PositionMarker assist)
		{
			controller = NoteController.Create(this.ControllerType(), this, primary, assist);
		}

		/// <summary>
		/// The controller gets no assist marker, and the play mode is stored as a direction only on
		/// swipe controllers.
		/// </summary>
		public void InitializeWithMode(NoteController.PlayMode2 type, PositionMarker primary)
		{
			controller = NoteController.Create(this.ControllerType(), this, primary, null);

			MarkStarHitSlip slip = controller as MarkStarHitSlip;
			if(slip != null) {
				slip.Direction = type;

				isSwipeBound = true;
			}
		}

		public override string ToString()
		{
			return string.Format("{0}, AerationCount={1}", base.ToString(), AerationCount().ToString());
		}

		public void SetNoteGroup(DynamicNoteGroup group)
		{
			if( controller != null ) {
				controller.SetNoteGroup(group);
			}

			this.NoteGroup(group);
		}

		public void Prepare()
		{
			if( controller != null ) {
				controller.Prepare();
			}
		}

		public void Begin()
		{
			if( controller != null ) {
				controller.Begin();
			}
		}

		/// <summary>
		/// The parent's own parent link is cleared before its Detach runs, so the recursion stops
		/// one level up; the parent's controller is detached along with this one.
		/// </summary>
		public void Detach()
		{
			if( controller != null ) {
				controller.Detach();
			}

			if(Parent() != null) {
				Parent().IsPaused(false);
				Parent().Parent(null);
				Parent().Detach();
			}

			this.IsPaused(false);
			this.Parent(null);
		}

		public Transform GetTransform()
		{
			if( controller != null ) {
				return controller.GetVisualTransform();
			}

			return null;
		}

		public bool IsActive()
		{
			return isActive;
		}

		public void IsActive(bool value)
		{
			// Repeated values are ignored.
			if( isActive == value ) {
				return;
			}

			isActive = value;

			if( controller != null ) {
				controller.SetTint(NoteController.TintKind.Bright);
			}
		}

		public NoteState State()
		{
			return state;
		}

		private void State(NoteState value)
		{
			state = value;
		}

		public bool IsCurrent()
		{
			// True only when the track's current entry is this exact instance.
			return (this == base.GetTrack().Current());
		}

		public float Progress()
		{
			return progress;
		}

		public void Progress(float value)
		{
			progress = value;
		}

		public PositionMarker Data()
		{
			return data;
		}

		private void Data(PositionMarker value)
		{
			data = value;
		}

		public int AerationCount()
		{
			return aerationCount;
		}

		/// <summary>
		/// The room's music difficulty, counted from 0, which the note score and blood tables
		/// are indexed by.
		/// </summary>
		public int GetDifficulty()
		{
			return Gameplay.RoomState.GetInstance().GetDefaultMusicDifficulty() - 1;
		}

		/// <summary>
		/// Hides the base SetLength: stores AerationCount and leaves the chart length unchanged.
		/// </summary>
		public new void SetLength(int value)
		{
			aerationCount = value;
		}

		public bool IsFrozen()
		{
			return isFrozen;
		}

		public void IsFrozen(bool value)
		{
			isFrozen = value;
		}

		public bool IsSwipeBound()
		{
			return isSwipeBound;
		}

		public AerationNote Parent()
		{
			return parent;
		}

		public void Parent(AerationNote value)
		{
			 parent = value;
		}

		public bool IsPaused()
		{
			return isPaused;
		}
		
		public void IsPaused(bool value)
		{
			isPaused = value;
		}

		public int Lane()
		{
			return lane;
		}

		/// <summary>
		/// Hides the base SetPosition: stores the lane rather than a beat position.
		/// </summary>
		public new void SetPosition(int value)
		{
			lane = value;
		}

		public NoteController.ControllerType ControllerType()
		{
			return controllerType;
		}

		public void ControllerType(NoteController.ControllerType value)
		{
			controllerType = value;
		}

		public DynamicNoteGroup NoteGroup()
		{
			return noteGroup;
		}

		private void NoteGroup(DynamicNoteGroup value)
		{
			noteGroup = value;
		}
	}
}
