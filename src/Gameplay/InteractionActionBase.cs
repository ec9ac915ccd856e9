/*
 * Drives a two-player interaction whose clips and effects come from an interactive template. The
 * initiator is brought to a spot just in front of the acceptor, both play a prepare stage and
 * later an end stage, and then everything is torn down. Until IsEntryStateFinish_StartEnd is set,
 * CheckConditions calls JumpToTargetPosAndRot, which either snaps the initiator into place or
 * walks it there and reports back through EndForActor. Once that flag is set, IsFinished checks
 * that the acceptor's rig holds every needed clip. OnUpdate and OnEnd play their clips and advance
 * the state after the longer clip ends, and ClearAnimTagsAndNotify restores physics, detaches the
 * acceptor and resets the action.
 */
using UnityEngine;
using System;
using Metadata;
using ActivityControllers;
using App.Layout;

namespace Gameplay
{
	internal abstract class InteractionActionBase : NonDanceActionBase
	{
		/// <summary>
		/// Null when the template passed in is not a NonDanceActionInteractiveTemplate; the
		/// constructor then marks the action Finished and sets no other field.
		/// </summary>
		protected NonDanceActionInteractiveTemplate Template;

		/// <summary>
		/// Clip names the acceptor plays for the prepare, stand, move and end stages; an empty name
		/// means that stage has no acceptor clip, and its checks and preloads are skipped.
		/// </summary>
		protected string PrepareAcceptorAction;
		protected string StandAcceptorAction;
		protected string MoveAcceptorAction;
		protected string EndAcceptorAction;
		
		/// <summary>
		/// Distance kept between the initiator's target spot and the acceptor, read from the
		/// manager's trigger distance once, when the action is created.
		/// </summary>
		private float half_width = NonDanceActionManager.Instance().triggerDistance;
		/// <summary>
		/// Set once the initiator stands at the target with the acceptor attached; it switches
		/// CheckConditions from positioning to clip checks and makes ClearAnimTagsAndNotify detach
		/// the acceptor.
		/// </summary>
		private bool IsEntryStateFinish_StartEnd = false;
		
		public InteractionActionBase(Player initiator, Metadata.Template template, Player acceptor)
			: base(initiator, acceptor)
		{
			Template = template as NonDanceActionInteractiveTemplate;

			if(Template == null)
			{
				state = NonDanceActionState.Finished;
				actionType = NonDanceActionType.None;
				return;
			}
			
			// The prepare, stand and move initiator clips fill the required, secondary and
			// tertiary initiator slots, and the end initiator clip goes into acceptorRequiredAnim,
			// which OnEnd plays on the initiator.
			initiatorRequiredAnim = Template.prepare_action_initiator;
			initiatorSecondaryAnim = Template.stand_action_initiator;
			initiatorTertiaryAnim = Template.move_action_initiator;
			acceptorRequiredAnim = Template.end_action_initiator;
			
			PrepareAcceptorAction = Template.prepare_action_acceptor;
			StandAcceptorAction = Template.stand_action_acceptor;
			MoveAcceptorAction = Template.move_action_acceptor;
			EndAcceptorAction = Template.end_action_acceptor;
			
			initiatorEndAnim = Template.prepare_gfx_initiator;
			initiatorSecondaryEndAnim = Template.stand_gfx_initiator;
			initiatorTertiaryEndAnim = Template.move_gfx_initiator;
			acceptorEndAnim = Template.end_gfx_initiator;
			
			vehicleOffset = Template.move_speed;
			
			bipRotation = Template.bip_rotation;
			
			state = NonDanceActionState.Waiting;
			
			SetActionId(Template.id);
		}

