/*
 * A timed chart object with a three-stage lifecycle driven by playback position. It becomes active
 * when playback reaches its start, finishes once playback passes its end, and then advances its
 * parent line group. The parameterless GetLength is the update step and GetEnd returns the stage,
 * both hiding the base members of those names.
 */
using UnityEngine;
using DanceGame;
using Gameplay;

namespace Activities
{
    /// <summary>
    /// 追光打击垫（别名：Shine Pad，耐力条）
    /// </summary>
    internal class TimedObject : ChartObject
    {

        public enum TimedState
        {
            Waiting,
            Active,
            Finished
        }

        private TimedState __State;

        public TimedObject()
        {
        }

        public void GetLength()
        {
            var mp = MusicPlayback.GetCurrent();
            int audioTime = mp.GetCurrentBeat();
            switch (GetEnd())
            {
                case TimedState.Waiting:
                    if (audioTime >= GetPosition())
                    {
                        _CreateKeepAlive();

                        SetState(TimedState.Active);
                    }
                    break;
                case TimedState.Active:
                    // Uses strict greater-than where activation uses >=, so start 500 with length
                    // 100 activates at 500 and finishes at 601.
                    if (audioTime > GetPosition() + base.GetLength())
                    {
                        _DestroyKeepAlive();
                        SetState(TimedState.Finished);

                        // The parent is expected to be a line group, which moves on to its next
                        // child after this one finishes.
                        LineGroup mark = GetTrack() as LineGroup;

                        mark.MoveNext();
                    }
                    break;
            }
        }

        private void _CreateKeepAlive()
        {
            var kp = CurrentRoom.GetInstance();
            if (kp != null)
            {
            }
        }

        private void _DestroyKeepAlive()
        {
            var kp = CurrentRoom.GetInstance();
            if (kp != null)
            {
            }
        }

        public TimedState GetEnd() { return __State; }
        private void SetState(TimedState value) { __State = value; }
    }
}
