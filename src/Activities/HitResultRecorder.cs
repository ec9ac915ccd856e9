/*
 * Collects judged hits as packed 16-bit records and hands them to a mode-specific handler, which
 * decides when to send them over the protocol and clears the list. The handler is chosen once, at
 * construction. The bubble handler walks the note marks segment by segment and judges a whole
 * segment on a space press or when its window closes. The other handler sends whatever has built
 * up once every 384 beat units. RecordHit fills the shared list, and Flush has to be called
 * repeatedly because each handler checks the current playback beat against its own schedule on
 * every call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DanceGame;
using ListItems;
using Gameplay;
using App.Layout;
using LANRAREL;

namespace Activities
{
    internal class HitResultRecorder
    {
        //个人音游挑战记录
        private HitHandler __SRecord;

        /// <summary>
        /// Pending records shared with the handler; RecordHit appends to it and the handler clears
        /// it after a send or a judged segment.
        /// </summary>
        private List<short> __TmpList = new List<short>();

        public HitResultRecorder()

        {
            // The mode is read only here, so a mode change after construction keeps the earlier
            // handler.
            __SRecord = GameModeRules.GetInstance().IsBubble() ? new BubbleHitHandler() : new KeyStarHitHandler();

        }


        public void RecordHit(int semitone, AerationNote osuPiano)
        {
            var judgeSystem = StarPlayer.Instance();

            // A missing note or judge singleton drops the hit entirely and leaves the count
            // unchanged.
            if (osuPiano != null && judgeSystem != null)
            {
                // Packs the lane from bit 8 up and the controller type from bit 4 up, then ORs the
                // judge grade into the low bits: lane 1, type 2, grade 3 gives 0x100 | 0x20 | 3 =
                // 0x123.
                short record = (short)(((short)osuPiano.Lane() << 8) | ((short)(int)osuPiano.ControllerType() << 4) | (short)judgeSystem.GetJudgeGrade());

                if (osuPiano.IsActive())
                {
                    // Flag bits 11 and 10 are ORed on top of whatever the lane shift already set.
                    record |= 2048;
                }

                if (judgeSystem.MaxStreak() >= 0 && osuPiano.AerationCount() > 0)
                {
                    record |= 1024;
                }

                __TmpList.Add(record);

                SetCount(GetCount() + 1);
            }
        }


        public void Flush()
        {
            __SRecord.Process(__TmpList);
        }




        public override string ToString()
        {
            int[] counts = new int[3];
            foreach (var record in __TmpList)
            {
                // Reads the controller type back from bits 4 to 7, where RecordHit packed it.
                int type = (record >> 4) & 0xf;
                counts[type]++;
            }

            return string.Format("counts=(HitOnce:{0}, HitTwice:{1}, HitLong:{2})",
                counts[0], counts[1], counts[2]);
        }



        public static int GetBeatIndex(int time)
        {
            // Integer division by 384, counted from the timeline's initial offset: a time 800 past
            // the offset gives beat index 2.
            return (time - ActionTimeline.InitialOffset) / 384;
        }


        public double GetScore()
        {
            // Weighted average over the first four judge counts, each weighted by the grade value
            // its JudgeType maps to, then scaled down by ten. With counts {3, 1, 0, 0} the
            // weighted sum is divided by 40. With no judge singleton or no judgements the result
            // is 0.
            double s = 0;
            if (null == StarPlayer.Instance())
            {
                return s;
            }
            int[] counts = StarPlayer.Instance().JudgeCountsByGrade();

            int total = 0;
            for (int i = 0; i != 4; ++i)
            {
                total += counts[i];
                s += counts[i] * (int)MusicHelpers.ToJudgementGrade((JudgeType)i);
            }

            if (total > 0)
            {
                s /= (total * 10f);
            }
            return s;
        }



        /// <summary>
        /// Number of hits RecordHit accepted; only RecordHit raises it and nothing here resets it.
        /// </summary>
        private int _PlayingNextBubbleSegment;
        public int GetCount() { return _PlayingNextBubbleSegment; }
        private void SetCount(int value) { _PlayingNextBubbleSegment = value; }

        /// <summary>
        /// 原点舞
        /// </summary>
        private class BubbleHitHandler : HitHandler
        {
            /// <summary>
            /// Lazy walks over the note marks. Start positions give each segment's judge center,
            /// and end positions give earlier points where a side shadow is applied. Both end with
            /// a sentinel, so Current stays defined after the last note.
            /// </summary>
            private IEnumerator<int> _NoteStartPositions;
            private IEnumerator<int> _NoteEndPositions;
            private int _PlayingCount;
            /// <summary>
            /// Segment judge routine, picked once: the tutorial variant, or the slim one that also
            /// sends the protocol record.
            /// </summary>
            private Action<List<short>, bool> _LPlayBubble;

            /// <summary>
            /// Judge center, window opening and window close of the current segment, all loaded by
            /// _InitPositions.
            /// </summary>
            private int _CurrentSegmentStart = int.MaxValue;
            private int _CurrentSegmentJudge = int.MaxValue;
            private int _SlimJudgeEnd = int.MaxValue;

            public BubbleHitHandler()
            {
                // _InitPositions moves the start enumerator onto its first value. The end
                // enumerator is primed by hand just after, because Process reads its Current
                // before advancing it.
                _NoteStartPositions = _GetNoteStartPositions().GetEnumerator();
                _NoteEndPositions = _GetNoteEndPositions().GetEnumerator();
                _InitPositions();

                _NoteEndPositions.MoveNext();
                _SelectSender();
            }

            private void _SelectSender()
            {
                bool isTutorial = TutorialManager.Instance().HasTutorial();

                _LPlayBubble = isTutorial ? _PlayBubble : _PlayBubbleSlim;
            }

            public override void Process(List<short> notes)
            {
                var mp = MusicPlayback.GetCurrent();
                int audioTime = mp.GetCurrentBeat();

                // At most one shadow point is used per call, so several points passed at once are
                // caught up over the following calls.
                if (audioTime >= _NoteEndPositions.Current)
                {
                    LocalPlayer judgeSystem = LocalPlayer.GetInstance();
                    ((Player)judgeSystem).ApplyShadowAt(audioTime + 128);
                    _NoteEndPositions.MoveNext();
                }


                // Once the window has closed, the segment is judged automatically as a miss
                // without waiting for input.
                if (audioTime >= _SlimJudgeEnd)
                {
                    _LPlayBubble(notes, true);
                }
                else if (audioTime >= _CurrentSegmentJudge)
                {
                    // Inside the window a space press judges the segment. So does reaching the
                    // judge center while dancing is allowed, because _CheckSpace compares against
                    // the same start position.
                    if (Input.GetButtonDown("Space") || _CheckSpace(audioTime))
                    {
                        _LPlayBubble(notes, false);
                    }
                }
            }

            private void _PlayBubbleSlim(List<short> notes, bool autoFire)
            {
                var stars = MBStarResource.Instance;

                var judgeManager = StarPlayer.Instance();
                // Defaults to Miss; only a segment the player fires gets a real judgement.
                JudgeType judgeType = JudgeType.Miss;
                if (!autoFire)
                {
                    var judgeSystem = LocalPlayer.GetInstance();
                    stars.FireAllBubbles(judgeSystem);
                    judgeType = _BubbleJudge();
                }
                else
                {
                    // An automatic close clears the bubbles and resets the judge grade to 0
                    // instead of firing them.
                    stars.ClearAllBubbles();
                    judgeManager.SetJudgeGrade(0);
                }

                _PlayRecord(notes, judgeType);
                // The clip type is the JudgeType value cast directly, which relies on both enums
                // sharing their numbering.
                MBStarResource.HitClipBubbleType hcbt = (MBStarResource.HitClipBubbleType)judgeType;
                stars.PlayHitClipBubble(hcbt);


                // Moves to the next segment's window. After the last note the sentinel places that
                // window far ahead.
                _InitPositions();
                _PlayingCount++;

                judgeManager.ResetState();
            }

            private void _PlayRecord(List<short> notes, JudgeType judgeResult)
            {
                BubbleKeyNormal cmd = new BubbleKeyNormal();
                // The protocol's queue holds a byte a note: each record's low byte, its type and judge.
                notes.ForEach(note => cmd.notes.Add((byte)note));
                // The final grade byte comes from the same grade mapping that GetScore uses.
                cmd.finalperf = (byte)(int)MusicHelpers.ToJudgementGrade(judgeResult);
                ProtocolSender.SendCommand(cmd);
                // Cleared after sending so the next segment's queue starts empty.
                notes.Clear();
            }


            private void _PlayBubble(List<short> notes, bool autoFire)
            {
                TutorialBase processor = TutorialManager.Instance().CurrentTutorial();
                bool hasWaitMode = null != processor;

                // While a blocking tutorial step is shown, the segment is skipped unjudged and its
                // pending notes stay queued, but the window still advances below.
                if (!hasWaitMode || false == processor.IsBlocking())
                {
                    var stars = MBStarResource.Instance;

                    var judgeManager = StarPlayer.Instance();
                    JudgeType judgeType = JudgeType.Miss;
                    if (!autoFire)
                    {
                        var judgeSystem = LocalPlayer.GetInstance();
                        stars.FireAllBubbles(judgeSystem);
                        judgeType = _BubbleJudge();
                    }
                    else
                    {
                        stars.ClearAllBubbles();
                        judgeManager.SetJudgeGrade(0);
                    }

                    MBStarResource.HitClipBubbleType hcbt = (MBStarResource.HitClipBubbleType)judgeType;
                    stars.PlayHitClipBubble(hcbt);

                    // This path sends no protocol record; the queued notes are simply dropped.
                    notes.Clear();
                    judgeManager.ResetState();
                }

                _InitPositions();
                _PlayingCount++;
            }

            private JudgeType _BubbleJudge()
            {
                // The timing offset is taken against the segment's judge center, not against the
                // moment the window opened.
                float value = DanceDirector.GetInstance().GetBeatTimeOffset(_CurrentSegmentStart);
                var judge = StarPlayer.Instance().JudgeBubbleSpace(value);
                return judge;
            }

            private bool _CheckSpace(int pos)
            {
                return DanceProcessorBase.CanDance() && pos >= _NoteStartPositions.Current;
            }
            IEnumerable<int> _GetNoteStartPositions()
            {
                NoteProcessor processor = NoteProcessor.GetInstance();
                foreach (var note in processor.NoteMarks())
                {
                    int judgeCenter = ((ChartObject)note).GetPosition() + 288;
                    yield return judgeCenter;
                }

                // Sentinel far in the future: after the last note the next window opens there.
                yield return 0x3FFFFFFF;
            }

            private void _InitPositions()
            {
                NoteProcessor processor = NoteProcessor.GetInstance();

                // Once the sentinel has also been used up, MoveNext returns false and the previous
                // window is kept.
                if (_NoteStartPositions.MoveNext())
                {
                    _CurrentSegmentStart = _NoteStartPositions.Current;
                    _CurrentSegmentJudge = _CurrentSegmentStart + processor.LeftJudgeBound();
                    _SlimJudgeEnd = _CurrentSegmentStart + processor.RightJudgeBound();
                }

                // Only logs when none of the six lanes has a current note; it does not stop the
                // handler.
                if (processor.LaneOne().Current() == null && processor.LaneTwo().Current() == null && processor.LaneThree().Current() == null &&
                    processor.LaneFour().Current() == null && processor.LaneFive().Current() == null && processor.LaneSix().Current() == null)
                {
                    DebugLog.Log("bubble mode, no note anymore!");
                }
            }

            IEnumerable<int> _GetNoteEndPositions()
            {
                NoteProcessor processor = NoteProcessor.GetInstance();

                foreach (var note in processor.NoteMarks())
                {
                    int judgeCenter = ((ChartObject)note).GetPosition() + 288;
                    // Shadow point 128 ticks before the judge center. Process applies the shadow
                    // at audioTime + 128, which lands on or after the center.
                    int sideShadowPosition = judgeCenter - 128;
                    yield return sideShadowPosition;
                }

                // The int.MaxValue sentinel is never reached, so no shadows are applied after the
                // last note.
                yield return int.MaxValue;
            }
        }

        /// <summary>
        /// 其他模式
        /// </summary>
        private class KeyStarHitHandler : HitHandler
        {
            const int __KLiveCyclePerBubble = 384;
            /// <summary>
            /// Next send time, starting one period in. Each send moves it by exactly one period, so
            /// after a jump in playback it catches up one period per call. At beat 1000 the first
            /// call sends and sets 768, and the next call sends and sets 1152.
            /// </summary>
            private int __NextSegment = __KLiveCyclePerBubble;

            public KeyStarHitHandler()
            {
            }

            public override void Process(List<short> record)
            {
                var mp = MusicPlayback.GetCurrent();
                int audioTime = mp.GetCurrentBeat();

                if (audioTime >= __NextSegment)
                {
                    _SendPacket(record);

                    __NextSegment += __KLiveCyclePerBubble;
                }
            }

            private void _SendPacket(List<short> notes)
            {
                // In a tutorial nothing is sent, yet the records are still cleared so they do not
                // pile into the next period.
                bool hasWaitMode = TutorialManager.Instance().HasTutorial();
                if (!hasWaitMode)
                {
                    var p = new KeyStar();
                    p.keygroup.AddRange(notes);
                    ProtocolSender.SendCommand(p);
                }
                notes.Clear();
            }
        }

        private abstract class HitHandler
        {
            /// <summary>
            /// Called on every Flush with the recorder's pending list; implementations decide from
            /// playback time whether to use it.
            /// </summary>
            public abstract void Process(List<short> record);
        }

    }
}
