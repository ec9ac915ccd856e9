/*
 * Maps song time in seconds to music ticks, and ticks back to seconds, through a list of segments.
 * It loads those segments, eight element tracks, labels, play flags and per-game-mode clip tables
 * from a versioned binary stream. Load fills the shared Instance: each segment's beat length lays
 * out the starts of the segments after it, and each segment's clip name is picked by a
 * revision-seeded random generator. LoadBundle merges zip streams into a dictionary keyed by clip
 * name and level, and Rebuild reads each segment's frame table and note data from those streams,
 * so the download must finish before Rebuild. ConvertTime and ConvertTicks use the rebuilt frame
 * tables and fall back to the music tempo outside any segment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using DanceGame;

namespace Activities
{
    /// <summary>
    /// Enumerating the timeline yields its eight ElementGroup tracks in array order, which is also
    /// the order Load reads them from a stream.
    /// </summary>
    public class ActionTimeline : IDisposable, IEnumerable
    {
        /// <summary>
        /// Set to true at the end of Rebuild; Dispose does not reset it.
        /// </summary>
        private bool looping;
        private bool reversed;
        private bool mirrored;
        private const int IntroClip = 1;
        private const int RegularClip = 0;

        /// <summary>
        /// Number of TrackType.h tracks the constructor creates; they fill track slots 0 to 5.
        /// </summary>
        public const int SegmentsPerTrack = 6;
        
        /// <summary>
        /// Start tick of the first segment, set to -96 by the static constructor; InitialTime
        /// converts it to seconds.
        /// </summary>
        public static readonly int InitialOffset;

        /// <summary>
        /// This initializer runs before the static constructor body, so InitialOffset is still 0
        /// while the private constructor runs; that constructor ends with Dispose and creates no
        /// segments, so no Segment reads the unset value.
        /// </summary>
        public static readonly ActionTimeline Instance = new ActionTimeline();

        /// <summary>
        /// 轨道列表
        /// </summary>
        private ActionTimeline.ModeTrack[] modeTracks = null;
        /// <summary>
        /// 片段列表
        /// </summary>
        private Segment[] segments;
        private string[] labels = new string[0];

        private ElementGroup[] tracks;
        /// <summary>
        /// Clip streams merged in by LoadBundle, keyed as clip name, a dot and a level number (for
        /// example "name.3"); Rebuild rewinds and rereads them, so entries are kept for reuse
        /// across rebuilds.
        /// </summary>
        private Dictionary<string, System.IO.Stream> streams = new Dictionary<string, System.IO.Stream>(1000);
        private MusicPlayback music;

        /// <summary>
        /// Fills slots 0 to 5 with TrackType.h groups, slot 6 with TrackType.j and slot 7 with
        /// TrackType.i, caches the director's music playback for tempo fallbacks, then resets to an
        /// empty timeline.
        /// </summary>
        private ActionTimeline()
        {
            this.tracks = new ElementGroup[8];
            int num = 0;
            for (int i = 0; i < SegmentsPerTrack; i++)
            {
                this.tracks[num] = ElementGroup.Create(TrackType.h, num);
                num++;
            }
            for (int i = 0; i < 1; i++)
            {
                this.tracks[num] = ElementGroup.Create(TrackType.j, num);
                num++;
            }
            for (int i = 0; i < 1; i++)
            {
                this.tracks[num] = ElementGroup.Create(TrackType.i, num);
                num++;
            }
            this.music = DanceDirector.GetInstance().GetMusic();
            this.Dispose();
        }

        static ActionTimeline()
        {
            InitialOffset = -96;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return this.tracks.GetEnumerator(); }

        public static float InitialTime()
        {
            return DanceDirector.GetInstance().GetMusic().GetSecondsForTicks(ActionTimeline.InitialOffset);
        }

        /// <summary>
        /// Binary-searches segment start times; an exact hit returns that segment, and a negative
        /// result is taken as the complement of the insertion index, whose predecessor contains the
        /// time. Example with starts 0, 2, 4 and duration 2: time 3 gives insertion 2 and segment
        /// 1; time 5 gives insertion 3, past the end, and returns the last segment because 5 &lt; 4
        /// + 2; time 7, or any time before the first start, returns null.
        /// </summary>
        public Segment SegmentAt(float i)
        {
            int num = ExtendedBinarySearch.BinarySearch<ActionTimeline.Segment>(this.segments, i, (ActionTimeline.Segment p) => p.GetStartTime());
            if (num < 0)
            {
                num = ~num;
                int num2 = this.segments.Length;
                if (num != 0 && num < num2)
                {
                    num--;
                }
                else
                {
                    if (num == num2 && num2 > 0)
                    {
                        Segment hH = this.segments[num2 - 1];
                        if (hH != null && i < hH.GetStartTime() + hH.GetDuration())
                        {
                            return hH;
                        }
                    }
                    return null;
                }
            }
            Segment hH2 = this.segments[num];
            return hH2;
        }

        /// <summary>
        /// Converts seconds to ticks: the offset into the containing segment is scaled to a frame
        /// position (frame count times offset over duration), which the segment's frame table maps
        /// to ticks. Example: duration 2 s, 120 frames and 1 s in give frame 60, and ToTicks(60) is
        /// added to the start tick. With no containing segment or a zero duration, the plain music
        /// tempo is used instead.
        /// </summary>
        public float ConvertTime(float i)
        {
            Segment hH = this.SegmentAt(i);
            if (hH == null || ExtendedFloat.IsZero(hH.GetDuration()))
            {
                return this.music.GetTicksForSeconds(i);
            }
            float num = i - hH.GetStartTime();
            float num2 = hH.frame * num / hH.GetDuration();
            float num3 = hH.GetStartTick() + hH.ToTicks(num2);
            return num3;
        }

        /// <summary>
        /// Inverse of ConvertTime: ticks past the segment start become a frame position through
        /// ToBeats, which is scaled back to seconds as frames times duration over frame count.
        /// Ticks past the last segment still use the last segment, because FindSegmentIndex returns
        /// no index beyond it; ticks before the first segment, or a segment with zero frames, fall
        /// back to the music tempo.
        /// </summary>
        public float ConvertTicks(int i)
        {
            int num = this.FindSegmentIndex(i);
            if (num < 0 || num >= this.segments.Length)
            {
                return this.music.GetSecondsForTicks(i);
            }
            Segment hH = this.segments[num];
            int frame = hH.frame;
            if (frame == 0)
            {
                return this.music.GetSecondsForTicks(i);
            }
            int num2 = i - hH.GetStartTick();
            float num3 = hH.ToBeats(num2);
            float num4 = num3 * hH.GetDuration() / frame;
            float num5 = hH.GetStartTime() + num4;
            return num5;
        }

        /// <summary>
        /// Returns the index of the last segment whose start tick is at or before the given tick,
        /// or -1 when the tick precedes every segment or there are none.
        /// </summary>
        private int FindSegmentIndex(int i)
        {
            int num = ExtendedBinarySearch.BinarySearch<ActionTimeline.Segment>(this.segments, i, (ActionTimeline.Segment p) => p.GetStartTick());
            if (num < 0)
            {
                num = ~num - 1;
            }
            return num;
        }

        /// <summary>
        /// Resets to the empty state that Load starts from: every track disposed, no segments and
        /// both play flags cleared; looping, labels, streams and mode tracks are left as they are.
        /// </summary>
        public void Dispose()
        {
            ExtendedEnumerable.ForEach<ElementGroup>(this.tracks, delegate(ElementGroup p)
            {
                p.Dispose();
            });
            this.SetSegmentCount(0);
            this.SetReversed(false);
            this.SetMirrored(false);
        }

        /// <summary>
        /// Reads, in order: the version, the segment count, then for each segment its action beat,
        /// speed, level offsets and clip names; then each track, the labels, a flag byte and, from
        /// version 1, the mode tracks. A version above 1 is logged and leaves the timeline empty,
        /// since Dispose has already run.
        /// </summary>
        public void Load(System.IO.BinaryReader reader)
        {
            this.Dispose();
            int version = reader.ReadInt32();
            if(version > 1)
            {
                App.Layout.DebugLog.Log("Invalid version={0}, current file version is {1}", new object[]{version, 1});
                return;
            }
            // Segments must exist before the loop below fills them in index order. Each
            // SetActionBeat rewrites the start ticks of all later segments, and the next segment
            // then corrects the ones after it, so in the end segment k starts at the start plus
            // length of segment k-1.
            int num2 = ActionTimeline.ReadCount(reader, 16);
            this.SetSegmentCount(num2);
            DanceDirector tUtils = DanceDirector.GetInstance();
            // One generator serves all segments, so each clip pick depends on the revision and on
            // the draws made before it; the same revision and file give the same clips.
            SeededRandom random = new SeededRandom((tUtils.GetRevision() + 3181u));
            foreach (ActionTimeline.Segment current2 in this.segments)
            {
                current2.SetActionBeat(reader.ReadInt32());
                current2.speed = reader.ReadSingle();
                int num4 = ActionTimeline.ReadCount(reader, 4);
                current2.deltaNoteLevels = new int[num4];
                for (int num5 = 0; num5 < num4; num5++)
                {
                    current2.deltaNoteLevels[num5] = reader.ReadInt32();
                }
                current2.Read(reader, random);
            }
            // Each track reads its own block in track array order, so the file layout must follow
            // slots 0 to 7.
            ExtendedEnumerable.ForEach<ElementGroup>(this.tracks, delegate(ElementGroup track)
            {
                track.Read(reader, version);
            });
            int labelsLen = ActionTimeline.ReadCount(reader, 1);
            this.labels = new string[labelsLen];
            for(int i1 = 0;i1 != labelsLen;i1++)
            {
                this.labels[i1] = reader.ReadString();
            }
            
            // Bit 0 of the flag byte sets reversed and bit 1 sets mirrored; the other bits are
            // ignored.
            byte b1 = reader.ReadByte();
            this.SetReversed((b1 & 1) != 0x00);
            this.SetMirrored((b1 & 2) != 0x00);

            // Version 0 files carry no mode-track block, so mode tracks left from an earlier load
            // are dropped here; Dispose does not clear them.
            if (version < 1)
                this.ClearModeTracks();
            else
            {
                num2 = ActionTimeline.ReadCount(reader, 8);
                modeTracks = new ModeTrack[num2];
                for (int trackGameModeIndex = 0; trackGameModeIndex != num2; ++trackGameModeIndex)
                {
                    // Each mode track begins with its mode code, which the ModeTrack constructor
                    // maps to a game mode, followed by its own data.
                    modeTracks[trackGameModeIndex] = new ModeTrack(reader.ReadInt32());
                    modeTracks[trackGameModeIndex].Read(reader, version);
                }
            }
        }
        
        /// <summary>
        /// Reads an element count and rejects it when it is negative or, on a seekable stream, when
        /// count times the minimum bytes per element exceeds the bytes left. Example: count 10 at
        /// 16 bytes each needs 160 bytes, so with 100 bytes remaining it throws
        /// InvalidDataException. The product is taken as long so that a large count cannot
        /// overflow.
        /// </summary>
        private static int ReadCount(System.IO.BinaryReader reader, int minElementSize)
        {
            int count = reader.ReadInt32();
            System.IO.Stream stream = reader.BaseStream;
            if (count < 0 || (stream.CanSeek && (long)count * minElementSize > stream.Length - stream.Position))
            {
                throw new System.IO.InvalidDataException("Invalid element count " + count);
            }
            return count;
        }

        /// <summary>
        /// 设置片段数量。
        /// </summary>
        /// <param name="i">片段数量</param>
        private void SetSegmentCount(int i)
        {
            // Keeps the array when its length already matches; otherwise it resizes the array and
            // creates a Segment for each empty slot, passing the slot index as its group.
            if (this.segments != null && this.segments.Length == i)
            {
                return;
            }
            this.segments = ExtendedArray.Resize<ActionTimeline.Segment>(this.segments, i);
            for (int j = 0; j < this.segments.Length; j++)
            {
                if (this.segments[j] == null)
                {
                    this.segments[j] = new ActionTimeline.Segment(j);
                }
            }
        }

        /// <summary>
        /// Reloads note data for level i, counted from 1. NoteTrack contents are cleared first and
        /// then refilled segment by segment from the bundle streams, so LoadBundle's download must
        /// already have finished. Example: clip "a", i = 3 and offset -1 give the key "a.2". A
        /// segment whose key has no stream keeps the frame data it had before.
        /// </summary>
        public void Rebuild(int i)
        {
            ElementGroup[] array = this.tracks;
            for (int j = 0; j < array.Length; j++)
            {
                ElementGroup p = array[j];
                if (p is NoteTrack)
                {
                    p.Dispose();
                }
            }
            for (int k = 0; k < this.segments.Length; k++)
            {
                ActionTimeline.Segment hH = this.segments[k];
                string text = hH.GetClipName();
                if (!string.IsNullOrEmpty(text))
                {
                    // Level i must be at least 1 and no larger than the number of level offsets
                    // read for this segment.
                    int num = hH.deltaNoteLevels[i - 1];
                    int index1 = i + num;
                    string key = string.Format("{0}.{1}", new object[]
					{
						text,
						index1.ToString()
					});
                    System.IO.Stream stream = ExtendedIDictionary.Get<string, System.IO.Stream>(this.streams, key);
                    if (stream != null)
                    {
                        // Streams are shared by segments and by repeated rebuilds, so each read
                        // starts from the beginning. The reader is not disposed, because disposing
                        // a BinaryReader also closes the stream the dictionary keeps.
                        stream.Seek(0L, System.IO.SeekOrigin.Begin);
                        System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
                        this.LoadSegment(reader, hH);
                    }
                }
            }
            // Running frame totals: with 120 and 90 frames in segments 0 and 1, segment 1 gets 120
            // and segment 2 gets 210; segment 0 keeps its own value.
            for (int l = 1; l < this.segments.Length; l++)
            {
                this.segments[l].cumulativeFrames = this.segments[l - 1].cumulativeFrames + this.segments[l - 1].frame;
            }
            // Note data arrives one segment at a time, so each track's children are sorted once,
            // after every segment has been read.
            ExtendedEnumerable.ForEach<ElementGroup>(this.tracks, delegate(ElementGroup trak)
            {
                trak.Children().Sort();
            });
            this.SetLooping(true);
        }

        /// <summary>
        /// Reads one clip block: a version (a version above 0 is logged and skipped, and the
        /// segment stays unchanged), the frame count, one frame delta per 96-tick step, then note
        /// data for each NoteTrack, positioned from the segment's start tick.
        /// </summary>
        private void LoadSegment(System.IO.BinaryReader reader, Segment segment)
        {
            int version = reader.ReadInt32();
            if(version > 0)
            {
                App.Layout.DebugLog.Log("Invalid version={0}, current file version is {1}", new object[]{version, 0});
                return;
            }
            segment.frame = reader.ReadInt32();
            int num2 = ActionTimeline.ReadCount(reader, 4);
            segment.levelDeltas = new int[num2];
            segment.levelStarts = new int[num2];
            int[] array = segment.levelDeltas;
            int[] array2 = segment.levelStarts;
            // levelStarts holds the running sum of the earlier deltas and begins at 0: deltas 40,
            // 80, 60 give starts 0, 40, 120.
            for (int j = 0; j < array.Length; j++)
            {
                array[j] = reader.ReadInt32();
                if (j > 0)
                {
                    array2[j] = array2[j - 1] + array[j - 1];
                }
            }
            ElementGroup[] array3 = this.tracks;
            for (int k = 0; k < array3.Length; k++)
            {
                ElementGroup p = array3[k];
                if (p is NoteTrack)
                {
                    ((NoteTrack)p).Read(reader, segment.GetStartTick());
                }
            }
        }

        /// <summary>
        /// Starts a zip download for the named bundle; its callback merges the delivered streams
        /// into the shared dictionary that Rebuild reads. Returns the download item, or null for an
        /// empty name.
        /// </summary>
        public WebItem LoadBundle(string i)
        {
            if (!string.IsNullOrEmpty(i))
            {
                return App.Layout.ZipDownloader.TryDownloadZipBundle(i, (System.Collections.Generic.Dictionary<string, System.IO.Stream> p) => {ExtendedIDictionary.AddRange<string, System.IO.Stream>(this.streams, p);});
            }
            return null;
        }

        /// <summary>
        /// Question variants are looked up as their base mode; the first mode track whose mode
        /// shares any flag bit with the request is returned, and null when no mode tracks are
        /// loaded or none match.
        /// </summary>
        public ModeTrack FindModeTrack(Metadata.GameMode i)
        {
            if (modeTracks != null)
            {
                switch(i)
                {
                    case Metadata.GameMode.StarQuestion:
                        i = Metadata.GameMode.StarNormal;
                        break;
                    case Metadata.GameMode.StarTouchQuestion:
                        i = Metadata.GameMode.StarTouch;
                        break;
                    case Metadata.GameMode.StarBubbleQuestion:
                        i = Metadata.GameMode.StarBubble;
                        break;
                }
                for (int trackGameModeIndex = 0; trackGameModeIndex != modeTracks.Length; ++trackGameModeIndex)
                {
                    // A mode track built from an unknown code keeps mode value 0, so it never
                    // matches this test.
                    if((modeTracks[trackGameModeIndex].GetMode() & i) > 0)
                    {
                        return modeTracks[trackGameModeIndex];
                    }
                }
            }
            return null;
        }

        public void ClearModeTracks() { modeTracks = null; }
        
        public ActionTimeline.Segment[] GetSegments() { return this.segments; }

        public bool IsLooping() { return this.looping; }

        public void SetLooping(bool i) { this.looping = i; }

        public bool IsReversed() { return this.reversed; }

        private void SetReversed(bool i) { this.reversed = i; }

        public bool IsMirrored() { return this.mirrored; }

        private void SetMirrored(bool i) { this.mirrored = i; }

        public string[] GetLabels() { return this.labels; }

        /// <summary>
        /// Parallel tables: one int key per entry plus, for each sector, one string per entry;
        /// Resize keeps the keys and every sector array at the same length, count.
        /// </summary>
        public class ClipTable
        {
            public int[] keys;
            private string[][] values;
            private int count;
            
            /// <summary>
            /// SectorCount fixes the number of string columns for the table's whole life; ModeTrack
            /// passes its lane count, so a table for a mode with 0 lanes stores keys only.
            /// </summary>
            public ClipTable(int SectorCount)
            {
                keys = new int[0];
                values = new string[SectorCount][];
                count = 0;
            }
            public void Resize(int num)
            {
                if (this.count == num)
                {
                    return;
                }
                keys = ExtendedArray.Resize<int>(keys, num);
                for (int j = 0; j != values.Length;++j)
                {
                    values[j] = ExtendedArray.Resize<string>(values[j], num);
                }
                this.count = num;
            }
            /// <summary>
            /// Callers must keep sectorIndex below the sector count and i below Count().
            /// </summary>
            public string GetValue(int sectorIndex, int i)
            {
                if (values == null) return null;
                return values[sectorIndex][i];
            }
            /// <summary>
            /// Each entry is stored as an int key followed by one string per sector, in sector
            /// order.
            /// </summary>
            public void Read(System.IO.BinaryReader i, int version)
            {
                this.Resize(ActionTimeline.ReadCount(i, 4));
                int valuesLen = this.values.Length;
                for (int index = 0; index != count;++index)
                {
                    keys[index] = i.ReadInt32();
                    for (int ii = 0; ii != valuesLen;++ii)
                    {
                        values[ii][index] = i.ReadString();
                    }
                }
            }
            public int Count()
            {
                return count;
            }
        }
        /// <summary>
        /// A list of names followed in the stream by a boolean flag; enumerating it yields the
        /// names array.
        /// </summary>
        public class NameList : IEnumerable
        {
            public bool IsFlagged;

            private string[] names;

            private int count;

            public NameList()
            {
                this.IsFlagged = false;
                this.names = new string[0];
                this.count = 0;
            }

            IEnumerator IEnumerable.GetEnumerator() { return this.names.GetEnumerator(); }

            public void Resize(int i)
            {
                if (this.count == i)
                {
                    return;
                }
                this.names = ExtendedArray.Resize<string>(this.names, i);
                this.count = i;
            }

            /// <summary>
            /// Reads a count, then that many strings, then the flag.
            /// </summary>
            public void Read(System.IO.BinaryReader i, int m)
            {
                this.Resize(ActionTimeline.ReadCount(i, 1));
                for (int n = 0; n != this.count; ++n)
                {
                    this.names[n] = i.ReadString();
                }
                this.IsFlagged = i.ReadBoolean();
            }

            public string[] GetNames() { return this.names; }

            public int GetCount() { return this.count; }
        }
        /// <summary>
        /// For one game mode, holds a list of items for each track, where each item is a ClipTable
        /// paired with the NameList at the same index, plus the currently selected item per track
        /// (-1 when none is selected).
        /// </summary>
        public class ModeTrack
        {
            private ActionTimeline.ClipTable[][] clipTables = new ActionTimeline.ClipTable[0][];
            private ActionTimeline.NameList[][] nameLists = new ActionTimeline.NameList[0][];
            private Metadata.GameMode mode;
            private int trackCount;
            private int[] itemCounts = new int[0];
            public int[] CurrentIndices = new int[0];
            /// <summary>
            /// Codes 10, 11 and 12 map to StarNormal, StarLovers and StarTeam; any other code
            /// leaves the mode at enum value 0.
            /// </summary>
            public ModeTrack(int i)
            {
                switch (i)
                {
                    case 10:
                        this.mode = Metadata.GameMode.StarNormal;
                        break;
                    case 11:
                        this.mode = Metadata.GameMode.StarLovers;
                        break;
                    case 12:
                        this.mode = Metadata.GameMode.StarTeam;
                        break;
                }
            }

            /// <summary>
            /// Versions below 1 carry no data. Layout: the track count, then for each track an item
            /// count followed by each item's clip table and name list.
            /// </summary>
            public void Read(System.IO.BinaryReader i, int m)
            {
                if (m < 1)
                {
                    return;
                }
                this.Resize(ActionTimeline.ReadCount(i, 4));
                for (int n = 0; n != this.trackCount; ++n)
                {
                    this.SetItemCount(n, ActionTimeline.ReadCount(i, 4));
                    for(int o = 0; o != this.itemCounts[n]; ++o)
                    {
                        this.clipTables[n][o].Read(i, m);
                        this.nameLists[n][o].Read(i, m);
                    }
                }
            }

            /// <summary>
            /// Resizes the four per-track arrays together; tracks added here get a current index of
            /// -1 until SetItemCount gives them items.
            /// </summary>
            public void Resize(int i)
            {
                if(this.trackCount == i)
                {
                    return;
                }
                this.clipTables = ExtendedArray.Resize<ActionTimeline.ClipTable[]>(this.clipTables, i);
                this.nameLists = ExtendedArray.Resize<ActionTimeline.NameList[]>(this.nameLists, i);
                this.itemCounts = ExtendedArray.Resize<int>(this.itemCounts, i);
                this.CurrentIndices = ExtendedArray.Resize<int>(this.CurrentIndices, i);
                for(int j = this.trackCount;j < i;++j)
                {
                    this.CurrentIndices[j] = -1;
                }
                this.trackCount = i;
            }

            /// <summary>
            /// New item slots get a ClipTable with one column per lane of this mode and an empty
            /// NameList; a track with no selection selects item 0 once it has items. Shrinking only
            /// cuts the arrays and leaves the current index unchanged.
            /// </summary>
            public void SetItemCount(int i, int m)
            {
                if (this.itemCounts[i] == m)
                {
                    return;
                }
                int num = this.GetLaneCount();
                this.clipTables[i] = ExtendedArray.Resize<ActionTimeline.ClipTable>(this.clipTables[i], m);
                this.nameLists[i] = ExtendedArray.Resize<ActionTimeline.NameList>(this.nameLists[i], m);
                for (int j = this.itemCounts[i]; j < m; j++)
                {
                    this.clipTables[i][j] = new ActionTimeline.ClipTable(num);
                    this.nameLists[i][j] = new ActionTimeline.NameList();
                }
                this.itemCounts[i] = m;
                if (this.itemCounts[i] > 0 && this.CurrentIndices[i] < 0)
                {
                    this.CurrentIndices[i] = 0;
                }
            }

            /// <summary>
            /// Returns null for an item index outside the track's items; the track index i must be
            /// valid.
            /// </summary>
            public ActionTimeline.ClipTable GetClipTable(int i, int m)
            {
                if(m < 0 || m >= this.itemCounts[i])
                {
                    return null;
                }
                return this.clipTables[i][m];
            }

            public ActionTimeline.NameList GetNameList(int i, int m)
            {
                if (m < 0 || m >= this.itemCounts[i])
                {
                    return null;
                }
                return this.nameLists[i][m];
            }
            
            public int GetItemCount(int i) { return this.itemCounts[i]; }

            public int GetTrackCount() { return this.clipTables.Length; }

            public Metadata.GameMode GetMode() { return this.mode; }

            /// <summary>
            /// Number of string columns in each clip table: 1, 2 or 3 depending on the mode, and 0
            /// for any mode not listed.
            /// </summary>
            public int GetLaneCount()
            {
                switch (this.mode)
                {
                    case Metadata.GameMode.StarNormal:
                    case Metadata.GameMode.StarTouch:
                        return 1;
                    case Metadata.GameMode.StarLovers:
                    case Metadata.GameMode.StarTouchLovers:
                    case Metadata.GameMode.StarTouchQuestion:
                        return 2;
                    case Metadata.GameMode.StarTeam:
                        return 3;
                }
                return 0;
            }
            /// <summary>
            /// Picks a random item of track i and returns its clip table and name list together, so
            /// both come from the same index. Null entries are logged, not skipped. Both outputs
            /// stay null when i is out of range or the track has no items.
            /// </summary>
            public void GetRandomAnimation(int i, SeededRandom m, out ActionTimeline.ClipTable n, out ActionTimeline.NameList o)
            {
                n = null;
                o = null;
                if (i >= 0 && i < this.clipTables.Length)
                {
                    ActionTimeline.ClipTable[] array = this.clipTables[i];
                    ActionTimeline.NameList[] array2 = this.nameLists[i];
                    if (array != null && array.Length > 0)
                    {
                        for (int j = 0; j < array.Length; j++)
                        {
                            if (array[j] == null)
                            {
                                UnityEngine.Debug.Log("item " + j + " = null in GetRandomAnimation");
                            }
                            if (array2[j] == null)
                            {
                                UnityEngine.Debug.Log("cameraItems " + j + " = null in GetRandomAnimation");
                            }
                        }
                        int num = m.NextInRange(0, array.Length);
                        n = array[num];
                        o = array2[num];
                    }
                }
            }
        }


        /// <summary>
        /// One stretch of the timeline: a beat length that sets its tick span and duration, a clip
        /// chosen from candidate names, and a frame table that maps frame positions to ticks in
        /// 96-tick steps.
        /// </summary>
        public class Segment : ActionCue
        {
            private const int DeltaLevelCount = 6;

            /// <summary>
            /// 片段播放的节拍数
            /// </summary>
            private int actionBeat;

            /// <summary>
            /// Level offsets read by Load; Rebuild adds entry i - 1 to level i to choose the clip
            /// stream.
            /// </summary>
            public int[] deltaNoteLevels = new int[DeltaLevelCount];

            /// <summary>
            /// 曲目片段名称
            /// </summary>
            private string[] clipNames = new string[1];

            /// <summary>
            /// Total frames of all earlier segments, filled in by Rebuild.
            /// </summary>
            public int cumulativeFrames;

            /// <summary>
            /// Frame count of the segment's clip, set by LoadSegment; a value of 0 makes
            /// ConvertTicks fall back to the music tempo.
            /// </summary>
            public int frame;

            /// <summary>
            /// Frames in each 96-tick step; levelStarts holds the frame at which each step begins.
            /// </summary>
            public int[] levelDeltas;
            
            public int[] levelStarts;

            /// <summary>
            /// 曲目片段名称
            /// </summary>
            private string clipName;
            
            /// <summary>
            /// 片段索引
            /// </summary>
            private int group;
            
            private int startTick;

            private float duration;

            private float startTime;
            
            public float speed = 1f;

            /// <summary>
            /// Segment 0 starts at InitialOffset ticks; each later segment gets its start from the
            /// SetActionBeat of the segment before it.
            /// </summary>
            public Segment(int i)
            {
                this.SetGroup(i);
                if (this.GetGroup() == 0)
                {
                    this.SetStartTick(ActionTimeline.InitialOffset);
                    this.SetStartTime(ActionTimeline.InitialTime());
                }
            }

            /// <summary>
            /// Converts a frame position to ticks: it finds the last step that starts at or before
            /// the frame, then adds the fraction through that step. Example: deltas 40 and 80 give
            /// starts 0 and 40; frame 60 lies in step 1 at (60 - 40) / 80 = 0.25, so 1.25 × 96 =
            /// 120 ticks. Returns 0 before LoadSegment has run.
            /// </summary>
            public float ToTicks(float i)
            {
                if (this.levelStarts == null) return 0f;
                int num = Array.BinarySearch(this.levelStarts, (int)i);
                if (num < 0)
                {
                    num = ~num - 1;
                }
                float num2 = (i - this.levelStarts[num]) / this.levelDeltas[num];
                float num3 = (num + num2) * 96f;
                return num3;
            }

            /// <summary>
            /// Converts ticks to a frame position, the inverse of ToTicks: 120 ticks is 1.25 steps,
            /// so with the example above 40 + 0.25 × 80 = 60 frames. Ticks past the last step
            /// extend it using the last step's delta.
            /// </summary>
            public float ToBeats(float i)
            {
                if (this.levelStarts == null) return 0f;
                float num = i / 96f;
                int num2 = Math.Min((int)num, this.levelStarts.Length - 1);
                float num3 = this.levelStarts[num2] + (num - num2) * this.levelDeltas[num2];
                return num3;
            }
            
            /// <summary>
            /// Reads the candidate clip names and, when there is at least one, picks one with the
            /// shared generator; when there are none, the previously chosen name stays.
            /// </summary>
            public void Read(System.IO.BinaryReader i, SeededRandom m)
            {
                int clipNamesLength = ActionTimeline.ReadCount(i, 1);
                this.clipNames = ExtendedArray.Resize<string>(this.clipNames, clipNamesLength);
                for (int csum = 0; csum != clipNamesLength; ++csum)
                {
                    clipNames[csum] = i.ReadString();
                }
                if (clipNamesLength > 0)
                {
                    int sectorCode = m.NextInRange(0, clipNamesLength);
                    this.SetClipName(this.clipNames[sectorCode]);
                }
            }

            public int GetActionBeat() { return this.actionBeat; }

            /// <summary>
            /// Lengths below 1 become 1, so a fresh segment (beat 0) always updates. The new length
            /// is actionBeat × 96 ticks; its seconds become the duration, and each later segment is
            /// placed at its predecessor's start plus this length, with later calls correcting the
            /// segments further on. Example: segment 0 at -96 with 4 beats (384 ticks) puts segment
            /// 1 at 288. The loop walks Instance's array from this segment's group, so the segment
            /// is expected to sit there at that index.
            /// </summary>
            public void SetActionBeat(int i)
            {
                int num = Math.Max(1, i);
                if (this.actionBeat == num)
                {
                    return;
                }
                this.actionBeat = num;
                int num2 = this.actionBeat * 96;
                MusicPlayback tUtils = DanceDirector.GetInstance().GetMusic();
                this.SetDuration(tUtils.GetSecondsForTicks(num2));
                ActionTimeline instance = ActionTimeline.Instance;
                ActionTimeline.Segment[] array = instance.GetSegments();
                for (int j = this.GetGroup() + 1; j < array.Length; j++)
                {
                    ActionTimeline.Segment hH = array[j];
                    int num3 = array[j - 1].GetStartTick() + num2;
                    hH.SetStartTick(num3);
                    hH.SetStartTime(tUtils.GetSecondsForTicks(num3));
                }
            }

            /// <summary>
            /// The interval's end is the start tick plus action beat × 96.
            /// </summary>
            public override string ToString()
            {
                return string.Format("CurrentClipName={0}, interval=[{1}, {2}], ActionBeat={3}, DeltaNoteLevels={4}, Frame={5}", new object[]
				{
					this.GetClipName(),
					this.GetStartTick().ToString(),
					this.GetStartTick() + this.GetActionBeat() * 96,
					this.GetActionBeat().ToString(),
					ExtendedString.Join<int>("-", this.deltaNoteLevels),
					this.frame.ToString()
				});
            }

            public string GetClipName() { return this.clipName; }

            private void SetClipName(string i) { this.clipName = i; }

            public int GetGroup() { return this.group; }

            private void SetGroup(int i) { this.group = i; }

            public int GetStartTick() { return this.startTick; }

            private void SetStartTick(int i) { this.startTick = i; }

            public float GetDuration() { return this.duration; }

            private void SetDuration(float i) { this.duration = i; }

            public float GetStartTime() { return this.startTime; }

            private void SetStartTime(float i) { this.startTime = i; }
        }
    }
}