		/// <summary>
		/// Completion callback given to WalkToWithBreak; calls for any player other than the
		/// initiator are ignored. An unfinished walk restores physics and control and ends the
		/// action, while a finished one attaches the acceptor and returns to Waiting with
		/// isComplete cleared, so CheckConditions then runs IsFinished.
		/// </summary>
		public void EndForActor(Player who, bool isFinish)
		{
			if(who == initiator)
			{
				if (isFinish == false) 
				{
					UnmarkCannotEnter();
					
					state = NonDanceActionState.Finished;
					
					// Control is handed back through the LocalPlayer singleton even when the
					// initiator is not the local player.
					LocalPlayer.GetInstance().SetControlEnabled(true, true);
				}
				else 
				{
					initiator.FaceTowards( acceptor.GetPosition() );
					UnmarkCannotEnter();
					
					initiator.AttachChild(acceptor);
					
					IsEntryStateFinish_StartEnd = true;
					isComplete = false;
					
					state = NonDanceActionState.Waiting;
					
					DebugLog.Log("StartFinished, {0} pos: {1}, {2} pos: {3}, targetPos: {4}",
					             new object[]{ initiator.DisplayName(), initiator.GetTransform().position,
					                           acceptor.DisplayName(), acceptor.GetTransform().position,
					                           Target_Position() });
				}
			}
		}
		
		protected override void OnBegin()
		{
			// If the base class refuses to start, the action stays Waiting and does not enter its
			// first stage.
			if(base.CanStart() == false)
			{
				state = NonDanceActionState.Waiting;
				return;
			}

			endHandled = false;

			if(canInterrupt)
			{
				initiator.PositionDirty(true);
				acceptor.PositionDirty(true);
			}

			state = GetFirstState();
		}
		
		/// <summary>
		/// Returns the spot half_width short of the acceptor on the horizontal line from the
		/// initiator, at the acceptor's height. For example, initiator at (0,0,0), acceptor at
		/// (4,0,3) and half_width 1 give direction (0.8,0,0.6) and target (3.2,0,2.4).
		/// </summary>
		private Vector3 Target_Position()
		{
			Vector3 direction = acceptor.GetPosition() - initiator.GetPosition();
			direction.y = 0;
			direction.Normalize();
			// When both players share the same x and z, Normalize leaves a zero vector, so the
			// target falls back to half_width along negative x from the acceptor.
			if(direction.magnitude < 0.0001f)
			{
				direction = Vector3.right;
			}
			
			return (acceptor.GetPosition() - direction * half_width);
		}

		protected override void OnUpdate()
		{	
			AnimationState state_initiator = null, state_acceptor = null;

			DebugLog.Log("_PlayPrepareAction, {0} pos: {1}, {2} pos: {3}, targetPos: {4}",
			             new object[]{ initiator.DisplayName(), initiator.GetTransform().position,
			                           acceptor.DisplayName(), acceptor.GetTransform().position,
			                           Target_Position() });

			if(!string.IsNullOrEmpty(initiatorRequiredAnim))
			{
				state_initiator = initiator.PlayClipWithSpeed(initiatorRequiredAnim, 1.0f);	
			}

			if(!string.IsNullOrEmpty(PrepareAcceptorAction))
			{
				state_acceptor = acceptor.PlayClipWithSpeed(PrepareAcceptorAction, 1.0f);	
			}

			/// 有动画就播放，没动画或无效动画就不用播。
			if(state_initiator == null && state_acceptor == null)
			{
				state = GetSecondState();
				return;
			}

			// isComplete stays raised while the prepare clips run; the coroutine below then moves
			// on to the second state.
			isComplete = true;

			if(!ExtendedString.IsNullOrEmpty(initiatorEndAnim))
			{
				initiator.PlayGfxByName(initiatorEndAnim);
			}
			
			// Waits for the longer clip, with a missing clip counted as 0; for example, 1.2 s for
			// the initiator and 0.8 s for the acceptor gives a 1.2 s wait.
			var action_sum_length = Mathf.Max(state_initiator != null ? state_initiator.length : 0f,
			                                  state_acceptor != null ? state_acceptor.length : 0f);

			Game.StartCoroutineInWorld(WaitThenInvoke(action_sum_length,(situation_done)=>
			{
				// The state is checked again because the action may have been interrupted or ended
				// while the clips played; only a still-Running action advances.
				if(state == NonDanceActionState.Running)
				{
					state = GetSecondState();
				}
			}));
		}
		
