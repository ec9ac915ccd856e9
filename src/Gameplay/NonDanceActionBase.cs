/*
 * Base class for character actions that move through a state value (Waiting, Running, Looping,
 * Ending, Finished) and hand each phase to abstract hooks that a subclass supplies. Create builds
 * the concrete subclass for the action type, runs EndForAcceptor on the target and/or initiator,
 * then calls Begin, which registers animations once per instance and calls OnWaiting. Tick is then
 * called repeatedly. In Waiting it calls OnBegin once CanStart passes, which needs a valid actor,
 * no pending vehicle link and the required clips. EndAction either moves a running action to
 * Ending or goes straight to FinalizeAction. Vehicle link transitions set the linking flags, which
 * a delayed coroutine clears. FinalizeAction removes end gfx and invokes the registered initiator
 * and acceptor callbacks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using ActivityControllers;
using App.Layout;
using LANRAREL;
using System.Collections.Generic;

namespace Gameplay
{
    public abstract class NonDanceActionBase
    {
        public abstract bool CanRun();

        protected abstract void OnBegin();

        protected abstract void OnUpdate();

        protected abstract void OnEnd();

        protected abstract NonDanceActionState GetFirstState();

        protected abstract NonDanceActionState GetSecondState();

        protected abstract NonDanceActionState GetThirdState();

        protected abstract void OnWaiting();

        protected NonDanceActionState state = NonDanceActionState.None;

        protected bool canInterrupt = true;

        /// <summary>
        /// Reported by BipRotation only while the state is Looping; in every other state
        /// BipRotation returns None.
        /// </summary>
        protected Metadata.BipRoationType bipRotation;

        /// <summary>
        /// Makes Begin call RegisterAnimations at most once for this instance, even if Begin runs
        /// again.
        /// </summary>
        private bool animationsRegistered = false;

        /// <summary>
        /// Stays None until CreateByType succeeds; EndAction returns at once while it is None, and
        /// IsFinished requires it to be None.
        /// </summary>
        protected NonDanceActionType actionType = NonDanceActionType.None;

        protected Player initiator;

        protected Player acceptor;

        /// <summary>
        /// Once true, TryPlayEndEffect sends nothing; EndAction sets it before and after the end
        /// message so the message goes out at most once.
        /// </summary>
        protected bool endHandled = false;

        /// <summary>
        /// A null or empty name skips that animation's checks in CheckConditions.
        /// </summary>
        protected string initiatorRequiredAnim = null;

        protected string initiatorSecondaryAnim = null;

        protected string initiatorTertiaryAnim = null;

        protected string acceptorRequiredAnim = null;

        /// <summary>
        /// The four end animation names are only checked for registration in CheckConditions, and
        /// are removed from the initiator by ClearAnimTagsAndNotify.
        /// </summary>
        protected string initiatorEndAnim = null;

        protected string initiatorSecondaryEndAnim = null;

        protected string initiatorTertiaryEndAnim = null;

        protected string acceptorEndAnim = null;

        /// <summary>
        /// Used only when leaving fly mode; a nonzero value is passed to MoveSpeed, and 0 skips the
        /// call.
        /// </summary>
        protected float vehicleOffset = 0.0f;

        /// <summary>
        /// While true, Tick skips the OnBegin, OnUpdate and OnEnd hooks but still runs the Waiting
        /// checks.
        /// </summary>
        protected bool isComplete = false;

        /// <summary>
        /// True while a link clip plays for the initiator slot; CanStart returns false until
        /// ApplyVehicleState clears it.
        /// </summary>
        protected bool isInitiatorLinking = false;

        protected bool isAcceptorLinking = false;

        public bool isRestricted = false;

        protected bool isCancelled = false;

        /// <summary>
        /// Time.time of the last OnWaiting call from Tick, used to throttle that hook while the
        /// action cannot start.
        /// </summary>
        private float lastWaitingTime = 0.0f;

        protected string initiatorTag = null;

        protected string acceptorTag = null;

        /// <summary>
        /// Multicast delegates built by the Add and Remove methods and invoked from
        /// ClearAnimTagsAndNotify with the initiator or the acceptor.
        /// </summary>
        private Action<Player> initiatorCallbacks;

        private Action<Player> acceptorCallbacks;

        /// <summary>
        /// Stays 0 until a subclass calls SetActionId; EndAction logs it.
        /// </summary>
        private int actionId = 0;

        /// <summary>
        /// The acceptor may be null; the methods that use it check for null first.
        /// </summary>
        public NonDanceActionBase(Player initiator, Player acceptor)
        {
            this.initiator = initiator;
            this.acceptor = acceptor;
        }

        /// <summary>
        /// Synchronized takes the instance lock, so concurrent adds and removes on either callback
        /// field can't overwrite each other's combined delegate.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void AddInitiatorCallback(Action<Player> callback)
        {
            this.initiatorCallbacks += callback;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void RemoveInitiatorCallback(Action<Player> callback)
        {
            this.initiatorCallbacks -= callback;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void AddAcceptorCallback(Action<Player> callback)
        {
            this.acceptorCallbacks += callback;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void RemoveAcceptorCallback(Action<Player> callback)
        {
            this.acceptorCallbacks -= callback;
        }

        /// <summary>
        /// Same as the full overload with linkInitiator set to true.
        /// </summary>
        public static NonDanceActionBase Create(Player initiator, NonDanceActionType type, Metadata.Template template, SceneNode target)
        {
            return NonDanceActionBase.Create(initiator, type, template, target, true);
        }

        /// <summary>
        /// Returns null for any template that is neither interactive nor single, and for types that
        /// CreateByType doesn't map.
        /// </summary>
        public static NonDanceActionBase Create(Player initiator, NonDanceActionType type, Metadata.Template template, SceneNode target, bool linkInitiator)
        {
            NonDanceActionBase action = null;
            if (template is Metadata.NonDanceActionInteractiveTemplate || template is Metadata.NonDanceActionSingleTemplate)
            {
                // The cast gives null when the target is not a Player; EndForActor then returns
                // without changes.
                Player targetPlayer = target as Player;
                action = NonDanceActionBase.CreateByType(initiator, type, template, targetPlayer);
                // Interactive templates start the target's link out of fly mode; single templates
                // leave the target alone.
                if (action != null && !(template is Metadata.NonDanceActionSingleTemplate))
                {
                    action.EndForAcceptor(targetPlayer);
                }
            }

            // EndForActor picks its slot by reference, so passing the initiator here sets
            // isInitiatorLinking even though the acceptor variant is called.
            if (action != null && linkInitiator)
            {
                action.EndForAcceptor(initiator);
            }

            if (action != null)
            {
                // Begin runs after the link steps, so the first Tick sees any linking flags they
                // set and keeps waiting.
                action.Begin();
            }

            return action;
        }

        /// <summary>
        /// Maps each of six types to its concrete class; any other type logs an error and yields
        /// null.
        /// </summary>
        private static NonDanceActionBase CreateByType(Player initiator, NonDanceActionType type, Metadata.Template template, Player target)
        {
            DebugLog.AssertCondition(initiator != null);
            NonDanceActionBase action = null;
            switch (type)
            {
                case NonDanceActionType.Instant:
                    action = new WorkflowStep(initiator, template, target);
                    break;
                case NonDanceActionType.Solo:
                    action = new MainMenuState(initiator, template, target);
                    break;
                case NonDanceActionType.Paired:
                    action = new RoomSetupState(initiator, template, target);
                    break;
                case NonDanceActionType.LinkedInstant:
                    action = new RoomExitState(initiator, template, target);
                    break;
                case NonDanceActionType.LinkedPaired:
                    action = new RoomReadyState(initiator, template, target);
                    break;
                case NonDanceActionType.LinkedSolo:
                    action = new RoomSwitchState(initiator, template, target);
                    break;
                default:
                    DebugLog.LogError("unexpected non dance action type");
                    break;
            }

            // The type is stamped only on success, so a failed creation never reaches a caller
            // with a type set.
            if (action != null)
            {
                action.actionType = type;
            }

            return action;
        }

        /// <summary>
        /// The base never changes state here; a hook or EndAction has to move the state on.
        /// </summary>
        public void Tick()
        {
            DebugLog.AssertCondition(this.initiator != null);
            switch (this.state)
            {
                // While CanStart fails, OnWaiting runs at most once per second: with
                // lastWaitingTime 10.0, a Tick at 10.8 only returns, and a Tick at 11.2 calls
                // OnWaiting and stores 11.2.
                case NonDanceActionState.Waiting:
                    if (!this.CanStart())
                    {
                        if (Time.time - this.lastWaitingTime > 1f)
                        {
                            this.OnWaiting();
                            this.lastWaitingTime = Time.time;
                        }

                        return;
                    }

                    // OnBegin runs on every Tick that still finds Waiting and a startable action.
                    if (!this.isComplete)
                    {
                        this.OnBegin();
                    }

                    break;
                case NonDanceActionState.Running:
                    if (!this.isComplete)
                    {
                        this.OnUpdate();
                    }

                    break;
                // Looping and Finished need no per-tick work in the base.
                case NonDanceActionState.Looping:
                    break;
                case NonDanceActionState.Ending:
                    if (!this.isComplete)
                    {
                        this.OnEnd();
                    }

                    break;
                case NonDanceActionState.Finished:
                    break;
            }
        }

        /// <summary>
        /// After the delay the handler runs only if this action is still the initiator's active
        /// state; a replaced action's handler is dropped.
        /// </summary>
        protected IEnumerator WaitThenInvoke(float time, Action<NonDanceActionBase> handler)
        {
            yield return new WaitForSeconds(time);
            if (ReferenceEquals(this.initiator.ActiveState(), this))
            {
                handler.Invoke(this);
            }
        }

        /// <summary>
        /// Graceful ends go through OnEnd; immediate, instant or actor-less ends call
        /// FinalizeAction directly.
        /// </summary>
        public void EndAction(bool immediate, bool notifyServer)
        {
            DebugLog.Log("EndAction, actionid = " + this.ActionId());
            DebugLog.AssertCondition(this.initiator != null);
            // Returns at once for an action that never got a type or is already Finished.
            if (this.actionType == NonDanceActionType.None || this.state == NonDanceActionState.Finished)
            {
                return;
            }

            // Without notifyServer the end counts as handled up front, so TryPlayEndEffect sends
            // nothing.
            this.endHandled = !notifyServer;
            // Interaction and single-actor actions turn off the main menu when the local player
            // takes part.
            if (this is InteractionActionBase || this.IsSingleActor())
            {
                if (this.initiator is LocalPlayer || (this.acceptor != null && this.acceptor is LocalPlayer))
                {
                    MainMenuController mainMenu = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
                    mainMenu.SetMainMenu(false);
                }
            }

            if (notifyServer)
            {
                this.TryPlayEndEffect();
            }

            this.endHandled = true;
            // Instant types have no ending phase and finalize whatever immediate says.
            if (this.actionType == NonDanceActionType.Instant || this.actionType == NonDanceActionType.LinkedInstant)
            {
                this.FinalizeAction();
                return;
            }

            // A non-immediate call while already Ending leaves the running end in progress.
            if (!immediate && this.state == NonDanceActionState.Ending)
            {
                return;
            }

            // The graceful path needs the initiator's game object, and the acceptor's too if there
            // is one; an absent acceptor passes.
            if (!immediate && this.initiator.GetGameObject() != null)
            {
                if (this.acceptor == null || this.acceptor.GetGameObject() != null)
                {
                    // Only Running or Looping switch to Ending; for example a non-immediate end
                    // while Waiting falls through to FinalizeAction.
                    if (this.state == NonDanceActionState.Running || this.state == NonDanceActionState.Looping)
                    {
                        this.state = NonDanceActionState.Ending;
                        this.OnEnd();
                        return;
                    }
                }
            }

            this.FinalizeAction();
        }

        /// <summary>
        /// Checks run cheapest first: actor presence, then pending links, then the clip and gfx
        /// checks.
        /// </summary>
        public bool CanStart()
        {
            if (!this.IsActorValid())
            {
                return false;
            }

            if (this.isInitiatorLinking || this.isAcceptorLinking)
            {
                return false;
            }

            return this.CheckConditions();
        }

        /// <summary>
        /// Each named animation must exist on the initiator's rig, including the acceptor's.
        /// Required and acceptor animations must also have gfx available, and a set end name must
        /// be registered. The secondary and tertiary blocks skip the availability check.
        /// </summary>
        protected virtual bool CheckConditions()
        {
            if (!ExtendedString.IsNullOrEmpty(this.initiatorRequiredAnim))
            {
                if (this.initiator.Rig()[this.initiatorRequiredAnim] == null)
                {
                    return false;
                }

                if (!AnimationGfxMapper.GetInstance().IsGfxAvailable(this.initiator, this.initiatorRequiredAnim))
                {
                    return false;
                }

                if (!ExtendedString.IsNullOrEmpty(this.initiatorEndAnim) && !Player.IsGfxRegistered(this.initiatorEndAnim))
                {
                    return false;
                }
            }

            if (!ExtendedString.IsNullOrEmpty(this.initiatorSecondaryAnim))
            {
                if (this.initiator.Rig()[this.initiatorSecondaryAnim] == null)
                {
                    return false;
                }

                if (!ExtendedString.IsNullOrEmpty(this.initiatorSecondaryEndAnim) && !Player.IsGfxRegistered(this.initiatorSecondaryEndAnim))
                {
                    return false;
                }
            }

            if (!ExtendedString.IsNullOrEmpty(this.initiatorTertiaryAnim))
            {
                if (this.initiator.Rig()[this.initiatorTertiaryAnim] == null)
                {
                    return false;
                }

                if (!ExtendedString.IsNullOrEmpty(this.initiatorTertiaryEndAnim) && !Player.IsGfxRegistered(this.initiatorTertiaryEndAnim))
                {
                    return false;
                }
            }

            if (!ExtendedString.IsNullOrEmpty(this.acceptorRequiredAnim))
            {
                if (this.initiator.Rig()[this.acceptorRequiredAnim] == null)
                {
                    DebugLog.Log("_endActionInitiator");
                    return false;
                }

                if (!AnimationGfxMapper.GetInstance().IsGfxAvailable(this.initiator, this.acceptorRequiredAnim))
                {
                    return false;
                }

                if (!ExtendedString.IsNullOrEmpty(this.acceptorEndAnim) && !Player.IsGfxRegistered(this.acceptorEndAnim))
                {
                    return false;
                }
            }

            if (!this.HasRequiredAnimations(this.initiator))
            {
                return false;
            }

            // Repeats the IsActorValid test, because subclasses may override IsActorValid and
            // CanStart relies on it.
            if (this.initiator.GetGameObject() == null || this.initiator.Rig().IsDetached)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false only when the id resolves to an animation template whose clip the rig
        /// lacks; an id that resolves to another template type, or to nothing, counts as present.
        /// </summary>
        protected bool HasAnimation(Player actor, int templateId)
        {
            Metadata.AnimationTemplate animation = Metadata.Template.GetValue(templateId) as Metadata.AnimationTemplate;
            if (animation != null)
            {
                if (!actor.Rig().HasClip(animation.name))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks the same ids RegisterAnimations prepared in Begin: the fly link clips, stand and
        /// walk for Ride and Fly mounts. Then it checks the plain walk and stand clips on the
        /// initiator's rig, whichever actor is passed.
        /// </summary>
        protected bool HasRequiredAnimations(Player actor)
        {
            Metadata.FlyAdornmentTemplate.FlyActions actions = actor.ActiveController().GetCurrentActions();
            if (actions != null)
            {
                if (!this.HasAnimation(actor, actions.flyToNormalLinkId))
                {
                    return false;
                }

                if (!this.HasAnimation(actor, actions.normalToFlyLinkId))
                {
                    return false;
                }
            }

            actions = actor.ActiveController().GetActionsForMount(AvatarBuilder.MountType.Ride);
            if (actions != null)
            {
                if (!this.HasAnimation(actor, actions.standId))
                {
                    return false;
                }

                if (!this.HasAnimation(actor, actions.walkId))
                {
                    return false;
                }
            }

            actions = actor.ActiveController().GetActionsForMount(AvatarBuilder.MountType.Fly);
            if (actions != null)
            {
                if (!this.HasAnimation(actor, actions.standId))
                {
                    return false;
                }

                if (!this.HasAnimation(actor, actions.walkId))
                {
                    return false;
                }
            }

            if (!this.initiator.Rig().HasClip("walk"))
            {
                return false;
            }

            if (!this.initiator.Rig().HasClip("stand"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The base checks only the initiator; subclasses can extend it through the override.
        /// </summary>
        protected virtual bool IsActorValid()
        {
            if (this.initiator.GetGameObject() == null || this.initiator.Rig().IsDetached)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Six types count as linked; every other value, None included, returns false.
        /// </summary>
        public static bool IsLinkedType(NonDanceActionType type)
        {
            switch (type)
            {
                case NonDanceActionType.LinkedInstant:
                case NonDanceActionType.LinkedPaired:
                case NonDanceActionType.LinkedSolo:
                case NonDanceActionType.LinkedGroup:
                case NonDanceActionType.LinkedFollow:
                case NonDanceActionType.LinkedCustom:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Solo and LinkedSolo are the single-actor types; StartEffects and EndAction branch on
        /// this.
        /// </summary>
        public bool IsSingleActor()
        {
            if (this.actionType == NonDanceActionType.Solo || this.actionType == NonDanceActionType.LinkedSolo)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Needs both the Finished state and a None type; either alone returns false.
        /// </summary>
        public bool IsFinished()
        {
            return this.state == NonDanceActionState.Finished && this.actionType == NonDanceActionType.None;
        }

        /// <summary>
        /// The base IsInProgress is true only while Looping, so a Running action reports false
        /// unless a subclass overrides it.
        /// </summary>
        public bool IsRunning()
        {
            return this.IsInProgress();
        }

        public Metadata.BipRoationType BipRotation()
        {
            if (this.state == NonDanceActionState.Looping)
            {
                return this.bipRotation;
            }

            return Metadata.BipRoationType.None;
        }

        protected virtual bool IsInProgress()
        {
            return this.state == NonDanceActionState.Looping;
        }

        /// <summary>
        /// Sends the room end message with 0 at most once, and only when the local player is the
        /// initiator or acceptor; returns true only when it sent.
        /// </summary>
        protected virtual bool TryPlayEndEffect()
        {
            if (!this.endHandled)
            {
                if (this.initiator is LocalPlayer || (this.acceptor != null && this.acceptor is LocalPlayer))
                {
                    NonDanceActionManager.SendRoomActionEnd(0);
                    this.endHandled = true;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The initiator variant links into fly mode (toFly true) and the acceptor variant links
        /// out of it.
        /// </summary>
        protected void EndForInitiator(Player actor)
        {
            this.EndForActor(actor, true);
        }

        protected void EndForAcceptor(Player actor)
        {
            this.EndForActor(actor, false);
        }

        /// <summary>
        /// Does nothing when the actor or its controller is missing, or when the controller has no
        /// current fly actions; in those cases no linking flag is set.
        /// </summary>
        protected void EndForActor(Player actor, bool toFly)
        {
            if (actor == null)
            {
                return;
            }

            // Any actor other than the initiator counts as the acceptor slot; StartEffects passing
            // the acceptor to EndForInitiator sets isAcceptorLinking.
            bool isInitiator = ReferenceEquals(actor, this.initiator);
            if (actor.ActiveController() == null)
            {
                return;
            }

            Metadata.FlyAdornmentTemplate.FlyActions flyActions = actor.ActiveController().GetCurrentActions();
            if (flyActions != null)
            {
                if (isInitiator)
                {
                    this.isInitiatorLinking = true;
                }
                else
                {
                    this.isAcceptorLinking = true;
                }

                // Links into fly mode with normalToFlyLinkId and out of it with flyToNormalLinkId.
                int linkId = toFly ? actor.ActiveController().GetCurrentActions().normalToFlyLinkId : actor.ActiveController().GetCurrentActions().flyToNormalLinkId;
                AnimationState linkState = actor.GetAnimationState(linkId);
                // If the link clip has an animation state, the vehicle change waits for that
                // clip's length; otherwise it applies now and clears the flag at once.
                if (null != linkState)
                {
                    Game.StartCoroutineInWorld(this.WaitThenSetVehicle(linkState.length, isInitiator, toFly));
                }
                else
                {
                    this.ApplyVehicleState(isInitiator, toFly);
                }
            }
        }

        /// <summary>
        /// Clears the slot's linking flag before touching the actor, so CanStart and
        /// WaitForLinksThenFinalize can go on even when that slot has no player.
        /// </summary>
        private void ApplyVehicleState(bool forInitiator, bool toFly)
        {
            Player actor = null;
            if (forInitiator)
            {
                actor = this.initiator;
                this.isInitiatorLinking = false;
            }
            else
            {
                actor = this.acceptor;
                this.isAcceptorLinking = false;
            }

            if (actor != null)
            {
                // Leaving fly mode takes the vehicle item off, resets the pose, applies the speed
                // offset, puts the item back and hides it. Entering shows the vehicle before the
                // pose call.
                if (!toFly)
                {
                    ItemDisplay vehicle = actor.ActiveController().TakeItemByType(Metadata.EquipType.Vehicle);
                    actor.EnsureFlyPose();
                    if (this.vehicleOffset != 0f)
                    {
                        actor.MoveSpeed(this.vehicleOffset);
                    }

                    if (vehicle != null)
                    {
                        actor.ActiveController().AddItemReplacing(vehicle);
                    }

                    actor.ActiveController().SetEquipVisible(Metadata.EquipType.Vehicle, toFly);
                }
                else
                {
                    actor.ActiveController().SetEquipVisible(Metadata.EquipType.Vehicle, toFly);
                    actor.EnsureFlyPose();
                }
            }
        }

        /// <summary>
        /// Uses the same active-state guard as WaitThenInvoke; if the action was replaced, the
        /// vehicle state and linking flag are left as they are.
        /// </summary>
        protected IEnumerator WaitThenSetVehicle(float time, bool playerOrTarget, bool mount)
        {
            yield return new WaitForSeconds(time);
            if (ReferenceEquals(this.initiator.ActiveState(), this))
            {
                this.ApplyVehicleState(playerOrTarget, mount);
            }
        }

        /// <summary>
        /// Links both actors into fly mode; SingleActionTask skips the acceptor. A null acceptor
        /// returns early in EndForActor. The coroutine then waits for the links.
        /// </summary>
        protected void StartEffects()
        {
            this.EndForInitiator(this.initiator);
            if (!(this is SingleActionTask))
            {
                this.EndForInitiator(this.acceptor);
            }

            Game.StartCoroutineInWorld(this.WaitForLinksThenFinalize());
        }

        /// <summary>
        /// Gfx removal and callbacks run first. Then any link still pending is applied at once as a
        /// move into fly mode, whatever direction it was started in.
        /// </summary>
        protected void FinalizeAction()
        {
            this.ClearAnimTagsAndNotify();
            if (this.isInitiatorLinking)
            {
                this.ApplyVehicleState(true, true);
            }

            if (this.isAcceptorLinking)
            {
                this.ApplyVehicleState(false, true);
            }
        }

        /// <summary>
        /// Checks once per frame for up to 15 seconds and stops silently if the action is no longer
        /// active. For example, a 0.8-second link finalizes after about 0.8 seconds. A flag that
        /// never clears finalizes at the 15-second limit, still only if the action is active.
        /// </summary>
        private IEnumerator WaitForLinksThenFinalize()
        {
            float startTime = Time.time;
            while (Time.time - startTime < 15f)
            {
                if (!ReferenceEquals(this.initiator.ActiveState(), this))
                {
                    yield break;
                }

                if (this.isInitiatorLinking)
                {
                    yield return null;
                    continue;
                }

                if (this.isAcceptorLinking)
                {
                    yield return null;
                    continue;
                }

                this.FinalizeAction();
                yield break;
            }

            if (ReferenceEquals(this.initiator.ActiveState(), this))
            {
                this.FinalizeAction();
            }
        }

        /// <summary>
        /// Removes all four end gfx names from the initiator, then invokes the callbacks. The
        /// acceptor callbacks receive the acceptor, which may be null. The callbacks stay
        /// subscribed, so each call here invokes them again.
        /// </summary>
        protected virtual void ClearAnimTagsAndNotify()
        {
            if (!ExtendedString.IsNullOrEmpty(this.initiatorEndAnim))
            {
                this.initiator.RemoveGfxByName(this.initiatorEndAnim);
            }

            if (!ExtendedString.IsNullOrEmpty(this.initiatorSecondaryEndAnim))
            {
                this.initiator.RemoveGfxByName(this.initiatorSecondaryEndAnim);
            }

            if (!ExtendedString.IsNullOrEmpty(this.initiatorTertiaryEndAnim))
            {
                this.initiator.RemoveGfxByName(this.initiatorTertiaryEndAnim);
            }

            if (!ExtendedString.IsNullOrEmpty(this.acceptorEndAnim))
            {
                this.initiator.RemoveGfxByName(this.acceptorEndAnim);
            }

            if (this.initiatorCallbacks != null)
            {
                DebugLog.Log("callBackInitiator");
                this.initiatorCallbacks.Invoke(this.initiator);
            }

            if (this.acceptorCallbacks != null)
            {
                DebugLog.Log("callBackAcceptor");
                this.acceptorCallbacks.Invoke(this.acceptor);
            }
        }

        /// <summary>
        /// Passes the template id to PlayAnimTemplate on the actor.
        /// </summary>
        protected void StopAnimation(Player actor, int templateId)
        {
            actor.PlayAnimTemplate(templateId);
        }

        /// <summary>
        /// Registration runs before the first OnWaiting, so CheckConditions can find the clips it
        /// prepared.
        /// </summary>
        protected void Begin()
        {
            if (!this.animationsRegistered)
            {
                this.animationsRegistered = true;
                this.RegisterAnimations(this.initiator);
            }

            this.OnWaiting();
        }

        /// <summary>
        /// Plays each fly link, Ride and Fly stand and walk template the controller reports, then
        /// prepares the plain walk and stand clips even without a controller.
        /// </summary>
        protected void RegisterAnimations(Player actor)
        {
            if (actor.ActiveController() != null)
            {
                Metadata.FlyAdornmentTemplate.FlyActions actions = actor.ActiveController().GetCurrentActions();
                if (actions != null)
                {
                    this.StopAnimation(actor, actions.flyToNormalLinkId);
                    this.StopAnimation(actor, actions.normalToFlyLinkId);
                }

                actions = actor.ActiveController().GetActionsForMount(AvatarBuilder.MountType.Ride);
                if (actions != null)
                {
                    this.StopAnimation(actor, actions.standId);
                    this.StopAnimation(actor, actions.walkId);
                }

                actions = actor.ActiveController().GetActionsForMount(AvatarBuilder.MountType.Fly);
                if (actions != null)
                {
                    this.StopAnimation(actor, actions.standId);
                    this.StopAnimation(actor, actions.walkId);
                }
            }

            actor.PrepareClip("walk");
            actor.PrepareClip("stand");
        }

        public Player Initiator()
        {
            return this.initiator;
        }

        public Player Acceptor()
        {
            return this.acceptor;
        }

        public NonDanceActionState State()
        {
            return this.state;
        }

        public int ActionId()
        {
            return this.actionId;
        }

        protected void SetActionId(int id)
        {
            this.actionId = id;
        }
    }
}
