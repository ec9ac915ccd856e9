/*
 * A timed show segment of the chart. Its kind picks a controller that drives camera, UI and room
 * events as playback crosses the segment's start and end. Several members reuse base names with
 * new meanings: GetTrack returns the mark kind, GetPosition the cue names, GetEnd the stage and
 * IsLong the loop flag. The parameterless GetLength advances the stage machine, so this class uses
 * base. to reach the real position and end. The stages run Waiting, Running, Ending, Finished, and
 * then the owning word group moves on.
 */
using System;
using System.IO;
using UnityEngine;
using DanceGame;
using ListItems;
using Gameplay;
using App.Layout;
using LANRAREL;

namespace Activities
{
    /// <summary>
    /// 乐谱
    /// </summary>
    public class ShowTimeObject : ChartObject
    {
        /// <summary>
        /// The run order Waiting, Running, Ending, Finished cannot be read from the values, since
        /// Ending is numbered after Finished.
        /// </summary>
        public enum ShowTimeState
        {
            Waiting,  //未开始
            Running,  //开始
            Finished,  //结束
            Ending   //将要结束
        }

        private MarkKind _MarkType;
        /// <summary>
        /// Cue names; starts empty so GetPosition does not return null before data is loaded.
        /// </summary>
        private string[] _AudioCues = new string[0];

        private ShowTimeState __Stage;

        /// <summary>
        /// Controller for the current mark kind; replaced whenever the kind changes, and null for
        /// kinds the factory does not handle.
        /// </summary>
        private ShowTimeObject.ShowTimeController __BeginEvent;

        private bool __Loop;
        private bool __DamageFree;
        private bool __ClickOnce;
        private bool __ClickSeconds;

        public ShowTimeObject()
        {
            // SetMarkKind creates a controller only when the kind differs from the field's current
            // value.
            SetMarkKind(MarkKind.c);
        }

        protected override void ReadData(BinaryReader br, int version)
        {
            // Field order matches WriteData: kind, cue count, each cue, loop flag.
            SetMarkKind((MarkKind)br.ReadInt32());

            int length = br.ReadInt32();
            _AudioCues = ExtendedArray.Resize(_AudioCues, length);
            for (int i = 0; i < length; i++)
            {
                _AudioCues[i] = br.ReadString();
            }
            SetLooping(br.ReadBoolean());
        }
        protected override void WriteData(BinaryWriter bw)
        {
            // GetTrack and IsLong resolve to this class's mark kind and loop flag, not to the base
            // parent and length.
            bw.Write((int)GetTrack());
            bw.Write(_AudioCues.Length);
            for (int i = 0; i < _AudioCues.Length; i++)
            {
                bw.Write(_AudioCues[i]);
            }
            bw.Write(IsLong());
        }

        public override void Dispose()
        {
            if (__BeginEvent != null)
            {
                __BeginEvent.Dispose();
            }
        }

        public void GetLength()
        {
            var mp = MusicPlayback.GetCurrent();
            int audioTime = mp.GetCurrentBeat();
            // Switches on the stage, not on the end tick; Finished has no case and does nothing.
            switch (GetEnd())
            {
                case ShowTimeState.Waiting:
                    // base.GetPosition is the start tick; the hiding GetPosition would return the
                    // cue names.
                    if (audioTime >= base.GetPosition())
                    {
                        if (__BeginEvent != null)
                        {
                            __BeginEvent.Enter();
                        }
                        SetStage(ShowTimeState.Running);
                    }
                    break;
                // Only the coroutine controller waits here. Any other controller, or none, moves
                // straight to Ending and exits later at the same threshold.
                case ShowTimeState.Running:
                    ShowTimeCoroutineController showtime = __BeginEvent as ShowTimeCoroutineController;
                    if (null != showtime)
                    {
                        // The threshold is 384 before the end: for start 1000 and length 2000 it
                        // is 2616, and Ending then exits on the next update.
                        if (audioTime > base.GetEnd() - 384)
                        {
                            showtime.Finish();
                            SetStage(ShowTimeState.Ending);
                            // Forces the show camera to stop when the controller never locked it,
                            // the camera-stopped flag is unset and the director is not finished.
                            if (!showtime.IsCameraStarted() && !IsCameraStopped() && !DanceProcessorBase.GetInstance().IsFinishedState())
                            {
                                DebugLog.Log("IsShowTimePlayerMoved = false, showtime camera force stop");
                                Camera.main.SendMessage("_OnCameraShowTimeStop");
                            }
                        }
                    }
                    else
                    {
                        SetStage(ShowTimeState.Ending);
                    }

                    break;
                case ShowTimeState.Ending:
                    if (audioTime >= base.GetEnd() - 384)
                    {
                        if (__BeginEvent != null)
                        {
                            __BeginEvent.Exit();
                        }
                        SetStage(ShowTimeState.Finished);

                        // The parent is expected to be a word group; it moves on to its next child
                        // once this segment finishes.
                        WordGroup showTime = base.GetTrack() as  WordGroup;

                        showTime.MoveNext();
                    }
                    break;
            }
        }

