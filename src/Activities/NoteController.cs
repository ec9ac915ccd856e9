/*
 * Turns button, touch or keyboard input into shared lane and swipe flags, and gives each note kind
 * a controller that shows and judges it. The static arrays are shared by every controller and
 * rewritten by the poll methods; in the touch pollers, the star flag skips the left regions and
 * the mark flag skips the right ones. Create picks the subclass from the note's ControllerType and
 * stores the two markers. NoteVisual owns the pooled objects drawn for a note and its tint
 * component. JudgeNow asks NoteProcessor for a result and lets the subclass apply it; when the
 * judgement releases a hold, it also advances the track and disposes the controller.
 */
using System;

using UnityEngine;

using DanceGame;
using Gameplay;

using Metadata;

namespace Activities
{
	public abstract class NoteController : IDisposable
	{
		public enum ControllerType
		{
			Tap	= 0,
			Hold	= 1,
			Flick	= 2,
			Swipe	= 3,
		}

		public enum PlayMode2
		{
			Default = 0,
			Auto = 1,
			Manual = 2,
			Replay = 3,
			Practice = 4,
		}

		public enum JudgeKind
		{
			Perfect = 0,
			Great = 1,
			Good = 2,
			Miss = 3,
		}

		public enum TintKind
		{
			Default	= 0,
			Highlight	= 1,
			Bright	= 2,
		}

		public enum ResultKind
		{
			None = 0,
			PerfectResult = 1,
			GoodResult = 2,
			BadResult = 3,
		}

		//
		// Get raw input
		//
		protected static bool[] LanePressedThisFrame = new bool[0xb];
		/// <summary>
		/// Per-lane flags indexed 0–10, the same index as ButtonNames. Index 0 also collects
		/// touches that fall in no region.
		/// </summary>
		protected static bool[] LaneReleasedThisFrame = new bool[0xb];
		protected static bool[] LaneHeld = new bool[0xb];
		/// <summary>
		/// Swipe flags: 0 is up on the left half, 1 down on the left, 2 up on the right, 3 down on
		/// the right. The keyboard maps R, C, U and M to them in that order.
		/// </summary>
		protected static bool[] SwipeDetected = new bool[0x4];
		/// <summary>
		/// Where the last touch that began on each half started: slot 0 for the left half, slot 1
		/// for the right. A touch ending on a half measures its vertical swipe from that slot.
		/// </summary>
		protected static Vector2[] TouchStartPositions = new Vector2[2];

		/// <summary>
		/// Button reading skips the empty entries at 0 and 5, so it never writes those indices.
		/// </summary>
		private static string[] ButtonNames = {
			"",
			"StarBottomLeft",
			"StarBottom",
			"StarBottomRight",
			"StarLeft",
			"",
			"StarRight",
			"StarTopLeft",
			"StarTop",
			"StarTopRight",
			"Space",
		};

		//
		// Factory
		//
		public static NoteController Create(ControllerType type, AerationNote star, PositionMarker primary, PositionMarker assist)
		{
			// Returns null for a null note or an unlisted type. The markers are set after
			// construction, so the subclass constructor does not see them.
			if(star == null) {
				return null;
			}

			NoteController ret = null;
			switch(type)
			{
			case ControllerType.Tap:
				ret = new MarkStarHitOnce(star);
				break;

			case ControllerType.Hold:
				ret = new MarkHitTwice(star);
				break;

			case ControllerType.Flick:
				ret = new MarkStarHitLong(star);
				break;

			case ControllerType.Swipe:
				ret = new MarkStarHitSlip(star);
				break;
			}

			if(ret != null) {
				ret.PrimaryData(primary);
				ret.SecondaryData(assist);
			}

			return ret;
		}

		/// <summary>
		/// Buttons are read first, but when no tutorial is running, ClearAndPoll resets every flag
		/// and refills them from touch. Button readings therefore remain only while a tutorial is
		/// active.
		/// </summary>
		public static void PollInput(bool star, bool mark)
		{
			for(int i = 0; i < ButtonNames.Length; ++i) 
			{
				string button = ButtonNames[i];

				if( !string.IsNullOrEmpty(button) ) {
					LanePressedThisFrame[i] = UnityEngine.Input.GetButtonDown(button);
					LaneReleasedThisFrame[i] = UnityEngine.Input.GetButtonUp(button);
				}
			}

			if(TutorialManager.Instance().HasTutorial()) {
				return;
			}

			ClearAndPoll(star, mark);
		}

