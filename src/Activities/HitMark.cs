namespace Activities
{
    /// <summary>
    /// One mark of a 4-key track; its judge is made when the track reaches it.
    /// </summary>
    internal class HitMark : ChartObject
    {
        private MarkJudgeBase _judge;

        public static int GetDefaultLength()
        {
            return 1;
        }

        public static int GetApproachTime()
        {
            return GetDefaultLength();
        }

        public MarkJudgeBase GetHitMarkHolder()
        {
            if (_judge == null)
            {
                _judge = IsLong() ? new HoldNoteJudge(this) : new ShortNoteJudge(this);
            }
            return _judge;
        }
    }
}
