/*
 * Drives a six-lane note chart during a dance round. On start it reads tempo and judge windows,
 * splits the shared timeline into note tracks and other groups, strips notes that fall inside
 * show-time spans, assigns tap, swipe and flick roles to the lanes, pairs notes across lanes and
 * merges every note into one sorted main track. That track is then cut into sections between show
 * times, and section triggers fire round, countdown and all-combo events as the music beat passes
 * section edges. Outside touch rules, a seeded dynamic-note template may regroup on-beat notes in
 * chosen sections. Each running frame, HandleCommand updates clip sync, the other groups and the
 * triggers, then updates the lanes in an order picked from their next note positions.
 */
using ActivityControllers;
using App.Layout;
using DanceGame;
using Gameplay;
using ListItems;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Activities
{
    /// <summary>
    /// Nested triggers and SetFullSongMode reach the running processor through the static
    /// GetInstance. That method casts the base class instance with as, so they get null when that
    /// instance is some other processor type.
    /// </summary>
    internal class NoteProcessor : DanceProcessorBase
    {
        /// <summary>
        /// Names index slots used when CreateSectionTriggers fills sectionTriggers.
        /// </summary>
        enum TrackSlot
        {
            Primary = 0,
            Secondary = 1,
            Tertiary = 2,
            Quaternary = 3
        }

        /// <summary>
        /// Static, so it is shared by every processor instance. It takes effect only in debug
        /// builds, as IsFullSongMode shows, and makes SetupLanes leave the lanes empty.
        /// </summary>
        private static bool fullSongMode = false;
        /// <summary>
        /// Created in the constructor, so PrepareDancers, ReduceToActivePlayer and RemovePlayer can
        /// call ResizeStates on it even if OnStart has not yet run.
        /// </summary>
        public NoteProcessor()
        {
            clipSynchronizer = new ClipSynchronizer();
        }

        /// <summary>
        /// Set by BindPairedPlayer only when GameModeRules.IsLovers holds. While it is null,
        /// GetHeartCenter and GetSongTimer use the local player alone.
        /// </summary>
        private Player pairedPlayer;

        /// <summary>
        /// Kept at 1 or more by SetNoteMultiplier and read back through ActivatePlayers.
        /// </summary>
        private int noteMultiplier = 1;

        private MusicPlayback music;
        /// <summary>
        /// Empty until BuildSections runs. If the main track holds no notes it keeps this empty
        /// array, so FindSectionIndex and the triggers then see no sections.
        /// </summary>
        private NoteProcessor.MarkPair[] sections = new NoteProcessor.MarkPair[0];
        private ElementGroup[] otherGroups;
        private WordGroup showTimeGroup;
        private bool autoHitEnabled;
        private HitResultRecorder judgeEffects;
        /// <summary>
        /// Three slots, all null at first. CreateSectionTriggers fills them, and
        /// UpdateSectionTriggers skips any slot left null.
        /// </summary>
        private NoteProcessor.SectionTrigger[] sectionTriggers = new NoteProcessor.SectionTrigger[] {
    default(NoteProcessor.SectionTrigger),
    default(NoteProcessor.SectionTrigger),
    default(NoteProcessor.SectionTrigger)
};
        private ClipSynchronizer clipSynchronizer;
        /// <summary>
        /// Holds one show time per section, including the sentinel, as set by BuildSections.
        /// </summary>
        private ShowTimeObject[] noteMarks;
        /// <summary>
        /// Captured once when the processor is built. OnStart reads its groups, OnStop disposes
        /// them and IsRunning asks whether it is looping.
        /// </summary>
        private ActionTimeline timeline = ActionTimeline.Instance;
        /// <summary>
        /// The six lanes start as empty tracks, so the lane accessors and ActivateRange work even
        /// when SetupLanes returns early in full-song mode. SetupLanes swaps in the timeline's own
        /// tracks.
        /// </summary>
        private NoteTrack laneOne = new NoteTrack();
        private NoteTrack laneTwo = new NoteTrack();
        private NoteTrack laneThree = new NoteTrack();
        private NoteTrack laneFour = new NoteTrack();
        private NoteTrack laneFive = new NoteTrack();
        private NoteTrack laneSix = new NoteTrack();
        /// <summary>
        /// Next-note positions per lane, plus the earliest of each lane pair: tap from lanes one
        /// and two, swipe from three and four, flick from five and six. int.MaxValue marks a lane
        /// with no current note, so Math.Min ignores it.
        /// </summary>
        private int nextTapTick;
        private int nextLaneOneTick;
        private int nextLaneTwoTick;
        private int nextSwipeTick;
        private int nextLaneThreeTick;
        private int nextLaneFourTick;
        private int nextFlickTick;
        private int nextLaneFiveTick;
        private int nextLaneSixTick;
        /// <summary>
        /// Running count of spawned floating hearts, returned by the int-valued IsFinishedState
        /// declared in this class.
        /// </summary>
        private int heartCount;
        private int chainCount;
        private int progressValue;
        /// <summary>
        /// Ticks that match noteDeltaTime seconds at the current tempo; the delta-time methods set
        /// both.
        /// </summary>
        private int scaledTick;
        /// <summary>
        /// Seconds derived from tempo by the delta-time formulas. ComputeJudgeBounds scales judge
        /// windows by it when a section depends on BPM.
        /// </summary>
        private float noteDeltaTime;
        /// <summary>
        /// Judge windows in ticks, from ComputeJudgeBounds. doubleRightBound uses twice the right
        /// edge.
        /// </summary>
        private int leftJudgeBound;
        private int rightJudgeBound;
        private int doubleRightBound;
        /// <summary>
        /// Earliest of the tap, swipe and flick next ticks, set by InitializeNextTicks and
        /// AdvanceNextTick.
        /// </summary>
        private int nextNoteTick;
        private float currentScale;
        /// <summary>
        /// perfectMode is written only by SetPrepared, and practiceMode only by this class's
        /// SetSingleDancer.
        /// </summary>
        private bool perfectMode;
        private bool practiceMode;

        /// <summary>
        /// Holds every lane's notes merged and ordered by NoteTimingComparer. BuildSections reads
        /// it and OnStop clears it.
        /// </summary>
        private NoteTrack mainTrack;
        private float lastFrameTime;
        private Vector3 lastHeartPosition;
        /// <summary>
        /// Created in OnStart; ResolveOverlaps runs on it after sections are built.
        /// </summary>
        private AerationController effectController;
        /// <summary>
        /// Stored and read only through SetExtraScore and ExtraScore.
        /// </summary>
        private int extraScore;


        /// <summary>
        /// Called from OnStart outside touch rules, after sections exist. It passes the base
        /// class's SetSingleDancer true when the base state already reports a single dancer or only
        /// one dancer is present. Only when the note store holds at least one buff does it apply
        /// the dynamic-note template and the ADD_STAR multiplier.
        /// </summary>
        private void ApplyDynamicNotes()
        {
            base.SetSingleDancer(base.IsSingleDancerState() || base.GetDancers().Length == 1);

            NoteStore noteStore = NoteStore.GetInstance();
            if (noteStore != null && noteStore.GetBuffCount() > 0)
            {
                this.ApplyDynamicNoteTemplate();
                ApplyNoteMultiplierBuff();
            }
        }

        /// <summary>
        /// Uses only the first ADD_STAR buff. Its template's inc_ratio divided by 100, plus 1,
        /// becomes the multiplier, which SetNoteMultiplier raises to at least 1. The log line
        /// prints the stored multiplier through ActivatePlayers.
        /// </summary>
        private void ApplyNoteMultiplierBuff()
        {
            var buffsByKey = NoteStore.GetInstance().buffsByType;
            var buffs = ExtendedIDictionary.Get<BuffKey, List<LANRAREL.Rpcdata.Buff>>(buffsByKey, BuffKey.ADD_STAR);
            if (buffs != null && buffs.Count > 0)
            {
                LANRAREL.Rpcdata.Buff buff = buffs[0];
                Metadata.BuffTemplate buffTemplate = Metadata.Template.GetValue(buff.itemid) as Metadata.BuffTemplate;
                if (buffTemplate != null)
                {
                    this.SetNoteMultiplier(1 + buffTemplate.inc_ratio / 100);
                    DebugLog.Log("DynamicNoteMutiply={0}, item.inc_ratio={1}", ActivatePlayers().ToString(), buffTemplate.inc_ratio.ToString());
                }
            }
        }

        /// <summary>
        /// Refills notes with the on-beat notes of lanes one and two inside a section. Each lane is
        /// scanned from the index FindIndexAfter gives for left and stops at the first note at or
        /// past right. Only positions that are multiples of 96 are kept, so positions 960, 1008 and
        /// 1056 yield 960 and 1056. All of lane one's notes come before lane two's, so the list is
        /// not in position order.
        /// </summary>
        private void CollectBeatNotes(List<AerationNote> notes, int left, int right)
        {
            // Cleared first because ApplyDynamicNoteTemplate reuses one list for every section.
            notes.Clear();

            int first = this.laneOne.FindIndexAfter(left);
            List<ChartObject> children = this.laneOne.Children();
            int count = children.Count;
            for (int index = first; index < count; index++)
            {
                // Each child must be an AerationNote, since the result is used below without a
                // null check.
                AerationNote note = children[index] as AerationNote;
                if ((note.GetPosition() >= right))
                {
                    break;
                }


                if (note.GetPosition() % 96 == 0)
                {
                    notes.Add(note);
                }
            }

            first = this.laneTwo.FindIndexAfter(left);
            children = this.laneTwo.Children();
            count = children.Count;
            for (int index = first; index < count; index++)
            {
                AerationNote note = children[index] as AerationNote;
                if ((note.GetPosition() >= right))
                {
                    break;
                }


                if (note.GetPosition() % 96 == 0)
                {
                    notes.Add(note);
                }
            }
        }



        /// <summary>
        /// Picks a group by walking cumulative probabilities: random is compared with each entry
        /// and reduced by it when larger. With groups of 0.2 and 0.5 and random 0.6, the first test
        /// fails, random becomes 0.4 and the second group is set. If random exceeds the sum of all
        /// entries, the note keeps its group.
        /// </summary>
        private void ApplyNoteGroup(AerationNote note, Metadata.DynamicNoteTemplate template, float random)
        {
            foreach (Metadata.DynamicNoteTemplate.NoteGroupInfo noteGroupInfo in template.note_groups)
            {
                float noteRandom = noteGroupInfo.properbility;
                if (random <= noteRandom)
                {
                    note.SetNoteGroup(noteGroupInfo.group);
                    break;
                }

                random -= noteRandom;
            }
        }



        /// <summary>
        /// Regroups NoteNumber distinct notes picked at random, or every note when NoteNumber is at
        /// least the list's size. Picking is a partial shuffle: each pick draws from the first
        /// index entries, then copies the last of those into the picked slot, so a chosen note
        /// cannot be drawn again as the range shrinks. With 5 notes and NoteNumber 2, the first
        /// draw uses indexes 0 to 4 and the second 0 to 3. The list's contents are altered by this.
        /// </summary>
        private void ChangeNotes(List<AerationNote> enableNotes, int NoteNumber, Metadata.DynamicNoteTemplate template, SeededRandom randomForTimeline, SeededRandom randomForNoteChange)
        {
            int count = enableNotes.Count;

            if (NoteNumber < count)
            {
                for (int z = 0; z < NoteNumber; z++)
                {
                    // index counts the notes still eligible; they occupy slots 0 to index-1.
                    int index = count - z;
                    int rnd = (int)(randomForTimeline.NextValue() % index);
                    var note = enableNotes[rnd];
                    // Moves the last eligible note into the picked slot so the shrinking range
                    // still covers it; the picked note is already held in note.
                    enableNotes[rnd] = enableNotes[index - 1];

                    float random = randomForNoteChange.NextFloat();
                    this.ApplyNoteGroup(note, template, random);
                }
            }
            else
            {
                // No draws from the timeline stream happen on this path, only one draw per note
                // from the note-change stream.
                foreach (AerationNote note in enableNotes)
                {
                    float random = randomForNoteChange.NextFloat();
                    this.ApplyNoteGroup(note, template, random);
                }
            }
        }



        /// <summary>
        /// Regroups notes section by section. For each section it draws a state from trigger_info's
        /// probabilities the same way ApplyNoteGroup draws a group. State 0 leaves the section
        /// alone; any other state is the number of on-beat notes to regroup. With probabilities
        /// 0.5, 0.3 and 0.2, a draw of 0.6 becomes 0.1 after the first entry, which passes the
        /// second test, so state is 1 and one note changes. A draw above the total also leaves
        /// state 0.
        /// </summary>
        private void ApplyDynamicNoteTemplate()
        {
            Metadata.DynamicNoteTemplate template = this.FindDynamicNoteTemplate();
            if (template == null)
            {
                DebugLog.LogError("DynamicNoteTemplate is null");
                return;
            }

            // Section and note picks come from a stream seeded only by the director's revision.
            // The group choice for each note uses a second stream whose seed also adds the local
            // player's id, so for one revision only draws from that second stream differ between
            // players.
            var director = DanceDirector.GetInstance();
            SeededRandom randomForTimeline = new SeededRandom(director.GetRevision());

            var localPlayer = LocalPlayer.GetInstance();
            SeededRandom randomForNoteChange = new SeededRandom((uint)(director.GetRevision() + localPlayer.GetId()));


            //计算出满分加分
            ScoreCalculator.GetScoreCalculator().doubleNoteBonus = template.score_addition;

            // One list reused for every section; CollectBeatNotes clears it each time.
            List<AerationNote> enableNotes = new List<AerationNote>();
            for (int z = 0, length2 = (sections.Length); z < length2; z++)
            {
                NoteProcessor.MarkPair pair = this.sections[z];

                Metadata.DynamicNoteTemplate.TriggerInfo info = template.trigger_info;
                float randomValue = randomForTimeline.NextFloat();
                float[] probabilities = info.properbilities;
                int state = 0;
                for (int index = 0, length3 = (probabilities.Length); index < length3; index++)
                {
                    float rndForInfo = probabilities[index];
                    if (randomValue <= rndForInfo)
                    {
                        state = index;
                        break;
                    }

                    randomValue -= rndForInfo;
                }


                if (state > 0)
                {
                    // The section spans from its left mark's position to its right mark's end.
                    this.CollectBeatNotes(enableNotes, pair.leftMark.GetPosition(), pair.rightMark.GetEnd());
                    this.ChangeNotes(enableNotes, state, template, randomForTimeline, randomForNoteChange);
                }
            }
        }


        /// <summary>
        /// Returns the template of the first non-null config entry whose game_mode is 10. It
        /// returns null when the room state, the config or its item list is missing, or when no
        /// entry matches. The search stops at that first match even if its template id resolves to
        /// nothing, and the caller then logs an error.
        /// </summary>
        private Metadata.DynamicNoteTemplate FindDynamicNoteTemplate()
        {
            var roomState = RoomState.GetInstance();
            var dynamicTemplateConfig = Metadata.Config.Item<Metadata.DynamicNoteLookupConfig>();
            if (roomState != null && dynamicTemplateConfig != null && dynamicTemplateConfig.items != null)
            {
                int gameMode = 10;
                foreach (Metadata.DynamicNoteLookupConfig.NoteTemplateEntry entry in dynamicTemplateConfig.items)
                {
                    if (entry == null)
                    {
                        continue;
                    }

                    if (entry.game_mode != gameMode)
                    {
                        continue;
                    }

                    Metadata.DynamicNoteTemplate template = Metadata.Template.GetValue(entry.id_dynamic_note_template) as Metadata.DynamicNoteTemplate;
                    return (template);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the note multiplier; it stays 1 unless an ADD_STAR buff was applied.
        /// </summary>
        public int ActivatePlayers()
        {
            return this.noteMultiplier;
        }

        /// <summary>
        /// A multiplier of 0 or less becomes 1, so readers can rely on at least 1.
        /// </summary>
        private void SetNoteMultiplier(int multiplier)
        {
            this.noteMultiplier = System.Math.Max(1, multiplier);
        }

        public bool AutoHitEnabled()
        {
            return (this.autoHitEnabled);
        }

        public void SetDanceEnabled(bool enabled)
        {
            this.autoHitEnabled = enabled;
        }



        /// <summary>
        /// Pairs only when GameModeRules reports IsLovers. Otherwise pairedPlayer keeps its
        /// previous value, which is null on a fresh processor.
        /// </summary>
        private void BindPairedPlayer()
        {
            var rules = GameModeRules.GetInstance();
            if (!rules.IsLovers())
            {
                return;
            }

            this.pairedPlayer = FindPairedPlayer();
        }

        /// <summary>
        /// Scans the NoteRegistry's RankPlayer entries for the first one whose a differs from the
        /// local player's id and whose e equals the room's session state as an int. That id is then
        /// looked up in the ItemRegistry. Returns null when no entry matches.
        /// </summary>
        private Player FindPairedPlayer()
        {
            int sessionState = (int)RoomState.GetInstance().GetSessionState();
            LocalPlayer localPlayer = LocalPlayer.GetInstance();
            foreach (RankPlayer rankPlayer in (IEnumerable<RankPlayer>)NoteRegistry.GetInstance())
            {
                if ((rankPlayer.a != localPlayer.GetId()) && (rankPlayer.e == sessionState))
                {
                    var player = ItemRegistry.GetInstance().FindById(rankPlayer.a);
                    return player;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the midpoint of the local and paired players when both transforms exist; for
        /// example, (0,0,0) and (4,2,0) give (2,1,0). Without a partner it returns the local
        /// position, and Vector3.zero when the local transform is missing.
        /// </summary>
        private Vector3 GetHeartCenter()
        {
            LocalPlayer localPlayer = LocalPlayer.GetInstance();
            Transform transform = localPlayer.GetTransform();
            if (null == transform)
            {
                return Vector3.zero;
            }

            Vector3 center = transform.position;
            if ((null != this.pairedPlayer) && (null != this.pairedPlayer.GetTransform()))
            {
                center = (center + this.pairedPlayer.GetTransform().position) * 0.5f;
            }

            return center;
        }

        /// <summary>
        /// Creates count hearts scattered up to 15 units left or right and 5 units up or down of
        /// the local player, 2 units further along z, then adds count to the heart total. When
        /// count is 0 or less, or the local transform is missing, nothing is spawned and the total
        /// is unchanged.
        /// </summary>
        public void SpawnFloatingHearts(int count)
        {
            var localPlayer = LocalPlayer.GetInstance();
            Transform playerTransform = localPlayer.GetTransform();
            if ((playerTransform == null) || (count <= 0))
            {
                return;
            }

            var position = playerTransform.position;
            var resource = MBStarResource.Instance;
            for (int i = 0; i < count; i++)
            {
                float x = UnityEngine.Random.Range(-15f, 15f) + position.x;
                float y = UnityEngine.Random.Range(-5f, 5f) + position.y;
                Vector3 heartPosition = new Vector3(x, y, position.z + 2);
                resource.CreateOneFloatingHeart(heartPosition);
            }

            // IsFinishedState here is the int overload that returns heartCount, so this adds count
            // to the running total.
            this.SetHeartCount(this.IsFinishedState() + count);
        }

        /// <summary>
        /// Hands all spawned hearts to the star resource together with the local transform and the
        /// paired player's transform, which is null when there is no partner.
        /// </summary>
        public void GetSongTimer()
        {
            LocalPlayer localPlayer = LocalPlayer.GetInstance();
            Transform setAvatar = localPlayer.GetTransform();
            Transform keyAvatar = null;
            if (this.pairedPlayer != null)
            {
                keyAvatar = this.pairedPlayer.GetTransform();
            }

            MBStarResource resource_ = MBStarResource.Instance;
            resource_.FireAllHearts(setAvatar, keyAvatar);
        }

        /// <summary>
        /// Returns heartCount. This differs from base.IsFinishedState, which the rest of the class
        /// tests as a bool.
        /// </summary>
        public int IsFinishedState()
        {
            return (this.heartCount);
        }

        private void SetHeartCount(int value)
        {
            this.heartCount = value;
        }




        /// <summary>
        /// Sections must exist before the triggers are made, because each trigger's constructor
        /// starts its point enumerator, which reads Sections() through GetInstance. The Primary
        /// slot always gets the round-step trigger. The countdown and all-combo triggers are added
        /// only while the base state is not finished.
        /// </summary>
        private void CreateSectionTriggers()
        {
            this.BuildSections();

            sectionTriggers[(int)TrackSlot.Primary] = new NoteProcessor.ScoreStepTrigger();
            if (!base.IsFinishedState())
            {
                sectionTriggers[(int)TrackSlot.Secondary] = new NoteProcessor.CountdownTrigger();
                sectionTriggers[(int)TrackSlot.Tertiary] = new NoteProcessor.AllComboTrigger();
            }
        }





        /// <summary>
        /// Cuts the merged main track into sections separated by show times. Starting from the
        /// first note, it finds the next show time after that note and takes the last note before
        /// that show time as the section's right mark. The next section starts at the first note
        /// after the show time ends. A sentinel show time placed past the last note's end ensures
        /// each left note finds a show time, so the final section closes at the last note and the
        /// loop ends when no note follows. noteMarks gets one show time per section, sentinel
        /// included.
        /// </summary>
        private void BuildSections()
        {
            List<ChartObject> marks = this.MainTrack().Children();
            // With no notes, noteMarks becomes empty and sections keeps its previous value.
            if (marks.Count == 0)
            {
                this.SetNoteMarks(new ShowTimeObject[0]);
                DebugLog.LogError("noteMarks.Count = 0");
                return;
            }

            var showTimes = new WordGroup();
            // A fresh group is filled so the sentinel added below never enters the timeline's own
            // show-time group.
            showTimes.Children().AddRange(this.GetShowTimeObjects());
            AerationNote lastNote = marks[marks.Count - 1] as AerationNote;

            List<ChartObject> showTimeChildren = showTimes.Children();
            ShowTimeObject sentinel = new ShowTimeObject();
            // Placed past the last note's end, so no note can follow it.
            sentinel.SetPosition(lastNote.GetEnd() + 19840126);
            sentinel.SetLength(318);
            showTimeChildren.Add(sentinel);

            var pairs = new List<NoteProcessor.MarkPair>();
            var foundMarks = new List<ShowTimeObject>();
            AerationNote note = (marks[0] as AerationNote);
            while (note != null)
            {
                var showTime = showTimes.GetChildAfter(note.GetPosition()) as ShowTimeObject;
                // Looked up from the show time's start, so the right mark is the last note before
                // the break.
                var rightMark = (this.MainTrack().GetChildBefore(((ChartObject)showTime).GetPosition())) as AerationNote;
                pairs.Add(new NoteProcessor.MarkPair
                {
                    leftMark = note,
                    rightMark = rightMark
                });
                foundMarks.Add(showTime);

                // Becomes null after the sentinel, since no note follows it, which ends the loop.
                note = (this.MainTrack().GetChildAfter(((ChartObject)showTime).GetEnd()) as AerationNote);
            }

            this.sections = pairs.ToArray();
            this.SetNoteMarks(foundMarks.ToArray());
        }

        /// <summary>
        /// Returns the index of the last section whose left mark is at or before position. An exact
        /// hit returns its own index; otherwise the complement of the insertion point minus one is
        /// used. With left marks at 0, 1000 and 2000, position 1500 gives insertion point 2 and
        /// index 1, and a position before the first mark gives -1.
        /// </summary>
        public int FindSectionIndex(int position)
        {
            int index = ExtendedBinarySearch.BinarySearch<NoteProcessor.MarkPair>(
                sections, position, pair => pair.leftMark.GetPosition());

            if (index < 0)
            {
                index = ~index - 1;
            }

            return (index);
        }

        /// <summary>
        /// Feeds the current beat to each trigger on every handled frame. It does nothing until
        /// OnStart has set music.
        /// </summary>
        private void UpdateSectionTriggers()
        {
            if (this.music == null)
            {
                return;
            }

            int beat = this.music.GetCurrentBeat();
            foreach (NoteProcessor.SectionTrigger trigger in this.sectionTriggers)
            {
                if (trigger == null)
                {
                    continue;
                }
                trigger.Advance(beat);
            }
        }

        /// <summary>
        /// Writes one line per section, in the form "i. " followed by MarkPair.ToString, to the
        /// debug log.
        /// </summary>
        private void LogSections()
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < this.sections.Length; i++)
            {
                builder.Append(i.ToString());
                builder.Append(". ");

                NoteProcessor.MarkPair pair = this.sections[i];
                builder.Append(pair);
                builder.Append("\n");
            }

            DebugLog.Log(builder.ToString());
        }

        /// <summary>
        /// Returns the field's array itself, so callers share it with the triggers.
        /// </summary>
        public NoteProcessor.MarkPair[] Sections()
        {
            return this.sections;
        }

        public ShowTimeObject[] NoteMarks()
        {
            return this.noteMarks;
        }

        private void SetNoteMarks(ShowTimeObject[] marks)
        {
            this.noteMarks = marks;
        }

        /// <summary>
        /// Incremented by ScoreStepTrigger as each section start is approached.
        /// </summary>
        public int ChainCount()
        {
            return this.chainCount;
        }

        private void SetChainCount(int value)
        {
            this.chainCount = value;
        }

        /// <summary>
        /// Holds the beat at which the latest countdown trigger fired.
        /// </summary>
        public int ProgressValue()
        {
            return this.progressValue;
        }

        private void SetProgressValue(int value)
        {
            this.progressValue = value;
        }




        /// <summary>
        /// Skips base preparation entirely while a tutorial is active. Otherwise clip states are
        /// resized after the base adjusts dancers, the same order ReduceToActivePlayer and
        /// RemovePlayer follow.
        /// </summary>
        public override void PrepareDancers()
        {
            if (TutorialManager.Instance().HasTutorial())
            {
                return;
            }


            base.PrepareDancers();
            this.clipSynchronizer.ResizeStates();
        }

        public override void ReduceToActivePlayer()
        {
            base.ReduceToActivePlayer();
            this.clipSynchronizer.ResizeStates();
        }

        public override void RemovePlayer(long playerId)
        {
            base.RemovePlayer(playerId);
            this.clipSynchronizer.ResizeStates();
        }

        /// <summary>
        /// Shows the star logo under plain or lovers rules; any other rule set changes nothing
        /// here.
        /// </summary>
        public override void Begin()
        {
            var rules = GameModeRules.GetInstance();
            if (rules.IsPlain())
            {
                PlayRoomController playRoom = UIControllerProvider.GetPlayRoom();
                playRoom.SetStarLogo(true);
            }
            else if (rules.IsLovers())
            {
                PlayRoomController playRoom = UIControllerProvider.GetPlayRoom();
                playRoom.SetStarLogo(true);
            }
        }

        /// <summary>
        /// Shows chapter info when the room reports an active game, and music info otherwise.
        /// </summary>
        public override void Finish()
        {
            if (RoomState.GetInstance().IsActiveGame())
            {
                PlayRoomController playRoom = UIControllerProvider.GetPlayRoom();
                playRoom.SetChapterInfo(true);
            }
            else
            {
                PlayRoomController playRoom = UIControllerProvider.GetPlayRoom();
                playRoom.SetMusicInfo(true);
            }
        }

        /// <summary>
        /// The order of steps matters here. Practice mode is set before ComputeTouchDeltaTime reads
        /// it, and delta time is computed before ComputeJudgeBounds scales by it. Show-time notes
        /// are removed before the lanes are set up, lanes are merged into the main track before
        /// CreateSectionTriggers builds sections from it, and sections exist before dynamic notes
        /// are applied per section.
        /// </summary>
        protected override void OnStart()
        {
            this.music = MusicPlayback.GetCurrent();

            // A new, empty main track on each start; SetupLanes fills it.
            this.SetMainTrack(new NoteTrack());

            this.LoadProcessorConfig();
            // The flag written here is practiceMode, which ComputeTouchDeltaTime reads next.
            this.SetSingleDancer(RoomState.GetInstance().IsResultPhase());
            if (GameModeRules.GetInstance().IsTouch())
            {
                this.ComputeTouchDeltaTime();
            }
            else
            {
                this.ComputeStandardDeltaTime();
            }

            ComputeJudgeBounds();

            this.BindPairedPlayer();

            List<NoteTrack> noteTracks = new List<NoteTrack>();
            List<ElementGroup> groups = new List<ElementGroup>();
            // Groups of kind h become the note lanes, in timeline order. Every other group is kept
            // in otherGroups and updated by HandleCommand each frame.
            foreach (ElementGroup group in this.timeline)
            {
                if (group.Kind() == TrackType.h)
                {
                    noteTracks.Add((NoteTrack)group);
                }
                else
                {
                    groups.Add(group);
                }
            }

            var lanes = noteTracks.ToArray();
            this.otherGroups = groups.ToArray();

            // Only the first group of kind j is kept as the show-time source.
            foreach (ElementGroup group in this.timeline)
            {
                if (group.Kind() == TrackType.j)
                {
                    this.showTimeGroup = (WordGroup)group;
                    break;
                }
            }

            this.SetEffectController(AerationController.Create());

            // SetupLanes indexes lanes 0 to 5, so outside full-song mode the timeline must carry
            // at least six note tracks.
            this.RemoveShowTimeNotes(lanes);
            this.SetupLanes(lanes);

            // Reads each lane's current note, so it must follow SetupLanes to see the real lanes.
            InitializeNextTicks();

            this.clipSynchronizer.Initialize();

            this.laneOne.ApplySpeedChanges();
            this.laneTwo.ApplySpeedChanges();
            this.laneThree.ApplySpeedChanges();
            this.laneFour.ApplySpeedChanges();
            this.laneFive.ApplySpeedChanges();
            this.laneSix.ApplySpeedChanges();

            CreateSectionTriggers();

            this.EffectController().ResolveOverlaps();

            // Touch rules skip dynamic notes, so the multiplier stays 1 there.
            if (!GameModeRules.GetInstance().IsTouch())
            {
                ApplyDynamicNotes();
            }

            // judgeEffects exists only when the network is available; without it, JudgeNote
            // returns Miss.
            if (DanceNetMessages.IsNetworkAvailable())
            {
                this.judgeEffects = new HitResultRecorder();
            }

            var localPlayer = LocalPlayer.GetInstance();
            if (null != localPlayer.GetTransform())
            {
                this.SetLastHeartPosition(localPlayer.GetTransform().position);
            }

            var playRoom = UIControllerProvider.GetPlayRoom();
            playRoom.InitMaxRound();


            // Runs only in practice mode, and only when the dismiss UI instance exists.
            if ((null != UIPlayRoomDismiss.Instance) && IsPracticeMode())
            {
                UIPlayRoomDismiss.Instance.CreateMissToCoolHeart();
            }
        }

        /// <summary>
        /// Assigns the timeline tracks to lanes. Lanes one and two are tap lanes; three and four
        /// are swipe lanes whose play mode comes from each note's direction; five and six are flick
        /// lanes. Each note of lanes two, four and six is looked up in its partner lane (one, three
        /// or five), and on a match the two notes are paused and set as each other's parent.
        /// Finally all notes are merged into the main track and sorted. Full-song mode returns
        /// first, leaving the default empty lanes and main track.
        /// </summary>
        private void SetupLanes(NoteTrack[] lanes)
        {
            if (IsFullSongMode())
            {
                return;
            }

            this.laneOne = lanes[0];
            foreach (AerationNote item in this.laneOne)
            {
                item.ControllerType(NoteController.ControllerType.Tap);
                item.Initialize(item.Data(), null);
            }

            this.laneTwo = lanes[1];
            foreach (AerationNote item in this.laneTwo)
            {
                item.ControllerType(NoteController.ControllerType.Tap);
                item.Initialize(item.Data(), null);

                item.SetPosition(1);
                // Binary search over the partner lane's positions; a non-negative result is an
                // exact match.
                int index = ExtendedBinarySearch.BinarySearch<ChartObject>(this.laneOne.Children(), item.GetPosition(), (size) => size.GetPosition());
                if (index >= 0)
                {
                    AerationNote partner = (this.laneOne.Children()[index] as AerationNote);
                    item.IsPaused(true);
                    item.Parent(partner);

                    partner.IsPaused(true);
                    partner.Parent(item);
                }
            }

            this.laneThree = lanes[2];
            foreach (AerationNote item in this.laneThree)
            {
                item.ControllerType(NoteController.ControllerType.Swipe);

                // Swipe notes with neither of these two directions get no initialize call here.
                if (item.Data().GetDirection() == PositionMarker.Direction.Option8)
                {
                    item.InitializeWithMode(NoteController.PlayMode2.Default, item.Data());
                }
                else if (item.Data().GetDirection() == PositionMarker.Direction.Option2)
                {
                    item.InitializeWithMode(NoteController.PlayMode2.Auto, item.Data());
                }
            }

            this.laneFour = lanes[3];
            foreach (AerationNote item in this.laneFour)
            {
                item.ControllerType(NoteController.ControllerType.Swipe);

                if (item.Data().GetDirection() == PositionMarker.Direction.Option8)
                {
                    item.InitializeWithMode(NoteController.PlayMode2.Manual, item.Data());
                }
                else if (item.Data().GetDirection() == PositionMarker.Direction.Option2)
                {
                    item.InitializeWithMode(NoteController.PlayMode2.Replay, item.Data());
                }

                item.SetPosition(1);
                int index = ExtendedBinarySearch.BinarySearch<ChartObject>(this.laneThree.Children(), item.GetPosition(), (size) => size.GetPosition());
                if (index >= 0)
                {
                    AerationNote partner = (this.laneThree.Children()[index] as AerationNote);
                    item.IsPaused(true);
                    item.Parent(partner);

                    partner.IsPaused(true);
                    partner.Parent(item);
                }
            }

            this.laneFive = lanes[4];
            foreach (AerationNote item in this.laneFive)
            {
                item.ControllerType(NoteController.ControllerType.Flick);
                item.Initialize(item.Data(), null);
            }

            this.laneSix = lanes[5];
            foreach (AerationNote item in this.laneSix)
            {
                item.ControllerType(NoteController.ControllerType.Flick);
                item.Initialize(item.Data(), null);

                item.SetPosition(1);
                int index = ExtendedBinarySearch.BinarySearch<ChartObject>(this.laneFive.Children(), item.GetPosition(), (size) => size.GetPosition());
                if (index >= 0)
                {
                    AerationNote partner = (this.laneFive.Children()[index] as AerationNote);
                    item.IsPaused(true);
                    item.Parent(partner);

                    partner.IsPaused(true);
                    partner.Parent(item);
                }
            }

            // The main track receives the same note objects as the lanes, so a note lives in both
            // its lane and the main track.
            NoteTimingComparer comparer = new NoteTimingComparer();

            List<ChartObject> allNotes = new List<ChartObject>();
            allNotes.AddRange(this.laneOne.Children());
            allNotes.AddRange(this.laneTwo.Children());
            allNotes.AddRange(this.laneThree.Children());
            allNotes.AddRange(this.laneFour.Children());
            allNotes.AddRange(this.laneFive.Children());
            allNotes.AddRange(this.laneSix.Children());

            allNotes.Sort(comparer);
            this.MainTrack().Children().AddRange(allNotes);
        }

        /// <summary>
        /// Deletes from every lane the notes whose position falls in a show time's half-open span.
        /// A show time at 1920 with length 384 removes notes from 1920 through 2303; a note at 2304
        /// stays.
        /// </summary>
        private void RemoveShowTimeNotes(NoteTrack[] lanes)
        {
            foreach (ChartObject showTime in this.GetShowTimeObjects())
            {
                int left = showTime.GetPosition();
                int right = showTime.GetPosition() + showTime.GetLength();

                ExtendedEnumerable.ForEach(lanes, delegate (NoteTrack track)
                {
                    track.Children().RemoveAll(delegate (ChartObject item)
                    {
                        return item.GetPosition() >= left && item.GetPosition() < right;
                    });
                });
            }
        }







        /// <summary>
        /// Sets each lane's next tick to its current note's position, or int.MaxValue when it has
        /// none, then takes the per-type minimums and the overall nextNoteTick. With lane one at
        /// 480, lane three at 240 and all others empty, tap is 480, swipe is 240, flick is
        /// int.MaxValue and nextNoteTick is 240.
        /// </summary>
        private void InitializeNextTicks()
        {
            this.nextLaneOneTick = int.MaxValue;
            ChartObject tapNote = this.laneOne.Current();
            if (tapNote != null)
            {
                this.nextLaneOneTick = tapNote.GetPosition();
            }

            this.nextLaneTwoTick = int.MaxValue;
            tapNote = this.laneTwo.Current();
            if (tapNote != null)
            {
                this.nextLaneTwoTick = tapNote.GetPosition();
            }

            this.nextTapTick = System.Math.Min(this.nextLaneOneTick, this.nextLaneTwoTick);

            this.nextLaneThreeTick = int.MaxValue;
            ChartObject swipeNote = this.laneThree.Current();
            if (swipeNote != null)
            {
                this.nextLaneThreeTick = swipeNote.GetPosition();
            }

            this.nextLaneFourTick = int.MaxValue;
            swipeNote = this.laneFour.Current();
            if (swipeNote != null)
            {
                this.nextLaneFourTick = swipeNote.GetPosition();
            }

            this.nextSwipeTick = System.Math.Min(this.nextLaneThreeTick, this.nextLaneFourTick);

            this.nextLaneFiveTick = int.MaxValue;
            ChartObject flickNote = this.laneFive.Current();
            if (flickNote != null)
            {
                this.nextLaneFiveTick = flickNote.GetPosition();
            }

            this.nextLaneSixTick = int.MaxValue;
            flickNote = this.laneSix.Current();
            if (flickNote != null)
            {
                this.nextLaneSixTick = flickNote.GetPosition();
            }

            this.nextFlickTick = System.Math.Min(this.nextLaneFiveTick, this.nextLaneSixTick);

            this.SetNextNoteTick(System.Math.Min(this.nextTapTick, this.nextSwipeTick));
            this.SetNextNoteTick(System.Math.Min(this.NextNoteTick(), this.nextFlickTick));
        }


        /// <summary>
        /// Per-frame version of InitializeNextTicks. It refreshes all six lane ticks and the tap
        /// and flick minimums, but leaves nextSwipeTick and nextNoteTick as they were.
        /// HandleCommand uses only the per-lane values.
        /// </summary>
        private void RefreshNextTicks()
        {
            this.nextLaneOneTick = int.MaxValue;
            ChartObject tapNote = this.laneOne.Current();
            if (tapNote != null)
            {
                this.nextLaneOneTick = tapNote.GetPosition();
            }

            this.nextLaneTwoTick = int.MaxValue;
            tapNote = this.laneTwo.Current();
            if (tapNote != null)
            {
                this.nextLaneTwoTick = tapNote.GetPosition();
            }

            this.nextTapTick = System.Math.Min(this.nextLaneOneTick, this.nextLaneTwoTick);

            this.nextLaneThreeTick = int.MaxValue;
            ChartObject swipeNote = this.laneThree.Current();
            if (swipeNote != null)
            {
                this.nextLaneThreeTick = swipeNote.GetPosition();
            }

            this.nextLaneFourTick = int.MaxValue;
            swipeNote = this.laneFour.Current();
            if (swipeNote != null)
            {
                this.nextLaneFourTick = swipeNote.GetPosition();
            }

            this.nextLaneFiveTick = int.MaxValue;
            ChartObject flickNote = this.laneFive.Current();
            if (flickNote != null)
            {
                this.nextLaneFiveTick = flickNote.GetPosition();
            }

            this.nextLaneSixTick = int.MaxValue;
            flickNote = this.laneSix.Current();
            if (flickNote != null)
            {
                this.nextLaneSixTick = flickNote.GetPosition();
            }

            this.nextFlickTick = System.Math.Min(this.nextLaneFiveTick, this.nextLaneSixTick);
        }


        /// <summary>
        /// Runs only for status d. Clip sync, plain groups and section triggers update on every
        /// such frame. Input and lanes update only while the base state is not finished and the
        /// room kind is not PlayerRole.a.
        /// </summary>
        protected override void HandleCommand(DanceStatus status)
        {
            if (status != DanceStatus.d)
            {
                return;
            }

            this.clipSynchronizer.Tick();
            foreach (ElementGroup group in this.otherGroups)
            {
                group.Update();
            }

            this.UpdateSectionTriggers();

            if (!base.IsFinishedState() && RoomState.GetInstance().GetRoomKind() != PlayerRole.a)
            {
                RefreshNextTicks();
                
                // A swipe lane goes first when its next note is at or before both the tap and the
                // flick note on its side, so ties favour swipe. Lane three at 480, lane one at 480
                // and lane five at 960 give true.
                bool leftSwipeFirst = this.nextLaneThreeTick <= System.Math.Min(this.nextLaneOneTick, this.nextLaneFiveTick);
                bool rightSwipeFirst = this.nextLaneFourTick <= System.Math.Min(this.nextLaneTwoTick, this.nextLaneSixTick);
                NoteController.PollInput(leftSwipeFirst, rightSwipeFirst);

                // Flick goes before tap on a side when the flick note is at or before the tap
                // note; two empty lanes, both int.MaxValue, also give true.
                bool leftFlickFirst = this.nextLaneFiveTick <= this.nextLaneOneTick;
                bool rightFlickFirst = this.nextLaneSixTick <= this.nextLaneTwoTick;
                UpdateLanes(leftSwipeFirst, leftFlickFirst, rightSwipeFirst, rightFlickFirst);

                if (this.judgeEffects != null)
                {
                    this.judgeEffects.Flush();
                }
            }
        }

        private void UpdateLanes(bool leftSwipeFirst, bool leftFlickFirst, bool rightSwipeFirst, bool rightFlickFirst)
        {
            UpdateLeftLanes(leftSwipeFirst, leftFlickFirst);
            UpdateRightLanes(rightSwipeFirst, rightFlickFirst);
        }

        /// <summary>
        /// Lane three is updated either first or last on its side. Between lanes five and one, the
        /// flick lane goes first when flickFirst is set. With both flags true the order is three,
        /// five, one; with both false it is one, five, three.
        /// </summary>
        private void UpdateLeftLanes(bool swipeFirst, bool flickFirst)
        {
            if (swipeFirst)
            {
                this.laneThree.Update();
                if (flickFirst)
                {
                    this.laneFive.Update();
                    this.laneOne.Update();
                }
                else
                {
                    this.laneOne.Update();
                    this.laneFive.Update();
                }
            }
            else
            {
                if (flickFirst)
                {
                    this.laneFive.Update();
                    this.laneOne.Update();
                }
                else
                {
                    this.laneOne.Update();
                    this.laneFive.Update();
                }

                this.laneThree.Update();
            }
        }

        /// <summary>
        /// Mirror of UpdateLeftLanes, using lanes four, six and two.
        /// </summary>
        private void UpdateRightLanes(bool swipeFirst, bool flickFirst)
        {
            if (swipeFirst)
            {
                this.laneFour.Update();
                if (flickFirst)
                {
                    this.laneSix.Update();
                    this.laneTwo.Update();
                }
                else
                {
                    this.laneTwo.Update();
                    this.laneSix.Update();
                }
            }
            else
            {
                if (flickFirst)
                {
                    this.laneSix.Update();
                    this.laneTwo.Update();
                }
                else
                {
                    this.laneTwo.Update();
                    this.laneSix.Update();
                }

                this.laneFour.Update();
            }
        }

        /// <summary>
        /// Disposes every timeline group, lanes included, and empties the main track; the lane
        /// fields keep their references.
        /// </summary>
        protected override void OnStop()
        {
            foreach (ElementGroup item in this.timeline)
            {
                item.Dispose();
            }

            this.MainTrack().Children().Clear();
        }

        /// <summary>
        /// Maps tempo to a note time in seconds. Below 120 it rises linearly from 0.75 toward 2.0
        /// as tempo falls toward 0; at 120 or above it falls from 0.75 toward 0.5. Tempo 60 gives
        /// 1.375, 120 gives 0.75 and 240 gives 0.625. In the result phase the time is divided by
        /// the speed buff's effect, and scaledTick is that time converted to ticks.
        /// </summary>
        private void ComputeStandardDeltaTime()
        {
            float tempo = this.music.GetTempo();
            if (tempo < 120f)
            {
                this.SetNoteDeltaTime(1.25f * (120 - tempo) / 120f + 0.75f);
            }
            else
            {
                this.SetNoteDeltaTime(0.25f * (120 / tempo) + 0.5f);
            }

            if (RoomState.GetInstance().IsResultPhase())
            {
                float mul = BuffManager.GetInstance().GetEffectOfType(Metadata.BuffSetTemplate.Type.Speed);
                this.SetNoteDeltaTime(this.NoteDeltaTime() / mul);
            }

            this.SetScaledTick((int)(this.music.GetTicksForSeconds(this.NoteDeltaTime())));
        }

        /// <summary>
        /// Touch version with shorter times: tempo 60 gives 0.9, 120 gives 0.6 and 240 gives 0.45.
        /// It divides by the speed buff when practiceMode is set, which OnStart takes from the same
        /// IsResultPhase check the standard version uses.
        /// </summary>
        private void ComputeTouchDeltaTime()
        {
            float tempo = this.music.GetTempo();
            if (tempo < 120f)
            {
                this.SetNoteDeltaTime(0.6f * (120 - tempo) / 120f + 0.6f);
            }
            else
            {
                this.SetNoteDeltaTime(0.3f * (120 / tempo) + 0.3f);
            }

            if (IsPracticeMode())
            {
                float mul = BuffManager.GetInstance().GetEffectOfType(Metadata.BuffSetTemplate.Type.Speed);
                DebugLog.Log("*********ShowNoteDeltaTime : {0}/{1} = {2}*********", this.NoteDeltaTime(), mul, this.NoteDeltaTime() / mul);
                this.SetNoteDeltaTime(this.NoteDeltaTime() / mul);
            }

            this.SetScaledTick((int)(this.music.GetTicksForSeconds(this.NoteDeltaTime())));
        }

        /// <summary>
        /// Reads the base note scale and the long-note fade-out time from the processor config.
        /// </summary>
        private void LoadProcessorConfig()
        {
            var config = Metadata.Config.Item<Metadata.StarDanceProcessorConfig>();
            this.SetCurrentScale(config.NoteBaseScale);
            this.SetLastFrameTime(config.LongNoteAudioFadeOutTime);
        }




        /// <summary>
        /// Uses only the last judge section. Its left and right edges are seconds, scaled by
        /// noteDeltaTime when isDependOnBpm is set, then converted to ticks; the doubled bound uses
        /// twice the right edge. With right 0.1 and a delta of 0.75, the right window covers 0.075
        /// s and the doubled one 0.15 s. When the dancer is missing or there are no sections, the
        /// bounds keep their previous values.
        /// </summary>
        private void ComputeJudgeBounds()
        {
            StarPlayer dancer = StarPlayer.Instance();
            if (dancer == null)
            {
                if (!base.IsFinishedState())
                {
                    DebugLog.LogError("danceHost is null");
                }
                return;
            }

            Metadata.JudgeSection[] judgeSections = dancer.JudgeSections();
            if (judgeSections == null || judgeSections.Length == 0)
            {
                DebugLog.LogError("judgeSections is null or Length== 0");
                return;
            }

            Metadata.JudgeSection section = judgeSections[judgeSections.Length - 1];
            float mul = 1;
            if (section.isDependOnBpm)
            {
                mul = this.NoteDeltaTime();
            }

            // base.GetSongTimer is the base class method, not the void GetSongTimer declared in
            // this class.
            SetLeftJudgeBound((int)(base.GetSongTimer().GetTicksForSeconds(section.left * mul)));
            SetRightJudgeBound((int)(base.GetSongTimer().GetTicksForSeconds(section.right * mul)));

            this.SetDoubleRightBound((int)(base.GetSongTimer().GetTicksForSeconds(section.right * mul * 2)));
        }




        /// <summary>
        /// Returns Miss without judging when there is no dancer or no judgeEffects. Otherwise the
        /// dancer judges the info and counts the mapped grade, and in perfect mode any non-miss
        /// result is returned as Perfect, though the dancer has already counted the original grade.
        /// The hit is recorded for the lane whatever the grade.
        /// </summary>
        public JudgeType JudgeNote(int lane, NoteController.JudgeInfo info)
        {
            JudgeType judge = JudgeType.Miss;
            var dancer = StarPlayer.Instance();
            if ((dancer != null) && (this.judgeEffects != null))
            {
                dancer.ApplyNoteJudge(info);
                judge = JudgeMapper.ToJudgeType(dancer.GetJudgeGrade());
                dancer.CountJudge(judge);

                if (this.IsPerfectMode() && judge != JudgeType.Miss)
                {
                    judge = JudgeType.Perfect;
                }

                this.judgeEffects.RecordHit(lane, info.Note);
            }

            return (judge);
        }

        /// <summary>
        /// Moves one type's next tick to this note's position: long notes set the flick tick,
        /// swipe-bound notes the swipe tick and all others the tap tick. nextNoteTick becomes the
        /// minimum of the three.
        /// </summary>
        public void AdvanceNextTick(AerationNote note)
        {
            if (!note.IsLong())
            {
                if (note.IsSwipeBound())
                {
                    this.nextSwipeTick = note.GetPosition();
                }
                else
                {
                    this.nextTapTick = note.GetPosition();
                }
            }
            else
            {
                this.nextFlickTick = note.GetPosition();
            }

            this.SetNextNoteTick(System.Math.Min(this.nextTapTick, this.nextFlickTick));
            this.SetNextNoteTick(System.Math.Min(this.NextNoteTick(), this.nextSwipeTick));
        }

        /// <summary>
        /// Marks notes in every lane as active, from the FindIndexAfter index for start up to, but
        /// not including, the first note at or past end.
        /// </summary>
        public void ActivateRange(int start, int end)
        {
            this.ActivateRange(this.laneOne, start, end);
            this.ActivateRange(this.laneTwo, start, end);
            this.ActivateRange(this.laneThree, start, end);
            this.ActivateRange(this.laneFour, start, end);
            this.ActivateRange(this.laneFive, start, end);
            this.ActivateRange(this.laneSix, start, end);
        }

        private void ActivateRange(NoteTrack track, int start, int end)
        {
            if (track == null)
            {
                return;
            }

            int first = track.FindIndexAfter(start);
            List<ChartObject> children = track.Children();
            int count = children.Count;
            for (int index = first; index < count; index++)
            {
                // Each child must be an AerationNote, since the result is used without a null
                // check.
                AerationNote note = children[index] as AerationNote;
                if (note.GetPosition() >= end)
                {
                    break;
                }
                note.IsActive(true);
            }
        }
        /// <summary>
        /// Lazy iterator that yields nothing without a show-time group and skips children that are
        /// not ShowTimeObject. Each enumeration walks the group again.
        /// </summary>
        public IEnumerable<ChartObject> GetShowTimeObjects()
        {
            if (this.showTimeGroup == null)
            {
                yield break;
            }

            foreach (ChartObject item in this.showTimeGroup)
            {
                ShowTimeObject showTime = item as ShowTimeObject;
                if (showTime != null)
                {
                    yield return showTime;
                }
            }
        }

        /// <summary>
        /// Always false in non-debug builds, whatever the static flag holds.
        /// </summary>
        public static bool IsFullSongMode()
        {
            return (UnityEngine.Debug.isDebugBuild && NoteProcessor.fullSongMode);
        }

        /// <summary>
        /// Turning the mode on also disposes and clears the running processor's main-track notes
        /// and clears all six lanes. Because the main track holds the same note objects as the
        /// lanes, each note is disposed once, through the main track. Turning the mode off only
        /// resets the flag.
        /// </summary>
        public static void SetFullSongMode(bool enabled)
        {
            NoteProcessor.fullSongMode = enabled;

            if (NoteProcessor.fullSongMode)
            {
                NoteProcessor processor = NoteProcessor.GetInstance();
                if (processor != null)
                {
                    processor.MainTrack().Children().ForEach(delegate (ChartObject item)
                    {
                        item.Dispose();
                    });

                    processor.MainTrack().Children().Clear();
                    processor.LaneOne().Children().Clear();
                    processor.LaneTwo().Children().Clear();
                    processor.LaneThree().Children().Clear();
                    processor.LaneFour().Children().Clear();
                    processor.LaneFive().Children().Clear();
                    processor.LaneSix().Children().Clear();
                }
            }
        }

        public static NoteProcessor GetInstance()
        {
            return (DanceProcessorBase.GetInstance() as NoteProcessor);
        }

        public override bool IsRunning()
        {
            return (this.timeline.IsLooping());
        }

        public int ScaledTick()
        {
            return (this.scaledTick);
        }

        private void SetScaledTick(int value)
        {
            this.scaledTick = value;
        }

        public float NoteDeltaTime()
        {
            return (this.noteDeltaTime);
        }

        private void SetNoteDeltaTime(float value)
        {
            this.noteDeltaTime = value;
        }

        public int LeftJudgeBound()
        {
            return (this.leftJudgeBound);
        }

        private void SetLeftJudgeBound(int value)
        {
            this.leftJudgeBound = value;
        }

        public int RightJudgeBound()
        {
            return (this.rightJudgeBound);
        }

        private void SetRightJudgeBound(int value)
        {
            this.rightJudgeBound = value;
        }

        public int DoubleRightBound()
        {
            return (this.doubleRightBound);
        }

        private void SetDoubleRightBound(int value)
        {
            this.doubleRightBound = value;
        }

        public int NextNoteTick()
        {
            return (this.nextNoteTick);
        }

        private void SetNextNoteTick(int value)
        {
            this.nextNoteTick = value;
        }

        public float CurrentScale()
        {
            return (this.currentScale);
        }

        private void SetCurrentScale(float value)
        {
            this.currentScale = value;
        }

        public bool IsPerfectMode()
        {
            return (this.perfectMode);
        }

        /// <summary>
        /// Writes perfectMode, which JudgeNote uses to turn non-miss judgments into Perfect.
        /// </summary>
        public void SetPrepared(bool value)
        {
            this.perfectMode = value;
        }

        public bool IsPracticeMode()
        {
            return (this.practiceMode);
        }

        /// <summary>
        /// Writes practiceMode; ApplyDynamicNotes calls the base class's SetSingleDancer instead.
        /// </summary>
        public void SetSingleDancer(bool value)
        {
            this.practiceMode = value;
        }

        public NoteTrack LaneOne()
        {
            return (this.laneOne);
        }

        public NoteTrack LaneTwo()
        {
            return (this.laneTwo);
        }

        public NoteTrack LaneThree()
        {
            return (this.laneThree);
        }

        public NoteTrack LaneFour()
        {
            return (this.laneFour);
        }

        public NoteTrack LaneFive()
        {
            return (this.laneFive);
        }

        public NoteTrack LaneSix()
        {
            return (this.laneSix);
        }

        public NoteTrack MainTrack()
        {
            return (this.mainTrack);
        }

        private void SetMainTrack(NoteTrack track)
        {
            this.mainTrack = track;
        }

        public float LastFrameTime()
        {
            return (this.lastFrameTime);
        }

        private void SetLastFrameTime(float value)
        {
            this.lastFrameTime = value;
        }

        public Vector3 LastHeartPosition()
        {
            return (this.lastHeartPosition);
        }

        private void SetLastHeartPosition(Vector3 value)
        {
            this.lastHeartPosition = value;
        }

        public AerationController EffectController()
        {
            return (this.effectController);
        }

        private void SetEffectController(AerationController controller)
        {
            this.effectController = controller;
        }

        public HitResultRecorder JudgeEffects()
        {
            return (this.judgeEffects);
        }

        public int ExtraScore()
        {
            return this.extraScore;
        }
        public void SetExtraScore(int value)
        {
            this.extraScore = value;
        }

        /// <summary>
        /// One section: leftMark is its first note and rightMark its last note before the next show
        /// time.
        /// </summary>
        public class MarkPair
        {
            public AerationNote leftMark;
            public AerationNote rightMark;
            public bool hasAerationNote;

            public override string ToString()
            {
                return string.Format("leftMark={0}, rightMark={1}, hasAerationNote={2}", this.leftMark.GetPosition().ToString(), this.rightMark.GetPosition().ToString(), this.hasAerationNote.ToString());
            }
        }

        /// <summary>
        /// Fires OnTrigger in order as the beat passes each point from GetTriggerPoints. The base
        /// constructor calls the abstract GetTriggerPoints, and MoveNext runs the iterator up to
        /// its first yield, so points are read before the subclass constructor runs, and sections
        /// must already be built. Every subclass ends its points with int.MaxValue, which no int
        /// beat can exceed, so the trigger then goes quiet.
        /// </summary>
        private abstract class SectionTrigger
        {
            private IEnumerator<int> triggerPoints;

            protected abstract IEnumerable<int> GetTriggerPoints();

            protected abstract void OnTrigger();

            public SectionTrigger()
            {
                this.triggerPoints = this.GetTriggerPoints().GetEnumerator();
                this.triggerPoints.MoveNext();
            }

            /// <summary>
            /// Fires at most once per call: when beat is past the current point, OnTrigger runs and
            /// the enumerator moves on. If one frame's beat jumps past several points, they fire on
            /// successive calls. A point at 864 fires when the beat reaches 865, not at 864.
            /// </summary>
            public void Advance(int beat)
            {
                if (beat > this.triggerPoints.Current)
                {
                    this.OnTrigger();
                    this.triggerPoints.MoveNext();
                }
            }
        }

        /// <summary>
        /// Fires 96 past each section's right mark. Offline or in a tutorial, it flashes the
        /// all-combo effect for 5 seconds when element 3 of the per-grade judge counts has not
        /// changed since the previous firing and the local player has a game object; it then
        /// returns without updating the stored count. Otherwise it stores the current count. The
        /// stored count starts at 0, so the first section flashes only if that count is still 0.
        /// </summary>
        private class AllComboTrigger : NoteProcessor.SectionTrigger
        {
            private int lastGradeCount;

            protected override IEnumerable<int> GetTriggerPoints()
            {
                NoteProcessor processor = NoteProcessor.GetInstance();
                if (processor != null)
                {
                    foreach (NoteProcessor.MarkPair section in processor.Sections())
                    {
                        yield return section.rightMark.GetPosition() + 96;
                    }
                }
                yield return int.MaxValue;
            }

            protected override void OnTrigger()
            {
                if (Game.Instance.NetworkState == LANRAREL.NetworkState.Offline || TutorialManager.Instance().HasTutorial())
                {
                    StarPlayer dancer = StarPlayer.Instance();
                    if (dancer != null && this.lastGradeCount == dancer.JudgeCountsByGrade()[3] && LocalPlayer.GetInstance() != null && LocalPlayer.GetInstance().GetGameObject() != null)
                    {
                        UnityEngine.Debug.LogError("AllComboJudge: Confirmed AllCombo");
                        Game.StartCoroutineInWorld(LocalPlayer.GetInstance().FlashGfx(PlayerGfxType.AllCombo, 5f));
                        return;
                    }
                }

                if (StarPlayer.Instance() != null)
                {
                    this.lastGradeCount = StarPlayer.Instance().JudgeCountsByGrade()[3];
                }
            }
        }

        /// <summary>
        /// Fires 96 before each section's left mark, incrementing chainCount and updating the round
        /// shown in the play room. A section whose left mark is at 960 fires once the beat passes
        /// 864.
        /// </summary>
        private class ScoreStepTrigger : NoteProcessor.SectionTrigger
        {
            protected override IEnumerable<int> GetTriggerPoints()
            {
                NoteProcessor processor = NoteProcessor.GetInstance();
                if (processor != null)
                {
                    foreach (NoteProcessor.MarkPair section in processor.Sections())
                    {
                        yield return section.leftMark.GetPosition() - 96;
                    }
                }
                yield return int.MaxValue;
            }

            protected override void OnTrigger()
            {
                NoteProcessor processor = NoteProcessor.GetInstance();
                processor.SetChainCount(processor.ChainCount() + 1);
                PlayRoomController playRoom = UIControllerProvider.GetPlayRoom();
                playRoom.UpdateCurRound();
            }
        }

        /// <summary>
        /// Fires 576 before each section's left mark. It stores the current beat as progressValue,
        /// sets the countdown kind to b when the countdown instance exists, and shows the round
        /// countdown and the notes.
        /// </summary>
        private class CountdownTrigger : NoteProcessor.SectionTrigger
        {
            protected override IEnumerable<int> GetTriggerPoints()
            {
                NoteProcessor processor = NoteProcessor.GetInstance();
                if (processor != null)
                {
                    foreach (NoteProcessor.MarkPair section in processor.Sections())
                    {
                        yield return section.leftMark.GetPosition() - 576;
                    }
                }
                yield return int.MaxValue;
            }

            protected override void OnTrigger()
            {
                NoteProcessor processor = NoteProcessor.GetInstance();
                MusicPlayback music = MusicPlayback.GetCurrent();
                processor.SetProgressValue(music.GetCurrentBeat());
                if (null != MBStarCountdown1New.Instance)
                {
                    MBStarCountdown1New.Instance.CountDownType = CountdownKind.b;
                }

                PlayRoomController playRoom = UIControllerProvider.GetPlayRoom();
                playRoom.SetRoundCountDown(true);
                playRoom.SetNoteVisible(true);
            }
        }
    }
}