		protected override void OnEnd()
		{
			AnimationState state_initiator = null, state_acceptor = null;
			
			if(canInterrupt)
			{
				initiator.PositionDirty(true);
				acceptor.PositionDirty(true);
			}
			
			// The initiator's end clip is held in acceptorRequiredAnim, which the constructor sets
			// from end_action_initiator.
			if(!string.IsNullOrEmpty(acceptorRequiredAnim))
			{
				state_initiator = initiator.PlayClipWithSpeed(acceptorRequiredAnim, 1.0f);
			}
			
			if(!string.IsNullOrEmpty(EndAcceptorAction))
			{
				state_acceptor = acceptor.PlayClipWithSpeed(EndAcceptorAction, 1.0f);
			}
			
			if(state_initiator == null)
			{
				DebugLog.LogError("state_initiator == null", new object[0]);
			}
			
			if(state_acceptor == null)
			{
				DebugLog.LogError("state_acceptor == null", new object[0]);
			}
			
			// With neither end clip playable, the end effects start at once instead of after a
			// wait.
			if(state_initiator == null && state_acceptor == null)
			{
				StartEffects();
				return;
			}
			
			// The stand and move effects left on the initiator are removed before its end effect
			// starts.
			if(!ExtendedString.IsNullOrEmpty(initiatorSecondaryEndAnim))
			{
				initiator.RemoveGfxByName(initiatorSecondaryEndAnim);
			}
			
			if(!ExtendedString.IsNullOrEmpty(initiatorTertiaryEndAnim))
			{
				initiator.RemoveGfxByName(initiatorTertiaryEndAnim);
			}
			
			if(!ExtendedString.IsNullOrEmpty(acceptorEndAnim))
			{
				initiator.PlayGfxByName(acceptorEndAnim);
			}
			
			isComplete = true;
			
			var action_sum_length = Mathf.Max(state_initiator != null ? state_initiator.length : 0f,
			                                  state_acceptor != null ? state_acceptor.length : 0f);
			
			// As in OnUpdate, the wait covers the longer clip, and effects start only if the
			// action is still Ending when the wait is over.
			Game.StartCoroutineInWorld(WaitThenInvoke(action_sum_length,(situation_done)=>
			{
				if(state == NonDanceActionState.Ending)
				{
					StartEffects();
				}
			}));
		}

		/// <summary>
		/// Tears the interaction down before the base class notifies. JumpToTargetPosAndRot sets
		/// the state to None while the initiator walks, so physics changed by MarkNoEnter is
		/// restored here if the action ends mid-walk. The acceptor is detached only if it was
		/// attached.
		/// </summary>
		protected override void ClearAnimTagsAndNotify()
		{	
			DebugLog.AssertCondition( initiator !=  null );
			DebugLog.AssertCondition(acceptor != null);

			TryPlayEndEffect();
			
			if(state == NonDanceActionState.None)
			{
				UnmarkCannotEnter();
			}
			
			if(IsEntryStateFinish_StartEnd)
			{
				initiator.DetachChild();
			}
			
			// The state is overwritten only after the None check above, which needs the old value.
			state = GetThirdState();

			initiator.PositionDirty(false);
			acceptor.PositionDirty(false);

			acceptor.ResetBinding();

			actionType = NonDanceActionType.None;

			initiator.ClearState();
			
			initiator.HasBody();
			acceptor.HasBody();

			base.ClearAnimTagsAndNotify();
		}

		/// <summary>
		/// For a local initiator, this turns off the movement motor, makes the collider a trigger
		/// and makes the rigidbody kinematic, so on its walk to the target it gets no collision
		/// response and is not pushed by physics; UnmarkCannotEnter reverses each of these.
		/// </summary>
		private void MarkNoEnter()
		{
			initiator.PositionDirty(true);
			acceptor.PositionDirty(true);

			LocalPlayer local_player = initiator as LocalPlayer;
			if(local_player != null)
			{
				if(local_player.MovementMotor() != null)
				{
					local_player.MovementMotor().enabled = false;
				}
				if(local_player.GetGameObject().collider != null)
				{
					local_player.GetGameObject().collider.isTrigger = true;
				}
				if(local_player.GetGameObject().rigidbody != null)
				{
					local_player.GetGameObject().rigidbody.isKinematic = true;
				}
			}
		}
		
