/*
 * Judges a long hold note by splitting it into 24-tick steps and recording one judgement per step.
 * OnJudgeStart sets the tick window and queues the mark's visual. The first hold records a Hit and
 * widens the window by the note length. Each update while held records a step once the beat
 * reaches the next scheduled tick. Release or miss records every remaining step as a miss and
 * hides the light. _scheduledHitSoundLogicalTime is the shared cursor that each record moves
 * forward.
 */
using System;
using DanceGame;

namespace Activities
{
    /// <summary>
    /// 多触发
    /// </summary>
    internal class HoldNoteJudge : MarkJudgeBase
    {
        private int _scheduledHitSoundLogicalTime;
        private bool _hasDuplicatedHitSound;

        public HoldNoteJudge(HitMark p) : base(p)
        {
        }

        /// <summary>
        /// 初始化组逻辑时间跨度
        /// </summary>
        protected override void OnJudgeStart()
        {
            JudgeController musume = JudgeController.ActivateOthers();
            int singleHitPosY = GetMark().GetPosition();
            // The window opens at the position plus the left miss offset, which is taken from -0.3
            // seconds.
            this.SetStartTime(singleHitPosY + musume.StopDance());
            this.SetEndTime(singleHitPosY + HitMark.GetDefaultLength() + musume.DeactivatePlayers());

            this._scheduledHitSoundLogicalTime = singleHitPosY;

            MBVosTrackSingleKey.TryCreateMarkHit(
                this.GetMark().GetTrack().Depth(), this.GetMark());
        }

        protected override void OnJudgeHold()
        {
            if (!this._hasDuplicatedHitSound)
            {
                // Only the first hold runs this block, so the end is extended by the note length
                // just once.
                this.SetEndTime(this.GetEndTime() + this.GetMark().GetLength());
                this._hasDuplicatedHitSound = true;

                float vosPosition = DanceDirector.GetInstance().GetBeatTimeOffset(this.GetMark().GetPosition());
                this._RecordScheduled(vosPosition, MarkJudgeAction.Hit, false);
            }
        }

        protected override void OnJudgeRelease()
        {
            if (this._hasDuplicatedHitSound)
            {
                this._hasDuplicatedHitSound = false;
                float vosPosition = DanceDirector.GetInstance().GetBeatTimeOffset(this.GetMark().GetPosition() + this.GetMark().GetLength());
                this._RecordScheduled(vosPosition, MarkJudgeAction.DuplicatedHitWhenStop, true);

                this._FlushMisses();
                this._DisableLight();
            }
        }

        protected override void OnJudgeMiss()
        {
            this._hasDuplicatedHitSound = false;
            float vosPosition = Single.MaxValue;
            this._RecordScheduled(vosPosition, MarkJudgeAction.PotentialMissWhenDestroying, true);

            this._FlushMisses();
            this._DisableLight();
        }

        /// <summary>
        /// 点击灯消失
        /// </summary>
        private void _DisableLight()
        {
            if (null != this.GetMarkObject())
            {
                this.GetMarkObject().SendMessage("_Disable");
            }
        }

        protected override void OnJudgeUpdate()
        {
            if (!this._hasDuplicatedHitSound)
            {
                return;
            }
            MusicPlayback timeLine = DanceDirector.GetInstance().GetMusic();
            int passedTime = timeLine.GetCurrentBeat();

            bool isPastEnd = passedTime >= this.GetMark().GetPosition() + this.GetMark().GetLength();
            if (!isPastEnd && passedTime >= this._scheduledHitSoundLogicalTime)
            {
                // At most one step is recorded per update, because each record moves the cursor on
                // by 24 ticks.
                this._RecordScheduled(0f, MarkJudgeAction.PotentialMiss, false);
            }
        }

        private void _RecordScheduled(float vosPosition, MarkJudgeAction step, bool testWhenPassed)
        {
            int tableIndex = MeasureIndexer.Judge(this._scheduledHitSoundLogicalTime);
            this.Record(tableIndex, vosPosition, step, testWhenPassed);
            this._scheduledHitSoundLogicalTime += TickInterval();
        }

        private void _FlushMisses()
        {
            int end = GetMark().GetPosition() + this.GetMark().GetLength();
            // The inclusive end matches MeasureIndexer's step count. At position 0 with length 96,
            // a Hit at 0 and a stop record at 24 leave 48, 72 and 96 to flush, for five records in
            // all.
            while (this._scheduledHitSoundLogicalTime <= end)
            {
                this._RecordScheduled(Single.MaxValue, MarkJudgeAction.DuplicatedHitMiss, false);
            }
        }

        public static int TickInterval()
        {
            return 24;
        }
    }
}