        public void ApplyChartInfo(ActionTimeline.NameList gI)
        {
            // Replaces the cues and the loop flag wholesale; the kind and the controller stay as
            // they are.
            _AudioCues = gI.GetNames();
            SetLooping(gI.IsFlagged);
        }

        /// <summary>
        /// 关键时间点类型
        /// </summary>
        public MarkKind GetTrack() { return _MarkType; }

        private void SetMarkKind(MarkKind value)
        {
            if (_MarkType != value)
            {
                _MarkType = value;
                // Create returns null for kinds it does not list, which leaves the object without
                // a controller.
                __BeginEvent = ShowTimeController.Create(_MarkType, this);
            }
        }

        /// <summary>
        /// 关键时间点对应的各乐器提示音
        /// </summary>
        public string[] GetPosition() { return _AudioCues; }


        /// <summary>
        /// 段落对象的状态
        /// </summary>
        /// <returns>The stage.</returns>
        public ShowTimeState GetEnd() { return __Stage; }
        private void SetStage(ShowTimeState value) { __Stage = value; }


        /// <summary>
        /// 是否需要循环
        /// </summary>
        public bool IsLong() { return __Loop; }
        void SetLooping(bool value)
        {
            __Loop = value;
        }

        /// <summary>
        /// Flags stored for callers; in this class only IsCameraStopped is read, by the Running
        /// branch.
        /// </summary>
        public bool IsCameraStopped() { return __DamageFree; }
        public void SetCameraStopped(bool free) { __DamageFree = free; }

        public bool IsAutoPlayed() { return __ClickOnce; }
        public void SetAutoPlayed(bool value) { __ClickOnce = value; }

        public bool IsPrepared() { return __ClickSeconds; }
        public void SetPrepared(bool value) { __ClickSeconds = value; }


        /// <summary>
        /// 自身关键时间点内部处理的基类
        /// </summary>
        abstract class ShowTimeController : IDisposable
        {
            /// <summary>
            /// Camera effect opened on Enter by the camera-driven controllers and released by
            /// Dispose.
            /// </summary>
            protected ChatChannel effect;
            private ShowTimeObject _Owner;

            public abstract void Enter();

            public abstract void Exit();

            protected ShowTimeController()
            {
            }

            /// <summary>
            /// Maps each of three kinds to a controller and binds the owner; any other kind yields
            /// null.
            /// </summary>
            public static ShowTimeController Create(MarkKind value, ShowTimeObject owner)
            {
                ShowTimeController p = null;
                switch (value)
                {
                    case MarkKind.c:
                        p = new ShowTimeIdleController();
                        break;
                    case MarkKind.Soft:
                        p = new ShowTimeCameraController();
                        break;
                    case MarkKind.Hard:
                        p = new ShowTimeCoroutineController();
                        break;
                }

                if (p != null)
                {
                    p.SetOwner(owner);
                }

                return p;
            }


            public virtual void Dispose()
            {
                if (effect != null)
                {
                    effect.Dispose();
                    effect = null;
                }
            }


            protected void RaiseEvent(CurrentRoom.GameEventType kcState)
            {
                var client = CurrentRoom.GetInstance();
                // Skips silently when there is no current room.
                if (client != null)
                {
                    client.NotifyEvent(kcState);
                }
            }


            public ShowTimeObject GetOwner() { return _Owner; }
            private void SetOwner(ShowTimeObject value) { _Owner = value; }
        }

        #region 无自定义行为
        class ShowTimeIdleController : ShowTimeController
        {
            public ShowTimeIdleController()
            {

            }

            public override void Enter()
            {
                // The idle kind only reports start and end events to the room.
                RaiseEvent(CurrentRoom.GameEventType.c);
            }

            public override void Exit()
            {
                RaiseEvent(CurrentRoom.GameEventType.b);
            }
        }
        #endregion

        #region 原点舞：镜头秀
        class ShowTimeCameraController : ShowTimeController
        {
            public ShowTimeCameraController()
            {
            }

            public override void Enter()
            {
                var bc = DanceProcessorBase.GetInstance();
                bc.ActivatePlayers();
                // Once the director is finished, the effect and the camera start are skipped, and
                // Dispose later finds a null effect.
                if (!bc.IsFinishedState())
                {
                    DebugLog.AssertCondition(null == effect);
                    effect = ChatChannel.Create(CameraEffectKind.a);
                    Camera.main.SendMessage("_OnCameraShowTimeStart", GetOwner());
                }

                var mode = GameModeRules.GetInstance();
                // Standard non-bubble mode swaps the left-right panel and the combo for the rank
                // display.
                if (!mode.IsBubble() && mode.IsStandard())
                {
                    var gc = UIControllerProvider.GetPlayRoom();
                    gc.SetPlayRoomLR(false);
                    gc.SetCombo(false);
                    gc.UpdatePlayRoomRank();
                    gc.SetPlayRoomRank(true);
                }

                #region 查卡题挑战：自动显示
                if (mode.IsQuestion() && !bc.IsFinishedState())
                {
                    NoteProcessor tt = NoteProcessor.GetInstance();
                    // The answer dialog opens only for a chain count that is non-zero, is not the
                    // full section count, and exceeds the stored extra score. Storing the chain
                    // count as the new extra score keeps it from opening twice for the same count.
                    if (tt != null && tt.ChainCount() != 0 && tt.ChainCount() != tt.Sections().Length && tt.ChainCount() > tt.ExtraScore())
                    {
                        var nav = UIPlayRoomAnswer.Instance;
                        if (nav != null)
                        {
                            tt.SetExtraScore(tt.ChainCount());
                            nav.DoModal();
                        }
                    }
                }
                #endregion

                RaiseEvent(CurrentRoom.GameEventType.d);
            }

