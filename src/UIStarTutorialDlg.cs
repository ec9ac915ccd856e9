/*
 * Plays on-screen gesture hints over tutorial target markers and sends the matching press and
 * click messages to the target. Ten HintAnimation instances, five per side, are built once from
 * dialog children, and GetAnimation maps a step kind and side to one of them. PlayAnimation,
 * reached through the bound StarTutorialController, stores the chosen hint per marker direction in
 * _curAnimation. It then places the hint on the target, runs its tween and sets countdown timers.
 * Update ticks those timers each frame, sending OnPress or OnClick to the target when they expire,
 * and hides and forgets a hint once its RemainingTime runs out.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIStarTutorialDlg : MBDlgBase
{

    /// <summary>
    /// One hint graphic plus its timers, all in seconds. A positive PressTimer, ReleaseTimer or
    /// ClickTimer fires its message once as it runs out. RemainingTime controls how long the hint
    /// stays in _curAnimation.
    /// </summary>
    class HintAnimation
    {
        public Transform HintTransform { set; get; }
        public GameObject TargetObject { set; get; }
        public float RemainingTime { set; get; }
        public bool IsLeft { set; get; }
        /// <summary>
        /// Distance from the named circle child to the hint root, captured at construction.
        /// FollowTarget uses it to place the root so that the circle lands on the target.
        /// </summary>
        public Vector3 CircleOffset { set; get; }
        public App.Layout.TweenSequencer Effect { set; get; }
        public float ClickTimer { set; get; }
        public float PressTimer { set; get; }
        public float ReleaseTimer { set; get; }
        public HintAnimation(Transform root, bool isLeft)
        {
            HintTransform = root;
            IsLeft = isLeft;
            // The named child must exist under the root, otherwise Find returns null and this line
            // throws.
            CircleOffset = HintTransform.position - HintTransform.Find("p_xinshouyindao06").position;
            Effect = new App.Layout.TweenSequencer();
            if (root != null)
            {
                Effect.CollectTweensFrom(HintTransform.Find("ctrlgroup_thumb"), true);
            }
            Effect.SetDurationScale(3f);
        }

        public void FollowTarget(Transform target)
        {
            Vector3 position = target.position;
            // Only x and y follow the target, and the hint keeps its own z. Example: target (5, 2)
            // with offset (1, -1) puts the hint at (6, 1, its old z).
            HintTransform.position = new Vector3(position.x + CircleOffset.x, position.y + CircleOffset.y, HintTransform.position.z);
        }
    }

    HintAnimation leftClick;
    HintAnimation leftSlide;
    HintAnimation leftSlideDown;
    HintAnimation leftBottomSlide;
    HintAnimation leftUpSlide;
    HintAnimation rightClick;
    HintAnimation rightSlide ;
    HintAnimation rightSlideDown;
    HintAnimation rightBottomSlide;
    HintAnimation rightUpSlide;
    /// <summary>
    /// Holds at most one active hint per marker direction. An entry is removed once its
    /// RemainingTime drops below zero, replaced in PlayAnimation, or dropped by ShowHint.
    /// </summary>
    Dictionary<Activities.PositionMarker.Direction, HintAnimation> _curAnimation = new Dictionary<Activities.PositionMarker.Direction, HintAnimation>();

    ListItems.StarTutorialController controller;

    /// <summary>
    /// Step1 to Step3 share the click hint. The left side maps Step6 and Step7, the right side maps
    /// Step8 and Step9, and any other combination falls through to leftSlide. Example: Step8 with
    /// left true returns leftSlide.
    /// </summary>
    private HintAnimation GetAnimation(ListItems.StarTutorialController.AnimationKind type, bool left)
    {
        if (left)
        {
            switch (type)
            {
                case ListItems.StarTutorialController.AnimationKind.Step1: return leftClick;
                case ListItems.StarTutorialController.AnimationKind.Step2: return leftClick;
                case ListItems.StarTutorialController.AnimationKind.Step3: return leftClick;
                case ListItems.StarTutorialController.AnimationKind.Step4: return leftSlide;
                case ListItems.StarTutorialController.AnimationKind.Step5: return leftSlideDown;
                case ListItems.StarTutorialController.AnimationKind.Step6: return leftUpSlide;
                case ListItems.StarTutorialController.AnimationKind.Step7: return leftBottomSlide;
            }
        }
        else
        {
            switch (type)
            {
                case ListItems.StarTutorialController.AnimationKind.Step1: return rightClick;
                case ListItems.StarTutorialController.AnimationKind.Step2: return rightClick;
                case ListItems.StarTutorialController.AnimationKind.Step3: return rightClick;
                case ListItems.StarTutorialController.AnimationKind.Step4: return rightSlide;
                case ListItems.StarTutorialController.AnimationKind.Step5: return rightSlideDown;
                case ListItems.StarTutorialController.AnimationKind.Step8: return rightUpSlide;
                case ListItems.StarTutorialController.AnimationKind.Step9: return rightBottomSlide;
            }
        }
        return leftSlide;
    }

    protected override void OnPostInit()
    {
        _InitAnimation();
        // Update and OnEnable do nothing until controller is assigned here, and _InitAnimation has
        // already run by then.
        controller = UIControllerManager.GetUIController<ListItems.StarTutorialController>("UIStarTutorialController");
        controller.BindStarDialog(this);
    }


    void Update()
    {
        if (controller != null)
        {
            // Expired keys are collected and removed after the loop, because removing from a
            // Dictionary during foreach throws InvalidOperationException.
            List<Activities.PositionMarker.Direction> toDelete = new List<Activities.PositionMarker.Direction>();
            foreach (KeyValuePair<Activities.PositionMarker.Direction, HintAnimation> kv in _curAnimation)
            {
                // With updateTime true, timers are checked for firing and then counted down in the
                // same call.
                CheckTriggerEvent(kv.Value, true, false);
                kv.Value.RemainingTime -= Time.deltaTime;
                // Example: a Step3 hint with RemainingTime 0.6 is hidden after about 0.6 seconds
                // of frames.
                if (kv.Value.RemainingTime < 0)
                {
                    ExtendedGameObject.SetActiveDeeply(kv.Value.HintTransform.gameObject, false);
                    toDelete.Add(kv.Key);
                }
            }
            foreach (Activities.PositionMarker.Direction dir in toDelete) _curAnimation.Remove(dir);
        }
    }

    /// <summary>
    /// Only Option1, Option4 and Option7 count as left; every other direction uses the right-side
    /// hints.
    /// </summary>
    private bool IsDirLeft(Activities.PositionMarker.Direction dir)
    {
        return dir == Activities.PositionMarker.Direction.Option1 || dir == Activities.PositionMarker.Direction.Option4 || dir == Activities.PositionMarker.Direction.Option7;
    }

    /// <summary>
    /// Each of the press, release and click timers fires when it is positive and either force is
    /// set or the timer would run out within this frame, and it is then zeroed. With updateTime,
    /// every timer is decremented afterwards, so a fired timer goes negative and never fires again.
    /// Example: PressTimer 0.2 with 0.05-second frames drops to 0.15, 0.10, 0.05, and fires on the
    /// fourth frame.
    /// </summary>
    void CheckTriggerEvent(HintAnimation anim, bool updateTime, bool force)
    {
        if(anim.PressTimer > 0)
        {
            if(force || anim.PressTimer <= Time.deltaTime)
            {
                anim.PressTimer = 0;
                // TargetObject must be set by PlayAnimation before any timer fires.
                // DontRequireReceiver lets targets without an OnPress handler pass without an
                // error.
                anim.TargetObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            }
        }
        if (updateTime) anim.PressTimer -= Time.deltaTime;


        if (anim.ReleaseTimer > 0)
        {
            if (force || anim.ReleaseTimer <= Time.deltaTime)
            {
                anim.ReleaseTimer = 0;
                anim.TargetObject.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            }
        }
        if (updateTime) anim.ReleaseTimer -= Time.deltaTime;


        if (anim.ClickTimer > 0)
        {
            if (force || anim.ClickTimer <= Time.deltaTime)
            {
                anim.ClickTimer = 0;
                anim.TargetObject.SendMessage("OnClick",null , SendMessageOptions.DontRequireReceiver);
            }
        }
        if (updateTime) anim.ClickTimer -= Time.deltaTime;
    }



    public void PlayAnimation(Activities.PositionMarker.Direction dir, Transform circle, ListItems.StarTutorialController.AnimationKind animation)
    {
        Debug.Log("Play animation:" + animation.ToString());
        // Opening the dialog on demand means callers need not show it before playing a hint.
        if(!IsShow())
        {
            Show(true);
        }
        HintAnimation newTingAnimation = GetAnimation(animation, IsDirLeft(dir));
        // When the direction already holds a different hint, its pending events are fired at once
        // with force, so the old target still gets its press, release or click. Then that hint is
        // hidden. The same instance is not hidden here because it is reused below.
        if (_curAnimation.ContainsKey(dir) && _curAnimation[dir] != newTingAnimation)
        {
            if(_curAnimation[dir].RemainingTime > 0)
            {
                 CheckTriggerEvent(_curAnimation[dir], false, true);
                _curAnimation[dir].RemainingTime = 0;
            }
            ExtendedGameObject.SetActiveDeeply(_curAnimation[dir].HintTransform.gameObject, false);
        }
        // Remove then Add replaces the entry, and Remove does nothing when the key is absent.
        _curAnimation.Remove(dir);
        _curAnimation.Add(dir, newTingAnimation);

        newTingAnimation = _curAnimation[dir];

        // A reused instance that still has time left (restarted, or shared with another direction)
        // has its pending events flushed against its old target before TargetObject is reassigned
        // below.
        if (newTingAnimation.RemainingTime > 0)
        {
            CheckTriggerEvent(newTingAnimation, false, true);
        }
       
        
        // Set before any timer can fire, since CheckTriggerEvent sends its messages to this
        // object.
        newTingAnimation.TargetObject = circle.gameObject;
        ExtendedGameObject.SetActiveDeeply(newTingAnimation.HintTransform.gameObject, true);
        newTingAnimation.FollowTarget(circle);
        // Timers count from now. Example for Step1: press and click both fire at about 0.2
        // seconds, in that order, release at about 0.8 seconds, and the hint is removed after 1.2
        // seconds. Step2 only presses and stays for 60 seconds, while Step3 only releases.
        switch (animation)
        {
            case ListItems.StarTutorialController.AnimationKind.Step1:
                newTingAnimation.Effect.Run("-><-");
                newTingAnimation.RemainingTime = 1.2f;
                newTingAnimation.ClickTimer = 0.2f;
                newTingAnimation.PressTimer = 0.2f;
                newTingAnimation.ReleaseTimer = 0.8f;
                break;
            case ListItems.StarTutorialController.AnimationKind.Step2:
                newTingAnimation.Effect.Run("->");
                newTingAnimation.RemainingTime = 60f;
                newTingAnimation.PressTimer = 0.2f;
                break;
            case ListItems.StarTutorialController.AnimationKind.Step3:
                newTingAnimation.Effect.Run("<-");
                newTingAnimation.RemainingTime = 0.6f;
                newTingAnimation.ReleaseTimer = 0.3f;
                break;
            case ListItems.StarTutorialController.AnimationKind.Step4:
                newTingAnimation.Effect.Run("->");
                newTingAnimation.RemainingTime = 0.6f;
                newTingAnimation.ClickTimer = 0.2f;
                newTingAnimation.PressTimer = 0.2f;
                newTingAnimation.ReleaseTimer = 0.5f;
                break;
            case ListItems.StarTutorialController.AnimationKind.Step5:
                newTingAnimation.Effect.Run("->");
                newTingAnimation.RemainingTime = 0.6f;
                newTingAnimation.ClickTimer = 0.2f;
                newTingAnimation.PressTimer = 0.2f;
                newTingAnimation.ReleaseTimer = 0.5f;
                break;
            case ListItems.StarTutorialController.AnimationKind.Step7:
                newTingAnimation.Effect.Run("->");
                newTingAnimation.RemainingTime = 0.6f;
                newTingAnimation.ClickTimer = 0.2f;
                newTingAnimation.PressTimer = 0.2f;
                newTingAnimation.ReleaseTimer = 0.5f;
                break;
            case ListItems.StarTutorialController.AnimationKind.Step6:
                newTingAnimation.Effect.Run("->");
                newTingAnimation.RemainingTime = 0.6f;
                newTingAnimation.ClickTimer = 0.2f;
                newTingAnimation.PressTimer = 0.2f;
                newTingAnimation.ReleaseTimer = 0.5f;
                break;
            case ListItems.StarTutorialController.AnimationKind.Step8:
                newTingAnimation.Effect.Run("->");
                newTingAnimation.RemainingTime = 0.6f;
                newTingAnimation.ClickTimer = 0.2f;
                newTingAnimation.PressTimer = 0.2f;
                newTingAnimation.ReleaseTimer = 0.5f;
                break;
            case ListItems.StarTutorialController.AnimationKind.Step9:
                newTingAnimation.Effect.Run("->");
                newTingAnimation.RemainingTime = 0.6f;
                newTingAnimation.ClickTimer = 0.2f;
                newTingAnimation.PressTimer = 0.2f;
                newTingAnimation.ReleaseTimer = 0.5f;
                break;


        }
      
    }


    /// <summary>
    /// Moves the hint chosen for a side and kind onto root, without touching its timers or
    /// _curAnimation.
    /// </summary>
    public void SetHintPosition(bool left, ListItems.StarTutorialController.AnimationKind ani, Transform root)
    {
        GetAnimation(ani, left).FollowTarget(root);
    }


    /// <summary>
    /// Toggles the chosen hint's visibility directly. The direction's entry is dropped only if it
    /// holds that same hint, so Update stops timing it. Pending timers are not fired here.
    /// </summary>
    public void ShowHint(Activities.PositionMarker.Direction dir, ListItems.StarTutorialController.AnimationKind type, bool show)
    {
        ExtendedGameObject.SetActiveDeeply(GetAnimation(type, IsDirLeft(dir)).HintTransform.gameObject, show);
        if(_curAnimation.ContainsKey(dir) && _curAnimation[dir] == GetAnimation(type, IsDirLeft(dir)))
        {
            _curAnimation.Remove(dir);
        }
        if (!IsShow())
        {
            Show(true);
        }
    }


    /// <summary>
    /// Plays the chosen hint's tween forward or in reverse, then calls SetEnabled(false) on the
    /// same sequencer.
    /// </summary>
    void _PlayAnimation(bool left, ListItems.StarTutorialController.AnimationKind type, bool forward)
    {
        if(forward)
        {
            GetAnimation(type, left).Effect.PlayForward();
        }
        else
        {
            GetAnimation(type, left).Effect.PlayReverse();
        }
        GetAnimation(type, left).Effect.SetEnabled(false);
    }

    /// <summary>
    /// Hides all ten hints each time the dialog is enabled. The controller check means this runs
    /// only after OnPostInit, when every hint field has been built.
    /// </summary>
    void OnEnable()
    {
        if(controller != null)
        {
            ExtendedGameObject.SetActiveDeeply(leftClick.HintTransform.gameObject, false);
            ExtendedGameObject.SetActiveDeeply(leftSlide.HintTransform.gameObject, false);
            ExtendedGameObject.SetActiveDeeply(rightClick.HintTransform.gameObject, false);
            ExtendedGameObject.SetActiveDeeply(rightSlide.HintTransform.gameObject, false);
            ExtendedGameObject.SetActiveDeeply(rightSlideDown.HintTransform.gameObject, false);
            ExtendedGameObject.SetActiveDeeply(leftSlideDown.HintTransform.gameObject, false);
            ExtendedGameObject.SetActiveDeeply(leftUpSlide.HintTransform.gameObject, false);
            ExtendedGameObject.SetActiveDeeply(leftBottomSlide.HintTransform.gameObject, false);
            ExtendedGameObject.SetActiveDeeply(rightUpSlide.HintTransform.gameObject, false);
            ExtendedGameObject.SetActiveDeeply(rightBottomSlide.HintTransform.gameObject, false);
        }
    }

    /// <summary>
    /// Each hint is found by the name of a dialog child, and the bool marks its side. This must run
    /// before anything calls GetAnimation.
    /// </summary>
    void _InitAnimation()
    {

        leftClick = new HintAnimation(GetDlgItem("ctrlgroup_clickLeft").transform, true);
        leftSlide = new HintAnimation(GetDlgItem("ctrlgroup_slideLeft").transform, true);
        leftSlideDown = new HintAnimation(GetDlgItem("ctrlgroup_slideDownLeft").transform, true);
        leftUpSlide = new HintAnimation(GetDlgItem("ctrlgroup_slideObliqueUpLeft").transform, true);
        leftBottomSlide = new HintAnimation(GetDlgItem("ctrlgroup_slideObliqueDownLeft").transform, true);
        rightClick = new HintAnimation(GetDlgItem("ctrlgroup_clickRight").transform, false);
        rightSlide = new HintAnimation(GetDlgItem("ctrlgroup_slideRight").transform, false);
        rightSlideDown = new HintAnimation(GetDlgItem("ctrlgroup_slideDownRight").transform, false);
        rightUpSlide = new HintAnimation(GetDlgItem("ctrlgroup_slideObliqueUpRight").transform, false);
        rightBottomSlide = new HintAnimation(GetDlgItem("ctrlgroup_slideObliqueDownRight").transform, false);
    }

}
