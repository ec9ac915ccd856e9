/*
 * Each Update reads the music's current beat, turns the key state into a press edge and moves the
 * judge between unheld and held, calling the subclass hook for each change; the start and end
 * ticks come through the protected setters. Record reports to the judge controller and the star
 * player, and with finish set ends the judge so later Updates return at once.
 */
using DanceGame;
using UnityEngine;

namespace Activities
{
    /// <summary>
    /// Judge of one 4-key mark. A press inside the start and end ticks holds the mark, letting go
    /// or reaching its end releases it, and passing the end unpressed misses it. Every record is
    /// counted by the judge controller and scored by the local dancer.
    /// </summary>
    internal abstract class MarkJudgeBase
    {
        public enum MarkJudgeAction
        {
            Empty,
            Hit,
            PotentialMiss,
            PotentialMissWhenDestroying,
            DuplicatedHitWhenStop,
            DuplicatedHitMiss
        }

        private readonly HitMark _mark;
        private GameObject _markObject;
        private int _startTime;
        private int _endTime;
        private bool _held;
        private bool _keyWasDown;
        private bool _finished;

        protected MarkJudgeBase(HitMark mark)
        {
            _mark = mark;
        }

        protected abstract void OnJudgeStart();

        protected abstract void OnJudgeHold();

        protected abstract void OnJudgeRelease();

        protected abstract void OnJudgeMiss();

        protected abstract void OnJudgeUpdate();

        public void Start()
        {
            OnJudgeStart();
        }

        public void Update(bool keyDown)
        {
            if (_finished)
            {
                return;
            }
            int now = DanceDirector.GetInstance().GetMusic().GetCurrentBeat();
            // Only a rising edge counts: keyDown false, true, true gives pressed false, true,
            // false, so a key held across updates presses once.
            bool pressed = keyDown && !_keyWasDown;
            _keyWasDown = keyDown;
            if (!_held)
            {
                // The miss check comes first, so after the end tick a press is not taken; the
                // judge stays active until Record is called with finish true.
                if (now > GetEndTime())
                {
                    OnJudgeMiss();
                }
                else if (pressed && now >= GetStartTime())
                {
                    // With start 100 and end 120, a press at beat 100 to 120 holds; one at 95 is
                    // ignored and, its edge spent, keeping the key down until 100 does not hold
                    // either.
                    _held = true;
                    MBVosTrackSingleKey.OnKeyDown(_mark.GetTrack().Depth(), _mark);
                    OnJudgeHold();
                }
                return;
            }
            // Release uses the mark's own end, not the judge's end tick, and happens at that end
            // even with the key still down.
            if (!keyDown || now >= _mark.GetEnd())
            {
                _held = false;
                OnJudgeRelease();
                return;
            }
            OnJudgeUpdate();
        }

        protected void Record(int tableIndex, float vosPosition, MarkJudgeAction action, bool finish)
        {
            JudgeController judge = JudgeController.ActivateOthers();
            if (judge != null)
            {
                judge.SetPhase(tableIndex);
                judge.JudgeAt(vosPosition);
            }
            StarPlayer player = StarPlayer.Instance();
            if (player != null)
            {
                player.ApplyTapJudge(vosPosition, action);
            }
            if (finish)
            {
                _finished = true;
            }
        }

        public bool IsFinished()
        {
            return _finished;
        }

        public void Bind(GameObject markObject)
        {
            SetMarkObject(markObject);
        }

        public HitMark GetMark()
        {
            return _mark;
        }

        public GameObject GetMarkObject()
        {
            return _markObject;
        }

        protected void SetMarkObject(GameObject value)
        {
            _markObject = value;
        }

        protected int GetStartTime()
        {
            return _startTime;
        }

        protected void SetStartTime(int value)
        {
            _startTime = value;
        }

        protected int GetEndTime()
        {
            return _endTime;
        }

        protected void SetEndTime(int value)
        {
            _endTime = value;
        }
    }
}
