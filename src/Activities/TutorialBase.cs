/*
 * Base for scripted tutorials. A subclass registers TutorialState objects and schedules
 * beat-stamped events, and the beat feed (OnBeat) walks the event list and switches states as
 * events are reached. Events sit in a linked list sorted by beat, and mNextMotify marks the last
 * one entered, so each beat call checks only its successor. The constructor always registers a
 * DefaultState, whose entry ends the tutorial through TutorialManager. Finish sends the director
 * an exit event, restores time scale, audio and player control in a coroutine, destroys the
 * objects collected in CreatedObjects, and calls the subclass's OnStop.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using App.Layout;
using DanceGame;
using Gameplay;
using ListItems;
using Metadata;

using UnityEngine;

namespace Activities
{
    public abstract class TutorialBase
    {
        public abstract bool IsBlocking();
        public abstract bool CanAdvance();
        protected abstract void OnStart();
        protected abstract void OnStop();
        protected abstract void OnDancePlayingChanged(bool isPauseDance);
        
        /// <summary>
        /// mTimeOffset starts at -1, so SceneTime reports -1 until a subclass calls SetSceneTime;
        /// the instance starts active.
        /// </summary>
        public TutorialBase()
        {
            this.mTimeOffset = -1f;
            this.mTutorialStateObjects = new Dictionary<object, TutorialState>();
            this.mSectionList = new LinkedList<ScheduledEvent>();

            this.RegisterState(new DefaultState());
            this.SetActive(true);
        }
        /// <summary>
        /// Advances at most one event per call. The candidate is the node after mNextMotify, or the
        /// first node before any event has fired, and it fires only if its Beat is strictly below
        /// timePo. With events at beats 4 and 8, beat 4 fires nothing, beat 5 fires the first and
        /// beat 9 fires the second. If beats are skipped, later events catch up one beat call at a
        /// time.
        /// </summary>
        private void SearchForConditionSection(int timePo)
        {
            if (mSectionList.First == null)
            {
                return;
            }

            LinkedListNode<ScheduledEvent> tempNode = mSectionList.First;
            if (this.mNextMotify != null)
            {
                tempNode = this.mNextMotify.Next;
            }

            if (tempNode != null && tempNode.Value.Beat < timePo)
            {
                // The previous event gets its exit callback before the new one gets its enter
                // callback, so paired callbacks never overlap.
                if (this.mNextMotify != null && this.mNextMotify.Value.OnExit != null)
                {
                    this.mNextMotify.Value.OnExit(this.mNextMotify.Value);
                }
                this.mNextMotify = tempNode;
                if (this.mNextMotify.Value.OnEnter != null)
                {
                    this.mNextMotify.Value.OnEnter(this.mNextMotify.Value);

                }
                // An event with StateId -1 only runs its callbacks and leaves the current state as
                // it is.
                if (mNextMotify.Value.StateId != -1)
                {
                    this.EnterState(mNextMotify.Value.StateId);
                }
            }

        }

        /// <summary>
        /// Inserts while keeping the list sorted by Beat. A new event goes after every existing
        /// event with Beat &lt;= time, except when the head's Beat is &gt;= time, in which case it
        /// goes first. For beats [4, 8], time 8 lands after the 8, time 6 between 4 and 8, and time
        /// 4 before the existing 4.
        /// </summary>
        protected void ScheduleEvent(int time, int staton, object objPar, ScheduledEvent.Notify fnEnter, ScheduledEvent.Notify fnExit)
        {
            LinkedListNode<ScheduledEvent> tempNode = mSectionList.First;
            if (null != tempNode && tempNode.Value.Beat < time)
            {
                while (tempNode.Next != null && tempNode.Next.Value.Beat <= time)
                {
                    tempNode = tempNode.Next;
                }
                this.mSectionList.AddAfter(tempNode, new LinkedListNode<ScheduledEvent>(new ScheduledEvent { Beat = time, StateId = staton, OnEnter = fnEnter, OnExit = fnExit, Data = objPar}));
            }
            else
            {
                this.mSectionList.AddFirst(new ScheduledEvent { Beat = time, StateId = staton, OnEnter = fnEnter, OnExit = fnExit, Data = objPar });
            }
        }

        /// <summary>
        /// Remove then Add replaces any state already registered under the same Id, including the
        /// DefaultState's 99999. Keys are the boxed int Id, and the int lookups in EnterState match
        /// them by value.
        /// </summary>
        protected void RegisterState(TutorialState mts)
        {
            this.mTutorialStateObjects.Remove(mts.Id);
            this.mTutorialStateObjects.Add(mts.Id, mts);
        }
        protected void RegisterStateId(int stateId)
        {
            this.RegisterState(new TutorialBase.TutorialState(stateId));
        }
        /// <summary>
        /// Re-entering the current state returns true without running its callbacks again. An
        /// unknown id returns false and leaves the current state untouched. Otherwise the old
        /// state's OnExit runs before the new state becomes current and gets OnEnter.
        /// </summary>
        protected bool EnterState(int stateID)
        {
            if(this.mCurrentState!=null && this.mCurrentState.Id==stateID)
                return true;
            if (this.mTutorialStateObjects.ContainsKey(stateID))
            {
                TutorialState so = this.mTutorialStateObjects[stateID];
                if (this.mCurrentState != null)
                {
                    UnityEngine.Debug.Log("On Leave:" + mCurrentState.ToString());
                    mCurrentState.OnExit();
                    mCurrentState = null;
                }
                mCurrentState = so;
                UnityEngine.Debug.Log("On Enter:" + mCurrentState.ToString());
                so.OnEnter();
                
                return true;
            }
            return false;
        }
        public TutorialState CurrentState
        {
            get
            {
                return this.mCurrentState;
            }
        }

        public void Start()
        {
            this.OnStart();
        }
        /// <summary>
        /// By default a subclass cannot finish on request and reports false.
        /// </summary>
        public virtual bool TryFinish()
        {
            return false;
        }
        public virtual object GetTemplate()
        {
            return null;
        }


        /// <summary>
        /// The director receives the exit event first. RecoveryInterface is then started as a
        /// coroutine, and OnStop runs without waiting for it to complete.
        /// </summary>
        public void Finish() {
            DanceDirector.GetInstance().HandleEvent(FlowEvent.Exit);
            Game.StartCoroutine(this.RecoveryInterface());
            this.OnStop();
        }

        public virtual void ResetDance()
        {
        }

        public virtual void OnStarHint(StarTutorialController.AnimationKind kind, int direction)
        {
        }

        /// <summary>
        /// Places dancers 1..n-1 at formation slots 2..n, waiting until each one's items are ready
        /// before it enters the world and its body object is destroyed. Dancer 0 does not enter the
        /// world here: it only turns toward slot 1 and moves to its AltOffset. Partners then copy
        /// the local player's current clip time, speed and wrap mode so they dance in step, and the
        /// coroutine ends after a 1.5 second wait.
        /// </summary>
        protected IEnumerator PlaceDancers()
        {
            DanceDirector.GetInstance().GetCurrentState().PrepareDancers();

            int idxScene = CurrentRoom.Instance().StateId();
            Gameplay.Player[] dancingPlayers = DanceDirector.GetInstance().GetCurrentState().GetDancers();
            int playerCount = dancingPlayers.Length;
            for (int i = 1; i < playerCount; ++i)
            {
                Gameplay.Player player = dancingPlayers[i];
                Vector3 pos = PoseFormation.GetFormationPosition(CameraPresets.Default, playerCount, i + 1, idxScene);
                player.ToLocalDirection(pos);
                
                while (!player.ActiveController().AreItemsReady())
                    yield return null;

                player.EnterWorld(pos, Quaternion.identity, Metadata.WorldType.PlayRoom);
                if (null != player.GetBody())
                    UnityEngine.Object.Destroy(player.GetBody());
            }

            dancingPlayers[0].ToLocalDirection(PoseFormation.GetFormationPosition(CameraPresets.Default, playerCount, 1, idxScene));
            
            dancingPlayers[0].GetTransform().position = dancingPlayers[0].AltOffset();
            string clipName = LocalPlayer.GetInstance().Rig().CurrentClipName;
            if (null != clipName)
            {
                AnimationState state = LocalPlayer.GetInstance().GetGameObject().animation[clipName];
                if (DancePartnerManager.Instance().Partners() != null)
                {
                    foreach (Gameplay.Player player in DancePartnerManager.Instance().Partners())
                    {
                        // A partner that cannot prepare the clip is skipped, so its AnimationState
                        // is never read.
                        if (!player.PrepareClip(clipName))
                            continue;

                        AnimationState pState = player.Rig()[clipName];
                        pState.time = state.time;
                        pState.speed = state.speed;
                        pState.wrapMode = state.wrapMode;
                        player.Rig().PlayClip(clipName);
                    }
                }
            }
            yield return new WaitForSeconds(1.5f);
        }

        /// <summary>
        /// Time.timeScale is set to 1 before WaitForSeconds, because that wait counts scaled time
        /// and would not end at a time scale of zero. After the one-second pause the holder's
        /// control and the play room are restored. Every object in CreatedObjects is then destroyed
        /// and the list emptied.
        /// </summary>
        private IEnumerator RecoveryInterface()
        {
            DebugLog.Log("Time.timeScale = 1");
            Time.timeScale = 1;
            Game.Instance.audio.mute = false;
            yield return new WaitForSeconds(1.0f);

            LocalPlayer hostPlayer = ItemRegistry.GetInstance().GetHolder();
            LocalPlayer.GetInstance().SetSelectedPlayer(null);
            hostPlayer.RemoveGfxByName(Defaults.DefaultGfxName);
            hostPlayer.SetControlEnabled(true, false);
            hostPlayer.InvitationReward();
            PlayRoomScene.Enter();

            CreatedObjects.ForEach (o => GameObject.Destroy (o));
            CreatedObjects.Clear ();
        }

        /// <summary>
        /// Unlike PlaceDancers, this places every dancer, including index 0, at 1-based slot index
        /// + 1. With three dancers the slots are 1, 2 and 3 in the given scene.
        /// </summary>
        protected IEnumerator CreatePlaceDancersIterator(int idxScene)
        {
            Gameplay.Player[] dancers = DanceDirector.GetInstance().GetCurrentState().GetDancers();
            int dancerCount = dancers.Length;
            for (int index = 0; index < dancerCount; ++index)
            {
                Gameplay.Player player = dancers[index];
                Vector3 position = PoseFormation.GetFormationPosition(CameraPresets.Default, dancerCount, index + 1, idxScene);
                player.ToLocalDirection(position);

                while (!player.ActiveController().AreItemsReady())
                    yield return null;

                player.EnterWorld(position, Quaternion.identity, Metadata.WorldType.PlayRoom);
                if (null != player.GetBody())
                    UnityEngine.Object.Destroy(player.GetBody());
            }
        }
        
        public void NotifyDancePlaying(bool v)
        {
            this.OnDancePlayingChanged(v);
        }
        
        /// <summary>
        /// Virtual so that a subclass can replace the scheduled-event walk with its own beat
        /// handling.
        /// </summary>
        public virtual void OnBeat(int beat)
        {
            this.SearchForConditionSection(beat);
        }
        
        public bool IsActive
        {
            get
            {
                return this.mActive;
            }
        }

        public void SetActive(bool active)
        {
            this.mActive = active;
        }
        
        public float SceneTime()
        {
            return this.mTimeOffset;
        }

        protected void SetSceneTime(float t)
        {
            this.mTimeOffset = t;
        }

        public Metadata.GameMode CurrentGameMode
        {
            get { return mGameMode; }
        }

        protected void SetGameMode(Metadata.GameMode gameMode)
        {
            mGameMode = gameMode;
        }

        #region Tutorial
        /// <summary>
        /// One beat-stamped entry in the schedule. Data travels with the event and reaches both
        /// callbacks through their ScheduledEvent argument.
        /// </summary>
        protected class ScheduledEvent
        {
            public int Beat;
            public int StateId;
            public object Data;
            public Notify OnExit;
            public Notify OnEnter;

            public delegate void Notify(ScheduledEvent e);
        }
        /// <summary>
        /// Id is fixed at construction and is the key that RegisterState and EnterState use.
        /// OnEnter and OnExit do nothing unless overridden.
        /// </summary>
        public class TutorialState
        {
            public TutorialState(int nState)
            {
                this.Id = nState;
            }
            public virtual void OnEnter() { }
            public virtual void OnExit() { }
            public int Id
            {
                get
                {
                    return this.nTutorialState;
                }
                private set
                {
                    this.nTutorialState = value;
                }
            }
            private int nTutorialState;
        }

        /// <summary>
        /// Registered by every TutorialBase under Id 99999; entering it ends the tutorial.
        /// </summary>
        private class DefaultState : TutorialState
        {
            public DefaultState() : base(99999) { }

            public override void OnEnter()
            {
                TutorialManager.Instance().EndTutorial();
            }

        }
        private Dictionary<object, TutorialState> mTutorialStateObjects;
        private TutorialState mCurrentState;
        private LinkedList<ScheduledEvent> mSectionList;
        /// <summary>
        /// The event SearchForConditionSection entered most recently, or null before the first one;
        /// the next candidate is always its successor.
        /// </summary>
        private LinkedListNode<ScheduledEvent> mNextMotify;
        #endregion

        /// <summary>
        /// RecoveryInterface destroys every object collected here after Finish.
        /// </summary>
        protected List<UnityEngine.Object> CreatedObjects = new List<UnityEngine.Object>();

        private bool mActive;
        private float mTimeOffset;
        private Metadata.GameMode mGameMode;
    }

}
