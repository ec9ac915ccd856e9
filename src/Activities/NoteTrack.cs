/*
 * Holds the ordered notes of one track and loads them from the chart stream. On each Update it
 * steps the notes near the playback position. When the track advances it reports the current note
 * to the note processor. It also gives each note the speed factor of the timeline segment it falls
 * in.
 */
using System.IO;
using UnityEngine;
using DanceGame;
using ListItems;
using App.Layout;

namespace Activities
{
    /// <summary>
    /// 段落标记列表
    /// </summary>
    internal class NoteTrack : ElementGroup
    {
        public NoteTrack() { }

        public override ChartObject CreateChild() { return new AerationNote(); }

        /// <summary>
        /// Stored positions are relative; startTick is added so notes land on the song's absolute
        /// timeline.
        /// </summary>
        public void Read(BinaryReader b, int startTick)
        {
            int num = b.ReadInt32();
            for (int i = 0; i < num; i++)
            {
                var mk = new AerationNote();
                mk.SetTrack(this);
                ((ChartObject)mk).SetPosition(b.ReadInt32() + startTick);
                // The note reads its own remaining fields, so the stream holds them directly after
                // the position.
                mk.Deserialize(b);

                childList.Add(mk);
            }
        }

        public override void Update()
        {
            var mp = MusicPlayback.GetCurrent();
            int time = mp.GetCurrentBeat();
            NoteProcessor round = NoteProcessor.GetInstance();
            int segmentTime = round.ScaledTick();
            int endSegment = (Children().Count);

            // Starts at the current index and stops at the first untouched note (state 0) beyond
            // the look-ahead. With time 1000, tick 200 and progress 1.5 that limit is 1300, so a
            // waiting note at 1400 ends the loop, while started notes past the limit are still
            // stepped.
            for (int i = Index(); i < endSegment; ++i)
            {
                var mk = Children()[i] as AerationNote;
                float timeEnd = time + segmentTime * mk.Progress();
                if (mk.State() == 0 && mk.GetPosition() > timeEnd)
                {
                    break;
                }

                mk.Step();
            }
        }

        public override void OnAdvance()
        {
            AerationNote mk = Current() as AerationNote;

            if (mk != null)
            {
                NoteProcessor round = NoteProcessor.GetInstance();
                round.AdvanceNextTick(mk);
            }
        }

        public void ApplySpeedChanges()
        {
            var gHandle = ActionTimeline.Instance;
            var Events = gHandle.GetSegments();
            float para = 1;
            int Index = 0;
            // Walks notes and segments in step and moves on at most one segment per note, so it
            // assumes both are sorted by tick. Notes before the first segment keep factor 1.
            foreach (AerationNote mk in this)
            {
                ActionTimeline.Segment snode = Index < Events.Length ? Events[Index] : null;
                if (snode != null && mk.GetPosition() >= snode.GetStartTick())
                {
                    para = snode.speed;
                    Index++;
                }
                mk.Progress(para);
            }
        }
    }
}
