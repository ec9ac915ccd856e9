/*
 * Drives one avatar's on-screen model. It spawns the model into a world and picks stand, walk and
 * random idle clips and face expressions by life stage and mood. It keeps a screen-space name
 * label at the head, turns the model by a one-finger drag, and chains link and stand clips when
 * the mount state changes. UpdateBehaviour runs two timers, one for idle actions and one for
 * expressions, and each interval comes from RandTime seeded with the current clock value. Mount
 * changes only store a handler in pendingSetup, which the next EnterWorld runs. Coroutines run on
 * a separate GameObject that carries ScriptRunner.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Metadata;
using UnityEngine;

namespace Gameplay
{
	/// <summary>
	/// Each presenter owns one coroutine host object, created in the constructor and destroyed by
	/// Dispose. Setting its character also replaces the static CurrentCharacter.
	/// </summary>
	public class CharacterPresenter : IDisposable
	{
		/// <summary>
		/// Signature of the setup step EnterWorld runs on the loaded model root, together with the
		/// avatar that owns it.
		/// </summary>
		public delegate void CharacterSetupHandler (GameObject model, AvatarBuilder character);

		/// <summary>
		/// Added to the neck bone's y in HeadPosition to place the name label above the head.
		/// </summary>
		protected const float HeadHeightOffset = 4.8f;

		/// <summary>
		/// The four configs are fetched once in the constructor; Infant and Child branches read
		/// intervals, clip names and mood expressions from them.
		/// </summary>
		private BabyInfantActionConfig mBabyInfantActionConfig;

		private BabyInfantExpressionConfig mBabyInfantExpressionConfig;

		private BabyChildActionConfig mBabyChildActionConfig;

		private BabyChildExpressionConfig mBabyChildExpressionConfig;

		/// <summary>
		/// -1 means no finger is being tracked for drag rotation.
		/// </summary>
		private int mTopFingerId;

		/// <summary>
		/// Last screen position of the tracked finger; the horizontal change from it drives the
		/// yaw.
		/// </summary>
		private Vector2 mTopPosition;

		/// <summary>
		/// GUIText object parented to the model; EnterWorld destroys it and creates a new one each
		/// time.
		/// </summary>
		private GameObject mNameTitle;

		private string mName;
		
		private AvatarBuilder mCharacter;

		/// <summary>
		/// Backing field for IsLocked; nothing else in this class reads or writes it.
		/// </summary>
		private bool mbTopPregnant;

		/// <summary>
		/// Refreshed axis by axis in HeadPosition, so it only moves when the neck bone has moved by
		/// more than the FloatUtil zero tolerance.
		/// </summary>
		protected Vector3 cachedHeadPosition;

		/// <summary>
		/// MoveOutOfView adds it and MoveBackIntoView subtracts it, so the two calls must be paired
		/// or the model stays 10000 units off on x.
		/// </summary>
		private Vector3 mOffsetPos;

		/// <summary>
		/// Host for every coroutine started by StartRoutine; destroying it stops them all.
		/// </summary>
		private GameObject mDemoPlayerScriptRunner;

		/// <summary>
		/// One-shot setup. EnterWorld runs it and clears it, but only when no explicit handler is
		/// passed. CoWatchLocationChange overwrites it on each call.
		/// </summary>
		public CharacterSetupHandler pendingSetup;
		
        /// <summary>
        /// Clip name read by DoUpdateAction and CoPlayAndWait on each frame they poll. A later
        /// SetAnimation or link-clip step changes what an earlier coroutine is still waiting for.
        /// </summary>
        private string mToActivedActionName;

		/// <summary>
		/// True from the moment PlayIdleAction is chosen until the animation component stops
		/// playing; while set, PlayStandAction does nothing.
		/// </summary>
		private bool babyplayidle;

		/// <summary>
		/// Clock value the idle interval is measured from; -1 until the first UpdateAction call.
		/// </summary>
		private float lastupdatetime;

		/// <summary>
		/// Idle interval length, not an absolute time; it is compared with the time elapsed since
		/// lastupdatetime.
		/// </summary>
		private float nextlastupdatetime;
		
		/// <summary>
		/// Same pair as above for random expressions: start time (-1 until first use) and interval
		/// length.
		/// </summary>
		private float lastmoodexpressiontime;

		private float nextmoodexpressiontime;
		
		/// <summary>
		/// Shared across all presenters: holds whichever avatar was assigned most recently through
		/// Character(value).
		/// </summary>
		private static AvatarBuilder MainPlayer;

		/// <summary>
		/// Backing field for IsRotating; this class only stores it.
		/// </summary>
		private bool mIsRotating;

		/// <summary>
		/// Always clones the passed avatar, so changes made through this presenter do not touch the
		/// caller's instance.
		/// </summary>
		public CharacterPresenter (AvatarBuilder character)
		{
			mTopFingerId = -1;
			mTopPosition = Vector2.zero;
			mName = string.Empty;
			// Reset by HeadPosition on the first read where an axis differs from the neck bone.
			cachedHeadPosition = global::App.Layout.Defaults.MaxVector;
			mOffsetPos = new Vector3 (10000, 0, 0);			

			mToActivedActionName = string.Empty;					
			
			lastupdatetime = -1;
			lastmoodexpressiontime = -1;
						
			mBabyInfantActionConfig = Config.Item<BabyInfantActionConfig> ();
			mBabyInfantExpressionConfig = Config.Item<BabyInfantExpressionConfig> ();
			mBabyChildActionConfig = Config.Item<BabyChildActionConfig> ();
			mBabyChildExpressionConfig = Config.Item<BabyChildExpressionConfig> ();
			
			// InitCharacter also creates the coroutine host, so StartRoutine has a host from
			// construction onward.
			InitCharacter(character, true);
		}
		
		/// <summary>
		/// With clone false, the presenter works on the caller's own AvatarBuilder instance.
		/// </summary>
		public CharacterPresenter(AvatarBuilder character, bool clone)
		{
			mTopFingerId = -1;
			mTopPosition = Vector2.zero;
			mName = string.Empty;
			cachedHeadPosition = global::App.Layout.Defaults.MaxVector;
			mOffsetPos = new Vector3 (10000, 0, 0);			
			
			mToActivedActionName = string.Empty;					
			
			lastupdatetime = -1;
			lastmoodexpressiontime = -1;
						
			mBabyInfantActionConfig = Config.Item<BabyInfantActionConfig> ();
			mBabyInfantExpressionConfig = Config.Item<BabyInfantExpressionConfig> ();
			mBabyChildActionConfig = Config.Item<BabyChildActionConfig> ();
			mBabyChildExpressionConfig = Config.Item<BabyChildExpressionConfig> ();
			
			InitCharacter(character, clone);			
		}

		/// <summary>
		/// Spawns with no placement callback.
		/// </summary>
		public static void Spawn(CharacterPresenter self, CharacterSetupHandler handler)
		{
            SpawnWithCallback(self, handler, null);
		}

        /// <summary>
        /// Destroys any model already loaded, then loads it again for the current world type and
        /// activates it. The handler goes to EnterWorld, where it takes priority over pendingSetup.
        /// </summary>
        public static void SpawnWithCallback(CharacterPresenter self, CharacterSetupHandler handler, Player.PlacementCallback cb)
		{
			if( null != self.Character().ModelRoot() )
            {
				self.DestroyInstance();
            }

			self.EnterWorld(WorldBase.Current().WorldType(), cb, handler);

			self.ModelObject().SetActive(true);
		}
		
		/// <summary>
		/// Both updates treat the argument as a running clock: they subtract an earlier stored
		/// value from it, and seed the random generator with its truncated value.
		/// </summary>
		public void UpdateBehaviour (float dt)
		{
			UpdateAction (dt);
			UpdateExpression (dt);
        }
        
		/// <summary>
		/// Schedules idle clips. Walking resets the timer. The first call only records the start
		/// and draws an interval. Once the elapsed time reaches the interval, an idle clip is
		/// played. Example: the first call at 100 draws 7, so the idle plays at 107 or later. While
		/// the idle is running the timer keeps being reset, so the next interval counts from its
		/// end. Every call that gets past the walk and first-call checks ends in PlayStandAction.
		/// </summary>
		private void UpdateAction (float time)
		{
			if (Character() == null)
			{
				return;
			}
			
			Animation ani = Character().AnimationComponent();
			if (null == ani)
			{
				return;
			}

			// While the mall is pending the timers are not touched, so the time spent waiting
			// counts toward the idle interval once updates resume.
			if(LocalPlayer.GetInstance().IsMallPending())
			return;
						
			string aniname = string.Empty;
			float minidletime = 0;
			float maxidletime = 0;
			switch (Character().LifeStage())
			{
			case AvatarBuilder.AgeGroup.Infant:
				aniname = mBabyInfantActionConfig.walk_action;
				minidletime = mBabyInfantActionConfig.min_idle_interval_time;
				maxidletime = mBabyInfantActionConfig.max_idle_interval_time;
				break;
			case AvatarBuilder.AgeGroup.Child:
				aniname = mBabyChildActionConfig.walk_action;
				minidletime = mBabyChildActionConfig.min_idle_interval_time;
				maxidletime = mBabyChildActionConfig.max_idle_interval_time;
				break;
			}
		
			//如果正在移动就不可以播放Idle动作
			if (ani.IsPlaying(aniname))
			{
				// A running walk clip keeps pushing the idle start forward to now.
				babyplayidle = false;
				lastupdatetime = time;
				return;
			}
			else
			{
				if (lastupdatetime < 0)
				{
					lastupdatetime = time;
					nextlastupdatetime = this.RandTime(time, minidletime, maxidletime); 
					return;
				}
			}
			
			if (!babyplayidle)
			{
				// Elapsed time since the timer was last reset, compared with the drawn interval
				// length.
				float playtime = time - lastupdatetime;
				if (playtime >= nextlastupdatetime)
				{
					babyplayidle = true;
					this.PlayIdleAction(time);
					lastupdatetime = time;
				}
			}
			else
			{
				// During an idle the start keeps moving with the clock, so the interval is not
				// used up while the idle clip runs.
				lastupdatetime = time;
			}

			// Idle clips use WrapMode.Once, so the component stops when the clip ends; clearing
			// the flag here lets PlayStandAction below resume the stand loop in the same call.
			if (babyplayidle && ani.isPlaying == false)
			{
				babyplayidle = false;
			}
			
			this.PlayStandAction();
		}
		
		/// <summary>
		/// Type, mood, stage and gender come from the local player's controller, not from this
		/// presenter's avatar. The global random seed is saved, set to the truncated time, and
		/// restored at the end, so the same whole-second time always picks the same entry. The next
		/// interval is drawn only when a template list is non-empty; otherwise the previous
		/// interval stays.
		/// </summary>
		private void PlayIdleAction(float time)
		{
            int toplayindex = UnityEngine.Random.seed;
            UnityEngine.Random.seed = (int)time;

			global::DanceGame.BabyManager tm = global::DanceGame.BabyManager.Instance();
			BabyController user = LocalPlayer.GetInstance().RigLink();

			switch (user.BabyType())
			{
				case AvatarBuilder.AgeGroup.Infant:
					List<BabyInfantIdleActionTemplate> babyinfantidleactions = tm.GetInfantIdleActions((int)user.Mood());
					if (babyinfantidleactions.Count > 0)
					{
						// The integer Range excludes its upper bound, so the index is always
						// within the list.
						int index = UnityEngine.Random.Range(0, babyinfantidleactions.Count);
						string actionname = user.Gender() == Gender.Male ? babyinfantidleactions[index].action_boy:babyinfantidleactions[index].action_girl;
						this.PlayAnimation(actionname, WrapMode.Once);

						nextlastupdatetime = this.RandTime(time, mBabyInfantActionConfig.min_idle_interval_time, mBabyInfantActionConfig.max_idle_interval_time); 
					}
					break;
				case AvatarBuilder.AgeGroup.Child:
					List<BabyChildIdleActionTemplate> babychildidleactions = tm.GetChildIdleActions((int)user.Stage(), (int)user.Mood(), user.ActivityLevel());
					if (babychildidleactions.Count > 0)
					{
						int index = UnityEngine.Random.Range(0, babychildidleactions.Count);
						string actionname = user.Gender() == Gender.Male ? babychildidleactions[index].action_boy:babychildidleactions[index].action_girl;
						this.PlayAnimation(actionname, WrapMode.Once);

						nextlastupdatetime = this.RandTime(time, mBabyChildActionConfig.min_idle_interval_time, mBabyChildActionConfig.max_idle_interval_time); 
					}
					break;
			}

            UnityEngine.Random.seed = toplayindex;
		}		
	    
		/// <summary>
		/// A clip that is already playing is not restarted, so looping clips can be requested every
		/// frame.
		/// </summary>
		public void PlayAnimation (String actname, WrapMode warpmode)
		{
			Animation ani = Character().AnimationComponent();
			if (null == ani)
			{
				return;
			}

			if (!ani.IsPlaying (actname)) {
				
				Character().PlayAnimationWrapped (actname, warpmode);
			}
		}
		
		/// <summary>
		/// Skipped during an idle clip. With a fly template, the stand clip from the fly action set
		/// is used instead of the life-stage stand clip.
		/// </summary>
		public void PlayStandAction()
		{
			if (babyplayidle)
			{
				return;
			}

			FlyAdornmentTemplate adtm = mCharacter.GetFlyTemplate();
			if (adtm == null)
			{
				string aniname = string.Empty;
				switch (Character().LifeStage())
				{
					case AvatarBuilder.AgeGroup.Infant:
						aniname = mBabyInfantActionConfig.stand_action;
						break;
					case AvatarBuilder.AgeGroup.Child:
						aniname = mBabyChildActionConfig.stand_action;
						break;
				}

				PlayAnimation(aniname, WrapMode.Loop);
			}
			else
			{
				ApplyFlyAdornment(adtm, false);
			}
		}		

        /// <summary>
        /// Picks the life-stage walk clip and loops it through PlayAnimation.
        /// </summary>
        public void PlayWalkAction()
		{
			string aniname = string.Empty;
			switch (Character().LifeStage())
			{
				case AvatarBuilder.AgeGroup.Infant:
					aniname = mBabyInfantActionConfig.walk_action;
					break;
				case AvatarBuilder.AgeGroup.Child:
					aniname = mBabyChildActionConfig.walk_action;
					break;
			}
			PlayAnimation(aniname, WrapMode.Loop);
		}		
		
		/// <summary>
		/// The mood value cast to int indexes moodExpressions directly, so each mood value needs an
		/// entry in both configs.
		/// </summary>
		public void PlayMoodExpression()
		{
            BabyController user = LocalPlayer.GetInstance().RigLink();
            if (user == null)
            {
                return;
            }

			switch (user.BabyType())
			{
				case AvatarBuilder.AgeGroup.Infant:
					PlayExpression(mBabyInfantExpressionConfig.moodExpressions[(int)user.Mood()]);
					break;
				case AvatarBuilder.AgeGroup.Child:
					PlayExpression(mBabyChildExpressionConfig.moodExpressions[(int)user.Mood()]);
					break;
			}
		}

		/// <summary>
		/// Picks a random expression for the local player's stage and mood, plays it for the
		/// template's play_time, then returns to the mood's default expression. Like
		/// PlayIdleAction, it seeds the random generator with the time and restores it afterward.
		/// The next interval is drawn only when a template was found.
		/// </summary>
		public void PlayRandomExpression (float time)
		{
			BabyController user = LocalPlayer.GetInstance().RigLink();
            if (user == null)
            {
                return;
            }

            int toplayindex = UnityEngine.Random.seed;
            UnityEngine.Random.seed = (int)time;
            
			global::DanceGame.BabyManager tm = global::DanceGame.BabyManager.Instance();
			
			switch (user.BabyType())
			{
			    case AvatarBuilder.AgeGroup.Infant:
					List<BabyInfantExpressionTemplate> babyinfantexpressions = tm.GetInfantExpressions((int)user.Stage(), (int)user.Mood());
					if (babyinfantexpressions.Count > 0)
					{
						int index = UnityEngine.Random.Range(0, babyinfantexpressions.Count);
						string resumename = mBabyInfantExpressionConfig.moodExpressions[(int)user.Mood()];
						BabyInfantExpressionTemplate infant = babyinfantexpressions[index];
						PlayExpressionWithResume(infant.expression_name, resumename,infant.play_time);

						nextmoodexpressiontime = this.RandTime(time, mBabyInfantExpressionConfig.min_interval_time, mBabyInfantExpressionConfig.max_interval_time);
					}
				    break;
			    case AvatarBuilder.AgeGroup.Child:
					List<BabyChildExpressionTemplate> babychildexpressions = tm.GetChildExpressions ((int)user.Stage(), (int)user.Mood(), user.ActivityLevel());
					if (babychildexpressions.Count > 0)
					{
						int index = UnityEngine.Random.Range(0, babychildexpressions.Count);
						string resumename = mBabyChildExpressionConfig.moodExpressions[(int)user.Mood()];
						BabyChildExpressionTemplate child = babychildexpressions[index];
						PlayExpressionWithResume(child.expression_name,resumename, child.play_time);	
						
						nextmoodexpressiontime = this.RandTime(time, mBabyChildExpressionConfig.min_interval_time, mBabyChildExpressionConfig.max_interval_time);
					}
				    break;
			}

            UnityEngine.Random.seed = toplayindex; 
		}
		
		/// <summary>
		/// The first call records the start and draws an interval. If no controller exists yet, the
		/// interval stays 0, so each later call tries PlayRandomExpression, which returns early
		/// until a controller appears.
		/// </summary>
		private void UpdateExpression (float time)
		{
			if (lastmoodexpressiontime < 0)
			{
				lastmoodexpressiontime = time;
				BabyController user = LocalPlayer.GetInstance().RigLink();
				if (user != null)
				{
					float minidletime = 0;
					float maxidletime = 0;
					switch (user.BabyType())
					{
						case AvatarBuilder.AgeGroup.Infant:
						    minidletime = mBabyInfantExpressionConfig.min_interval_time;
							maxidletime = mBabyInfantExpressionConfig.max_interval_time;
							break;
						case AvatarBuilder.AgeGroup.Child:
						    minidletime = mBabyChildExpressionConfig.min_interval_time;
						    maxidletime = mBabyChildExpressionConfig.max_interval_time;
							break;
					}
						
					nextmoodexpressiontime = RandTime(time, minidletime, maxidletime);					
				}
					
				return;
			}
			
			// Example: a start at 10 and an interval of 6 make the expression fire on the first
			// call at 16 or later; the start then moves to that time.
			float playtime = time - lastmoodexpressiontime;
			if (playtime >= nextmoodexpressiontime)
			{
				PlayRandomExpression(time);
				lastmoodexpressiontime = time;
			}
		}

		/// <summary>
		/// Uses the MBFaceExpression on the body element's own model, not its children, with the
		/// caller's blend time. Null or empty names are ignored.
		/// </summary>
		public void PlayFaceExpression(string exprName, float blendTime)
		{
			if (ExtendedString.IsNullOrEmpty(exprName))
			{
				return;
			}

			if (mCharacter.GetBodyElement() != null)
            {
				MBFaceExpression faceExpression = mCharacter.GetBodyElement().Model.GetComponent<MBFaceExpression>();		
                if (faceExpression != null)
                {
                    faceExpression.Play(exprName, blendTime);
                }
            }
		}

		/// <summary>
		/// Runs through Game.StartCoroutine rather than StartRoutine, so it does not use this
		/// presenter's coroutine host object.
		/// </summary>
		public void PlayExpressionWithResume(string exprName, string resumeName, float playTime)
		{
			Game.StartCoroutine(DoExpressionAction(exprName, resumeName, playTime));
		}
		
		/// <summary>
		/// WaitForSeconds uses scaled time. If the model is gone by the end, the resume call does
		/// nothing.
		/// </summary>
		IEnumerator DoExpressionAction(string name, string resumeName, float playTime)
		{
			PlayExpression(name);
			yield return new WaitForSeconds(playTime);
			PlayExpression(resumeName);
		}

		/// <summary>
		/// Searches the model root and its children for MBFaceExpression. Both life stages use the
		/// infant config's blend time.
		/// </summary>
		private void PlayExpression(string exprName)
		{
			if (null == ModelObject()) {
				return;
			}

			MBFaceExpression faceExpression = ModelObject().GetComponentInChildren<MBFaceExpression>();		
			if (null != faceExpression)
			{
				faceExpression.Play(exprName, mBabyInfantExpressionConfig.blend_time);
			}
		}
		
		/// <summary>
		/// Assigning through Character(value) also updates the static CurrentCharacter. The
		/// coroutine host is then recreated.
		/// </summary>
		private void InitCharacter(AvatarBuilder character, bool clone)
		{
			if (clone)
			{
				this.Character(character.CloneAll ());				
			}else
			{
				this.Character(character);
			}
			
            this.DestroyDemoPlayerById();
        }
        
        /// <summary>
        /// Returns the items gathered by CollectRemovable plus every item that AddItemReplacing
        /// displaced while clones of the source items were put on. The caller receives these items;
        /// CreateCharacter destroys and disposes a list built the same way. Returns an empty list
        /// when either avatar is null.
        /// </summary>
        public List<ItemDisplay> GetItemDisplays(AvatarBuilder source)
        {
            List<ItemDisplay> remainItemList = new List<ItemDisplay>();
            if (source == null || mCharacter == null)
            {
                return remainItemList;
            }

            mCharacter.CollectRemovable(remainItemList);

            foreach (ItemDisplay item in source)
            {
                remainItemList.AddRange(mCharacter.AddItemReplacing(item.Clone()));
            }

            return remainItemList;
        }        
		/// <summary>
		/// GetComponentsInChildren without arguments skips inactive children, so renderers under
		/// inactive objects keep their state.
		/// </summary>
		public void SetRenderersEnabled (bool visble)
		{
			if (mCharacter != null && mCharacter.ModelRoot() != null) {
				UnityEngine.Renderer[] renders = mCharacter.ModelRoot().GetComponentsInChildren<UnityEngine.Renderer> ();
				foreach (UnityEngine.Renderer re in renders) {
					re.enabled = visble;
				}
			}
		}
		
		/// <summary>
		/// DestroyImmediate removes the host at once, which stops every coroutine started on it
		/// before a new host can be created.
		/// </summary>
		private void DestroyPlayer()
		{
			if (null != mDemoPlayerScriptRunner)
			{
				MonoBehaviour.DestroyImmediate (mDemoPlayerScriptRunner);
            }

			mDemoPlayerScriptRunner = null;
		}

		/// <summary>
		/// Only destroys the coroutine host; the model remains until DestroyInstance or Release.
		/// </summary>
		public void Dispose ()
		{
			this.DestroyPlayer ();
		}

		/// <summary>
		/// Loads with no placement callback or setup handler, so pendingSetup or the fly-aware
		/// stand reset applies.
		/// </summary>
		public bool Enter(WorldType toPicturePattern)
		{			
			return EnterWorld (toPicturePattern, null, null);
		}

		public bool EnterWithCallback(WorldType toPicturePattern, Player.PlacementCallback cb)
		{
			return EnterWorld (toPicturePattern, cb, null);
		}
		
        /// <summary>
        /// Renderers are enabled even when this returns false. It returns false, loading nothing,
        /// if there is no avatar or its items are not ready. The placement callback runs after the
        /// model loads and before the label is created. Setup runs in this order: the explicit
        /// handler, then pendingSetup (consumed), then ResetToStandWithFly.
        /// </summary>
        public bool EnterWorld(WorldType toPicturePattern, Player.PlacementCallback cb, CharacterSetupHandler handler)
		{
			SetRenderersEnabled (true);

			if (mCharacter == null || !mCharacter.AreItemsReady()) {
				return false;
            }

            mCharacter.LoadWorldModel(toPicturePattern);
            mCharacter.ChangeModelState(tp_GFXStateController.StateType.Stand);

            if (cb != null)
			{
				cb ();
            }
			
			if (null != this.NameTitle) {
				// Destroy is deferred to the end of the frame, but the field is replaced right
				// away, so the old label is never used again.
				GameObject.Destroy (this.NameTitle);
			}
			
			this.NameTitle = new GameObject ("NameTitle", typeof(GUIText));
			this.NameTitle.transform.parent = this.ModelTransform();

			// update HeadTitle
			this.UpdateHeadTitle ();

			// update Model
			if(null != this.ModelObject())
			{
				if (handler != null)
				{
					handler(this.ModelObject(), mCharacter);
				}
				else if(pendingSetup != null)
				{
					pendingSetup(this.ModelObject(), mCharacter);
					pendingSetup = null;
                }
                else
                {
					this.ResetToStandWithFly(this.ModelObject(), mCharacter);
				}
				
				// A gravity-driven rigidbody is made kinematic so physics does not move the placed
				// model.
				Rigidbody ry = mCharacter.ModelRoot().GetComponent<Rigidbody> ();
				if (null != ry && ry.useGravity)
				{
					ry.useGravity =false;
					ry.isKinematic = true;		
				}			
			}

            return true;
        }

		/// <summary>
		/// Hides by translation, not by disabling. The Position setter also moves the AI position.
		/// </summary>
		public void MoveOutOfView()
		{
			this.Position(Position() + mOffsetPos);
		}
		
		public void MoveBackIntoView()
		{
			this.Position(Position() - mOffsetPos);
		}
		
		/// <summary>
		/// Clears the model, then destroys the coroutine host.
		/// </summary>
		public void Release()
		
		{
			this.DestroyInstance ();
			this.Dispose ();	
		}
		
		/// <summary>
		/// ClearModel runs first; the transform check then catches a model object that is still
		/// reachable afterward.
		/// </summary>
		private void DestroyInstance()
		{			
			if (null != mCharacter.ModelRoot()) {
				mCharacter.ClearModel ();
            }
			
			if (null != this.ModelTransform()
				&& null != this.ModelTransform().gameObject) {
				GameObject.Destroy (this.ModelTransform().gameObject);
			}
		}
		
		/// <summary>
		/// Projects the head through the first camera in Camera.allCameras and divides by the
		/// screen size to get viewport coordinates. For example, pixel (640, 360) on a 1280x720
		/// screen gives (0.5, 0.5). The pixel offset of minus half the text width centres the label
		/// horizontally.
		/// </summary>
		private void UpdateHeadTitle()
		{
			if (null == this.NameTitle) {
				return;
			}
			
			UnityEngine.Vector3 pos = Camera.allCameras [0].WorldToScreenPoint (this.HeadPosition);
			this.NameTitle.transform.position = new UnityEngine.Vector3 (pos.x / Screen.width, pos.y / Screen.height, 0.0f);	
			this.NameTitle.guiText.text = this.DisplayName;
			this.NameTitle.guiText.pixelOffset = new Vector2(-this.NameTitle.guiText.GetScreenRect().width / 2, 0.0f);
		}
		
		/// <summary>
		/// Does nothing when no model is loaded.
		/// </summary>
		public void RotateCharacterAround(Vector3 worldPoint, Vector3 axis, float byAngle)
		{
			if (null == this.ModelTransform()) {
				return;
			}
			
			this.ModelTransform().RotateAround (worldPoint, axis, byAngle);
		}

		#region "Getter / Setter"
		// offset position of height 
		public Vector3 HeadPosition
		{
			get {
				// Returns zero when there is no avatar or neck bone, without touching the cache.
				if( null == this.CharacterTransform)
				{
					return Vector3.zero;
				}
			
				// The cached value is updated per axis only when the difference fails the
				// FloatUtil.IsZero check. The y axis sits 4.8 units above the neck bone.
				if (!global::App.Layout.FloatUtil.IsZero(CharacterTransform.position.x - cachedHeadPosition.x ) ) {
					cachedHeadPosition.x = this.CharacterTransform.position.x;
				}
				if (!global::App.Layout.FloatUtil.IsZero(CharacterTransform.position.y + HeadHeightOffset - cachedHeadPosition.y) ) {
					cachedHeadPosition.y = this.CharacterTransform.position.y + HeadHeightOffset;
				}
				if (!global::App.Layout.FloatUtil.IsZero(CharacterTransform.position.z - cachedHeadPosition.z) ) {
					cachedHeadPosition.z = this.CharacterTransform.position.z;
				}
				
				return cachedHeadPosition;
			}
        }
        
		/// <summary>
		/// The neck bone, not the model root; HeadPosition is measured from it.
		/// </summary>
		public Transform CharacterTransform
		{
			get {
				if (null == mCharacter) {
					return null;
				}
				
				return mCharacter.NeckBone();
			}
		}
		
		public GameObject NameTitle {
			get {
				return mNameTitle;
			}
			set {
				mNameTitle = value;
			}
		}

		/// <summary>
		/// Null when there is no avatar or the avatar has no model loaded.
		/// </summary>
		public GameObject ModelObject()
		{
			if (null == mCharacter) {
				return null;
			}

			return mCharacter.ModelRoot();
		}
		
		public Transform ModelTransform()
		{
			if (null == ModelObject()) {
				return null;
			}

			return ModelObject().transform;
		}
		
		/// <summary>
		/// Returns zero when no model is loaded.
		/// </summary>
		public Vector3 Position()
		{
			if (null == ModelTransform()) {
				return Vector3.zero;
			}

			return ModelTransform().position;
		}

		/// <summary>
		/// The AI position is updated even when no model transform exists.
		/// </summary>
		public void Position(Vector3 value)
		{
			if (null != ModelTransform()) {
				ModelTransform().position = value;
			}

			if (null != mCharacter) {
			    mCharacter.SetAIPosition (value);
			         }
		}
		
		/// <summary>
		/// Returns the identity rotation when no model is loaded.
		/// </summary>
		public Quaternion Rotation()
		{
			if (null == ModelTransform()) {
				return Quaternion.identity;
			}

			return ModelTransform().rotation;
		}

		public void Rotation(Quaternion value)
		{
			if (null != ModelTransform()) {
				ModelTransform().rotation = value;
			}
		}
				
		public bool IsLocked
		{
			get { return mbTopPregnant; }
			set { mbTopPregnant = value; }
		}
		
		public AvatarBuilder Character()
		{
			return mCharacter;
		}

		/// <summary>
		/// Changes the static CurrentCharacter for all presenters.
		/// </summary>
		public void Character(AvatarBuilder value)
		{
			mCharacter = value;
			SetPlayer (value);
		}
		
		public static AvatarBuilder CurrentCharacter {
			get {
				return MainPlayer;
			}
		}
		private static void SetPlayer (AvatarBuilder value)
		{
			MainPlayer = value;
		}
		
		/// <summary>
		/// The setter also updates the label text and re-centres it. UpdateHeadTitle writes the
		/// text again on each call.
		/// </summary>
		public string DisplayName { 
			get { 
				return mName;
			}

			set {
				mName = value;
				if (null != this.NameTitle) {
					this.NameTitle.guiText.guiText.text = mName;
					this.NameTitle.guiText.pixelOffset = new Vector2(-this.NameTitle.guiText.GetScreenRect().width / 2, 0.0f);
				}
			}
		}
		#endregion

        /// <summary>
        /// If the clip is already loaded, it plays at once and stops all others. Otherwise the
        /// avatar is asked to play it, and DoUpdateAction polls until the clip exists.
        /// </summary>
        public void SetAnimation(String actname)
        {		
			mToActivedActionName = actname;

			if (null != Character().GetAnimationClip(mToActivedActionName))
			{
				Character().PlayAnimation(mToActivedActionName);
				Character().AnimationComponent().Play(mToActivedActionName, PlayMode.StopAll);
			} else 
			{
				Character().PlayAnimation(mToActivedActionName);
				StartRoutine(DoUpdateAction());
			}
		}

		/// <summary>
		/// Ends at once if items are not ready or a refresh is pending. Otherwise it polls each
		/// frame, re-reading mToActivedActionName, and loops until the clip appears or the host
		/// object is destroyed.
		/// </summary>
		private IEnumerator DoUpdateAction()
		{
			if(false == Character().AreItemsReady()
				|| true ==  Character().IsRefreshPending())
			{
				yield break;
			}
			
			while (null ==  Character().GetAnimationClip(mToActivedActionName))
            {
				yield return null;	
			}
            
            Character().AnimationComponent().Play(mToActivedActionName, PlayMode.StopAll);
	    }

		/// <summary>
		/// Like DoUpdateAction, but waits for a fixed name and plays without stopping other clips.
		/// </summary>
		private IEnumerator WaitForAction(string actionName)
		{
			if(false == Character().AreItemsReady()
				|| true ==  Character().IsRefreshPending())
			{
				yield break;
			}
			
			while (null ==  Character().GetAnimationClip(actionName))
            {
				yield return null;	
			}
            
            Character().AnimationComponent().Play(actionName);
	    }

		/// <summary>
		/// The action set is chosen by gender; any other gender value does nothing. With toFly
		/// false, only the looped stand clip is applied. With toFly true, the normal-to-fly link
		/// clip plays once through CoPlayAndWait, and then the stand clip from the same set loops.
		/// </summary>
		public void ApplyFlyAdornment(FlyAdornmentTemplate template, bool toFly)
		{
			if (template == null)
			{
				return;
			}

			FlyAdornmentTemplate.FlyActions flyActions = null;
			if (mCharacter.CharacterGender() == Gender.Male)
			{
				flyActions = template.maleFlyActions;
			}
			else if (mCharacter.CharacterGender() == Gender.Female)
			{
				flyActions = template.femaleFlyActions;
			}

			if (flyActions == null)
			{
				return;
			}

			AnimationTemplate ani = null;
			if (toFly)
			{
				ani = Template.GetValue(flyActions.normalToFlyLinkId) as AnimationTemplate;
			}
			else
			{
				ani = Template.GetValue(flyActions.standId) as AnimationTemplate;
			}

			if (ani == null)
			{
				return;
			}

			if (!toFly)
			{
				SetAnimation(ani.name);
				return;
			}

			mToActivedActionName = ani.name;
			mCharacter.PlayAnimation(mToActivedActionName);
			StartRoutine(CoPlayAndWait(delegate(){
				ani = Template.GetValue(flyActions.standId) as AnimationTemplate;
				if (ani != null)
				{
					ModelObject().animation.wrapMode = WrapMode.Loop;
					SetAnimation(ani.name);
				}
			}));
		}

		#region "RandomRole"
		/// <summary>
		/// roleIndex indexes rcc.patterns directly, so it must be in range. The presenter from
		/// GetDemoPlayer is re-dressed from the pattern's five item ids. Every removable or
		/// displaced item is destroyed and disposed before the presenter is returned.
		/// </summary>
		public static CharacterPresenter CreateCharacter (int roleIndex)
		{
			RoleCreateConfig rcc = Config.Item<RoleCreateConfig>();
			CharacterPresenter dressappline = null;
			RoleCreateConfig.RoleCreatePattern pattern = rcc.patterns[roleIndex];
			dressappline = DemoBabyManager.GetDemoPlayer(pattern.gender);
						
			List<ItemDisplay> remainingItemList = new List<ItemDisplay>();
			
			dressappline.Character().CollectRemovable(remainingItemList);
			remainingItemList.AddRange(dressappline.Character().AddItemByIdReplacing(pattern.face));
			remainingItemList.AddRange(dressappline.Character().AddItemByIdReplacing(pattern.foot));
			remainingItemList.AddRange(dressappline.Character().AddItemByIdReplacing(pattern.head));
			remainingItemList.AddRange(dressappline.Character().AddItemByIdReplacing(pattern.lower));
			remainingItemList.AddRange(dressappline.Character().AddItemByIdReplacing(pattern.upper));
			
			foreach(ItemDisplay item in remainingItemList)
			{
				item.DestroyObject ();
				item.Dispose();
			}
			
			return dressappline;
		}
#endregion

		#region Dragging

		/// <summary>
		/// The bounds are fractions of the screen size. Touch y grows upward, so top is compared as
		/// the lower y bound. For example, (0.5, 0, 1, 1) is the right half of the screen.
		/// </summary>
		private static bool Inside(Vector2 point, float left, float top, float right, float bottom)
		{
			return (point.x >= left * Screen.width && point.x <= right * Screen.width && point.y >= top * Screen.height && point.y <= bottom * Screen.height);
		}

		/// <summary>
		/// Tracks touches that start anywhere on screen.
		/// </summary>
		public void EnableFullScreenRotation ()
		{
			HandleTouchRotation (0, 0, 1, 1);
		}

		/// <summary>
		/// Call once per frame. The region is checked only when a touch starts; after that the
		/// finger may leave it. Every other touch count or focus type drops the tracked finger but
		/// keeps mTopPosition.
		/// </summary>
		public void HandleTouchRotation (float left, float top, float right, float bottom)
        {
			if (this.ModelObject() == null)
				return;
			
			Transform transform = this.ModelObject().transform;
			if (Input.touchCount == 1 && FocusHelper.FocusType == FocusHelper.FocusType2.b) {
				if (mTopFingerId == -1) {		
					if (Inside(Input.touches[0].position, left, top, right, bottom)) {
						mTopFingerId = Input.touches[0].fingerId;
						mTopPosition = Input.touches[0].position;
					}
                }
				else {
					if (Input.touches[0].fingerId != mTopFingerId ||
					    Input.touches[0].phase == TouchPhase.Ended ||
					    Input.touches[0].phase == TouchPhase.Canceled
					    ) 
					{
						mTopFingerId = -1;
						mTopPosition = Vector2.zero;	
					}
					else 
					{
						// One degree of yaw per pixel. Example: a drag from x 300 to 340 turns a
						// yaw of 90 to 50. Pitch and roll are reset to 0.
						Vector2 deltaPos = Input.touches[0].position - mTopPosition;
						if (Mathf.Abs (deltaPos.x) > 1.0f) {
							float curRotation = transform.rotation.eulerAngles.y;
							transform.rotation = Quaternion.Euler(0.0f, curRotation - deltaPos.x, 0.0f);
						}
						// Stored on every frame, so moves of 1 pixel or less are dropped rather
						// than added up.
						mTopPosition = Input.touches[0].position;
					}
					
				}
			}
			else {
				if (mTopFingerId != -1) {
					mTopFingerId = -1;
				}
			}
		}		
		#endregion

		/// <summary>
		/// Returns without calling the handler if the avatar, its items, a pending refresh or the
		/// animation component blocks playback. It waits for the clip named in
		/// mToActivedActionName, plays it once with StopAll, and waits until nothing is playing
		/// before invoking the handler. If the avatar or component disappears meanwhile, the
		/// handler is skipped.
		/// </summary>
		private IEnumerator CoPlayAndWait(Action handler)
		{
			if( mCharacter == null
				|| false == mCharacter.AreItemsReady() 
				|| mCharacter.IsRefreshPending() 
				|| null ==  mCharacter.AnimationComponent())
			{
				yield break;
			}
			
			while (null == mCharacter.GetAnimationClip (mToActivedActionName)) {
				yield return null;	
			}
			
			ModelObject().animation.wrapMode = WrapMode.Once;
			mCharacter.AnimationComponent().Play (mToActivedActionName, PlayMode.StopAll);
			while (mCharacter != null && null != mCharacter.AnimationComponent() && mCharacter.AnimationComponent().isPlaying) 
			{
				yield return null;
			}
		
			if (mCharacter == null || null == mCharacter.AnimationComponent())
			{
				yield break;
			}
			
			handler.Invoke ();
		}

		/// <summary>
		/// The item at slot 56 is taken off and put back through AddItemReplacing. The current
		/// action set is read before it goes back on. This only stores pendingSetup, with the
		/// fly-to-normal link clip, for a change from the current mount type to None.
		/// </summary>
		public void StartFlyState()
		{
			if (Character() == null)
			{
				return;
			}

			int linkActionId = -1;
			ItemDisplay rideItem = Character().TakeItemAt(56);
			FlyAdornmentTemplate.FlyActions flyActions = Character().GetCurrentActions();
			if (rideItem != null)
			{
				Character().AddItemReplacing(rideItem);
			}

			if (flyActions != null)
			{
				linkActionId = flyActions.flyToNormalLinkId;
			}

			CoWatchLocationChange(Character().CurrentMountType(), AvatarBuilder.MountType.None, linkActionId);
		}

		/// <summary>
		/// Stores pendingSetup for a change from None to the current mount type, with no link clip.
		/// </summary>
		public void StopFlyState()
		{
			if (Character() == null)
			{
				return;
			}

			CoWatchLocationChange(AvatarBuilder.MountType.None, Character().CurrentMountType(), -1);
		}

		/// <summary>
		/// Hides vehicle equipment and loops the stand clip. Animation calls go through this
		/// presenter's own avatar, not the character argument.
		/// </summary>
		public void ResetToStand(GameObject model, AvatarBuilder character)
		{
			if (null == model || character == null)
			{
				return;
			}

			character.SetEquipVisible(EquipType.Vehicle, false);
			ModelObject().animation.wrapMode = WrapMode.Loop;
			Character().PlayAnimation("stand");
			if (null != Character().GetAnimationClip("stand"))
			{
				Character().AnimationComponent().Play("stand");
			}
			else
			{
				StartRoutine(WaitForAction("stand"));
			}
		}

		/// <summary>
		/// The default setup in EnterWorld, and the pendingSetup used when the mount state does not
		/// change. It loops the current action set's stand clip when that template exists, and
		/// "stand" otherwise.
		/// </summary>
		public void ResetToStandWithFly(GameObject model, AvatarBuilder character)
		{
			character.AnimationComponent().wrapMode = WrapMode.Loop;
			string actionName = "stand";
			FlyAdornmentTemplate.FlyActions flyActions = character.GetCurrentActions();
			if (flyActions != null)
			{
				int standId = flyActions.standId;
				AnimationTemplate standTemplate = Template.GetValue(standId) as AnimationTemplate;
				if (standTemplate != null)
				{
					actionName = standTemplate.name;
				}
				else
				{
					Debug.LogError("~~~~~~~~~~~~~~~~~~~No config Animation");
				}
			}

			character.PlayAnimation(actionName);
			if (null != character.GetAnimationClip(actionName))
			{
				character.AnimationComponent().Play(actionName);
			}
			else
			{
				StartRoutine(WaitForAction(actionName));
			}
		}
		
		#region showmonster
		/// <summary>
		/// Ends if the avatar is missing, its items are not ready, a refresh is pending or no
		/// animation component exists. If the stand clip is not loaded, it waits for it and plays
		/// it, then looks up the equip location's animation template and the body element.
		/// </summary>
		IEnumerator CoShowActivedEquip(int equipLocationForCoShow)
		{
			if(null == Character()
				|| false == Character().AreItemsReady()
				|| true == Character().IsRefreshPending()
				|| null == Character().AnimationComponent()) 
			{
				yield break;
			}

			if (null == Character().GetAnimationClip ("stand")) {
				while (null == Character().GetAnimationClip ("stand")) {
					yield return null;
				}

				Character().AnimationComponent().Play ("stand");
			}

			int activeActionId = global::ActivityControllers.WearLocationLookup.GetAnimation (equipLocationForCoShow, (int)Character().CharacterGender());
			AnimationTemplate activeEquipAction = Template.GetValue(activeActionId)as AnimationTemplate;
			CharacterElement ce = Character().GetBodyElementOrNull();
			if( null == ce)
			{
				yield break;
			}

		    GameObject gameObj = ce.Model;
		    if (null == gameObj)
		    {
			    yield break;
            }
		}
#endregion

		/// <summary>
		/// The global seed is saved and restored around the draw. Times truncating to the same
		/// integer give the same result; for example, 12.1 and 12.9 both seed 12. The float Range
		/// includes both min and max.
		/// </summary>
		private float RandTime(float seed, float min, float max)
		{
            int toplayindex = UnityEngine.Random.seed;
            UnityEngine.Random.seed = (int)seed;
			float time = UnityEngine.Random.Range(min, max);
            UnityEngine.Random.seed = toplayindex;
            return time;
		}

		protected bool HasFlyAdornment
		{
			get
			{
				return null == mCharacter.GetFlyTemplate() ? false : true;
            }
        }
        
        /// <summary>
        /// The avatar is updated first, so CurrentMountType already reflects the change when the
        /// transition is chosen.
        /// </summary>
        public void ChangeEquipState(IvtrItem equip, AvatarBuilder.MountType toAdjustState, int equipLocationForCoShow)
        {
            if (Character() == null)
            {
                return;
            }

            Character().OnItemChanged(equip, toAdjustState, equipLocationForCoShow);

            CoWatchLocationChange(equip, toAdjustState, equipLocationForCoShow);
        }

        /// <summary>
        /// toAdjustState becomes the previous state, the avatar's mount type becomes the current
        /// state, and equipLocationForCoShow becomes the link action id.
        /// </summary>
        void CoWatchLocationChange(IvtrItem equip, AvatarBuilder.MountType toAdjustState, int equipLocationForCoShow)
		{
			CoWatchLocationChange(equip.Active, equip.WatchLocation, toAdjustState, Character().CurrentMountType(), equipLocationForCoShow);
		}

		/// <summary>
		/// No activated item and no watch location, so CoShowActivedEquip is never started.
		/// </summary>
		void CoWatchLocationChange(AvatarBuilder.MountType previousState, AvatarBuilder.MountType curState, int equipLocationForCoShow)
		{
			CoWatchLocationChange(false, -1, previousState, curState, equipLocationForCoShow);
		}

		/// <summary>
		/// Loops stand and, for an activated item, starts CoShowActivedEquip on the host object.
		/// </summary>
		private void ModelSetStandStateActionCb(GameObject model, int watchLocation, bool activedItem)
		{
			model.animation.wrapMode = WrapMode.Loop;

			SetAnimation("stand");
			if (activedItem)
			{
				StartRoutine(CoShowActivedEquip(watchLocation));
			}
		}

		/// <summary>
		/// Makes the vehicle visible, loops the mount stand clip if its template exists, and puts
		/// the model in the Stand state.
		/// </summary>
		private void ModelSetStandState(GameObject model, int stateStandActionID)
		{
			Character().SetEquipVisible(EquipType.Vehicle, true);

			AnimationTemplate aniTemplate = Template.GetValue(stateStandActionID) as AnimationTemplate;
			if (aniTemplate != null)
			{				
				model.animation.wrapMode = WrapMode.Loop;
				SetAnimation(aniTemplate.name);
			}

			Character().ChangeModelState(tp_GFXStateController.StateType.Stand);
		}

		/// <summary>
		/// Plays actionID once, then settles into the mount stand; it goes straight to the stand
		/// when the template is missing.
		/// </summary>
		private void ModelPlayActionToModelSetState(GameObject model, AvatarBuilder character, int actionID, int stateStandActionID)
		{
			AnimationTemplate tempNormal = Template.GetValue(actionID) as AnimationTemplate;
			if (tempNormal != null)
			{				
				mToActivedActionName = tempNormal.name;
				character.PlayAnimation(mToActivedActionName);
				StartRoutine(CoPlayAndWait(delegate(){
					ModelSetStandState(model, stateStandActionID);
				}));
			}
			else
			{
				ModelSetStandState(model, stateStandActionID);
			}
		}

		/// <summary>
		/// Recreating the host first stops every chain still running. No state change stores the
		/// fly-aware stand reset. A change to None hides the vehicle, plays the to-normal link,
		/// then stands. A change from None plays the normal-to-fly link, then the mount stand.
		/// Mount to mount plays the to-normal link, then the normal-to-fly link, then the mount
		/// stand. The link and stand ids are captured now; each stored delegate only runs on the
		/// next EnterWorld.
		/// </summary>
		private void CoWatchLocationChange(bool activedItem, int watchLocation, 
			AvatarBuilder.MountType priviousState, AvatarBuilder.MountType curState, int toNormalStateLinkActonID)
        {
			global::App.Layout.DebugLog.Log("~~~~~~~~~~~~~~priviousState:{0}, curState:{1},toNormalStateLinkActonID:{2}"
				, new object[] { priviousState, curState, toNormalStateLinkActonID });
			
			DestroyDemoPlayerById ();
			
			if (priviousState == curState)
			{
				pendingSetup = ResetToStandWithFly;
				
				return;
			}
		
			if (AvatarBuilder.MountType.None == curState)
			{
				pendingSetup = delegate(GameObject model, AvatarBuilder character){
					Character().SetEquipVisible(EquipType.Vehicle, false);
					AnimationTemplate tempNormal = Template.GetValue(toNormalStateLinkActonID) as AnimationTemplate;
					if (tempNormal != null)
					{
						mToActivedActionName = tempNormal.name;
						character.PlayAnimation(mToActivedActionName);
						StartRoutine(CoPlayAndWait(delegate(){
							ModelSetStandStateActionCb (model, watchLocation, activedItem);
						}));
					}
					else
					{
						ModelSetStandStateActionCb (model, watchLocation, activedItem);
					}
				};
				
				return;
			}

			FlyAdornmentTemplate.FlyActions flyActions = Character().GetCurrentActions();
			int linkActionID = flyActions.normalToFlyLinkId;
			int stateStandActionID = flyActions.standId;
			if (AvatarBuilder.MountType.None == priviousState)
			{
				pendingSetup = delegate(GameObject model, AvatarBuilder character){
					AnimationTemplate tempFly = Template.GetValue(linkActionID) as AnimationTemplate;
					if (tempFly != null)
					{
						mToActivedActionName = tempFly.name;
						character.PlayAnimation(mToActivedActionName);
						StartRoutine(CoPlayAndWait(delegate(){
							ModelSetStandState(model, stateStandActionID);
						}));
					}
					else
					{
						ModelSetStandState(model, stateStandActionID);
					}
				};
				
				return;
			}

			pendingSetup = delegate(GameObject model, AvatarBuilder character){
				AnimationTemplate tempFly = Template.GetValue(toNormalStateLinkActonID) as AnimationTemplate;
				if (tempFly != null)
				{
					mToActivedActionName = tempFly.name;
					character.PlayAnimation(mToActivedActionName);
					StartRoutine(CoPlayAndWait(delegate(){
						ModelPlayActionToModelSetState(model, character, linkActionID, stateStandActionID);
					}));
				}
				else
				{
					ModelPlayActionToModelSetState(model, character, linkActionID, stateStandActionID);
				}
			};
		}
				
		/// <summary>
		/// Creates a host first when none exists. Coroutines stop whenever the host is recreated or
		/// destroyed.
		/// </summary>
		public UnityEngine.Coroutine StartRoutine(IEnumerator fn)
		{
			if (null != mDemoPlayerScriptRunner) {
				return mDemoPlayerScriptRunner.GetComponent<MonoBehaviour>().StartCoroutine(fn);
			}

			DestroyDemoPlayerById ();
			return mDemoPlayerScriptRunner.GetComponent<MonoBehaviour>().StartCoroutine(fn);
		}

		/// <summary>
		/// Replaces the host: the old one is destroyed at once and a new one is created with a
		/// ScriptRunner component.
		/// </summary>
		private void DestroyDemoPlayerById()
		{
			DestroyPlayer ();
			this.mDemoPlayerScriptRunner = new GameObject("demoPlayer_scriptRunner", typeof(ScriptRunner));
		}

		/// <summary>
		/// The script a coroutine host object carries: the engine adds no bare MonoBehaviour.
		/// </summary>
		internal class ScriptRunner : MonoBehaviour
		{
		}

		/// <summary>
		/// Only stored here; nothing in this class reads it.
		/// </summary>
		public bool IsRotating
		{
			get { return mIsRotating; }
			set { mIsRotating = value; }
		}

	}
}
