/*
 * Judges a single-hit note. Its window runs from its position plus the left miss offset to its end
 * plus the right offset, and the mark's visual is queued on its lane.
 */
using System;
using DanceGame;
using UnityEngine;

namespace Activities
{
    /// <summary>
    /// 单点触发
    /// </summary>
    internal class ShortNoteJudge : MarkJudgeBase
    {
        public ShortNoteJudge(HitMark p) : base(p)
        {
        }

        protected override void OnJudgeStart()
        {
            JudgeController musume = JudgeController.ActivateOthers();
            int singleHitPosY = GetMark().GetPosition();
            this.SetStartTime(singleHitPosY + musume.StopDance());
            this.SetEndTime(singleHitPosY + GetMark().GetLength() + musume.DeactivatePlayers());

            MBVosTrackSingleKey.TryCreateMarkHit(
                this.GetMark().GetTrack().Depth(), this.GetMark());
        }
        protected override void OnJudgeHold()
        {
            int logicalTime = GetMark().GetPosition();
            int tableIndex = MeasureIndexer.Judge(logicalTime);
            float vosPosition = DanceDirector.GetInstance().GetBeatTimeOffset(this.GetMark().GetPosition());
            // Records one Hit in the note's 768-tick span, then destroys the mark object and
            // clears the reference to it.
            this.Record(tableIndex, vosPosition, MarkJudgeAction.Hit, true);
            UnityEngine.Object.Destroy(this.GetMarkObject());

            base.SetMarkObject(null);
        }

        /// <summary>
        /// Release and update need no work, because the press itself records the hit.
        /// </summary>
        protected override void OnJudgeRelease()
        {
        }

        protected override void OnJudgeMiss()
        {
            int logicalTime = GetMark().GetPosition();
            int tableIndex = MeasureIndexer.Judge(logicalTime);
            // A miss carries Single.MaxValue in place of a beat offset, as the hold judge's miss
            // does.
            float vosPosition = Single.MaxValue;
            this.Record(tableIndex, vosPosition,
                MarkJudgeAction.PotentialMissWhenDestroying, true);
        }

        protected override void OnJudgeUpdate()
        {
        }
    }
}
