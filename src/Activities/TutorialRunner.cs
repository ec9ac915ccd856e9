/*
 * Runs a data-driven tutorial from a TutorialTemplate chosen by game mode. The static SetGameMode
 * builds the template map once and installs a runner as the static CurrentState. Starting the
 * runner loads the tutorial hall, sets up a single local player and the room, and loads the dance
 * file. A coroutine then downloads the background and dance music before triggering the dance.
 * During play each beat reaches UpdateSection, which applies the template's sections in beat order
 * to the tutorial UI and switches between paused background music and dance music.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ActivityControllers;
using DanceGame;
using Gameplay;
using ListItems;
using Metadata;

using UnityEngine;

namespace Activities {    
    public class TutorialRunner : TutorialBase
    {
        /// <summary>
        /// Built on the first SetGameMode call and kept afterwards. Two templates with the same
        /// gameMode would make Dictionary.Add throw.
        /// </summary>
        private static Dictionary<Metadata.GameMode, Metadata.TutorialTemplate> s_Templates;

        /// <summary>
        /// The Time.time after which CanAdvance may return true. It is set when dance music takes
        /// over from another clip.
        /// </summary>
        private float m_NextSchedule;
        /// <summary>
        /// Playback position of the dance clip, saved when the clip is swapped out so the dance
        /// music resumes from there.
        /// </summary>
        private float m_DanceTime;
        private bool m_IsPauseDance;
        /// <summary>
        /// Set once the dance sync message has been sent, so PlayDanceMusic does not send it again.
        /// </summary>
        private bool m_DanceMusicRequested;
        private bool m_CameraFollowing;
        private AudioClip m_DanceAudioClip;
        private AudioClip m_BackgroundMusicAudioClip;
        private TutorialTemplate mTemplate;
        private StarTutorialController mUIMTSController;
        private LinkedListNode<Metadata.TutorialSection> mNextSection;
        private LinkedList<Metadata.TutorialSection> mSectionList = new LinkedList<Metadata.TutorialSection>();

        /// <summary>
        /// Sections are inserted sorted by start beat, so template order does not matter, and the
        /// earliest section becomes the next one to apply.
        /// </summary>
        private TutorialRunner(TutorialTemplate template)
            : base()
        {
            this.mTemplate = template;
            int n_sections = mTemplate.sections.Length;
            for (int idx_section = 0; idx_section < n_sections; ++idx_section)
            {
                AddTutorialSection(mTemplate.sections[idx_section]);
            }
            mNextSection = mSectionList.First;

            CurrentRoom.Instance().SetStateId(mTemplate.sceneId);
            base.SetGameMode(mTemplate.gameMode);
        }

        /// <summary>
        /// Hides the base instance property. Read through TutorialRunner, it returns the runner
        /// installed by SetGameMode, or null.
        /// </summary>
        public static new TutorialRunner CurrentState
        {
            get
            {
                return s_StarMBTutorialController;
            }
        }

        private static void SetStarMBTutorialController(TutorialRunner c)
        {
            s_StarMBTutorialController = c;
        }

        private static TutorialRunner s_StarMBTutorialController = default(TutorialRunner);

        /// <summary>
        /// Hides the base Start method and holds the pause flag, which is true while the dance is
        /// paused and background music plays.
        /// </summary>
        public new bool Start
        {
            get
            {
                return m_IsPauseDance;
            }
            private set
            {
                m_IsPauseDance = value;
            }
        }

        /// <summary>
        /// The current runner is cleared first, so a mode without a template leaves CurrentState
        /// null. Each call with a matching template creates a fresh runner that starts again from
        /// its first section.
        /// </summary>
        public static new void SetGameMode(Metadata.GameMode gameMode)
        {
            SetStarMBTutorialController(null);
            if (null == s_Templates)
            {
                s_Templates = new Dictionary<Metadata.GameMode, TutorialTemplate>();
                foreach (TutorialTemplate tutorial in Template.Items<TutorialTemplate>())
                {
                    s_Templates.Add(tutorial.gameMode, tutorial);
                }
            }

            TutorialTemplate template = null;
            if (s_Templates.TryGetValue(gameMode, out template))
            {
                SetStarMBTutorialController(new TutorialRunner(template));
            }
        }

        protected override void OnDancePlayingChanged(bool isPauseDance)
        {
            this.Start = isPauseDance;
        }
        public override object GetTemplate()
        {
            return mTemplate;
        }
        public override void OnStarHint(StarTutorialController.AnimationKind kind, int direction)
        {
            // This is a bit test, so any mode that includes the StarNormal flag shows hints. The
            // int direction is cast directly to PositionMarker.Direction.
            if ((mTemplate.gameMode & Metadata.GameMode.StarNormal) != 0) {
                StarTutorialController c = UIControllerManager.GetUIController<StarTutorialController>("UIStarTutorialController");
                if (c != null)
                {
                    c.PlayStarAnimation((PositionMarker.Direction)direction, kind);
                }
            }
        }
        
        /// <summary>
        /// Keeps mSectionList ascending by section_start_beatpos. A section goes before the head
        /// only when the head starts strictly later; otherwise it goes after the last section
        /// starting at or before it, so equal starts keep template order. With starts [0, 16], a
        /// new 16 lands after the existing 16 and -5 becomes the head.
        /// </summary>
        private void AddTutorialSection(Metadata.TutorialSection section)
        {
            LinkedListNode<Metadata.TutorialSection> node = mSectionList.First;
            if (null == node || node.Value.section_start_beatpos > section.section_start_beatpos)
            {
                mSectionList.AddFirst(new LinkedListNode<Metadata.TutorialSection>(section));
            }
            else
            {
                while (node.Next != null && node.Next.Value.section_start_beatpos <= section.section_start_beatpos)
                {
                    node = node.Next;
                }
                mSectionList.AddAfter(node, new LinkedListNode<Metadata.TutorialSection>(section));
            }
        }

        /// <summary>
        /// Replaces the base handling, so scheduled events are not walked here; only template
        /// sections advance on beats.
        /// </summary>
        public override void OnBeat(int beat)
        {
            this.UpdateSection(beat);
        }

        public override void ResetDance()
        {
            this.SetIsPauseDance(false);
        }

        /// <summary>
        /// Applies at most one section per call, the next one whose start beat is at or before
        /// currTimePos, and then moves past it.
        /// </summary>
        private void UpdateSection(int currTimePos)
        {
            if (this.mNextSection != null && this.mNextSection.Value.section_start_beatpos <= currTimePos)
            {
                UnityEngine.Debug.Log("Go to section" + this.mNextSection.Value.section_start_beatpos);
                Metadata.TutorialSection section = this.mNextSection.Value;
                // A title or a content alone is enough, and the missing part becomes empty: a null
                // title with content "Tap" shows ":Tap". The nulls are written back onto the
                // section object.
                if ((!String.IsNullOrEmpty(section.hint_title)) || (!String.IsNullOrEmpty(section.hint_content)))
                {
                    if (section.hint_title == null)
                        section.hint_title = "";
                    if (section.hint_content == null)
                        section.hint_content = "";
                    mUIMTSController.ShowInstruction(section.hint_title + ":" + section.hint_content);
                }
                else
                {
                    // When retain_previous_layout is set, an instruction, pose hint or operation
                    // hint that this section leaves unset keeps its previous state instead of
                    // being cleared.
                    if (!section.retain_previous_layout)
                        mUIMTSController.ClearInstruction();
                }

                if (section.welcome_words != null && section.welcome_words.Length > 0)
                {
                    mUIMTSController.ShowWelcome(section.welcome_words);
                }

                if (section.npc_words != null && section.npc_words.Length > 0)
                {
                    mUIMTSController.ShowTalk(section.npc_words);
                }

                if (section.show_pose_hint)
                {
                    mUIMTSController.SetPoseHint(true);
                }
                else
                {
                    if (!section.retain_previous_layout)
                        mUIMTSController.SetPoseHint(false);
                }

                if (section.show_operation_hint)
                {
                    mUIMTSController.SetOperationHint(true);
                }
                else
                {
                    if (!section.retain_previous_layout)
                        mUIMTSController.SetOperationHint(false);
                }

                UnityEngine.Debug.Log("PauseDance:" + section.pause_dance);
                this.SetIsPauseDance(section.pause_dance);


                // The camera follower is added only once, on the first section that lets the dance
                // play.
                if (!this.Start && !this.m_CameraFollowing)
                {
                    this.StartCameraFollow();
                    this.m_CameraFollowing = true;
                }

                // TryFinish runs while the last section is applied. The pointer then moves to
                // null, and no further sections are applied.
                if (this.mNextSection == this.mSectionList.Last)
                {
                    this.TryFinish();
                }
                this.mNextSection = this.mNextSection.Next;
            }
        }

        /// <summary>
        /// Ends the tutorial through TutorialManager, records a mode-specific flag, and always
        /// reports true.
        /// </summary>
        public override bool TryFinish()
        {
            TutorialManager.Instance().EndTutorial();
            this.TryFinishTutorial();
            return true;
        }

        public override bool IsBlocking()
        {
            return false;
        }

        public override bool CanAdvance()
        {
            // Returns false while the dance is paused and until m_NextSchedule has passed, which
            // holds advancing back for the audio latency after dance music restarts.
            return !this.Start && UnityEngine.Time.time > this.m_NextSchedule;
        }

        /// <summary>
        /// Music switches only when the flag changes, so passing the current value again does not
        /// restart either clip.
        /// </summary>
        private void SetIsPauseDance(bool isPauseDance)
        {
            if (this.Start != isPauseDance)
            {
                if (isPauseDance)
                    this.PlayBackgroundMusic();
                else
                    this.PlayDanceMusic();
            }
            this.Start = isPauseDance;
        }

        private void TryFinishTutorial()
        {
            // Matches whole mode values, unlike the bit test in OnStarHint, so a combined mode
            // value takes the default branch and records nothing.
            switch (this.mTemplate.gameMode)
            {
                case Metadata.GameMode.StarTouch:
                    TutorialManager.Instance().SetBubbleFinished(true);
                    break;
                case Metadata.GameMode.StarNormal:
                    TutorialManager.Instance().SetSkipTutorial(true);
                    break;
                default:
                    break;
            }
        }

        protected override void OnStart()
        {
            RoomState.GetInstance().LoadHallConfig(HallKind.Tutorial);
            this.InitTutorialData();
        }

        private void StartCameraFollow()
        {
            Camera mainCamera = UnityEngine.Camera.main;
            if (null != mainCamera)
                mainCamera.gameObject.AddComponent<MBStarCameraFollower>();

            DanceProcessorBase.GetInstance().SetCurrentPlayer(LocalPlayer.GetInstance());
        }

        /// <summary>
        /// Scene time 0 marks setup in progress, and PreloadTutorialData raises it to 1 once the
        /// music is ready. The fixed seeds make the local player's setup and the registry's random
        /// choices repeat from run to run. The room is configured for one solo player in the
        /// template's game mode before the dance file is loaded.
        /// </summary>
        private void InitTutorialData()
        {
            base.SetSceneTime(0f);

            ActorRegistry registry = ActorRegistry.GetInstance();
            registry.DespawnAll();
            registry.TryAdd(new StarPlayer(LocalPlayer.GetInstance().GetId(), LocalPlayer.GetInstance().CurrentGender()));
            registry.Owner.Aeration(new SeededRandom(114u));
            registry.Randomizer = new SeededRandom(228u);
            registry.Owner.SetSlot(1);

            RoomState room = RoomState.GetInstance();
            room.SetGameMode(this.mTemplate.gameMode);
            room.SetMaxPlayers(1);
            room.SetRoomKind(PlayerRole.Solo);
            room.SetSceneIndexValue(this.mTemplate.musicId);
            CourseController.Instance.SetMode(this.mTemplate.gameMode);

            Gameplay.MusicInfo musicInfo = MusicCatalog.Instance().FindTrack(this.mTemplate.musicId);
            DanceDirector director = DanceDirector.GetInstance();
            director.SetLeisureState(LeisureState.Tutorial);
            director.LoadDanceFile(musicInfo.DanceFile);

            Game.StartCoroutine(PreloadTutorialData());
        }

        /// <summary>
        /// The UI controller must finish its start routine first, because the audio source used for
        /// all music comes from it.
        /// </summary>
        private IEnumerator PreloadTutorialData()
        {
            CurrentRoom.Instance().SetStateId(this.mTemplate.sceneId);
            CourseController.Instance.Start(null);
            this.mUIMTSController = UIControllerProvider.GetStarTutorial();
            yield return Game.StartCoroutine(this.mUIMTSController.StartRoutine());

            if (!string.IsNullOrEmpty(this.mTemplate.backMusicPath))
            {
                // Downloaded clips go into CreatedObjects so that RecoveryInterface destroys them
                // after the tutorial finishes.
                Game.TryDownloadMusic(this.mTemplate.backMusicPath, (clip, isMiddlePlay) => {
                    this.m_BackgroundMusicAudioClip = clip;
                    this.CreatedObjects.Add(this.m_BackgroundMusicAudioClip);
                });
            }

            if (!string.IsNullOrEmpty(this.mTemplate.danceMusicPath))
            {
                Game.TryDownloadMusic(this.mTemplate.danceMusicPath, (clip, isMiddlePlay) => {
                    this.m_DanceAudioClip = clip;
                    this.CreatedObjects.Add(this.m_DanceAudioClip);
                });
            }
            // Waits for each requested clip, giving up after 10000 ms of Environment.TickCount. A
            // clip that has not arrived stays null, and the music methods then skip playing it.
            int start = Environment.TickCount;
            while (((!string.IsNullOrEmpty(this.mTemplate.danceMusicPath) && this.m_DanceAudioClip == null) || (!string.IsNullOrEmpty(this.mTemplate.backMusicPath) && this.m_BackgroundMusicAudioClip == null)) && Environment.TickCount - start < 10000)
            {
                yield return null;
            }

            base.SetSceneTime(1f);
            
            // Waits for the loading screen to close, so the first section and the dance start only
            // after it is gone.
            while (MBLoadingUIRoot.Instance.gameObject.activeInHierarchy)
                yield return null;

            this.mUIMTSController.Name();

            // A first section at or before beat -318 that pauses the dance is applied at once at
            // that beat, and the dance is not triggered until the pause ends. Otherwise the dance
            // starts immediately.
            if (null != this.mNextSection && this.mNextSection.Value.section_start_beatpos <= -318 && this.mNextSection.Value.pause_dance)
            {
                this.UpdateSection(-318);
            }
            else
            {
                this.TriggerDance();
            }
        }
        /// <summary>
        /// Sends the sync for position 0 and records that it was sent.
        /// </summary>
        private void TriggerDance()
        {
            this.m_DanceMusicRequested = true;
            DanceNetMessages.SendDanceSync(0);
        }

        /// <summary>
        /// Stops the UI audio source and drops its clip; this is the OnStop that
        /// TutorialBase.Finish calls.
        /// </summary>
        protected override void OnStop()
        {
            this.mCurrentAudioClip.Stop();
            this.mCurrentAudioClip.clip = null;
        }

        public void ShowHint(StarTutorialController.AnimationKind kind, PositionMarker.Direction direction)
        {
            StarTutorialController c = UIControllerManager.GetUIController<StarTutorialController>("UIStarTutorialController");
            if (c != null)
            {
                c.PlayStarAnimation(direction, kind);
            }
        }

        /// <summary>
        /// When the source is switched away from the dance clip, that clip's position is saved so
        /// PlayDanceMusic can resume there. The background clip loops, and without a downloaded
        /// background clip the source is left stopped.
        /// </summary>
        private void PlayBackgroundMusic()
        {
            if (null != this.mCurrentAudioClip)
            {
                UnityEngine.Debug.Log("Played Back Music");
                DanceDirector.GetInstance().PlayTutorialActions(true);
                if (this.mCurrentAudioClip.clip == this.m_DanceAudioClip)
                {
                    this.m_DanceTime = this.mCurrentAudioClip.time;
                }

                this.mCurrentAudioClip.Stop();
                if (null != this.m_BackgroundMusicAudioClip)
                {
                    this.mCurrentAudioClip.clip = this.m_BackgroundMusicAudioClip;
                    this.mCurrentAudioClip.volume = SystemSettings.MusicVolume;
                    this.mCurrentAudioClip.Play();
                    this.mCurrentAudioClip.loop = true;
                }
            }
        }

        /// <summary>
        /// The sync is sent here if it was not sent already, which covers tutorials that start
        /// paused. When another clip was loaded, m_NextSchedule is set to now plus the hardware
        /// latency, plus 0.56 s and the config latency when a config exists. With 120 ms and 40 ms
        /// that is now + 0.72 s.
        /// </summary>
        private void PlayDanceMusic()
        {
            UnityEngine.Debug.Log("Play Dance Music");
            if (!this.m_DanceMusicRequested)
            {
                this.TriggerDance();
            }
            if (null != this.mCurrentAudioClip)
            {
                UnityEngine.Debug.Log("Played Dance Music");
                if (this.mCurrentAudioClip.clip != this.m_DanceAudioClip)
                {
                    this.m_NextSchedule = UnityEngine.Time.time + 0.001f * SystemSettings.HardwareAudioLatency;
                    MusicLatencyConfig latencyConfig = MusicCatalog.Instance().LatencyConfig;
                    if (null != latencyConfig)
                        this.m_NextSchedule += 0.56f + 0.001f * latencyConfig.android_latency_newhand;
                }

                this.mCurrentAudioClip.Stop();
                if (null != this.m_DanceAudioClip)
                {
                    // The clip property is set so that the clip checks see the dance clip on the
                    // next switch, and the saved position can be captured and applied.
                    this.mCurrentAudioClip.clip = this.m_DanceAudioClip;
                    this.mCurrentAudioClip.volume = SystemSettings.MusicVolume;
                    this.mCurrentAudioClip.loop = false;
                    this.mCurrentAudioClip.Play();
                    // Resumes at the position saved by PlayBackgroundMusic, which is 0 before any
                    // pause.
                    this.mCurrentAudioClip.time = this.m_DanceTime;
                }
            }
        }

        /// <summary>
        /// Null until PreloadTutorialData assigns the UI controller, so the music methods skip
        /// playing before then.
        /// </summary>
        private AudioSource mCurrentAudioClip { get { return (this.mUIMTSController == null) ? null : this.mUIMTSController.Audio(); } }
    }
}
