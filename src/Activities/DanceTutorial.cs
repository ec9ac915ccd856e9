/*
 * Runs a scripted single-player dance tutorial. The constructor schedules one event per configured
 * section at its start beat and registers the stage states. OnStart builds a one-player room and
 * loads the dance file, then a coroutine starts the tutorial UI, downloads the background and
 * dance music, waits up to ten seconds for them, marks the scene started and sends a dance sync
 * eight seconds later. Each section event updates the instruction, welcome, talk and pose-hint UI
 * and passes its pause flag to NotifyDancePlaying, which swaps between the looping background clip
 * and the dance clip. The audio source comes from the UI controller, so the play methods skip
 * their work until it is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ActivityControllers;
using DanceGame;
using Gameplay;
using ListItems;
using UnityEngine;

namespace Activities
{
    /// <summary>
    /// 新手引导过程控制类
    /// </summary>
    public class DanceTutorial : TutorialBase
    {
        /// <summary>
        /// Game time before which CanAdvance stays false; PlayDanceMusic sets it to the current
        /// time plus the hardware audio latency, which the 0.001 factor treats as milliseconds.
        /// </summary>
        private float m_musicLogicTimeOffset;
        /// <summary>
        /// True while the dance is paused and the background loop plays; NotifyDancePlaying
        /// switches clips only when this value changes.
        /// </summary>
        private bool isMusicFreezed;
        private Metadata.TutorialConfig c_config;
        /// <summary>
        /// Filled by the download callbacks in PlayNoteHitEffCoroutine and null until then; each
        /// play method does nothing while its clip is null.
        /// </summary>
        private AudioClip m_clip_back_;
        private AudioClip m_clip_dance_;
        /// <summary>
        /// Dance clip position saved when switching to the background loop and reapplied when the
        /// dance clip resumes; it starts at 0, so the first dance playback begins at the start of
        /// the clip.
        /// </summary>
        private float m_musicTimeBak;
        private StarTutorialController controller;
        /// <summary>
        /// Stage last passed to ChangeStatus, returned by GetCurrentSection.
        /// </summary>
        private TutorialStage hint;

        public DanceTutorial() : base()
        {
            c_config = Metadata.Config.Item<Metadata.TutorialConfig>();

            // Each section fires at its section_start_beatpos with itself as the event data, which
            // TutoriaStatusChangedEventHandler reads back.
            for (int i = 0; i < c_config.sections.Length; ++i)
                ScheduleEvent(c_config.sections[i].section_start_beatpos,
                            c_config.sections[i].tutorial_status,
                            c_config.sections[i],
                            TutoriaStatusChangedEventHandler,
                            null);      //退出时间暂时保留，没有节拍退出之说

            SetGameMode(Metadata.GameMode.StarNormal);

            {
                // Registration order does not follow the ids: each state passes its own id (0 for
                // welcome, 1 to 6 for the stages) to its base constructor, and ChangeStatus enters
                // by the integer value of a TutorialStage, so those values and these ids must
                // agree.
                RegisterState(new StageTwoState());
                RegisterState(new WelcomeState());
                RegisterState(new StageThreeState());
                RegisterState(new StageFourState());
                RegisterState(new StageFiveState());
                RegisterState(new StageOneState());
                RegisterState(new StageSixState());
            }
        }

        /// <summary>
        /// 引导状态信息更改
        /// </summary>
        /// <param name="evt"></param>
        private void TutoriaStatusChangedEventHandler(ScheduledEvent evt)
        {
            // The data is the StarTutorialSection scheduled for this event in the constructor.
            Metadata.StarTutorialSection data = evt.Data as Metadata.StarTutorialSection;

            // Missing parts become empty so the shown text is title, colon, content: a title of
            // "Step" with null content shows "Step:". With neither text, the previous instruction
            // is cleared unless the section asks to retain the layout.
            if (!string.IsNullOrEmpty(data.hint_title) || !string.IsNullOrEmpty(data.hint_content))
            {
                if (data.hint_title == null)
                    data.hint_title = string.Empty;
                if (data.hint_content == null)
                    data.hint_content = string.Empty;

                SceneTime().controller.ShowInstruction(data.hint_title + ":" + data.hint_content);
            }
            else if (data.retain_previous_layout == false)
            {
                SceneTime().controller.ClearInstruction();
            }

            if (data.welcome_words != null && data.welcome_words.Length > 0)
            {
                SceneTime().controller.ShowWelcome(data.welcome_words);
            }

            if (data.npc_words != null && data.npc_words.Length > 0)
            {
                SceneTime().controller.ShowTalk(data.npc_words);
            }

            // Same retain rule as the instruction: a section without a pose hint turns it off only
            // when retain_previous_layout is false.
            if (data.show_pose_hint)
            {
                SceneTime().controller.SetPoseHint(true);
            }
            else if (data.retain_previous_layout == false)
            {
                SceneTime().controller.SetPoseHint(false);
            }

            // isMusicFreezed still holds the previous state here because NotifyDancePlaying below
            // updates it, so the wait starts only on the section that first pauses the dance.
            if (data.pause_dance && !isMusicFreezed)
            {
                Game.StartCoroutine(FreezeMusicEnumerator(data.duration));
            }

            // True moves to the background loop and false back to the dance clip; repeating the
            // current value changes nothing.
            NotifyDancePlaying(data.pause_dance);
        }

        /// <summary>
        /// 音乐播放暂停倒计时
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private IEnumerator FreezeMusicEnumerator(float time)
        {
            yield return new WaitForSeconds(time);
        }

        protected override void OnDancePlayingChanged(bool playing)
        {
        }

        /// <summary>
        /// The stage is recorded before EnterState, so GetCurrentSection returns the new stage
        /// while the state is being entered.
        /// </summary>
        public void ChangeStatus(TutorialStage status)
        {
            SetCurrentSection(status);
            EnterState((int)status);
        }

        public override bool IsBlocking()
        {
            return false;
        }

        public override bool CanAdvance()
        {
            // Stays false while the dance is paused, and for the audio latency after the dance
            // clip has restarted from another clip.
            return !isMusicFreezed && UnityEngine.Time.time > m_musicLogicTimeOffset;
        }

        public override void ResetDance()
        {
            // Goes through the current tutorial held by TutorialManager; unfreezing switches back
            // to the dance clip if the background loop was playing.
            SceneTime().NotifyDancePlaying(false);
        }

        protected override void OnStart()
        {
            RoomState.GetInstance().LoadHallConfig(HallKind.d);

            JoinReady();
        }

        private void JoinReady()
        {
            // Scene time 0 keeps PlaceDancers false until the coroutine sets it to 1 after the
            // music has loaded.
            SetSceneTime(0f);
            ActorRegistry dd = ActorRegistry.GetInstance();
            // All actors are despawned first, so the local player is the only one in the registry.
            dd.DespawnAll();
            dd.TryAdd(new StarPlayer(LocalPlayer.GetInstance().GetId(), LocalPlayer.GetInstance().CurrentGender()));

            dd.Owner.Aeration(new SeededRandom(114u));
            dd.Randomizer = new SeededRandom(228u);
            dd.Owner.SetSeatIndex(1);

            RoomState cc = RoomState.GetInstance();
            // The room holds one player, and both its scene index and the track whose dance file
            // is loaded come from the configured musicId.
            cc.SetMaxPlayers(1);
            cc.SetRoomKind(PlayerRole.c);
            cc.SetSceneIndexValue(c_config.musicId);
            MusicInfo x = MusicCatalog.Instance().FindTrack(c_config.musicId);
            DanceDirector tw = DanceDirector.GetInstance();
            tw.SetLeisureState(LeisureState.d);
            tw.LoadDanceFile(x.c);

            Game.StartCoroutine(PlayNoteHitEffCoroutine());
        }

        private IEnumerator PlayNoteHitEffCoroutine()
        {
            CurrentRoom.GetInstance().SetStateId(c_config.sceneId);
            CourseController.Instance.Start(null);

            controller = UIControllerProvider.GetStarTutorial();

            // The controller's start routine is awaited before the downloads, since m_music and
            // the instruction, welcome and talk calls all go through this controller.
            yield return Game.StartCoroutine(controller.StartRoutine());

            // Both downloads start at once; their callbacks only store the clip, and the loop
            // below waits for them.
            Game.TryDownloadMusic(c_config.backMusicPath,
                delegate(AudioClip clip, bool isMiddlePlay)
                {
                    m_clip_back_ = clip;
                });

            Game.TryDownloadMusic(c_config.danceMusicPath,
                delegate(AudioClip clip, bool isMiddlePlay)
                {
                    m_clip_dance_ = clip;
                });

            int start = System.Environment.TickCount;
            // Waits while a clip with a non-empty path is still missing, for at most 10000 ms of
            // TickCount; an empty path counts as loaded. If the dance clip arrives after 3 s and
            // the background path is empty, the loop ends at 3 s; after a timeout the missing clip
            // stays null and the play method for it does nothing.
            while (((!string.IsNullOrEmpty(c_config.danceMusicPath) && null == m_clip_dance_) ||
                    (!string.IsNullOrEmpty(c_config.backMusicPath) && null == m_clip_back_)) 
                    && 10000 > (System.Environment.TickCount - start))
            {
                yield return null;
            }

            // From here on PlaceDancers returns true.
            SetSceneTime(1f);
            controller.Name();

            yield return new WaitForSeconds(8f);        //8 second

            DanceNetMessages.SendDanceSync(2);
        }

        protected override void OnStop()
        {
            // Stops and clears the audio source borrowed from the tutorial UI controller.
            m_music.Stop();
            m_music.clip = null;
            UnityEngine.Debug.Log("Hitted!");
        }

        public override void OnStarHint(StarTutorialController.AnimationKind row, int combo)
        {
            // The controller is looked up by name on each hint instead of through the controller
            // field, and combo is cast to a PositionMarker direction.
            StarTutorialController uc = UIControllerManager.GetUIController<StarTutorialController>("UIStarTutorialController");
            if (uc != null)
            {
                uc.PlayStarAnimation((PositionMarker.Direction)combo, row);
            }
        }

        private void PlayBackMusic()
        {
            if (m_clip_back_ != null && m_music != null)
            {
                UnityEngine.Debug.Log("Played Back Music");
                DanceDirector.GetInstance().PlayTutorialActions(true);

                // The position is saved only when the dance clip is loaded, so a switch from
                // background to background keeps the earlier dance position.
                if (m_music.clip == m_clip_dance_)
                {
                    m_musicTimeBak = m_music.time;
                }

                m_music.Stop();
                m_music.clip = m_clip_back_;
                m_music.volume = SystemSettings.MusicVolume;
                m_music.Play();
                m_music.loop = true;
            }
        }

        private void PlayDanceMusic()
        {
            if (m_clip_dance_ != null && m_music != null)
            {
                UnityEngine.Debug.Log("Played Dance Music");

                // The latency offset restarts only when coming from another clip: at Time.time 50
                // with a latency of 80, CanAdvance stays false until 50.08.
                if (m_music.clip != m_clip_dance_)
                {
                    m_musicLogicTimeOffset = UnityEngine.Time.time + 0.001f * SystemSettings.HardwareAudioLatency;
                }

                m_music.Stop();
                // The clip property is set so that the clip check above sees the dance clip on the
                // next switch, and the saved position is applied to it.
                m_music.clip = m_clip_dance_;
                m_music.volume = SystemSettings.MusicVolume;
                m_music.loop = false;
                m_music.Play();
                // Time is set after Play so that playback resumes at the position saved by
                // PlayBackMusic.
                m_music.time = m_musicTimeBak;
            }
        }

        #region property
        /// <summary>
        /// get the status of wether freeze the music or not
        /// </summary>
        public new bool Finish()
        {
            // Declared with new, so calls through a TutorialBase reference reach the base member,
            // not this one.
            return isMusicFreezed;
        }

        /// <summary>
        /// set the status of wether freeze the music or not
        /// </summary>
        public new void NotifyDancePlaying(bool value)
        {
            // A change from frozen to playing resumes the dance clip and a change to frozen starts
            // the background loop; the flag is stored last either way.
            if (isMusicFreezed != value)
            {
                if (isMusicFreezed)
                {
                    PlayDanceMusic();
                }
                else
                {
                    PlayBackMusic();
                }
            }

            isMusicFreezed = value;
        }

        /// <summary>
        /// 场景时间是否已开始
        /// </summary>
        public new bool PlaceDancers()
        {
            // Reads the base class's scene time, which JoinReady sets to 0 and the loading
            // coroutine sets to 1.
            return base.SceneTime() >= 1f;
        }

        public TutorialStage GetCurrentSection()
        {
            return hint;
        }

        private void SetCurrentSection(TutorialStage value)
        {
            hint = value;
        }
	
        private AudioSource m_music
        {
            get 
            {
                // Null until PlayNoteHitEffCoroutine assigns the controller.
                return controller == null ? null : controller.Audio();
            }
        }
    
        /// <summary>
        /// wrapper for singleton
        /// </summary>
        public static new DanceTutorial SceneTime()
        {
            return TutorialManager.Instance().CurrentTutorial() as DanceTutorial;
        }
        #endregion

        private class StageTwoState : TutorialState
        {
            public StageTwoState()
                : base(2)
            {
            }

            public override void OnEnter()
            {
            }

            public override void OnExit()
            {
            }
        }

        private class StageOneState : TutorialState
        {
            public StageOneState()
                : base(1)
            {
            }

            public override void OnEnter()
            {
            }

            public override void OnExit()
            {
            }
        }

        private class StageThreeState : TutorialState
        {
            public StageThreeState()
                : base(3)
            {
            }

            public override void OnEnter()
            {
            }

            public override void OnExit()
            {
            }
        }

        private class StageFourState : TutorialState
        {
            public StageFourState()
                : base(4)
            {
            }

            public override void OnEnter()
            {
            }

            public override void OnExit()
            {
            }
        }

        private class StageFiveState : TutorialState
        {
            public StageFiveState()
                : base(5)
            {
            }

            public override void OnEnter()
            {
            }

            public override void OnExit()
            {
            }
        }

        private class StageSixState : TutorialState
        {
            public StageSixState()
                : base(6)
            {
            }

            public override void OnEnter()
            {
                // Entering the last stage marks the tutorial bubble finished in TutorialManager.
                TutorialManager.Instance().SetBubbleFinished(true);
            }

            public override void OnExit()
            {
            }
        }

        private class WelcomeState : TutorialState
        {
            public WelcomeState()
                : base(0)
            {
            }

            public override void OnEnter()
            {
            }

            /// <summary>
            /// Leaving the welcome stage attaches the follow camera to the main camera when one
            /// exists, and makes the local player the dance processor's current player, as the vote
            /// controller also does when it leaves its vote.
            /// </summary>
            public override void OnExit()
            {
                UnityEngine.Debug.Log("OnLeave WelcomeStatus");
                UnityEngine.Camera camera = UnityEngine.Camera.main;
                if (null != camera)
                {
                    camera.gameObject.AddComponent<MBStarCameraFollower>();
                }

                DanceProcessorBase.GetInstance().SetCurrentPlayer(LocalPlayer.GetInstance());
            }
        }
    }
}