            public override void Exit()
            {
                var bc = DanceProcessorBase.GetInstance();
                bc.DeactivatePlayers();
                // Dispose releases the camera effect so a later Enter starts without one.
                this.Dispose();
                RaiseEvent(CurrentRoom.GameEventType.b);

                var mode = GameModeRules.GetInstance();
                if (mode.IsStandard())
                {
                    var yy = RoomState.GetInstance();

                    // The rank panel is swapped back only for roles other than a.
                    if (yy.GetRoomKind() != PlayerRole.a)
                    {
                        var gc = UIControllerProvider.GetPlayRoom();
                        gc.SetPlayRoomRank(false);
                        gc.SetPlayRoomLR(true);
                    }
                }
            }
        }
        #endregion

        #region 非舞台表演
        class ShowTimeCoroutineController : ShowTimeController
        {
            private bool __IsCameraLocked;

            public ShowTimeCoroutineController()
            {
            }

            public override void Enter()
            {
                // Cleared on each entry; only _LockCamera sets it, and the owner reads it when
                // finishing.
                __IsCameraLocked = false;

                var bc = DanceProcessorBase.GetInstance();

                // Tutorials lock the camera at once; otherwise a coroutine waits for sync, with 5
                // passed as its timeout.
                if (TutorialManager.Instance().HasTutorial())
                {
                    bc.SetPrepared(true);
                    _LockCamera();
                }
                else
                {
                    Game.StartCoroutineTimeout(_WatingSyncplay(), 5f);
                }

                RaiseEvent(CurrentRoom.GameEventType.e);

                if (null != MBPlayRoomAudioClips.Instance)
                {
                    NGUITools.PlaySound(MBPlayRoomAudioClips.Instance.ShowTime);
                }

                var mode = GameModeRules.GetInstance();
                if (!mode.IsBubble() && mode.IsStandard())
                {
                    var gc = UIControllerProvider.GetPlayRoom();
                    gc.SetNoteVisible(false);
                    gc.SetPlayRoomLR(false);
                    gc.SetCombo(false);
                    gc.UpdatePlayRoomRank();
                    gc.SetPlayRoomRank(true);
                }

            }

            private void _LockCamera()
            {
                var bc = DanceProcessorBase.GetInstance();
                bc.ActivatePlayers();
                ActorRegistry.GetInstance().PlaceForShowTime();

                // When the director is already finished, the players are placed but the camera
                // stays unlocked, so the owner may force a stop.
                if (!bc.IsFinishedState())
                {
                    DebugLog.AssertCondition(null == effect);
                    effect = ChatChannel.Create(CameraEffectKind.a);

                    __IsCameraLocked = true;
                    Camera.main.SendMessage("_OnCameraShowTimeStart", GetOwner());
                }
            }

            private System.Collections.IEnumerator _WatingSyncplay()
            {
                NoteProcessor processor = NoteProcessor.GetInstance();

                // Polls once per frame until the processor's phase equals its chain count, then
                // locks only if the processor is prepared.
                while (processor.GetPhase() != processor.ChainCount())
                {
                    yield return null;
                }

                if (processor.IsPreparedState())
                {
                    _LockCamera();
                }
            }


            public override void Exit()
            {
                var bc = DanceProcessorBase.GetInstance();
                bc.DeactivatePlayers();
                this.Dispose();
                RaiseEvent(CurrentRoom.GameEventType.b);

                var mode = GameModeRules.GetInstance();
                if (mode.IsStandard())
                {
                    var yy = RoomState.GetInstance();

                    if (yy.GetRoomKind() != PlayerRole.a)
                    {
                        var gc = UIControllerProvider.GetPlayRoom();
                        gc.SetPlayRoomRank(false);
                        gc.SetPlayRoomLR(true);
                    }
                }
            }

            public void Finish()
            {
                // Called by the owner 384 ticks before the end; raises the same end event that
                // Exit raises again on the following update.
                var bc = DanceProcessorBase.GetInstance();
                if (bc.IsPreparedState())
                {
                    ActorRegistry.GetInstance().ResetPositions();
                }

                RaiseEvent(CurrentRoom.GameEventType.b);
            }

            public override void Dispose()
            {
                base.Dispose();
            }


            public bool IsCameraStarted() { return __IsCameraLocked; }



        }
        #endregion
    }
}
