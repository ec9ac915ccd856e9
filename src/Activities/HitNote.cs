namespace Activities
{
    /// <summary>
    /// One key lane of the 4-key chart; the lane index is its depth. Only the current mark is
    /// judged, and the lane moves on once that judge has finished.
    /// </summary>
    internal class HitNote : ElementGroup
    {
        public override ChartObject CreateChild()
        {
            return new HitMark();
        }

        public new bool Bounds()
        {
            return !IsActive();
        }

        public override void OnAdvance()
        {
            HitMark mark = Current() as HitMark;
            if (mark != null)
            {
                mark.GetHitMarkHolder().Start();
            }
        }

        public override void Update()
        {
            HitMark mark = Current() as HitMark;
            if (mark == null)
            {
                return;
            }
            MarkJudgeBase judge = mark.GetHitMarkHolder();
            judge.Update(MBVosTrackSingleKey.IsKeyDown(Depth()));
            if (judge.IsFinished())
            {
                MoveNext();
            }
        }
    }
}