		/// <summary>
		/// Also requires the game object to still exist; HasBody is called for the initiator
		/// whether or not it is local.
		/// </summary>
		private void UnmarkCannotEnter()
		{
			LocalPlayer local_player = initiator as LocalPlayer;
			if(local_player != null && local_player.GetGameObject() != null)
			{
				if(local_player.MovementMotor() != null)
				{
					local_player.MovementMotor().enabled = true;
				}
				if(local_player.GetGameObject().collider != null)
				{
					local_player.GetGameObject().collider.isTrigger = false;
				}
				if(local_player.GetGameObject().rigidbody != null)
				{
					local_player.GetGameObject().rigidbody.isKinematic = false;
				}
			}

			initiator.HasBody();
		}
		
		/// <summary>
		/// Before the initiator is in place, each call repositions it or starts its walk, queues
		/// the interactive animations and reports not ready.
		/// </summary>
		protected override bool CheckConditions()
		{
			if(IsEntryStateFinish_StartEnd == false)
			{	
				JumpToTargetPosAndRot();

				NonDanceActionManager.Instance().QueueInteractiveAnimations(Template, initiator, acceptor);
				
				return false;
			}
			return IsFinished();
		}

		/// <summary>
		/// Each named acceptor clip must exist on the acceptor's rig, and the prepare and end clips
		/// must also have their gfx available. The base checks and HasRequiredAnimations must pass
		/// too; any failure returns false, so the action stays unready.
		/// </summary>
		protected virtual bool IsFinished()
		{
			if(base.CheckConditions() == false)
			{
				return false;
			}

			if(!ExtendedString.IsNullOrEmpty(PrepareAcceptorAction))
			{
				if(acceptor.Rig()[PrepareAcceptorAction] == null)
				{
					return false;
				}
				if(!AnimationGfxMapper.GetInstance().IsGfxAvailable(acceptor, PrepareAcceptorAction))
				{
					return false;
				}
			}

			if(!ExtendedString.IsNullOrEmpty(StandAcceptorAction) && acceptor.Rig()[StandAcceptorAction] == null)
			{
				return false;
			}

			if(!ExtendedString.IsNullOrEmpty(MoveAcceptorAction) && acceptor.Rig()[MoveAcceptorAction] == null)
			{
				return false;
			}

			if(!ExtendedString.IsNullOrEmpty(EndAcceptorAction))
			{
				if(acceptor.Rig()[EndAcceptorAction] == null)
				{
					DebugLog.Log("_endActionAcceptor", new object[0]);
					return false;
				}
				if(!AnimationGfxMapper.GetInstance().IsGfxAvailable(acceptor, EndAcceptorAction))
				{
					return false;
				}
			}

			if(!HasRequiredAnimations(acceptor))
			{
				return false;
			}

			return true;
		}
		