		/// <summary>
		/// Clears all lane and swipe flags, then reads touches with the half-screen layout in touch
		/// mode and with the six-region grid otherwise.
		/// </summary>
		public static void ClearAndPoll(bool star, bool mark)
		{
			for(int i = 0; i < ButtonNames.Length; ++i) 
			{
				LanePressedThisFrame[i] = false;
				LaneReleasedThisFrame[i] = false;
			}

			for(int i = 0; i < SwipeDetected.Length; ++i) {
				SwipeDetected[i] = false;
			}
			
			if( GameModeRules.GetInstance().IsTouch() ) {
				PollTouchHalves(star, mark);
			}
			else {
				PollTouchGrid(star, mark);
			}
		}

		/// <summary>
		/// Maps each touch by quadrant: on the left half, 1 below the middle and 7 above; on the
		/// right half, 3 below and 9 above. A touch exactly on the vertical centre line, or on a
		/// skipped side, stays at key 0. A vertical move of more than an eighth of half the height
		/// counts as a swipe, for example 67.5 px on a 1080-pixel-high screen.
		/// </summary>
		public static void PollTouchHalves(bool star, bool mark)
		{
			float screenWidth = Screen.width;
			float screenHeight = Screen.height;
			float centerX = screenWidth / 2.0f;
			float centerY = screenHeight / 2.0f;

			foreach (Touch touch in Input.touches)
			{
				int key = 0;

				if( !star ) {
					if( touch.position.x < centerX ) {
						if( touch.position.y < centerY ) {
							key = 1;
						}
						else {
							key = 7;
						}
					}
				}

				if( !mark ) {
					if( touch.position.x > centerX ) {
						if( touch.position.y < centerY ) {
							key = 3;
						}
						else {
							key = 9;
						}
					}
				}

				// Only Began and Ended set lane flags; touches in any other phase set nothing
				// here.
				if(touch.phase == TouchPhase.Began) {
					LanePressedThisFrame[key] = true;
				}
				else if(touch.phase == TouchPhase.Ended) {
					LaneReleasedThisFrame[key] = true;
				}

				//
				// Swipe
				//
				if(touch.phase == TouchPhase.Began) {
					if(touch.position.x < (screenWidth * 0.5f)) {
						TouchStartPositions[0] = touch.position;
					}
					else {
						TouchStartPositions[1] = touch.position;
					}
				}

				if(touch.phase == TouchPhase.Ended) {
					if(touch.position.x < (screenWidth * 0.5f)) {
						float deltaY = touch.position.y - TouchStartPositions[0].y;

						if(deltaY > (centerY * 0.125f)) {
							SwipeDetected[0] = true;
						}
						else if(deltaY < -(centerY * 0.125f)) {
							SwipeDetected[1] = true;
						}
					}
					else {
						float deltaY = touch.position.y - TouchStartPositions[1].y;

						if(deltaY > (centerY * 0.125f)) {
							SwipeDetected[2] = true;
						}
						else if(deltaY < -(centerY * 0.125f)) {
							SwipeDetected[3] = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Splits each outer third of the width into three bands, each a quarter of the height,
		/// starting an eighth up. On 1920×1080 the left column is x 0–640 and the right is
		/// 1280–1920, with rows at y 135–405 (keys 1/3), 405–675 (4/6) and 675–945 (7/9). Bounds
		/// are strict, so edges, the middle third and the top and bottom eighths leave key 0. The
		/// swipe threshold is half an eighth of the height, 67.5 px at 1080.
		/// </summary>
		public static void PollTouchGrid(bool star, bool mark)
		{
			float screenWidth = Screen.width;
			float screenHeight = Screen.height;
			float left = screenWidth / 6;
			float right = left + left;
			float bottom = screenHeight * 0.125f;
			float top = bottom + bottom;
			float topOfTop = top + top;
			float rightStart = screenWidth - right;

			Vector2 _topOfBorderLeft = new Vector2(0.0f, bottom + topOfTop);
			Vector2 _topOfBorderRight = new Vector2(rightStart, bottom + topOfTop);

			Vector2 _topBorderLeft = new Vector2(0.0f, bottom + top);
			Vector2 _topBorderRight = new Vector2(rightStart, bottom + top);

			Vector2 _bottomBorderLeft = new Vector2(0.0f, bottom);
			Vector2 _bottomBorderRight = new Vector2(rightStart, bottom);

			foreach (Touch touch in Input.touches)
			{
				int key = 0;

				if( !star ) {
					if(_topOfBorderLeft.x < touch.position.x) {
						if(touch.position.x < (_topOfBorderLeft.x + right)) {
							if(_topOfBorderLeft.y < touch.position.y) {
								if(touch.position.y < (_topOfBorderLeft.y + top)) {
									key = 7;
								}
							}
						}
					}

					if(_topBorderLeft.x < touch.position.x) {
						if(touch.position.x < (_topBorderLeft.x + right)) {
							if(_topBorderLeft.y < touch.position.y) {
								if(touch.position.y < (_topBorderLeft.y + top)) {
									key = 4;
								}
							}
						}
					}

					if(_bottomBorderLeft.x < touch.position.x) {
						if(touch.position.x < (_bottomBorderLeft.x + right)) {
							if(_bottomBorderLeft.y < touch.position.y) {
								if(touch.position.y < (_bottomBorderLeft.y + top)) {
									key = 1;
								}
							}
						}
					}
				}
				
				if( !mark ) {
					if(_topOfBorderRight.x < touch.position.x) {
						if(touch.position.x < (_topOfBorderRight.x + right)) {
							if(_topOfBorderRight.y < touch.position.y) {
								if(touch.position.y < (_topOfBorderRight.y + top)) {
									key = 9;
								}
							}
						}
					}
					
					if(_topBorderRight.x < touch.position.x) {
						if(touch.position.x < (_topBorderRight.x + right)) {
							if(_topBorderRight.y < touch.position.y) {
								if(touch.position.y < (_topBorderRight.y + top)) {
									key = 6;
								}
							}
						}
					}
					
					if(_bottomBorderRight.x < touch.position.x) {
						if(touch.position.x < (_bottomBorderRight.x + right)) {
							if(_bottomBorderRight.y < touch.position.y) {
								if(touch.position.y < (_bottomBorderRight.y + top)) {
									key = 3;
								}
							}
						}
					}
				}

				if(touch.phase == TouchPhase.Began) {
					LanePressedThisFrame[key] = true;
				}
				else if(touch.phase == TouchPhase.Ended) {
					LaneReleasedThisFrame[key] = true;
				}

				//
				// Swipe
				//
				if(touch.phase == TouchPhase.Began) {
					if(touch.position.x < (screenWidth * 0.5f)) {
						TouchStartPositions[0] = touch.position;
					}
					else {
						TouchStartPositions[1] = touch.position;
					}
				}

				if(touch.phase == TouchPhase.Ended) {
					if(touch.position.x < (screenWidth * 0.5f)) {
						float deltaY = touch.position.y - TouchStartPositions[0].y;

						if(deltaY > (bottom * 0.5f)) {
							SwipeDetected[0] = true;
						}
						else if(deltaY < -(bottom * 0.5f)) {
							SwipeDetected[1] = true;
						}
					}
					else {
						float deltaY = touch.position.y - TouchStartPositions[1].y;

						if(deltaY > (bottom * 0.5f)) {
							SwipeDetected[2] = true;
						}
						else if(deltaY < -(bottom * 0.5f)) {
							SwipeDetected[3] = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears all flags, then maps F, D, S to the left keys 7, 4, 1 and J, K, L to the right
		/// keys 9, 6, 3. A release is recorded only in a frame where the same key was not pressed.
		/// The star and mark flags are not consulted.
		/// </summary>
		public static void PollKeyboard(bool star, bool mark)
		{
			for(int i = 0; i < ButtonNames.Length; ++i) 
			{
				LanePressedThisFrame[i] = false;
				LaneReleasedThisFrame[i] = false;
			}

			for(int i = 0; i < SwipeDetected.Length; ++i) {
				SwipeDetected[i] = false;
			}

			if(Input.GetKeyDown(KeyCode.F)) {
				LanePressedThisFrame[7] = true;
			}
			else if(Input.GetKeyUp(KeyCode.F)) {
				LaneReleasedThisFrame[7] = true;
			}

			if(Input.GetKeyDown(KeyCode.D)) {
				LanePressedThisFrame[4] = true;
			}
			else if(Input.GetKeyUp(KeyCode.D)) {
				LaneReleasedThisFrame[4] = true;
			}

			if(Input.GetKeyDown(KeyCode.S)) {
				LanePressedThisFrame[1] = true;
			}
			else if(Input.GetKeyUp(KeyCode.S)) {
				LaneReleasedThisFrame[1] = true;
			}

			if(Input.GetKeyDown(KeyCode.J)) {
				LanePressedThisFrame[9] = true;
			}
			else if(Input.GetKeyUp(KeyCode.J)) {
				LaneReleasedThisFrame[9] = true;
			}

			if(Input.GetKeyDown(KeyCode.K)) {
				LanePressedThisFrame[6] = true;
			}
			else if(Input.GetKeyUp(KeyCode.K)) {
				LaneReleasedThisFrame[6] = true;
			}

			if(Input.GetKeyDown(KeyCode.L)) {
				LanePressedThisFrame[3] = true;
			}
			else if(Input.GetKeyUp(KeyCode.L)) {
				LaneReleasedThisFrame[3] = true;
			}

			//
			// Swipe
			//
			if(Input.GetKeyDown(KeyCode.R)) {
				SwipeDetected[0] = true;
			}

			if(Input.GetKeyDown(KeyCode.C)) {
				SwipeDetected[1] = true;
			}

			if(Input.GetKeyDown(KeyCode.U)) {
				SwipeDetected[2] = true;
			}

			if(Input.GetKeyDown(KeyCode.M)) {
				SwipeDetected[3] = true;
			}
		}

		/// <summary>
		/// Holds the pooled show object for one note, its optional lifetime and aperture child
		/// effects, and the button-effect component used for tint and colour.
		/// </summary>
		public class NoteVisual
		{
			GameObject showObject;
			GameObject lifetimeEffect;
			GameObject apertureEffect;
			mstarUI_button_effect buttonEffect;

			public int Direction;
			public float Scale;
			public DynamicNoteGroup NoteGroup;

			public NoteVisual()
			{}

			/// <summary>
			/// Places the object at the last heart position plus the note's local offset. In touch
			/// mode, before the object is created, a swipe-bound note remaps direction Option8 to 4
			/// on lane 0 and Option2 to 6 on any other lane.
			/// </summary>
			public void Show(PositionMarker note, AerationNote star)
			{
				if(note == null || star == null) {
					return;
				}

				NoteProcessor mbMusicPlayer = NoteProcessor.GetInstance();
				Vector3 vector = mbMusicPlayer.LastHeartPosition();
				vector += note.GetLocalPosition();

				MBStarResource.StarVisualKind showObjectType = this.ChooseVisualKind(note, star);

				MBStarResource resourceManager = MBStarResource.Instance;

				Direction = (int)note.GetDirection();

				if( GameModeRules.GetInstance().IsTouch() && star.IsSwipeBound() ) {
					if( 0 == star.Lane() ) {
						if(note.GetDirection() == PositionMarker.Direction.Option8) {
							Direction = 4;
						}
					}
					else {
						if(note.GetDirection() == PositionMarker.Direction.Option2) {
							Direction = 6;
						}
					}
				}

				this.ShowObject(resourceManager.CreateShowObject(showObjectType, Direction, vector));

				if(ShowObject() != null) {
					//
					// Create Life Time
					//
					if( GameModeRules.GetInstance().IsTouch() ) {
						// The lifetime effect exists only in touch mode. Each child is reset to
						// its parent's origin so that it sits on the show object.
						GameObject objLifeTime = resourceManager.CreateLifeTimeAeration(star.IsLong(), star.IsPaused());
						if(objLifeTime != null) {
							objLifeTime.transform.parent = ShowObject().transform;
							objLifeTime.transform.localPosition = Vector3.zero;
							objLifeTime.transform.localRotation = Quaternion.identity;
							objLifeTime.transform.localScale = Vector3.one;

							lifetimeEffect = objLifeTime;
						}
					}

					//
					// Create Aperture
					//
					if(star.AerationCount() > 0) {
						// Only notes with a positive AerationCount get the aperture, and its scale
						// is left as created.
						GameObject objAperture = resourceManager.CreateApertureAeration(star.IsPaused());
						if(objAperture != null) {
							objAperture.transform.parent = ShowObject().transform;
							objAperture.transform.localPosition = Vector3.zero;
							objAperture.transform.localRotation = Quaternion.identity;

							apertureEffect = objAperture;
						}
					}

					// Tint priority: an active note gets Bright, otherwise a current note gets
					// Highlight, otherwise Default.
					if(star.IsActive()) {
						SetTintColor(TintKind.Bright);
					}
					else if(star.IsCurrent()) {
						SetTintColor(TintKind.Highlight);
					}
					else {
						SetTintColor(TintKind.Default);
					}
				}
				else {
					Debug.LogError("CreateShowObject failed (type=" + showObjectType.ToString() + " dir=" + Direction.ToString() + ")");
				}
			}

			/// <summary>
			/// Defaults to Normal; touch mode ignores the group, and unmatched groups also give
			/// Normal.
			/// </summary>
			public MBStarResource.StarVisualKind ChooseVisualKind(PositionMarker note, AerationNote star)
			{
				MBStarResource.StarVisualKind ret = MBStarResource.StarVisualKind.Normal;

				if( GameModeRules.GetInstance().IsTouch() ) {
					if( star.IsPaused() ) {
						ret = MBStarResource.StarVisualKind.StarTouchPartner;
					}
					else {
						ret = MBStarResource.StarVisualKind.StarTouch;
					}
				}
				else if( 0 == NoteGroup ) {
					if( star.IsPaused() ) {
						if( star.IsLong() ) {
							ret = MBStarResource.StarVisualKind.LongPartner;
						}
						else {
							ret = MBStarResource.StarVisualKind.NormalPartner;
						}
					}
					else {
						if( star.IsLong() ) {
							ret = MBStarResource.StarVisualKind.Long;
						}
						else {
							ret = MBStarResource.StarVisualKind.Normal;
						}
					}
				}
				else if(NoteGroup == DynamicNoteGroup.Star || NoteGroup == DynamicNoteGroup.StarGolden) {
					if( star.IsPaused() ) {
						ret = MBStarResource.StarVisualKind.StarPartner;
					}
					else {
						ret = MBStarResource.StarVisualKind.Star;
					}
				}

				return ret;
			}

			public void ClearLifetimeEffect()
			{
				// Unparents the effect so it is pooled on its own rather than as a child of the
				// show object. The field is then cleared, so a repeat call does nothing.
				if(lifetimeEffect != null) {
					lifetimeEffect.transform.parent = null;
					GameObjectExtensionDestroyByPool.DestroyByPool(lifetimeEffect);
					lifetimeEffect = null;
				}
			}
	
			public void ClearApertureEffect()
			{
				if(apertureEffect != null) {
					apertureEffect.transform.parent = null;
					GameObjectExtensionDestroyByPool.DestroyByPool(apertureEffect);
					apertureEffect = null;
				}
			}
	
			public void SetTintColor(TintKind type)
			{
				if(null != buttonEffect) {
					buttonEffect.SetTintColor((int)type);
				}
			}
	
			public void SetHue(int value)
			{
				if(null != buttonEffect) {
					buttonEffect.SetColorHue(value);
				}
			}
	
			public void SetBrightness(int value)
			{
				if(null != buttonEffect) {
					buttonEffect.SetColorBrightness(value);
				}
			}
	
			public void SetSaturation(int value)
			{
				if(null != buttonEffect) {
					buttonEffect.SetColorSaturation(value);
				}
			}

			public void Destroy()
			{
				// The child effects are unparented and pooled before the show object is pooled.
				this.ClearLifetimeEffect();
				this.ClearApertureEffect();
				GameObjectExtensionDestroyByPool.DestroyByPool(this.ShowObject());
			}

			public GameObject ShowObject()
			{
				return showObject;
			}
			
			/// <summary>
			/// Replacing the object pools the previous one and drops its button effect. A new
			/// object gets an mstarUI_button_effect, added if missing, which the tint and colour
			/// setters use.
			/// </summary>
			public void ShowObject(GameObject value)
			{
				if(null != showObject) {
					GameObjectExtensionDestroyByPool.DestroyByPool(showObject);
					
					buttonEffect = null;
				}
				
				showObject = value;
				
				if(null != showObject) {
					buttonEffect = showObject.GetComponent<mstarUI_button_effect>();
					if(buttonEffect == null) {
						buttonEffect = showObject.AddComponent<mstarUI_button_effect>();
					}
				}
			}
	
			public void LerpFactor(float value)
			{
				if(null != buttonEffect) {
					buttonEffect.LerpFactor = value;
				}
			}
	
			public override string ToString()
			{
				return string.Format("Direction={0}, ShowObject={1}", Direction.ToString(), this.ShowObject());
			}
		}

		/// <summary>
		/// One judgement handed to NoteProcessor. ReleasesHold makes JudgeAtLane advance the track
		/// and dispose the controller.
		/// </summary>
		public struct JudgeInfo
		{
			public float	Time;
			public JudgeKind		Kind;
			public bool		ReleasesHold;
			public AerationNote		Note;
			public NoteVisual		Visual;

			public JudgeInfo(float time, JudgeKind type, bool result, AerationNote star, NoteVisual star_show)
			{
				Note = star;
				Time = time;
				Kind = type;
				Visual = star_show;
				ReleasesHold = result;
			}
		}

		private AerationNote note;
		private PositionMarker primaryData;
		private PositionMarker secondaryData;
		private int combo;
		private int index;

		protected NoteController(AerationNote star)
		{
			App.Layout.DebugLog.AssertCondition(!(null == star));
			this.Note(star);
		}

		public abstract void Tick();
		public abstract void SetProgress(float time);
		public abstract void Dispose();
		public abstract Transform GetVisualTransform();
		public abstract void SetTint(TintKind value);
		public abstract void Prepare();
		public abstract void Begin();
		public abstract void Detach();
		public abstract void SetNoteGroup(DynamicNoteGroup group);

		public AerationNote Note()
		{
			return note;
		}

		private void Note(AerationNote value)
		{
			note = value;
		}

		public PositionMarker PrimaryData()
		{
			return primaryData;
		}

		private void PrimaryData(PositionMarker value)
		{
			primaryData = value;
		}

		public PositionMarker SecondaryData()
		{
			return secondaryData;
		}

		private void SecondaryData(PositionMarker value)
		{
			secondaryData = value;
		}

		public int Combo
		{
			get { return combo; }
			protected set { combo = value; }
		}

		public int Index
		{
			get { return index; }
			protected set { index = value; }
		}

		protected int HitWindow = 40;

		/// <summary>
		/// NoteProcessor still judges during a blocking tutorial, but the controller does not apply
		/// the result. On ReleasesHold the track moves on before Dispose, and the result is
		/// returned in either case.
		/// </summary>
		protected JudgeType JudgeAtLane(int dir, JudgeInfo result)
		{
			NoteProcessor gameManager = NoteProcessor.GetInstance();
			JudgeType ret = gameManager.JudgeNote(dir, result);

			TutorialBase tutorial = TutorialManager.Instance().CurrentTutorial();
			if( null == tutorial || !tutorial.IsBlocking() ) {
				this.ApplyJudge(ret);
			}

			//
			// Shield
			//
			if(result.ReleasesHold) {
				NoteTrack musicManager = Note().GetTrack() as NoteTrack;
				musicManager.MoveNext();
				
				this.Dispose();
			}

			return ret;
		}

		public bool IsJudgeWindowOpen()
		{
			// Opens once dancing is allowed and the playback beat has reached the note's position,
			// and stays open after that.
			return (global::DanceGame.DanceProcessorBase.CanDance() && !((global::DanceGame.MusicPlayback.GetCurrent().GetCurrentBeat() < Note().GetPosition())));
		}

		protected abstract void ApplyJudge(JudgeType type);

		protected JudgeType JudgeNow(JudgeInfo result)
		{
			// The lane index comes from HitResultRecorder, looked up by the note's beat position.
			int dir = HitResultRecorder.GetBeatIndex(Note().GetPosition());

			return this.JudgeAtLane(dir, result);
		}

		public int NextRandom()
		{
			// Seeds from the current time in microseconds, runs one linear-congruential step and
			// keeps bits 16–30, giving a seed from 0 to 32767. Example: Time.time 1.0 gives
			// 1,000,000 × 214013 + 2531011 = 214,015,531,011; shifted right 16 bits that is
			// 3,265,617, and masked it is 21,585. Calls in the same frame share Time.time and
			// therefore the same seed.
			long tmpSeed = (long)(Time.time * 1000000);
			long tmp = (tmpSeed * 214013L + 2531011L);
			uint seed = (uint)((tmp >> 16) & 0x7fff);
			
			global::DanceGame.SeededRandom random = new global::DanceGame.SeededRandom(seed);
			return (int)random.NextValue();
		}
	}
}
