/*
 * Drives one baby avatar in the world: it builds and holds the avatar model, places it into wait
 * or play rooms, and plays stand, walk, idle, fly and scripted clip sequences. It also attaches
 * effect objects, manages a floating name title and visibility bits, and runs timed idle actions,
 * face expressions and chat lines. Scene entry runs through MoveToSceneChecked into the
 * SetupInScene coroutine, which waits for the model's items, then creates the collider, animation
 * controller and name title before firing the arrival callback. Coroutines run on a private
 * script-runner object, so InitializeBaby recreates it after ReleaseBaby destroys it. ToAngleByte
 * is the per-tick entry that advances the idle, expression and language timers; each timer reseeds
 * UnityEngine.Random from the current time and restores the global seed afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Metadata;
using LANRAREL;
using LANRAREL.Rpcdata;
using LANRAREL.Common;
using DanceGame;
using Activities;
using ActivityControllers;
using ListItems;
using App.Layout;
using BabyStage = DanceGame.BabyManager.BabyStage;
namespace Gameplay
{
	/// <summary>
	/// Scene node for one baby; the entity id reached through EntityBase and the ownerId field are
	/// separate values.
	/// </summary>
	public class BabyController : SceneNode, AvatarBase, IAttachable
	{
		/// <summary>
		/// Invoked by SetupInScene once the model is placed and its animation controller and name
		/// title exist, so a callback such as HasBody can already play clips.
		/// </summary>
		public delegate void ArrivalCallback ();
		/// <summary>
		/// Selects which animation id GetFlyAnimationName reads from the gender's FlyActions set.
		/// </summary>
		public enum FlyAnimationSlot
		{
			PoseScene = 0,
			SceneToVoteLink = 1,
			PoseVote = 2,
			FlyToNormalLink = 3,
			NormalToFlyLink = 4,
		}
		/// <summary>
		/// Values are combined as bits in displayFlags. Extra is 3, the same bits as Renderers and
		/// Title together, so passing it to SetDisplayFlag switches both the renderers and the
		/// title.
		/// </summary>
		public enum DisplayFlag
		{
			Renderers = 1,
			Title = 2,
			Extra = 3
		}

		/// <summary>
		/// Speeds written to MBBabyAI.MoveSpeed by GetBack: IdleSpeed when the model has no fly
		/// actions, WalkSpeed when both fly stand and walk clips are found.
		/// </summary>
		static public float RunSpeed = 6;
		static public float IdleSpeed = 8;
		static public float WalkSpeed = 14;

		/// <summary>
		/// Units per second in WalkStep. The per-frame step is smoothDeltaTime times this value, so
		/// at 0.02 s per frame the baby advances 0.16 units.
		/// </summary>
		static public float MoveToSpeed = 8;//自动走路的速度

		/// <summary>
		/// Effect objects indexed by (int)PlayerGfxType, so every value used with ShowGfx, HideGfx
		/// or HasGfx must be below 23; an empty slot is null.
		/// </summary>
		private GameObject[] activeGfx = new GameObject[23];
		/// <summary>
		/// Effects loaded by registry name. UnloadGfx leaves the key in place with a null value,
		/// which is why HasNamedGfx checks both the key and the value.
		/// </summary>
		private Dictionary<string, GameObject> namedGfx = new Dictionary<string, GameObject>();
		private bool isHidden = false;
		/// <summary>
		/// Effect pools indexed the same way as activeGfx, filled lazily by LoadGfxPrefabs on the
		/// first ShowGfx that finds them missing.
		/// </summary>
		private EffectPool[] gfxPrefabs;

		/// <summary>
		/// Starts as Renderers | Title, which is 1 | 2 = 3.
		/// </summary>
		private int displayFlags = (int)(DisplayFlag.Renderers | DisplayFlag.Title);

		#region 自动播放动作
		/// <summary>
		/// While set, UpdateIdleAction turns the ride model off and picks no idle actions;
		/// SetLocked(true) also returns the baby to its stand loop.
		/// </summary>
		private bool isLocked;
		private Dictionary<int, int> counters;
		/// <summary>
		/// Guards ClipSequenceRoutine so only one scripted sequence runs at a time; a request made
		/// while it is true ends without playing anything.
		/// </summary>
		private bool isReplacingAction;

		/// <summary>
		/// Stores the model's material colours, hides the name title root and marks isHidden. A
		/// second call while hidden returns early, so the stored colours are not replaced by a
		/// later state.
		/// </summary>
		public void GetRight ()
		{
			if (this.isHidden)
				return;

            if (this.babyModel != null)
				this.babyModel.SaveMaterialColors ();

			NGUITools.SetActive (this.NameTitleRoot (), false);

			this.isHidden = true;
		}

		/// <summary>
		/// Only acts when isHidden is set: it restores the colours stored by GetRight and shows the
		/// name title again.
		/// </summary>
		public void GetForward ()
		{
			if (!this.isHidden)
				return;

            if (this.babyModel != null)
				this.babyModel.RestoreMaterialColors ();

			NGUITools.SetActive (this.NameTitleRoot (), true);

			this.isHidden = false;
		}

		/// <summary>
		/// Returns the hidden flag kept by GetRight and GetForward. The entity id is read through
		/// the EntityBase cast instead, as ReapplyState does.
		/// </summary>
		public bool GetId ()
		{
			return this.isHidden;
		}

		/// <summary>
		/// Chooses stand and walk clips and the AI speed from the model's current fly actions. With
		/// none, the age-group defaults and IdleSpeed apply. When both fly clips resolve to
		/// AnimationTemplates, their names and WalkSpeed apply. If either lookup fails, nothing
		/// changes.
		/// </summary>
		public void GetBack ()
		{
			if (null == this.babyModel)
				return;

			Metadata.FlyAdornmentTemplate.FlyActions actions = this.babyModel.GetCurrentActions ();

			if (null == actions)
			{
                // The AI component lives on the model root, which is null until a model is loaded.
                if (null != GetGameObject())
				{
                    MBBabyAI ai = GetGameObject().GetComponent<MBBabyAI>();
					if (null != ai)
						ai.MoveSpeed = IdleSpeed;
				}

				this.ApplyDefaultActions ();
			}
			else
			{
				Metadata.AnimationTemplate standAction = Metadata.Template.GetValue(actions.standId) as Metadata.AnimationTemplate;
				Metadata.AnimationTemplate walkAction = Metadata.Template.GetValue(actions.walkId) as Metadata.AnimationTemplate;

				if (null != standAction && null != walkAction)
				{
					this.SetStandAction (standAction.name);
					this.SetWalkAction (walkAction.name);

                    if (null != GetGameObject())
					{
                        MBBabyAI ai = GetGameObject().GetComponent<MBBabyAI> ();
						if (null != ai)
							ai.MoveSpeed = WalkSpeed;
					}
				}
			}
		}

		/// <summary>
		/// Resolves a slot to a clip name through the current fly template's male or female action
		/// set. Any missing link yields an empty string: no model, no template, a gender other than
		/// Male or Female, or an id that is not an AnimationTemplate.
		/// </summary>
		public string GetFlyAnimationName (FlyAnimationSlot slot)
		{
			if (null == this.babyModel)
				return string.Empty;

			Metadata.FlyAdornmentTemplate flyAdornmentTemplate = this.babyModel.GetCurrentTemplate ();
			if (null == flyAdornmentTemplate)
				return string.Empty;

			Metadata.FlyAdornmentTemplate.FlyActions actions = null;
			string stateName = string.Empty;

			if (this.gender == Metadata.Gender.Male)
			{
				actions = flyAdornmentTemplate.maleFlyActions;
			}
			else if (this.gender == Metadata.Gender.Female)
			{
				actions = flyAdornmentTemplate.femaleFlyActions;
			}

			if (null != actions)
			{
				Metadata.AnimationTemplate animationTanpltae = null;

				switch (slot)
				{
					case FlyAnimationSlot.PoseScene:
						animationTanpltae = Metadata.Template.GetValue(actions.poseId_Scene) as Metadata.AnimationTemplate;
						break;
					case FlyAnimationSlot.SceneToVoteLink:
						animationTanpltae = Metadata.Template.GetValue(actions.linkId_SceneToVote) as Metadata.AnimationTemplate;
						break;
					case FlyAnimationSlot.PoseVote:
						animationTanpltae = Metadata.Template.GetValue(actions.poseId_Vote) as Metadata.AnimationTemplate;
						break;
					case FlyAnimationSlot.FlyToNormalLink:
						animationTanpltae = Metadata.Template.GetValue(actions.flyToNormalLinkId) as Metadata.AnimationTemplate;
						break;
					case FlyAnimationSlot.NormalToFlyLink:
						animationTanpltae = Metadata.Template.GetValue(actions.normalToFlyLinkId) as Metadata.AnimationTemplate;
						break;
				}

				if (null != animationTanpltae)
					stateName = animationTanpltae.name;
			}

			return stateName;
		}


		/// <summary>
		/// True when the model reports a fly template; requires babyModel to be set. This
		/// parameterless bool method is distinct from the position lookup that ToWorldPoint calls
		/// as base.GetPosition().
		/// </summary>
		protected bool GetPosition ()
		{
			return !(null == this.babyModel.GetFlyTemplate ());
		}

		/// <summary>
		/// Forwards to the model and does nothing before a model exists.
		/// </summary>
		public void AttachToBone (string boneName, Transform target, XYZBool positionMask, XYZBool rotationMask, bool keepWorld, float scale)
		{
			if (null == this.BabyModel ()) {
				return;
			}

			this.BabyModel ().AttachToBone (boneName, target, positionMask, rotationMask, keepWorld, scale);
		}

		/// <summary>
		/// Spawns the effect for gfxType from its pool and records it in activeGfx. While the model
		/// root is inactive, the work is deferred to WaitAndShowGfx on the world coroutine runner.
		/// An object without a tp_BoneLinker is parented at the model root's origin; an object with
		/// one gets this baby as its target instead.
		/// </summary>
		public void ShowGfx (PlayerGfxType gfxType)
		{
            if (!GetGameObject().active)
			{
				Game.StartCoroutineInWorld (this.WaitAndShowGfx (gfxType));
				return;
			}

			int index = (int)gfxType;

			// Reloads the whole pool array when the array is missing or the requested slot is
			// empty.
			if (null == this.gfxPrefabs || null == this.gfxPrefabs[index])
				this.LoadGfxPrefabs ();

			GameObject gfxObj = this.gfxPrefabs [index].Create (null);

			if (null != gfxObj)
			{
				tp_BoneLinker linker = gfxObj.GetComponent<tp_BoneLinker> ();
				if (null == linker)
				{
					//仿照之modle挂载部件时的处理方式做的兼容
					gfxObj.transform.parent = this.GetGameObject().transform;
					gfxObj.transform.localPosition = Vector3.zero;
					gfxObj.transform.localRotation = Quaternion.identity;
				}
				else
				{
					linker.TargetPlayer = this;
				}

				this.activeGfx [index] = gfxObj;
			}
		}

		/// <summary>
		/// Polls once per frame until the model root is active, then does the same spawn and attach
		/// as ShowGfx.
		/// </summary>
		private IEnumerator WaitAndShowGfx (PlayerGfxType gfxType)
		{
            while (!GetGameObject().active)
			{
				yield return null;
			}

			int index = (int)gfxType;

			if (null == this.gfxPrefabs || null == this.gfxPrefabs[index])
				this.LoadGfxPrefabs ();

			GameObject gfxObj = this.gfxPrefabs [index].Create (null);

			if (null != gfxObj)
			{
				tp_BoneLinker linker = gfxObj.GetComponent<tp_BoneLinker> ();
				if (null == linker)
				{
					//仿照之modle挂载部件时的处理方式做的兼容
					gfxObj.transform.parent = this.GetGameObject().transform;
					gfxObj.transform.localPosition = Vector3.zero;
					gfxObj.transform.localRotation = Quaternion.identity;
				}
				else
				{
					linker.TargetPlayer = this;
				}

				this.activeGfx [index] = gfxObj;
			}

		}

		/// <summary>
		/// Removes the effect in gfxType's slot. A shared MBMultiplePlayerGfx is destroyed only
		/// after its last player is removed, so other players keep it. Any other effect is detached
		/// from its linker or parent and returned to its pool. The slot is cleared in both cases.
		/// </summary>
		public void HideGfx (PlayerGfxType gfxType)
		{
			int index = (int)gfxType;

			if (null == this.activeGfx [index])
				return;

			MBMultiplePlayerGfx gfx = this.activeGfx[index].GetComponent<MBMultiplePlayerGfx>();
			if (null != gfx)
			{
				gfx.RemovePlayer();
				if (gfx.IsAllPlayerRemoved())
				{
					activeGfx [index].DestroyByPool ();
				}
				this.activeGfx [index] = null;
			}
			else
			{
				tp_BoneLinker linker = this.activeGfx [index].GetComponent<tp_BoneLinker> ();
				if (null == linker)
				{
					//用于兼容模型挂载像方式
					this.activeGfx [index].transform.parent = null;
				}
				else
				{
					linker.TargetPlayer = null;
				}
				this.activeGfx [index].DestroyByPool ();
				this.activeGfx [index] = null;
			}
		}
		/// <summary>
		/// Must be run as a coroutine: it shows the effect, waits duration seconds, then hides it.
		/// </summary>
		public IEnumerator ShowGfxForSeconds (PlayerGfxType gfxType, float duration)
		{
			this.ShowGfx (gfxType);
			yield return new WaitForSeconds (duration);
			this.HideGfx (gfxType);
		}

		/// <summary>
		/// Creates a registered effect by name and stores it in namedGfx, replacing the reference
		/// held under that name. Linkers are searched in all children, inactive ones included, and
		/// every one found targets this baby; with none, the object is parented at the model root.
		/// Returns false when the name is not registered or the pool yields no object.
		/// </summary>
		public bool LoadGfxByName (string gfxName)
		{
			EffectPool gfxData = Player.RegisteredGfxs ().Get<string, EffectPool> (gfxName);
			if (null == gfxData)
			{
				DebugLog.Error ("no {0} gfx", gfxName);
				return false;
			}

			GameObject gfxObj = gfxData.Create (null);
			if (null != gfxObj)
			{
				tp_BoneLinker[] linkers = gfxObj.GetComponentsInChildren<tp_BoneLinker>(true);
				if (null == linkers || linkers.Length == 0)
				{
					//仿照之modle挂载部件时的处理方式做的兼容
					gfxObj.transform.parent = this.GetGameObject().transform;
					gfxObj.transform.localPosition = Vector3.zero;
					gfxObj.transform.localRotation = Quaternion.identity;
				}
				else
				{
					foreach (tp_BoneLinker linker in linkers)
						linker.TargetPlayer = this;
				}

				this.namedGfx [gfxName] = gfxObj;
				return true;
			}
			DebugLog.Info ("name: {0} null", gfxName);
			return false;
		}

		/// <summary>
		/// Detaches the named effect and returns it to its pool, then stores null under its key
		/// rather than removing the key.
		/// </summary>
		public void UnloadGfx (string gfxName)
		{
			GameObject gfxObj = this.namedGfx.Get<string, GameObject> (gfxName);
			if (null == gfxObj)
				return;

			tp_BoneLinker linker = gfxObj.GetComponent<tp_BoneLinker> ();
			if (null == linker)
			{
				//用于兼容模型挂载像方式
				gfxObj.transform.parent = null;
			}
			else
			{
				linker.TargetPlayer = null;
			}
			gfxObj.DestroyByPool ();

			this.namedGfx [gfxName] = null;
		}

		/// <summary>
		/// Detaches and pools every named effect, then empties namedGfx; ReleaseBaby calls it as
		/// the last step of teardown.
		/// </summary>
		public void GetWorldToLocalMatrix ()
		{
			foreach (var keyValuePair in this.namedGfx)
			{
				if (null != keyValuePair.Value)
				{
					tp_BoneLinker linker = keyValuePair.Value.GetComponent<tp_BoneLinker> ();
					if (null == linker)
					{
						//用于兼容模型挂载像方式
						keyValuePair.Value.transform.parent = null;
					}
					else
					{
						linker.TargetPlayer = null;
					}
					keyValuePair.Value.DestroyByPool ();
				}
			}

			this.namedGfx.Clear ();
		}

		/// <summary>
		/// True when gfxType's slot holds an object; the index must be below 23.
		/// </summary>
		public bool HasGfx (PlayerGfxType gfxType)
		{
			int index = (int)gfxType;
			return null != this.activeGfx [index];
		}

		public bool HasNamedGfx (string gfxName)
		{
			return this.namedGfx.ContainsKey (gfxName) && null != this.namedGfx [gfxName];
		}

		/// <summary>
		/// Fills gfxPrefabs from one of Player's two prefab sets, chosen by this baby's gender.
		/// </summary>
		private void LoadGfxPrefabs ()
		{
			this.gfxPrefabs = (this.Gender () == Metadata.Gender.Male) ? Player.FemaleGfxPrefabs () : Player.MaleGfxPrefabs ();
		}
		#endregion

		/// <summary>
		/// Hands the clip to the model through StartAction, then sets its speed and wrap mode and
		/// cross-fades to it. Returns null when the clip name is empty, the animation is not ready
		/// or is detached, or the controller has no state for the clip.
		/// </summary>
		public AnimationState PlayAnimation (string clipName, float speed, WrapMode wrapMode, bool flag)
		{
			if (!this.StartAction (clipName, flag))
				return null;

			if (this.AnimController ().IsDetached)
				return null;

			AnimationState state = this.AnimController ()[clipName];
			if (!state) {
				return null;
			}

			state.speed = speed;
			state.wrapMode = wrapMode;

			this.AnimController ().CrossFadeClip (clipName);
			return state;
		}

		/// <summary>
		/// Plays firstClip once, then queues secondClip to cross-fade in over 0.5 s after the other
		/// clips complete, both at the given speed. Only secondClip keeps the requested wrap mode,
		/// and its state is returned. Both clips must pass StartAction, or nothing is cross-faded.
		/// </summary>
		public AnimationState CrossFadeAnimations (string firstClip, string secondClip, float speed, WrapMode wrapMode, bool flag)
		{
			if (string.IsNullOrEmpty (firstClip) || string.IsNullOrEmpty (secondClip) || null == this.babyModel || null == this.AnimController () || this.AnimController ().IsDetached)
				return null;

			if (!this.StartAction (firstClip, flag))
				return null;

			if (!this.StartAction (secondClip, flag))
				return null;

			if (this.AnimController ().IsDetached)
				return null;

			AnimationState state1 = this.AnimController ()[firstClip];
			AnimationState state2 = this.AnimController ()[secondClip];

			if (!state1 || !state2)
				return null;

			state1.speed = speed;
			state1.wrapMode = WrapMode.Once;

			state2.speed = speed;
			state2.wrapMode = wrapMode;

			this.AnimController ().CrossFadeClip (firstClip);
			this.AnimController ().CrossFadeWithQueue (secondClip, 0.5f, PlayMode.StopSameLayer, true, QueueMode.CompleteOthers);
			return state2;
		}

		/// <summary>
		/// 停止循环动作
		/// </summary>
		public void GetLocalToWorldMatrix ()
		{
			// With the flag cleared, HasBody can play the stand loop again, and UpdateIdleAction's
			// countdown resumes on its next tick.
			this.isPlayingIdle = false;
		}

		/// <summary>
		/// Turns the baby to face pos on the horizontal plane; y is zeroed before normalising so
		/// the rotation has no tilt.
		/// </summary>
		public void ToWorldPoint (Vector3 pos)
		{
            Vector3 dir = pos - base.GetPosition();
			dir.y = 0;

			dir.Normalize ();

			this.SetRotation (Quaternion.LookRotation (dir, Vector3.up));
		}

		#region Binding

		/// <summary>
		/// Records the player as bound; while bound, UpdateIdleAction skips idle actions and keeps
		/// the ride model off.
		/// </summary>
		public void BindToPlayer (Player player)
		{
			DebugLog.Info ("{0} bindwith {1}", this.BabyName (), player.DisplayName ());
			this.SetBoundPlayer (player);
		}

		/// <summary>
		/// Clears the bound player and logs the reset.
		/// </summary>
		public void GetBody ()
		{
			DebugLog.Info ("{0} resetbind", this.BabyName ());
			this.SetBoundPlayer (null);
		}

		public void SetPlayerActive (bool first, bool second)
		{
			if (null == this.BoundPlayer ())
				return;

			this.BoundPlayer ().SetControlEnabled (first, second);
		}

		/// <summary>
		/// Resets the stand clip name to the age-group default from config.
		/// </summary>
		public void GetCurrentPosition ()
		{
			this.SetStandAction (this.GetStandActionName ());
		}

		/// <summary>
		/// Resets the walk clip name to the age-group default from config.
		/// </summary>
		public void HasTransform ()
		{
			this.SetWalkAction (this.GetWalkActionName ());
		}

		public bool IsBound ()
		{
			return !(null == this.BoundPlayer ());
		}

		/// <summary>
		/// When a player is bound, it re-records that player, calls its DetachChild, then attaches
		/// this baby as its child. With no bound player nothing happens. SetupInScene calls it at
		/// the end of scene entry.
		/// </summary>
		public void UnbindPlayer ()
		{
			if (null != this.BoundPlayer ())
			{
				this.BindToPlayer (this.BoundPlayer ());
				this.BoundPlayer ().DetachChild ();
				this.BoundPlayer ().AttachChild (this);
			}
		}
		#endregion
        public Player BoundPlayer()
        {
            return boundPlayer;
        }
        private void SetBoundPlayer(Player player)
        {
            boundPlayer = player;
        }
        public bool IsLocked()
        {
            return isLocked;
        }
        /// <summary>
        /// Locking also returns the baby to its stand loop through HasBody; unlocking leaves the
        /// animation as it is.
        /// </summary>
        public void SetLocked(bool locked)
        {
            isLocked = locked;
            if (isLocked)
            {
                HasBody();
            }
        }
        /// <summary>
        /// The dictionary is created on the first call, so the returned value is never null.
        /// </summary>
        public Dictionary<int, int> Counters()
        {
            if (counters == null)
            {
                counters = new Dictionary<int, int>();
            }
            return counters;
        }
        /// <summary>
        /// Requires both arrays to be non-null, non-empty and of equal length, pairing clipNames[i]
        /// with beats[i]. The sequence then runs on the game's coroutine runner rather than the
        /// baby's script runner.
        /// </summary>
        public void PlayClipSequence(string[] clipNames, int[] beats)
        {
            if (clipNames == null || beats == null || clipNames.Length == 0 || clipNames.Length != beats.Length)
            {
                DebugLog.Error("clipNames={0}, beats={1}", new object[]
                {
                    clipNames,
                    beats
                });
                return;
            }
            Game.StartCoroutine(this.ClipSequenceRoutine(clipNames, beats));
        }
        /// <summary>
        /// Plays each clip for its beat count, timed to the current music. Every clip is first
        /// passed through StopAction, and if any fails the whole sequence is dropped before
        /// isReplacingAction is set. The guard is cleared when a clip has no AnimationState and
        /// when the sequence finishes.
        /// </summary>
        private IEnumerator ClipSequenceRoutine(string[] clipNames, int[] beats)
        {
            if (!isReplacingAction)
            {
                if (null != GetGameObject() && null != GetGameObject().animation)
                {
                    string[] names = clipNames;
                    for (int i = 0; i < names.Length; i++)
                    {
                        string clipName = names[i];
                        if (!StopAction(clipName))
                        {
                            DebugLog.Error("clipName ={0} is not loaded", new object[]
                            {
                                clipName
                            });
                            yield break;
                        }
                    }
                    MusicPlayback playback = MusicPlayback.GetCurrent();
                    Animation animation = GetGameObject().animation;
                    isReplacingAction = true;
                    for (int i = 0; i < clipNames.Length; i++)
                    {
                        string clipName = clipNames[i];
                        int beat = beats[i];
                        AnimationState animationState = animation[clipName];
                        if (null == animationState)
                        {
                            DebugLog.Error("_isReplacingAction={0}, clipName={1}", new object[]
                            {
                                isReplacingAction,
                                clipName
                            });
                            isReplacingAction = false;
                            yield break;
                        }
                        // Beats are multiplied by 96 to get ticks, and the clip speed is stretched
                        // to fit. Example: beat 2 gives 192 ticks; if playback maps that to 0.8 s,
                        // a 1.6 s clip gets speed 2.
                        float duration = playback.GetSecondsForTicks(beat * 96);
                        animationState.speed = animationState.length / duration;
                        animation.Play(clipName);
                        // For the length of the clip, the node is moved to the bip bone's
                        // horizontal position while keeping its own height.
                        Vector3 savedPosition = ((SceneNode)this).GetTransform().position;
                        Vector3 targetPosition = BipTransform().position;
                        targetPosition.y = savedPosition.y;
                        ((SceneNode)this).GetTransform().position = targetPosition;
                        yield return new WaitForSeconds(duration);
                        // The saved position comes back only if the transform still exists and
                        // sits exactly where it was put, so a move made by other code during the
                        // wait is kept.
                        bool unchanged = null != ((SceneNode)this).GetTransform() && ((SceneNode)this).GetTransform().position == targetPosition;
                        if (unchanged)
                        {
                            ((SceneNode)this).GetTransform().position = savedPosition;
                        }
                    }
                    // After the last clip, this resumes whatever the timeline or the controller
                    // was playing, then releases the guard.
                    ResumeCurrentAnimation();
                    isReplacingAction = false;
                }
                else
                {
                    DebugLog.Error("null == Model or null == Model.animation", new object[]
                    {
                    });
                }
            }
            yield break;
        }
        /// <summary>
        /// Restarts the clip that should be playing now. If the music timeline has a segment with a
        /// positive frame count at the played time, the clip is seeked by the beats elapsed in that
        /// segment: 3 beats into a 4-frame segment gives normalizedTime 0.75. Otherwise the
        /// controller's current clip restarts at the time elapsed since its last play.
        /// </summary>
        private void ResumeCurrentAnimation()
        {
            if (null == this.GetGameObject() || null == this.GetGameObject().animation)
                return;

            Animation animation = this.GetGameObject().animation;

            MusicPlayback playback = MusicPlayback.GetCurrent();
            ActionTimeline timeline = ActionTimeline.Instance;
            ActionTimeline.Segment segment = timeline.SegmentAt(playback.GetPlayedTime());

            if (null != segment && segment.frame > 0)
            {
                float seek = playback.GetTicksForSeconds(playback.GetPlayedTime()) - segment.GetStartTick();
                float beatsPassed = segment.ToBeats(seek);

                AnimationState state = animation[segment.GetClipName()];
                if (null != state)
                {
                    state.normalizedTime = beatsPassed / segment.frame;
                    animation.Play(segment.GetClipName());
                }
            }
            else if (null != this.AnimController())
            {
                AnimationController controller = this.AnimController();
                AnimationState state = animation[controller.CurrentClipName];
                if (null != state)
                {
                    state.time = Time.time - controller.LastPlayTime;
                    animation.Play(controller.CurrentClipName);
                }
            }
        }
        #region 名字
        /// <summary>
        /// Root object carrying MBBabyNameTitle, parented to the baby's transform; GetRight and
        /// GetForward switch it off and on.
        /// </summary>
        private GameObject nameTitleRoot;
        /// <summary>
        /// GUIText child of nameTitleRoot that shows the formatted baby name.
        /// </summary>
        private GameObject nameTitleText;
        public GameObject NameTitleRoot()
        {
            return nameTitleRoot;
        }
        public void SetNameTitleRoot(GameObject root)
        {
            nameTitleRoot = root;
        }

        public GameObject NameTitleText()
        {
            return nameTitleText;
        }
        public void SetNameTitleText(GameObject text)
        {
            nameTitleText = text;
        }
        /// <summary>
        /// Resets the text's local transform, sets the formatted name and colour, then shifts the
        /// text left by half its screen width to centre it. A 120-pixel-wide name gets pixelOffset
        /// (-60, 0).
        /// </summary>
        public void RefreshNameTitle()
        {
            if (null == this.NameTitleText())
                return;

            this.NameTitleText().transform.localPosition = Vector3.zero;
            this.NameTitleText().transform.localScale = Vector3.zero;
            this.NameTitleText().transform.localRotation = Quaternion.identity;

            this.NameTitleText().guiText.text = NameFormatter.Format(this.babyName);
            this.NameTitleText().guiText.material.color = this.nameColor;

            float width = -this.NameTitleText().guiText.GetScreenRect().width / 2;
            this.NameTitleText().guiText.pixelOffset = new Vector2(width, 0);
        }

        /// <summary>
        /// Updates only the string. The offset keeps the centring computed for the previous name
        /// until RefreshNameTitle runs again.
        /// </summary>
        public void UpdateNameText()
        {
            if (null == this.NameTitleText())
                return;

            this.NameTitleText().guiText.text = NameFormatter.Format(this.babyName);
        }
        /// <summary>
        /// Replaces any existing title root and text with new ones under the baby's transform. The
        /// text gets the game's Unicode font and font material before RefreshNameTitle fills it in.
        /// With no transform, the method returns right after destroying the old root.
        /// </summary>
        private void CreateNameTitle()
        {
            if (null != this.NameTitleRoot())
                GameObject.Destroy(this.NameTitleRoot());

            if (null == base.GetTransform())
                return;

            this.SetNameTitleRoot(new GameObject("Title"));
            if (null == this.NameTitleRoot().GetComponent<MBBabyNameTitle>())
                this.NameTitleRoot().AddComponent<MBBabyNameTitle>();

            this.NameTitleRoot().transform.parent = base.GetTransform();
            this.NameTitleRoot().transform.localPosition = Vector3.zero;
            this.NameTitleRoot().transform.localScale = Vector3.one;

            if (null != this.NameTitleText())
                GameObject.Destroy(this.NameTitleText());

            this.SetNameTitleText(new GameObject("NameTitle", new System.Type[] { typeof(GUIText) }));
            this.NameTitleText().transform.parent = this.NameTitleRoot().transform;
            this.NameTitleText().guiText.font = Game.Instance.FontUnicode;
            this.NameTitleText().guiText.material = Game.Instance.fontMaterial;
            this.RefreshNameTitle();
        }
        #endregion

        public void SetDisplayFlag(bool visible, DisplayFlag flag)
        {
            this.SetDisplayFlagBits(visible, (int)flag);
        }

        /// <summary>
        /// Updates displayFlags, then applies the change. The Renderers bit enables or disables
        /// every child Renderer, and the Title bit shows or hides the name text. Example: with
        /// flags 3, SetDisplayFlagBits(false, 1) leaves 2 and disables the renderers. Nothing
        /// happens without a model root.
        /// </summary>
        public void SetDisplayFlagBits(bool visible, int bits)
        {
            if (null == this.GetGameObject())
                return;

            if (visible)
                this.displayFlags |= bits;
            else
                this.displayFlags &= ~bits;

            if ((bits & (int)DisplayFlag.Renderers) != 0)
            {
                foreach (Renderer renderer in this.GetGameObject().GetComponentsInChildren<Renderer>())
                    renderer.enabled = visible;
            }

            if ((bits & (int)DisplayFlag.Title) != 0)
                this.NameTitleText().SetActive(visible);
        }

        public bool HasDisplayFlag(DisplayFlag flag)
        {
            return this.HasDisplayFlagBits((int)flag);
        }

        /// <summary>
        /// True when any of the given bits is set: with flags 2, asking for bits 3 returns true.
        /// </summary>
        public bool HasDisplayFlagBits(int bits)
        {
            return !((this.displayFlags & bits) == 0);
        }

        /// <summary>
        /// Rebuilds the baby from its stored entity id, name, gender, owner and age group, which
        /// reloads the model and recreates the script runner.
        /// </summary>
        public void ReapplyState()
        {
            this.InitializeBaby(((EntityBase)this).GetId(), this.babyName, this.gender, this.ownerId, this.babyType);
        }

        /// <summary>
        /// Order matters. Default actions are set first. ReleaseBaby(false) then tears down the old
        /// model, script runner and named effects without touching the bound player or the rig
        /// link. CreateScriptRunner restores the runner that StartRoutine needs. A new
        /// AvatarBuilder then gets a copy of the stored inventory, plus the selected item when
        /// SelectedCount is positive; with no stored inventory it loads an empty list.
        /// </summary>
        public void InitializeBaby(long id, string name, Metadata.Gender babyGender, long owner, AvatarBuilder.AgeGroup type)
        {
            ((EntityBase)this).SetId(id);
            this.babyName = name;
            this.gender = babyGender;
            this.ownerId = owner;
            this.babyType = type;

            this.ApplyDefaultActions();
            this.ReleaseBaby(false);
            this.CreateScriptRunner();

            this.babyModel = new AvatarBuilder(babyGender, type);
            RpcDataVector<GInventory> items = new RpcDataVector<GInventory>();
            if (null != this.Inventory())
            {
                items.AddRange(this.Inventory());
                this.babyModel.LoadInventory(items);
                if (null != this.SelectedItem() && this.SelectedCount() > 0)
                    this.babyModel.LoadInventoryItem(this.SelectedItem());
            }
            else
            {
                this.babyModel.LoadInventory(items);
            }
        }

        /// <summary>
        /// Only Infant and Child have config actions; for any other age group, such as the initial
        /// Cradle, the stand and walk names stay unchanged.
        /// </summary>
        private void ApplyDefaultActions()
        {
            switch (this.babyType)
            {
                case AvatarBuilder.AgeGroup.Infant:
                    this.SetStandAction(this.infantActionConfig.stand_action);
                    this.SetWalkAction(this.infantActionConfig.walk_action);
                    break;
                case AvatarBuilder.AgeGroup.Child:
                    this.SetStandAction(this.childActionConfig.stand_action);
                    this.SetWalkAction(this.childActionConfig.walk_action);
                    break;
            }
        }

        /// <summary>
        /// Avatar model, null until InitializeBaby or SetBabyModel assigns it; GetGameObject and
        /// many other methods return early while it is null.
        /// </summary>
        private AvatarBuilder babyModel;
        private MBBabyAI babyAI;
        private Metadata.Gender gender = Metadata.Gender.Male;
		private string babyName = string.Empty;
		private long ownerId = 0;
		private AvatarBuilder.AgeGroup babyType = AvatarBuilder.AgeGroup.Cradle;
		private Color nameColor = Color.white;

		/// <summary>
		/// Values per BabyStage filled by LoadTraits or SetTrait; a stage with no entry reads as 0.
		/// </summary>
		private Dictionary<BabyStage, int> traits = new Dictionary<BabyStage, int>();
		/// <summary>
		/// Derived from activityPoints by SetActivityPoints, which is the only place it is
		/// assigned.
		/// </summary>
		private int activityLevel = 0;
		private int activityPoints = 0;
		private bool isPlayingIdle = false;
		/// <summary>
		/// The start-time fields hold -1 until the first tick, which only picks an interval; later
		/// ticks compare the elapsed time with the matching interval field.
		/// </summary>
		private float idleStartTime = -1;
		private float idleInterval = 0;
		private float expressionStartTime = -1;
		private float expressionInterval = 0;
		private float languageStartTime = -1;
		private float languageInterval = 0;

		/// <summary>
		/// Config items are fetched once, when the object is constructed.
		/// </summary>
		private Metadata.BabyInfantActionConfig infantActionConfig = Metadata.Config.Item<Metadata.BabyInfantActionConfig>();
		private Metadata.BabyChildActionConfig childActionConfig = Metadata.Config.Item<Metadata.BabyChildActionConfig>();
		private Metadata.BabyInfantMoodConfig infantMoodConfig = Metadata.Config.Item<Metadata.BabyInfantMoodConfig>();
		private Metadata.BabyConfig babyConfig = Metadata.Config.Item<Metadata.BabyConfig>();
		private Metadata.ChatPrefixConfig chatPrefixConfig = Metadata.Config.Item<Metadata.ChatPrefixConfig>();
		private Metadata.BabyInfantExpressionConfig infantExpressionConfig = Metadata.Config.Item<Metadata.BabyInfantExpressionConfig>();
		private Metadata.BabyChildExpressionConfig childExpressionConfig = Metadata.Config.Item<Metadata.BabyChildExpressionConfig>();
		private Metadata.BabyChildLanguageConfig childLanguageConfig = Metadata.Config.Item<Metadata.BabyChildLanguageConfig>();

		/// <summary>
		/// Host object whose ScriptRunner component runs StartRoutine coroutines; null after
		/// ReleaseBaby until CreateScriptRunner runs.
		/// </summary>
		private GameObject scriptRunner = null;
		private Player boundPlayer = null;
		private long parentId = 0;
		private long partnerId = 0;
		private BabyStage stage = BabyStage.Infant;
		private BabyMood mood = BabyMood.Calm;
		private AnimationController animController;
		private string standAction = string.Empty;
		private string walkAction = string.Empty;

		private LANRAREL.Common.MarshalData marshalData = null;

		private RpcDataVector<GInventory> inventory = null;
		private GInventory selectedItem = null;
		private int selectedCount = 0;
		private bool isMarked = false;


		/// <summary>
		/// The script runner is created at once, so coroutines can be started before
		/// InitializeBaby.
		/// </summary>
		public BabyController ()
		{
			this.SetMood (BabyMood.Calm);
			this.CreateScriptRunner ();
		}

		public Metadata.Gender Gender ()
		{
			return this.gender;
		}

		public void SetGender (Metadata.Gender value)
		{
			this.gender = value;
		}

		/// <summary>
		/// Returns ownerId. UpdateMood and UpdateLanguage compare this value with the local
		/// player's id or stamp.
		/// </summary>
		public long BabyId ()
		{
			return this.ownerId;
		}

		/// <summary>
		/// Writes ownerId, which is separate from the entity id that InitializeBaby sets through
		/// EntityBase.
		/// </summary>
		public void SetId (long value)
		{
			this.ownerId = value;
		}

		public long ParentId ()
		{
			return this.parentId;
		}

		public void SetParentId (long value)
		{
			this.parentId = value;
		}

		public long PartnerId ()
		{
			return this.partnerId;
		}

		public void SetPartnerId (long value)
		{
			this.partnerId = value;
		}

		public string BabyName ()
		{
			return this.babyName;
		}

		public void SetBabyName (string value)
		{
			this.babyName = value;
		}

		public AvatarBuilder.AgeGroup BabyType ()
		{
			return this.babyType;
		}

		public void SetBabyType (AvatarBuilder.AgeGroup value)
		{
			this.babyType = value;
		}

		/// <summary>
		/// The model root serves as the baby's game object, so this is null before a model exists.
		/// </summary>
		public override GameObject GetGameObject ()
		{
			if (null == this.babyModel)
				return null;
			return this.babyModel.ModelRoot ();
		}

		public BabyStage Stage ()
		{
			return this.stage;
		}

		public void SetStage (BabyStage value)
		{
			this.stage = value;
		}

		public BabyMood Mood ()
		{
			return this.mood;
		}

		public void SetMood (BabyMood value)
		{
			this.mood = value;
		}

		public int ActivityLevel ()
		{
			return this.activityLevel;
		}

		public int ActivityPoints ()
		{
			return this.activityPoints;
		}

		/// <summary>
		/// Derives the level by scanning activity_level_values from the highest threshold down and
		/// taking the first one reached, as index + 1. With thresholds [0, 100, 300], 150 points
		/// gives level 2 and 300 gives level 3. Points below every threshold leave the previous
		/// level in place.
		/// </summary>
		public void SetActivityPoints (int value)
		{
			this.activityPoints = value;

			int count = this.babyConfig.activity_level_values.Length;
			for (int i = count - 1; i >= 0; --i)
			{
				if (this.activityPoints >= this.babyConfig.activity_level_values [i])
				{
					this.activityLevel = i + 1;
					break;
				}
			}
		}

		public AnimationController AnimController ()
		{
			return this.animController;
		}

		private void SetAnimController (AnimationController value)
		{
			this.animController = value;
		}

		public AvatarBuilder BabyModel ()
		{
			return this.babyModel;
		}

		/// <summary>
		/// Assigning the same model is ignored. Otherwise an existing animation controller is
		/// pointed at the new model's Animation component.
		/// </summary>
		public void SetBabyModel (AvatarBuilder value)
		{
			if (this.babyModel == value)
				return;

			this.babyModel = value;
			if (null != this.babyModel && null != this.AnimController ())
				this.AnimController ().SetAnimation (this.babyModel.AnimationComponent ());
		}

		public string StandAction ()
		{
			return this.standAction;
		}

		public void SetStandAction (string value)
		{
			this.standAction = value;
		}

		public string WalkAction ()
		{
			return this.walkAction;
		}

		public void SetWalkAction (string value)
		{
			this.walkAction = value;
		}

		/// <summary>
		/// Age-group default stand clip; any age group other than Child falls back to the infant
		/// config.
		/// </summary>
		public string GetStandActionName ()
		{
			switch (this.babyType)
			{
				case AvatarBuilder.AgeGroup.Infant:
					return this.infantActionConfig.stand_action;
				case AvatarBuilder.AgeGroup.Child:
					return this.childActionConfig.stand_action;
				default:
					return this.infantActionConfig.stand_action;
			}
		}

		/// <summary>
		/// Age-group default walk clip, with the same infant fallback as GetStandActionName.
		/// </summary>
		public string GetWalkActionName ()
		{
			switch (this.babyType)
			{
				case AvatarBuilder.AgeGroup.Infant:
					return this.infantActionConfig.walk_action;
				case AvatarBuilder.AgeGroup.Child:
					return this.childActionConfig.walk_action;
				default:
					return this.infantActionConfig.walk_action;
			}
		}

		public LANRAREL.Common.MarshalData MarshalData ()
		{
			return this.marshalData;
		}

		public void SetMarshalData (LANRAREL.Common.MarshalData value)
		{
			this.marshalData = value;
		}

		private Transform bipTransform = null;

		/// <summary>
		/// Finds the child named bip on first use and caches it. A failed lookup is asserted and
		/// not cached, so the search repeats on the next call.
		/// </summary>
		public Transform BipTransform ()
		{
			if (null != this.bipTransform)
				return this.bipTransform;

			Transform trans = base.GetTransform();
			if (null == trans)
				return null;

			this.bipTransform = trans.Find ("bip");
			DebugLog.AssertConditionFormatted (null != this.bipTransform, "_bipTransform should not be null"); 

			return this.bipTransform;
		}

		/// <summary>
		/// True for a Child whose tutorial state is neither the role state nor the wait state.
		/// </summary>
		public bool IsChildOutsideHome ()
		{
			return this.babyType == AvatarBuilder.AgeGroup.Child && !TutorialManager.Instance ().IsRoleOrWaitState ();
		}

		public RpcDataVector<GInventory> Inventory ()
		{
			return this.inventory;
		}

		public void SetInventory (RpcDataVector<GInventory> value)
		{
			this.inventory = value;
		}

		public GInventory SelectedItem ()
		{
			return this.selectedItem;
		}

		public void SetSelectedItem (GInventory value)
		{
			this.selectedItem = value;
		}

		public int SelectedCount ()
		{
			return this.selectedCount;
		}

		public void SetSelectedCount (int value)
		{
			this.selectedCount = value;
		}

		/// <summary>
		/// Shift applied to wait-room placement: 10 units along x.
		/// </summary>
		private Vector3 WaitRoomOffset ()
		{
			return new Vector3 (10.0f, 0.0f, 0.0f);
		}

		public bool IsMarked ()
		{
			return this.isMarked;
		}
		private void SetMarked (bool value)
		{
			this.isMarked = value;
		}

        /// <summary>
        /// Places the baby at pos shifted by WaitRoomOffset, so (5, 0, 0) becomes (15, 0, 0).
        /// HasBody starts the stand loop on arrival, and the mood expression is applied once the
        /// model root exists.
        /// </summary>
        public void EnterWaitRoom(Vector3 pos, Quaternion rot)
        {
            Debug.Log("~~~~Showing  Baby in WaitRoom~~~~~");
            Vector3 position = new Vector3(pos.x, pos.y, pos.z);
            position += this.WaitRoomOffset();
            this.MoveToScene(position, rot, WorldType.WaitRoom, new ArrivalCallback(this.HasBody));
            this.StartRoutine(this.ApplyMoodOnLoad());
        }
        /// <summary>
        /// Position comes from the owner's base offset when the owner is found and that offset is
        /// valid, else from (0, 0, -60). Adding the wait-room shift to the fallback gives (10, 0,
        /// -60).
        /// </summary>
        public void EnterWaitRoomAt(Vector3 pos, Quaternion rot, ArrivalCallback callback)
        {
            Vector3 position = new Vector3(0, 0, -60);
            Player owner = ItemRegistry.GetInstance().FindById(ownerId);
            if (null != owner && !FloatUtil.IsInvalid(owner.BaseOffset()))
            {
                position = owner.BaseOffset();
            }
            position += this.WaitRoomOffset();
            this.MoveToScene(position, rot, WorldType.WaitRoom, callback);
            this.StartRoutine(this.ApplyMoodOnLoad());
        }
        public void EnterPlayRoom(Vector3 pos, Quaternion rot)
        {
            this.MoveToScene(pos, rot, WorldType.PlayRoom, new ArrivalCallback(this.HasBody));
            this.StartRoutine(this.ApplyMoodOnLoad());
        }
        /// <summary>
        /// The parent transform only decides whether a collider is added: a non-null parent adds
        /// one.
        /// </summary>
        public void EnterPlayRoomWithParent(Vector3 pos, Quaternion rot, Transform parent)
        {
            this.MoveToSceneChecked(pos, rot, WorldType.PlayRoom, new ArrivalCallback(this.HasBody), null != parent);
            this.StartRoutine(this.ApplyMoodOnLoad());
        }
        /// <summary>
        /// Waits frame by frame for the model root, sets renderer-based culling and applies the
        /// infant mood expression. Mood is used as an index, so moodExpressions needs an entry for
        /// each mood value.
        /// </summary>
        private IEnumerator ApplyMoodOnLoad()
        {
            while (null == this.GetGameObject())
            {
                yield return null;
            }
            Animation animation = this.GetGameObject().GetComponent<Animation>();
            if (null != animation)
            {
                animation.cullingType = AnimationCullingType.BasedOnRenderers;
            }
            this.ApplyFaceExpression(this.infantExpressionConfig.moodExpressions[(int)this.Mood()]);
        }
        public bool MoveToScene(Vector3 pos, Quaternion rot, WorldType scene, ArrivalCallback callback)
        {
            return this.MoveToSceneChecked(pos, rot, scene, callback, true);
        }
        public bool MoveToSceneDefault(Vector3 pos, Quaternion rot, WorldType scene)
        {
            return this.MoveToSceneCollider(pos, rot, scene, true);
        }
        public bool MoveToSceneCollider(Vector3 pos, Quaternion rot, WorldType scene, bool addCollider)
        {
            return this.MoveToSceneChecked(pos, rot, scene, null, addCollider);
        }
        /// <summary>
        /// All MoveToScene variants end here. Returns false only when there is no model; otherwise
        /// it returns true as soon as SetupInScene is started, before placement finishes.
        /// </summary>
        public bool MoveToSceneChecked(Vector3 pos, Quaternion rot, WorldType scene, ArrivalCallback callback, bool addCollider)
        {
            if (null == this.babyModel)
            {
                return false;
            }
            this.StartRoutine(this.SetupInScene(pos, rot, scene, callback, addCollider));
            return true;
        }
        /// <summary>
        /// Waits for SetupInScene to finish, passing true for the collider flag.
        /// </summary>
        private IEnumerator RunEnterScene(Vector3 pos, Quaternion rot, AvatarBuilder presenter, WorldType scene, ArrivalCallback action, bool sync)
        {
            yield return this.StartRoutine(this.SetupInScene(pos, rot, scene, action, true));
        }
        /// <summary>
        /// Waits until the model's items are ready, then stops unless the current world is a wait
        /// or play room. It loads the scene model, places it and optionally adds a trigger collider
        /// sized by age group. It then sets the Player layer and builds a new AnimationController
        /// and name title; only after that does it call the arrival action. In a wait room it also
        /// makes sure MBBabyAI and the wait-room listener are attached.
        /// </summary>
        private IEnumerator SetupInScene(Vector3 pos, Quaternion rot, WorldType scene, ArrivalCallback action, bool addCollider)
        {
            bool hidden;

            if (null == this.babyModel)
            {
                yield break;
            }

            while (!this.babyModel.AreItemsReady())
            {
                yield return null;
            }

            if (WorldType.WaitRoom != WorldBase.Current().WorldType() && WorldType.PlayRoom != WorldBase.Current().WorldType())
                yield break;

            hidden = true;
            this.SetMarked(false);

            // hidden holds the root's active state before the world model loads; when the root was
            // inactive, it is deactivated again after loading.
            if (null != this.GetGameObject())
                hidden = this.GetGameObject().gameObject.active;

            this.babyModel.LoadWorldModel(scene);

            if (!hidden)
                this.GetGameObject().gameObject.SetActiveRecursively(false);

            ((SceneNode)this).GetTransform().position = pos;
            ((SceneNode)this).GetTransform().rotation = rot;
            // The AI position is kept in step with the transform, as ToLocalPoint also does.
            this.babyModel.SetAIPosition(pos);

            if (addCollider)
            {
                BoxCollider boxCollider = this.GetGameObject().AddComponent<BoxCollider>();
                switch (babyType)
                {
                    // The Infant box spans y 0 to 5 (centre 2.5, height 5) and sits 1 unit
                    // forward; the Child box spans y 0 to 19. Other age groups keep the
                    // component's default box.
                    case (AvatarBuilder.AgeGroup.Infant):
                        boxCollider.center = new Vector3(0, 2.5f, 1);
                        boxCollider.size = new Vector3(6f, 5f, 5f);
                        break;
                    case (AvatarBuilder.AgeGroup.Child):
                        boxCollider.center = new Vector3(0, 9.5f, 0);
                        boxCollider.size = new Vector3(6f, 19f, 5f);
                        break;
                }
                boxCollider.material = Game.Instance.noBounceMaterial;
                // Marked as a trigger, so the box reports overlaps without physically blocking
                // other colliders.
                boxCollider.isTrigger = true;
            }
            this.GetGameObject().layer = LayerMask.NameToLayer("Player");
            this.SetAnimController(new AnimationController(this.GetGameObject().animation));
            this.CreateNameTitle();

            if (null != action)
                action();

            if (WorldType.WaitRoom == WorldBase.Current().WorldType())
            {
                this.babyAI = this.GetGameObject().GetComponent<MBBabyAI>();
                if (null == this.babyAI)
                {
                    this.babyAI = this.GetGameObject().AddComponent<MBBabyAI>();
                    // ActiveBaby is set only when this call adds the component; an existing
                    // MBBabyAI keeps whatever it already references.
                    this.babyAI.ActiveBaby = this;
                }

                MBWaitRoomBabyListener listener = this.GetGameObject().SetDefaultComponent<MBWaitRoomBabyListener>();
                listener.baby = this;
            }
            // AlwaysAnimate keeps the animation updating even when the baby's renderers are not
            // visible.
            this.GetGameObject().animation.cullingType = AnimationCullingType.AlwaysAnimate;
            this.UnbindPlayer();

            this.SetMarked(false);
        }

		/// <summary>
		/// Requires scriptRunner to be non-null, that is, between CreateScriptRunner and
		/// ReleaseBaby.
		/// </summary>
		public Coroutine StartRoutine (IEnumerator routine)
		{
			return this.scriptRunner.GetComponent<MonoBehaviour> ().StartCoroutine (routine);
		}

		private void DestroyScriptRunner ()
		{
			if (this.scriptRunner != null) {
				UnityEngine.Object.DestroyImmediate (this.scriptRunner);
			}
			this.scriptRunner = null;
		}

		/// <summary>
		/// Destroys any previous runner at once, so each baby has a single runner, then creates a
		/// fresh one.
		/// </summary>
		private void CreateScriptRunner ()
		{
			if (this.scriptRunner != null) {
				UnityEngine.Object.DestroyImmediate (this.scriptRunner);
			}

			this.scriptRunner = new GameObject ("baby_scriptRunner", typeof(CharacterPresenter.ScriptRunner));
		}

        /// <summary>
        /// Loops the stand clip unless a random idle action is playing. It is the arrival callback
        /// for scene entry and also runs at the end of each idle tick.
        /// </summary>
        public void HasBody()
        {
            if (this.isPlayingIdle)
                return;

            this.PlayActionIfLoaded(this.StandAction(), WrapMode.Loop);
        }
        /// <summary>
        /// Loops the walk clip. This parameterless method is what an unqualified
        /// this.GetTransform() calls, as in WalkStep; the Transform itself is read through base or
        /// a SceneNode cast.
        /// </summary>
        public void GetTransform()
        {
            this.PlayActionIfLoaded(this.WalkAction(), WrapMode.Loop);
        }
        /// <summary>
        /// Does nothing without a controller or when the clip is already playing, so repeated
        /// per-tick calls do not restart the loop.
        /// </summary>
        public void PlayActionIfLoaded(string clipName, WrapMode wrapMode)
        {
            if (this.AnimController() == null)
            {
                return;
            }
            if (!this.AnimController().IsClipPlaying(clipName))
            {
                this.babyModel.PlayAnimationWrapped(clipName, wrapMode);
            }
        }
        /// <summary>
        /// Negative speeds are rejected. After StopAction succeeds, the clip is set to play once at
        /// the given speed; the cross-fade starts only when keepPlaying is false.
        /// </summary>
        public void SetActionSpeed(string clipName, float speed, bool keepPlaying)
        {
            if (speed < 0f || !this.StopAction(clipName))
            {
                return;
            }
            AnimationState animationState = this.AnimController()[clipName];
            if (null == animationState)
            {
                return;
            }
            animationState.speed = speed;
            animationState.wrapMode = WrapMode.Once;
            if (!keepPlaying)
            {
                this.AnimController().CrossFadeClip(clipName);
            }
        }
        /// <summary>
        /// Queues the clip at speed 1, with a 0.3 s cross-fade after other clips complete. Returns
        /// the controller's result, or false when the clip cannot be prepared.
        /// </summary>
        public bool PlayActionOnce(string clipName, WrapMode wrapMode)
        {
            if (!this.StopAction(clipName))
            {
                return false;
            }
            if (this.AnimController().IsDetached)
            {
                return false;
            }
            AnimationState animationState = this.AnimController()[clipName];
            if (null == animationState)
            {
                return false;
            }
            animationState.speed = 1f;
            animationState.wrapMode = wrapMode;
            return this.AnimController().CrossFadeWithQueue(clipName, 0.3f, PlayMode.StopSameLayer, true, QueueMode.CompleteOthers);
        }
        /// <summary>
        /// Gated by CanPlayAction; hands the clip to PlayAnimationWithCallback with no callback and
        /// returns whether it did so.
        /// </summary>
        public bool StartAction(string clipName, bool flag)
        {
            bool canPlay = this.CanPlayAction(clipName);
            if (canPlay)
            {
                this.babyModel.PlayAnimationWithCallback(clipName, null);
            }
            return canPlay;
        }
        /// <summary>
        /// Gated by CanPlayAction; hands the clip to the model's PlayAnimation and returns whether
        /// it did so.
        /// </summary>
        public bool StopAction(string clipName)
        {
            bool canPlay = this.CanPlayAction(clipName);
            if (canPlay)
            {
                this.babyModel.PlayAnimation(clipName);
            }
            return canPlay;
        }
        private bool CanPlayAction(string clipName)
        {
            return !string.IsNullOrEmpty(clipName) && this.IsAnimationReady();
        }
        /// <summary>
        /// Ready means a model exists and there is a controller that is not detached.
        /// </summary>
        public bool IsAnimationReady()
        {
            return this.babyModel != null && this.AnimController() != null && !this.AnimController().IsDetached;
        }
        /// <summary>
        /// Plays the walk clip on the model and loops it through the controller; needs both to
        /// exist.
        /// </summary>
        public void GetUp()
        {
            this.babyModel.PlayAnimation(this.WalkAction());
            this.AnimController().WrapMode = WrapMode.Loop;
            this.AnimController().PlayClip(this.WalkAction());
        }
        /// <summary>
        /// Plays the stand clip on the model and loops it through the controller; needs both to
        /// exist.
        /// </summary>
        public void GetLeft()
        {
            this.babyModel.PlayAnimation(this.StandAction());
            this.AnimController().WrapMode = WrapMode.Loop;
            this.AnimController().PlayClip(this.StandAction());
        }

        /// <summary>
        /// Moves both the transform and the model's AI position, each only when present.
        /// </summary>
        public void ToLocalPoint(Vector3 position)
        {
            if (null != base.GetTransform())
            {
                base.GetTransform().position = position;
            }
            if (this.babyModel != null)
            {
                this.babyModel.SetAIPosition(position);
            }
        }
        public void SetRotation(Quaternion rotation)
        {
            if (null != base.GetTransform())
            {
                base.GetTransform().rotation = rotation;
            }
        }
        public bool Unload()
        {
            return this.ReleaseBaby(true);
        }
        /// <summary>
        /// With notifyOwner, it first returns control to the bound player and clears the local
        /// player's rig link if that link points at this baby. It then clears the model, destroys
        /// the script runner and removes the named effects. The babyModel and boundPlayer
        /// references themselves are kept.
        /// </summary>
        public bool ReleaseBaby(bool notifyOwner)
        {
            if (notifyOwner)
            {
                if (null != this.BoundPlayer())
                {
                    this.BoundPlayer().SetControlEnabled(true, false);
                }
                if (LocalPlayer.GetInstance().RigLink() == this)
                {
                    LocalPlayer.GetInstance().RigLink(null);
                }
            }
            if (null != this.babyModel)
            {
                this.babyModel.ClearModel();
            }
            this.DestroyScriptRunner();
            this.GetWorldToLocalMatrix();
            return true;
        }
        /// <summary>
        /// values[i] becomes the trait for the stage whose enum value is i: [3, 5] sets stage 0 to
        /// 3 and stage 1 to 5.
        /// </summary>
        public void LoadTraits(IntVector values)
        {
            for (int i = 0; i < values.Count; i++)
            {
                this.SetTrait((BabyStage)i, (int)values[i]);
            }
        }
        /// <summary>
        /// Inserts or overwrites, so duplicate stages keep the last value.
        /// </summary>
        public void SetTrait(BabyStage trait, int value)
        {
            if (this.traits.ContainsKey(trait))
            {
                this.traits[trait] = value;
                return;
            }
            this.traits.Add(trait, value);
        }
        public int GetTrait(BabyStage trait)
        {
            if (this.traits.ContainsKey(trait))
            {
                return this.traits[trait];
            }
            return 0;
        }

        /// <summary>
        /// Per-tick update of the idle, expression and language timers. It does nothing once the
        /// script runner is gone, because those paths start coroutines on it.
        /// </summary>
        public void ToAngleByte(float nowTime)
        {
            if (null == this.scriptRunner)
                return;

            this.UpdateIdleAction(nowTime);
            this.UpdateExpression(nowTime);
            this.UpdateLanguage(nowTime);
        }

        //偶尔idle动作 
		private void UpdateIdleAction (float nowTime)
		{
            // A bound or locked baby turns its ride model off and skips the idle logic.
            if (this.BoundPlayer() != null || this.IsLocked()) {
				this.BabyModel ().SetRideModelActive (false);
				return;
			}

			if (null == this.BabyModel ())
				return;

			if (null != this.BabyModel ().GetRideItem ())
				return;

			Animation animation = this.BabyModel ().AnimationComponent ();
			if (null == animation)
				return;

			string clipName = string.Empty;
			float min = 0;
			float max = 0;

			Metadata.FlyAdornmentTemplate flyAdornmentTemplate = this.babyModel.GetCurrentTemplate ();
			if (null != flyAdornmentTemplate) {
				Metadata.FlyAdornmentTemplate.FlyActions actions = null;

				if (this.gender == Metadata.Gender.Male) {
					actions = flyAdornmentTemplate.maleFlyActions;
				} else if (this.gender == Metadata.Gender.Female) {
					actions = flyAdornmentTemplate.femaleFlyActions;
				}

				// While the fly walk clip plays, the idle timer is held at nowTime, so the
				// countdown starts only after walking stops.
				if (null != actions) {
					Metadata.AnimationTemplate walkAnimation = Metadata.Template.GetValue (actions.walkId) as Metadata.AnimationTemplate;
					if (animation.IsPlaying (walkAnimation.name)) {
						this.isPlayingIdle = false;
						this.idleStartTime = nowTime;
						return;
					}
				}
			}

			switch (this.BabyModel ().LifeStage ()) {
				case AvatarBuilder.AgeGroup.Infant:
					min = this.infantActionConfig.min_idle_interval_time;
					max = this.infantActionConfig.max_idle_interval_time;
					clipName = this.infantActionConfig.walk_action;
					break;
				case AvatarBuilder.AgeGroup.Child:
					min = this.childActionConfig.min_idle_interval_time;
					max = this.childActionConfig.max_idle_interval_time;
					clipName = this.childActionConfig.walk_action;
					break;
			}

			// The same hold applies while the age-group walk clip plays.
			if (animation.IsPlaying (clipName)) {
				this.isPlayingIdle = false;
				this.idleStartTime = nowTime;
				return;
			}

			// The first tick only picks an interval between the config's min and max.
			if (this.idleStartTime < 0) {
				this.idleStartTime = nowTime;
				this.idleInterval = this.SeededRandom (nowTime, min, max);
				return;
			}

			// Once the interval has passed, one random idle clip plays and isPlayingIdle blocks
			// further picks. While it plays, the start time is held at nowTime, so the next
			// interval counts from its end.
			if (!this.isPlayingIdle) {
				float elapsed = nowTime - this.idleStartTime;
				if (elapsed >= this.idleInterval) {
					this.isPlayingIdle = true;
					this.BabyModel ().SetRideModelActive (false);
					this.PlayRandomIdleAction (nowTime);
					this.idleStartTime = nowTime;
				}
			} else {
				this.idleStartTime = nowTime;
			}

			// The idle flag clears when the Animation component stops playing, which lets HasBody
			// below resume the stand loop.
			if (this.isPlayingIdle && !animation.isPlaying) {
				this.isPlayingIdle = false;
			}

			//替换动作
			this.HasBody ();
		}

		/// <summary>
		/// Returns a value between min and max from the generator seeded with the whole-number part
		/// of seed, then restores the global seed for other users of Random. Calls within the same
		/// whole second return the same value: 12.2 and 12.9 both seed with 12.
		/// </summary>
		private float SeededRandom (float seed, float min, float max)
		{
			int temp = UnityEngine.Random.seed;
			UnityEngine.Random.seed = (int)seed;

			float val = UnityEngine.Random.Range (min, max);

			UnityEngine.Random.seed = temp;

			return val;
		}

        /// <summary>
        /// Picks an idle template for the current mood (for a Child, also by stage and activity
        /// level) with Random seeded from nowTime. It plays the boy or girl clip once and draws the
        /// next interval. A Child template may list effects; each name starts PlayTimedGfx with the
        /// time at the same index, so the time arrays need at least as many entries as the name
        /// arrays.
        /// </summary>
        private void PlayRandomIdleAction(float nowTime)
        {
            int seedTemp = UnityEngine.Random.seed;
            UnityEngine.Random.seed = (int)nowTime;
            BabyManager manager = BabyManager.Instance();
            switch (this.BabyType())
            {
                case AvatarBuilder.AgeGroup.Infant://婴儿
                    List<BabyInfantIdleActionTemplate> templateBabyInfantIdleActions = manager.GetInfantIdleActions((int)this.Mood());
                    if (templateBabyInfantIdleActions.Count != 0)
                    {
                        int index = UnityEngine.Random.Range(0, templateBabyInfantIdleActions.Count);
                        string action = (this.gender == Metadata.Gender.Male) ? templateBabyInfantIdleActions[index].action_boy : templateBabyInfantIdleActions[index].action_girl;
                        this.PlayActionIfLoaded(action, WrapMode.Once);
                        this.idleInterval = this.SeededRandom(nowTime, this.infantActionConfig.min_idle_interval_time, this.infantActionConfig.max_idle_interval_time);
                    }
                    break;
                case AvatarBuilder.AgeGroup.Child://孩童
                    List<BabyChildIdleActionTemplate> templateBabyChildIdleActions = manager.GetChildIdleActions((int)this.Stage(), (int)this.Mood(), this.ActivityLevel());
                    if (templateBabyChildIdleActions.Count != 0)
                    {
                        int index = UnityEngine.Random.Range(0, templateBabyChildIdleActions.Count);
                        string action = (this.gender == Metadata.Gender.Male) ? templateBabyChildIdleActions[index].action_boy : templateBabyChildIdleActions[index].action_girl;
                        this.PlayActionIfLoaded(action, WrapMode.Once);
                        this.idleInterval = this.SeededRandom(nowTime, this.childActionConfig.min_idle_interval_time, this.childActionConfig.max_idle_interval_time);
                        string[] gfxNames = (this.gender == Metadata.Gender.Male) ? templateBabyChildIdleActions[index].gfx_boys : templateBabyChildIdleActions[index].gfx_girls;
                        float[] gfxTimes = (this.gender == Metadata.Gender.Male) ? templateBabyChildIdleActions[index].gfx_play_time_boys : templateBabyChildIdleActions[index].gfx_play_time_girls;
                        if (gfxNames != null && gfxTimes != null)
                        {
                            for (int i = 0; i < gfxNames.Length; i++)
                            {
                                this.StartRoutine(this.PlayTimedGfx(gfxNames[i], templateBabyChildIdleActions[index].gfx_path, gfxTimes[i]));
                            }
                        }
                    }
                    break;
            }
            UnityEngine.Random.seed = seedTemp;
        }
		/// <summary>
		/// Shows expressionName for playTime seconds and then switches to resumeName, running on
		/// the script runner.
		/// </summary>
		public void PlayExpression (string expressionName, string resumeName, float playTime)
		{
			this.StartRoutine (this.PlayExpressionRoutine (expressionName, resumeName, playTime));
		}

		private IEnumerator PlayExpressionRoutine (string expressionName, string resumeName, float playTime)
		{
			ApplyFaceExpression (expressionName);
			yield return new WaitForSeconds (playTime);
			ApplyFaceExpression (resumeName);
		}

		/// <summary>
		/// Uses the infant config's blend time for every age group; does nothing without a model
		/// root or an MBFaceExpression child.
		/// </summary>
		private void ApplyFaceExpression (string expressionName)
		{
            if (null == this.GetGameObject())
				return;

            MBFaceExpression faceExpression = this.GetGameObject().GetComponentInChildren<MBFaceExpression>();
			if (null != faceExpression) {
				faceExpression.Play (expressionName, infantExpressionConfig.blend_time);
			}
		}
        /// <summary>
        /// Requests the effect's dynamic load and waits frame by frame until it is registered, then
        /// shows it for playTime seconds. If an effect with that name is already shown, this call
        /// leaves it alone, so overlapping requests do not stack and the first request controls the
        /// unload.
        /// </summary>
        private IEnumerator PlayTimedGfx(string gfxName, string gfxPath, float playTime)
        {
            if (!ExtendedString.IsNullOrEmpty(gfxName))
            {
                Player.LoadDynamicGfx(gfxName, gfxPath);
                while (!Player.IsGfxRegistered(gfxName))
                {
                    yield return null;
                }
                if (!this.HasNamedGfx(gfxName))
                {
                    this.LoadGfxByName(gfxName);
                    yield return new WaitForSeconds(playTime);
                    this.UnloadGfx(gfxName);
                }
            }
        }

		/// <summary>
		/// Posts a mood hint to chat only in a wait room and only when this baby's id matches the
		/// local player's id or stamp. The face expression is updated for Infant and Child in any
		/// world, indexed by Mood.
		/// </summary>
		public void UpdateMood ()
		{
			if (WorldBase.Current ().WorldType () == WorldType.WaitRoom) {
				if (this.BabyId () == LocalPlayer.GetInstance ().GetId () || this.BabyId () == ((Player)LocalPlayer.GetInstance ()).Stamp ()) {
					string defaultMoodHint = this.infantMoodConfig.mood_change_hints [(int)this.Mood ()];
					string hintsMessage = string.Format ("{0}{1}{2}", this.BabyName (), this.chatPrefixConfig.speak, defaultMoodHint);
					ChatMessenger.ShowSystemMessage (hintsMessage);
				}
			}

			switch (this.babyType) {
				case AvatarBuilder.AgeGroup.Infant:
					this.ApplyFaceExpression (this.infantExpressionConfig.moodExpressions [(int)this.Mood ()]);
					break;
				case AvatarBuilder.AgeGroup.Child:
					this.ApplyFaceExpression (this.childExpressionConfig.moodExpressions [(int)this.Mood ()]);
					break;
			}
		}

		public void WalkTo (Vector3 destPos, System.Action<BabyController> callback)
		{
			this.StartRoutine (this.WalkStep (destPos, callback));
		}

		/// <summary>
		/// Each frame it faces the target on the horizontal plane and steps smoothDeltaTime ×
		/// MoveToSpeed toward it. When the remaining distance is shorter than one step, it switches
		/// to the stand loop and invokes callback, so callback must be non-null. The loop ends
		/// without a callback if the model root disappears.
		/// </summary>
		private IEnumerator WalkStep (Vector3 destPos, System.Action<BabyController> callback)
		{
			if (null == this.babyModel || null == this.babyModel.ModelRoot ())
				yield break;

			// Starts the walk loop through this class's parameterless GetTransform.
			this.GetTransform ();

			while (this.GetGameObject () != null) {
				Vector3 dir = destPos - ((SceneNode)this).GetPosition ();
				dir.y = 0;

				float distance = dir.magnitude;

				dir.Normalize ();
				((SceneNode)this).SetRotation (Quaternion.LookRotation (dir, Vector3.up));

				float deltaTime = UnityEngine.Time.smoothDeltaTime * MoveToSpeed;

				// Example: with a step of 0.16 and 0.1 units left, the walk ends on this frame.
				if (distance < deltaTime) {
					deltaTime = distance;
					this.HasBody ();
					callback (this);
					yield break;
				}

				this.Translate2 (dir * deltaTime, true);

				yield return null;
			}
		}

		#region 表情

		//随机播放表情，自动
		public void PlayRandomExpression (float nowTime)
		{
			// Seeds Random from nowTime and picks an expression template for the stage and mood
			// (for a Child, also by activity level). It plays the template with the mood's
			// expression as the one to return to, starts its effect and draws the next interval.
			// The global seed is restored afterwards.
			int temp = UnityEngine.Random.seed;
			UnityEngine.Random.seed = (int)nowTime;

			BabyManager resourceMetadataManager = BabyManager.Instance ();

			switch (this.BabyType ()) {
				case AvatarBuilder.AgeGroup.Infant:
				{
					List<Metadata.BabyInfantExpressionTemplate> expressions = resourceMetadataManager.GetInfantExpressions ((int)this.Stage (), (int)this.Mood ());
					if (expressions.Count > 0) {
						int index = UnityEngine.Random.Range (0, expressions.Count);

						string moodName = this.infantExpressionConfig.moodExpressions [(int)this.Mood ()];

						//play express and gfx
						Metadata.BabyInfantExpressionTemplate t = expressions [index];
						this.PlayExpression (t.expression_name, moodName, t.play_time);
						this.StartRoutine (this.PlayTimedGfx (t.gfx_name, t.gfx_path, t.gfx_play_time));

						//play again or not
						this.expressionInterval = this.SeededRandom (nowTime, this.infantExpressionConfig.min_interval_time, this.infantExpressionConfig.max_interval_time);
					}
				}
				break;
				case AvatarBuilder.AgeGroup.Child:
				{
					List<Metadata.BabyChildExpressionTemplate> expressions = resourceMetadataManager.GetChildExpressions ((int)this.Stage (), (int)this.Mood (), this.ActivityLevel ());
					if (expressions.Count > 0) {
						int index = UnityEngine.Random.Range (0, expressions.Count);

						string moodName = this.childExpressionConfig.moodExpressions [(int)this.Mood ()];

						//play express and gfx
						Metadata.BabyChildExpressionTemplate t = expressions [index];
						this.PlayExpression (t.expression_name, moodName, t.play_time);
						this.StartRoutine (this.PlayTimedGfx (t.gfx_name, t.gfx_path, t.gfx_play_time));

						//play again or not
						this.expressionInterval = this.SeededRandom (nowTime, this.childExpressionConfig.min_interval_time, this.childExpressionConfig.max_interval_time);
					}
				}
				break;
			}

			UnityEngine.Random.seed = temp;
		}

        /// <summary>
        /// Follows the same countdown pattern as the idle timer. The interval range comes from the
        /// model's LifeStage, while the expression choice uses BabyType. When no template matches,
        /// the interval is not redrawn, so the next attempt comes after the same interval.
        /// </summary>
        private void UpdateExpression(float nowTime)
        {
            if (this.BabyModel() == null)
            {
                return;
            }
            if (this.expressionStartTime < 0f)
            {
                this.expressionStartTime = nowTime;
                float min = 0f;
                float max = 0f;
                switch (this.BabyModel().LifeStage())
                {
                    case AvatarBuilder.AgeGroup.Infant:
                        min = this.infantExpressionConfig.min_interval_time;
                        max = this.infantExpressionConfig.max_interval_time;
                        break;
                    case AvatarBuilder.AgeGroup.Child:
                        min = this.childExpressionConfig.min_interval_time;
                        max = this.childExpressionConfig.max_interval_time;
                        break;
                }
                this.expressionInterval = this.SeededRandom(nowTime, min, max);
                return;
            }
            float elapsed = nowTime - this.expressionStartTime;
            if (elapsed >= this.expressionInterval)
            {
                this.PlayRandomExpression(nowTime);
                this.expressionStartTime = nowTime;
            }
        }
		#endregion

		#region 语言

		//随机语音
		private void UpdateLanguage (float nowTime)
		{
			// Random chat lines run only for a Child in the wait room whose id matches the local
			// player's id or stamp.
			if (this.BabyType () != AvatarBuilder.AgeGroup.Child)
				return;

			if (WorldBase.Current ().WorldType () != WorldType.WaitRoom)
				return;

			if (this.BabyId () != LocalPlayer.GetInstance ().GetId () && this.BabyId () != ((Player)LocalPlayer.GetInstance ()).Stamp ())
				return;

			if (null == this.BabyModel ())
				return;

			// The first tick picks an interval; afterwards a line is spoken each time that
			// interval elapses.
			if (this.languageStartTime < 0) {
				this.languageStartTime = nowTime;
				this.languageInterval = this.SeededRandom (nowTime, childLanguageConfig.min_interval_time, childLanguageConfig.max_interval_time);
				return;
			}

			float elapsed = nowTime - this.languageStartTime;
			if (elapsed >= this.languageInterval) {
				this.SpeakRandomLine (nowTime);
				this.languageStartTime = nowTime;
			}
		}

		/// <summary>
		/// Picks a language template by stage, mood and the trait value stored for the current
		/// stage. The father or mother word, chosen by the local player's gender, fills
		/// placeholders {0} to {4}. The line is posted to chat after the baby name and the speak
		/// prefix.
		/// </summary>
		private void SpeakRandomLine (float nowTime)
		{
			int temp = UnityEngine.Random.seed;
			UnityEngine.Random.seed = (int)nowTime;

			BabyManager resourceMetadataManager = BabyManager.Instance ();

			int traitValue = this.GetTrait (this.Stage ());
			List<Metadata.BabyChildLanguageTemplate> languages = resourceMetadataManager.GetChildLanguages ((int)this.Stage (), (int)this.Mood (), traitValue);
			if (languages.Count > 0) {
				int index = UnityEngine.Random.Range (0, languages.Count);

				string language = languages [index].language;
				string name = (LocalPlayer.GetInstance ().CurrentGender () == Metadata.Gender.Male) ? this.childLanguageConfig.father : this.childLanguageConfig.mother;

				string msg = this.BabyName () + this.chatPrefixConfig.speak + string.Format (language, name, name, name, name, name);

				ChatMessenger.ShowSystemMessage (msg);

				//再播放
				this.languageInterval = this.SeededRandom (nowTime, childLanguageConfig.min_interval_time, childLanguageConfig.max_interval_time);
			}

			UnityEngine.Random.seed = temp;
		}
		#endregion

		/// <summary>
		/// Rebuilds a GInventory list from the displayed items. In the role-creation room the
		/// hall's demo character is the source. Elsewhere the source is the model of the local
		/// player's rig-linked baby, and that baby's inventory list is cleared and refilled in
		/// place. The baby detail's items are then replaced when its id matches the baby's entity
		/// id.
		/// </summary>
		public static void RefreshInventory ()
		{
			if (WorldBase.Current ().WorldType () == WorldType.RoleCreateRoom) {
				RefreshInventoryInCreateRoom ();
			} else {
				BabyController baby = LocalPlayer.GetInstance ().RigLink ();
				if (null == baby)
					return;

				if (null == baby.Inventory ()) {
					baby.SetInventory (new RpcDataVector<GInventory> ());
				} else {
					baby.Inventory ().Clear ();
				}

				// Each entry copies the display's id and pos, plus a clone of a CharacterElement's
				// data when it has some.
				foreach (ItemDisplay display in baby.babyModel) {
					GInventory inventory = new GInventory ();
					inventory.id = display.ID;
					inventory.pos = display.Pos;

					CharacterElement ce = display as CharacterElement;
					if (null != ce && null != ce.Data) {
						inventory.data = ce.Data.Clone () as Octets;
					}

					baby.Inventory ().Add (inventory);
				}

				BabyManager.BabyDetail playerInfo = BabyManager.Instance ().GetBabyDetail ();
				if (null != playerInfo && playerInfo.info.id == ((EntityBase)baby).GetId ()) {
					if (null == playerInfo.items) {
						playerInfo.items = new RpcDataVector<GInventory> ();
					}
					playerInfo.items = baby.Inventory ();
				}
			}
		}

		/// <summary>
		/// Performs the same conversion from the hall's demo character. The result replaces the
		/// baby detail's items whenever a detail exists, with no id check.
		/// </summary>
		private static void RefreshInventoryInCreateRoom ()
		{
			if (WorldBase.Current ().WorldType () != WorldType.RoleCreateRoom) {
				DebugLog.Error ("API used Error in _updateItemDisplays2GInventoryInHall!");
				return;
			}

			HallRoomPage waitHall = UIControllerProvider.GetWaitHall ();
			RpcDataVector<GInventory> vectors = new RpcDataVector<GInventory> ();
			foreach (ItemDisplay display in waitHall.DemoStage ().Character ())
			{
				GInventory inventory = new GInventory ();
				inventory.id = display.ID;
				inventory.pos = display.Pos;

				CharacterElement ce = display as CharacterElement;
				if (null != ce && null != ce.Data)
				{
					inventory.data = ce.Data.Clone () as Octets;
				}

				vectors.Add (inventory);
			}

			BabyManager.BabyDetail playerInfo = BabyManager.Instance ().GetBabyDetail ();
			if (null != playerInfo) {
				if (null == playerInfo.items) {
					playerInfo.items = new RpcDataVector<GInventory> ();
				}
				playerInfo.items = vectors;
			}
		}
	}
}