		protected override bool IsActorValid()
		{
			if(base.IsActorValid() == false)
			{
				return false;
			}
			
			// An acceptor whose game object is gone or whose rig is detached makes the action
			// invalid.
			if((acceptor.GetGameObject() == null) || (acceptor.Rig().IsDetached))
			{
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Puts the initiator at Target_Position facing the acceptor. It snaps there when the
		/// action is restricted or the players are under 0.01 apart; otherwise the initiator walks
		/// there and EndForActor finishes the setup.
		/// </summary>
		void JumpToTargetPosAndRot()
		{
			if(initiator == null)
			{
				DebugLog.LogError("player is NULL!!", new object[0]);
				return;
			}
			else if(acceptor == null)
			{
				DebugLog.LogError("target player is NULL!!", new object[0]);
				initiator.SetControlEnabled(true, true);
				return;
			}

			// If either player is local, the main menu is enabled through its UI controller.
			if(( initiator is LocalPlayer) || 
			   ( acceptor is LocalPlayer))
			{
				var ui_controller = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");	
				ui_controller.SetMainMenu(true);
			}

			acceptor.BindTo(initiator);
			// isComplete is raised here and lowered again once the initiator is in place.
			isComplete = true;
			
			Vector3 delta_of_Initiator_Acceptor = acceptor.GetPosition() - initiator.GetPosition();
			float distance = delta_of_Initiator_Acceptor.magnitude;
			
			// Players that nearly overlap also snap; for example, a distance of 0.005 skips the
			// walk.
			if(( isRestricted == true) || (distance < 0.01f) )
			{
				Debug.Log("Come Here!");

				initiator.PositionDirty(true);
				acceptor.PositionDirty(true);

				Vector3 _t_ = Target_Position();
				initiator.SetPosition(_t_);
				acceptor.FaceTowards(_t_);

				Vector3 _delav = acceptor.GetPosition() - _t_;
				// The initiator's rotation turns its forward axis toward the acceptor, as seen
				// from the target spot.
				initiator.SetRotation(Quaternion.FromToRotation(Vector3.forward, _delav));

				IsEntryStateFinish_StartEnd = true;
				isComplete = false;

				initiator.AttachChild(acceptor);

				initiator.HasBody();
				
				DebugLog.Log("roomEnter, {0} pos: {1}, {2} pos: {3}, targetPos: {4}",
				             new object[]{ initiator.DisplayName(), initiator.GetTransform().position,
				                           acceptor.DisplayName(), acceptor.GetTransform().position,
				                           Target_Position() });
			}
			else
			{
				// The walking branch leaves the state None, which ClearAnimTagsAndNotify uses to
				// restore physics if the action is torn down before EndForActor runs.
				MarkNoEnter();
				state = NonDanceActionState.None;
				
				bool useCameraMotion = false;
				if(( initiator is LocalPlayer) || 
				   ( acceptor is LocalPlayer))
				{
					useCameraMotion = true;
				}
				acceptor.FaceTowards(initiator.GetPosition());

				initiator.WalkToWithBreak(Target_Position(), EndForActor, useCameraMotion);
				// The acceptor loops its current stand clip while the initiator walks toward it.
				acceptor.PlayClipAt(acceptor.CurrentStandClipName(), 1.0f, WrapMode.Loop);
			}
		}

		/// <summary>
		/// Preloads every named clip for both players. The prepare and end clips also load their
		/// animation gfx mapping, and each named initiator stage loads its dynamic gfx from the
		/// template's gfx_path. Afterwards it registers the acceptor's animations and queues the
		/// interactive animations with the manager, as CheckConditions also does.
		/// </summary>
		protected override void OnWaiting()
		{	
			if(!ExtendedString.IsNullOrEmpty(Template.prepare_action_initiator))
			{
				initiator.PrepareClip( Template.prepare_action_initiator );
				AnimationGfxMapper.GetInstance().LoadAnimationGfx(initiator, Template.prepare_action_initiator);

				Player.LoadDynamicGfx(Template.prepare_gfx_initiator,Template.gfx_path);
			}

			if(!ExtendedString.IsNullOrEmpty(Template.stand_action_initiator))
			{
				initiator.PrepareClip( Template.stand_action_initiator );
				Player.LoadDynamicGfx(Template.stand_gfx_initiator,Template.gfx_path);
			}

			if(!ExtendedString.IsNullOrEmpty(Template.move_action_initiator))
			{
				initiator.PrepareClip( Template.move_action_initiator );
				Player.LoadDynamicGfx(Template.move_gfx_initiator,Template.gfx_path);
			}

			if(!ExtendedString.IsNullOrEmpty(Template.end_action_initiator))
			{
				initiator.PrepareClip( Template.end_action_initiator );

				AnimationGfxMapper.GetInstance().LoadAnimationGfx(initiator, Template.end_action_initiator);

				Player.LoadDynamicGfx(Template.end_gfx_initiator,Template.gfx_path);
			}
					
			if(!ExtendedString.IsNullOrEmpty(Template.prepare_action_acceptor))
			{
				acceptor.PrepareClip( Template.prepare_action_acceptor );
				AnimationGfxMapper.GetInstance().LoadAnimationGfx(acceptor, Template.prepare_action_acceptor);
			}
			
			if(!ExtendedString.IsNullOrEmpty(Template.stand_action_acceptor))
			{	
				acceptor.PrepareClip( Template.stand_action_acceptor );
			}

			if(!ExtendedString.IsNullOrEmpty(Template.move_action_acceptor))
			{	
				acceptor.PrepareClip( Template.move_action_acceptor );
			}

			if(!ExtendedString.IsNullOrEmpty(Template.end_action_acceptor))
			{	
				acceptor.PrepareClip( Template.end_action_acceptor );

				AnimationGfxMapper.GetInstance().LoadAnimationGfx(acceptor, Template.end_action_acceptor);
			}

			RegisterAnimations(acceptor);

			NonDanceActionManager.Instance().QueueInteractiveAnimations(Template, initiator, acceptor);
		}
	}
}
