/*
 * Holds the one dance session on this client and drives it each frame. LoadDanceFile reads a *.dw
 * stream that LoadDanceZip has gathered. It picks a processor by dance kind and fills the music
 * playback and scoring from the same reader. StartDance needs a loaded processor, a room and idle
 * status a, and then moves to b. UpdateDance counts b down to c, waits out the start delay to d,
 * then plays until the current tick reaches the song's total, where HandleEvent returns the
 * session to a. Completion listeners and looping idle actions are applied per frame, and idle
 * actions need CacheConfigs to have run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LANRAREL;
using Activities;
using ActivityControllers;
using Gameplay;
using App.Layout;

namespace DanceGame {
	/// <summary>
	/// 舞蹈数据，本地化到客户端
	/// 1）客户端自身的数据
	/// 2）需要同步到服务器的数据
	/// </summary>
	internal class DanceDirector {
		/// <summary>
		/// Runs once through the static readonly field below, and building MusicPlayback here also
		/// makes it the current playback and the conductor's BPM provider.
		/// </summary>
		private DanceDirector() {
			this.SetMusic(new MusicPlayback());

			this.SetScoring(new TrackSet());
		}

		public static DanceDirector GetInstance()
		{
			// Returns the instance made by the static initializer; nothing creates or replaces it
			// later.
			return instance;
		}

		//	BGM播放完，舞蹈结束的监听
		public void AddCompleted(System.Action<DanceDirector> s) {
			// StartDance clears every listener, so handlers must be added after each start to be
			// called for that dance.
			completed += s;
		}

		public void RemoveCompleted(System.Action<DanceDirector> s) {
			completed -= s;
		}

		public float GetCountdown() {
			return countdown;
		}

		public void SetCountdown(float s) {
			// Ignored while status is c or d, so outside callers cannot change the countdown once
			// the delay or play phase has begun; HandleEvent sets status a before zeroing it,
			// which is why its reset still applies.
			if (GetStatus() == DanceStatus.c || GetStatus() == DanceStatus.d) return;
			countdown = s;
		}

		private void SetKind(DanceType s) {
			kind = s;
			// Cleared first, so a kind outside the listed cases leaves no processor; IsReady is
			// then false and both StartDance and UpdateDance do nothing.
			processor = null;
			switch(GetKind()) {
			case DanceType.a:
				processor = new AuDanceProcessor();
				break;
			case DanceType.c:
				// Kind c additively loads an extra scene before using the same judge controller as
				// kinds d and e.
				UnityEngine.Application.LoadLevelAdditive("vos4key");
				processor = new JudgeController();
				break;
			case DanceType.d:
			case DanceType.e:
				processor = new JudgeController();
				break;
			case DanceType.f:
				DebugLog.Log("_danceProcessor\t= new StarDanceProcessor();", new object[0]);
				processor = new NoteProcessor();
				break;
			}
		}

		public DanceType GetKind() {
			return kind;
		}

		public DanceProcessorBase GetCurrentState() {
			return processor;
		}

		public MusicPlayback GetMusic() {
			return music;
		}

		private void SetMusic(MusicPlayback s) {
			music = s;
		}

		public TrackSet GetScoring() {
			return scoring;
		}

		private void SetScoring(TrackSet s) {
			scoring = s;
		}

		/// <summary>
		/// 当前舞蹈状态
		/// </summary>
		public DanceStatus GetStatus() {
			return status;
		}

		private void SetStatus(DanceStatus s) {
			status = s;
		}

		public float GetDelayRemaining() {
			return delayRemaining;
		}

		private void SetDelayRemaining(float s) {
			delayRemaining = s;
		}

		/// <summary>
		/// 舞蹈对象是否已经初始化完成
		/// </summary>
		public bool IsReady() {
			// Needs both a processor, which only SetKind sets and HandleEvent clears, and an
			// existing current room.
			return GetCurrentState() != null && !(null == CurrentRoom.GetInstance());
		}

		public bool IsIdle() {
			return GetStatus() == DanceStatus.a;
		}

		public bool IsCompletionPending() {
			return completionPending;
		}

		public void SetCompletionPending(bool s) {
			completionPending = s;
		}

		public bool IsAutoPlayEnabled() {
			return autoPlayEnabled;
		}

		public void SetAutoPlayEnabled(bool s) {
			autoPlayEnabled = s;
		}

		public uint GetRevision() {
			return revision;
		}

		public void SetRevision(uint s) {
			revision = s;
		}

		public LeisureState GetLeisureState() {
			return leisureState;
		}

		public void SetLeisureState(LeisureState s) {
			leisureState = s;
		}

		//	更新表情
		private static void UpdateActorExpression(DanceRole s) {
			s.Initialize(RoomState.GetInstance().GetGameMode());
		}

		//	返回需要切自由闲置状态的玩家
		private static bool IsInDanceRole(Player s) {
			// The local player's role comes from room state and other players' roles come from
			// their own scene kind; any role other than a counts as dancing.
			bool isLocal = s.GetId() == LocalPlayer.GetInstance().GetId();

			PlayerRole role;
			if(isLocal)
				role = RoomState.GetInstance().GetRoomKind();
			else
				role = s.SceneKind();

			return role != PlayerRole.a;
		}

		public override string ToString() {
			return string.Format("[Type={0}, Status={1}, Music={2}]", GetKind().ToString(), GetStatus(), GetMusic());
		}

		/// <summary>
		/// 从*.dw文件中读取歌曲名称
		/// </summary>
		public string ReadDanceTitle(string fileName) {
			// Streams are looked up by name in the map filled through LoadDanceZip.
			var stream = streams.Get(fileName);
			if(stream == null) {
				DebugLog.LogError("Can not find *.dw ={0} in zip files", fileName);
				return string.Empty;
			}

			try {
				// Rewinds because LoadDanceFile reads the same shared stream and may have moved
				// its position.
				stream.Seek(0, SeekOrigin.Begin);

				BinaryReader r = new BinaryReader(stream);
				int version = r.ReadInt32();
				if(version < MinDanceFileVersion || version > CurrentDanceFileVersion) {
					DebugLog.LogError("Invalid version={0}, _kMinVersion= {1}, _kCurrentDWFileVersion={2}", version, MinDanceFileVersion, CurrentDanceFileVersion);
					return string.Empty;
				}

				//	舞蹈类型
				r.ReadInt32();
				// The header is a version int, then a kind int that is skipped, then the title, so
				// only these leading fields are read here.
				string title = MusicHelpers.ReadLengthPrefixedString(r);
				return title;
			} catch(System.Exception ex) {
				DebugLog.LogError("dwFileName= {0}, error={1}", fileName, ex);
			}
			return string.Empty;
		}

		/// <summary>
		/// 开始舞蹈，清理之前订阅的事件
		/// </summary>
		public bool StartDance()
		{
			DebugLog.Log("DanceData:Start, PlayerManager.Instance.Count = {0}", ItemRegistry.GetInstance().GetCount());
			// Returns false without changing any state unless the director is ready and idle.
			if(!IsReady() || !IsIdle()) {
				return false;
			}
			// Dropping all listeners keeps a handler from a previous dance from firing for this
			// one.
			completed = null;
			const bool s = false;
			SetCompletionPending(s);
			SetAutoPlayEnabled(false);

			foreach(var role in ActorRegistry.GetInstance().Entries.Values) {
				UpdateActorExpression(role);
			}
			
			GetCurrentState().StartDance();

			// Status b starts the countdown phase handled in UpdateDance.
			SetStatus(DanceStatus.b);
			return true;
		}

		/// <summary>
		/// 销毁
		/// </summary>
		public void HandleEvent(FlowEvent s) {
			// Music is reset even when already idle; event c fades the audio out over ten seconds
			// instead of stopping it at once.
			GetMusic().ResetPlayback(s);

			if (IsIdle()) return;
			SetStatus(DanceStatus.a);
			SetCountdown(0);
			// The processor is stopped and released, so LoadDanceFile must run again before the
			// next StartDance can succeed.
			GetCurrentState().StopDance();

			processor = null;
		}

		/// <summary>
		/// 每帧更新舞蹈状态
		/// </summary>
		public void UpdateDance() {
			if(IsReady()) {
				// Advances music time and beat first, so the processor routes this frame's status
				// with the current beat.
				GetMusic().OnStatusChanged(GetStatus());
				if(!IsReady()) {
					return;
				}

				GetCurrentState().RouteCommand(GetStatus());

				switch(GetStatus()) {
				case DanceStatus.b: {	//	调整开始
					//	调整阶段
					//  延迟默认值
					SetCountdown(GetCountdown() - UnityEngine.Time.deltaTime);
					// Countdown falls by frame time; for example, a countdown of 3 at 60 fps
					// reaches zero after about 180 frames.
					if(GetCountdown() <= 0f) {	//	开始播放音乐
						// The delay before the music is the song's start offset in seconds plus
						// the timeline's initial time. It is then lengthened by the configured
						// conductor delay, which is in milliseconds.
						SetDelayRemaining(GetMusic().GetStartTime() + ActionTimeline.InitialTime());
						SetStatus(DanceStatus.c);
						//	延迟歌曲音效播放时间
						audioDelay = 0.715f - 0.001f * SystemSettings.HardwareAudioLatency;
						Metadata.MusicLatencyConfig latency = MusicCatalog.Instance().LatencyConfig;
						if(latency != null) {
							if(TutorialManager.Instance().HasTutorial()) {//	新手调整
								SetDelayRemaining(GetDelayRemaining() + 0.001f * latency.dw_conductor_delay_newhand);
							} else {
								SetDelayRemaining(GetDelayRemaining() + 0.001f * latency.dw_conductor_delay);
							}

							audioDelay -= 0.001f * latency.android_latency;
						}
						if(audioDelay < 0) {
							audioDelay = 0;
						}
					}
				}
					break;
				case DanceStatus.c: {	//	播放BeatGo阶段
					//  延迟判定
					SetDelayRemaining(GetDelayRemaining() - UnityEngine.Time.deltaTime);
					// Switches to d half a smoothed frame early, so playback begins on the frame
					// nearest the end of the delay.
					if(GetDelayRemaining() <= UnityEngine.Time.smoothDeltaTime * 0.5f) {
						SetStatus(DanceStatus.d);
						GetMusic().BeginPlayback();
					}
					//	延迟歌曲音效播放
					if(audioDelay >= 0f) {
						audioDelay -= UnityEngine.Time.deltaTime;
						if(audioDelay < 0f) {
							GetMusic().RequestStop();
						}
					}
				}
					break;
				case DanceStatus.d: {	//	跳舞阶段
					// Only a still-positive delay keeps counting, so once it has gone below zero
					// in either phase it never fires again.
					if(audioDelay > 0f) {
						audioDelay -= UnityEngine.Time.deltaTime;
						if(audioDelay < 0f) {
							GetMusic().RequestStop();
						}
					}
					// The dance ends once the current tick reaches the total tick count computed
					// in MusicPlayback.LoadMusic.
					int currentBeat = GetMusic().GetCurrentBeat();
					int totalBeat = GetMusic().GetTotalBeatPos();
					//	表演任务完成，通知服务器
					if(currentBeat >= totalBeat) {
						//当前是单机状态的时候直接结束提交
						if(Game.Instance.NetworkState == NetworkState.Offline) {
							DanceNetMessages.SendMusicEnd();
						}

						// Ending below 768 ticks is logged as an error, but the dance still ends.
						if(currentBeat < 768) {
							DebugLog.LogError("Unexpected overstep TotalBeatPos, Music={0}", new object[] { GetMusic().ToString() });
						}

						// Fades the music and returns status to a; completion listeners are called
						// only by the pending check below.
						HandleEvent(FlowEvent.c);
					}
				}
					break;
				}
			}

			//	通知玩家BGM播放完毕
			if(IsCompletionPending()) {
				// Listeners fire once every dancing player has stopped its rig animation, and with
				// no such players they fire at once; until then the flag stays set and the check
				// repeats each frame.
				bool allStopped = true;
				ItemRegistry registry = ItemRegistry.GetInstance();
				foreach(Player player in registry.Where(IsInDanceRole)) {
					if(player.IsRigPlaying()) {
						allStopped = false;
					}
				}
				if(allStopped) {
					if(completed != null) completed(this);
					SetCompletionPending(false);
				}
			}
			//	检查玩家表情切空闲
			if(!IsAutoPlayEnabled()) {
				// With autoplay off, idle actions are applied again every frame, but force is
				// false, so only players whose rig is not playing are affected.
				if(TutorialManager.Instance().HasTutorial()) {
					PlayTutorialDefault();
				} else {
					const bool force = false;
					PlayCommonActions(force);
				}
			}
		}
		
		public void PlayCommonActions(bool s) {
			PlayLeisureActions(commonActionConfig, s);
		}

		/// <summary>
		/// 切换为随机闲置动作
		/// </summary>
		public void PlayTutorialDefault() {
			PlayTutorialActions(false);
		}

		public void PlayTutorialActions(bool s) {
			PlayLeisureActions(tutorialConfig, s);
		}

		/// <summary>
		/// Returns early without a room or a config, so CacheConfigs must have run first. With no
		/// processor, as after HandleEvent, targets come from the rank list and dance partners;
		/// otherwise they are the processor's dancers.
		/// </summary>
		private void PlayLeisureActions(Metadata.Config config, bool isForcePlay) {
			if(CurrentRoom.GetInstance() == null) return;
			if(config == null) return;
			if(processor == null) {
				//	试玩为空

				foreach (RankPlayer rank in NoteRegistry.GetInstance())
				{
					var p = ItemRegistry.GetInstance().FindById(rank.a);
					if(p == null)
					{
						UnityEngine.Debug.LogError(string.Format("player==null! config = {0}, isForcePlay = {1}", config.ToString(), isForcePlay));
					}
					else if(isForcePlay || !p.IsRigPlaying())
						PlayLeisureAction(p);
				}

				if(DancePartnerManager.Instance().Partners() != null) {
					foreach(var player in DancePartnerManager.Instance().Partners()) {
						if(isForcePlay || !player.IsRigPlaying()) PlayLeisureAction(player);
					}
				}
			} else {
				Player[] arr = processor.GetDancers();
				foreach(var player in arr) {
					if(isForcePlay || !player.IsRigPlaying()) PlayLeisureAction(player);
				}
			}
		}

		/// <summary>
		/// 获取两个位置的时间差
		/// </summary>
		/// <param name="beatPos">Beat position.</param>
		public float GetBeatTimeOffset(int beatPos) {
			if(beatPos >= 0 && GetMusic() != null) {
				// Positive once the played time, pulled back by 4.5 smoothed frames, passes the
				// tick. At 120 BPM tick 192 is 1 s, so a played time of 1.2 s with a 0.02 s frame
				// gives 1.2 − 0.09 − 1 = 0.11.
				float offset = GetMusic().GetPlayedTime() - UnityEngine.Time.smoothDeltaTime * 4.5f - GetMusic().GetSecondsForTicks(beatPos);
				return offset;
			}
			return 0;
		}

		public float GetBeatPos(int beatPos) {
			if(beatPos >= 0 && GetMusic() != null) {
				float ticks = GetMusic().GetTicksForSeconds(GetMusic().GetPlayedTime() - UnityEngine.Time.smoothDeltaTime * 4.5f);
				// Uses the same adjusted time in ticks, minus beatPos, in beats of 96 ticks; at
				// 120 BPM, 1.11 s is 213.12 ticks, so beatPos 192 gives 0.22.
				float beats = (ticks - beatPos) / 96f;
				return beats;
			}
			return 0;
		}

		public void LoadDanceZip(string s) {
			if(!string.IsNullOrEmpty(s)) {
				// Streams are merged into the shared map only when the download callback runs.
				ZipDownloader.TryDownloadZipBundle(s, AddStreams);
			}
		}

		private void AddStreams(Dictionary<string, Stream> s) {
			streams.AddRange(s);
		}

		//	从主角的Dw文件里解析
		public void LoadDanceFile(string fileName) {
			if(string.IsNullOrEmpty(fileName)) {
				DebugLog.LogError("fname is null or empty", new object[] { });
				return;
			}

			var stream = streams.Get(fileName);

			if(stream == null) {
				DebugLog.LogError("Can not find *.dw ={0} in zip files", fileName);
				return;
			}

			// Resets playback and releases any previous processor before parsing, so a rejected
			// version leaves the director not ready.
			HandleEvent(FlowEvent.a); //	初始化状态

			try {
				stream.Seek(0, SeekOrigin.Begin);

				BinaryReader r = new BinaryReader(stream);
				int version = r.ReadInt32();

				if(version < MinDanceFileVersion || version > CurrentDanceFileVersion) {
					DebugLog.LogError("Invalid version={0}, dwFileName={1}, _kMinVersion= {2}, _kCurrentDWFileVersion={3}", version.ToString(), fileName, MinDanceFileVersion.ToString(), CurrentDanceFileVersion.ToString());

					return;
				}

				// The order of these reads must match the file: version, kind, then the music
				// block read by LoadMusic, then the scoring block.
				SetKind((DanceType)r.ReadInt32());

				DebugLog.Log("*.dw file loaded, dwFileName={0}, version={1}, Type={2}, _kCurrentDWFileVersion={3}", fileName, version.ToString(), GetKind().ToString(), CurrentDanceFileVersion.ToString());

				GetMusic().LoadMusic(r, version);
				GetScoring().Load(r, version);


				//	读取*.sad舞步难度配置文件
				if(GetKind() == DanceType.f) {
					// The difficulty file name is the dance file name with .sad appended, so
					// song.dw becomes song.dw.sad.
					var starStageDanceFileName = fileName + ".sad";
					LoadStarDifficulty(starStageDanceFileName);
				}
			} catch(System.Exception ex) {
				DebugLog.LogError("fname= {0}, error={1}", fileName, ex);
			}
		}

		private void LoadStarDifficulty(string fileName) {
			var stream = streams.Get(fileName);
			if(stream == null) {
				DebugLog.LogError("Can not find *.sad={0} in zip files", fileName);
			}

			ActionTimeline timeline = ActionTimeline.Instance;
			timeline.SetLooping(false);
			try {
				stream.Seek(0, SeekOrigin.Begin);

				BinaryReader r = new BinaryReader(stream);

				timeline.Load(r);

				//	获取歌曲ID
				var musicId = RoomState.GetInstance().GetSelectedSceneIndex();

				//	获取星级
				MusicInfo track = MusicCatalog.Instance().FindTrack(musicId);
				// The track's gty value becomes the level that the timeline is rebuilt with.
				int perfectTps100 = track.gty;
				var level = perfectTps100;

				timeline.Rebuild(level);
			} catch(System.Exception ex) {
				DebugLog.LogError("fname= {0}, error={1}", fileName, ex);
			}
		}

		public void CacheConfigs() {
			// A missing common config keeps the previous one, while the tutorial config is
			// replaced on every call, even with null.
			Metadata.CommonActionConfig item = Metadata.Config.Item<Metadata.CommonActionConfig>();
			if(item != null) {
				commonActionConfig = item;
			}
			tutorialConfig = Metadata.Config.Item<Metadata.TutorialConfig>();
		}

        private void PlayLeisureAction(Player s)
        {
            string action;
            int beatLength;
            // Chooses the clip by gender and leisure state and loops it over the configured beat
            // length.
            GetLeisureAction(s.CurrentGender(), out action, out beatLength);
            s.PlayBeatClipWithWrap(action, beatLength, UnityEngine.WrapMode.Loop);
        }

        private void GetLeisureAction(Metadata.Gender gender, out string action, out int beatLength)
        {
            // States without their own case fall back to the same normal leisure action as b;
            // state d reads the tutorial config instead.
            switch (GetLeisureState())
            {
                default:
                    action = gender == Metadata.Gender.Male ? this.commonActionConfig.dance_leisure_action.male_action : this.commonActionConfig.dance_leisure_action.female_action;
                    beatLength = this.commonActionConfig.dance_leisure_action.beat_length;
                    break;
                case LeisureState.a:
                    action = gender == Metadata.Gender.Male ? this.commonActionConfig.dance_leisure_action_waitMusicStart.male_action : this.commonActionConfig.dance_leisure_action_waitMusicStart.female_action;
                    beatLength = this.commonActionConfig.dance_leisure_action_waitMusicStart.beat_length;
                    break;
                case LeisureState.b:
                    action = gender == Metadata.Gender.Male ? this.commonActionConfig.dance_leisure_action.male_action : this.commonActionConfig.dance_leisure_action.female_action;
                    beatLength = this.commonActionConfig.dance_leisure_action.beat_length;
                    break;
                case LeisureState.c:
                    action = gender == Metadata.Gender.Male ? this.commonActionConfig.dance_leisure_action_waitMusicEnd.male_action : this.commonActionConfig.dance_leisure_action_waitMusicEnd.female_action;
                    beatLength = this.commonActionConfig.dance_leisure_action_waitMusicEnd.beat_length;
                    break;
                case LeisureState.d:
                    action = gender == Metadata.Gender.Male ? this.tutorialConfig.maleLeisureAction : this.tutorialConfig.femaleLeisureAction;
                    beatLength = this.tutorialConfig.leisureBeatLength;
                    break;
            }
        }

        /// <summary>
        /// 支持的*.dw文件版本范围
        /// </summary>
        private const int MinDanceFileVersion = 6;

        /// <summary>
        /// Both readers reject files whose version is outside 6 to 9 inclusive.
        /// </summary>
        private const int CurrentDanceFileVersion = 9;

        private float countdown;

        private DanceProcessorBase processor;

        private DanceType kind;

        /// <summary>
        /// 延迟计时器
        /// </summary>
        private float audioDelay;

		/// <summary>
		/// Name-to-stream map shared by ReadDanceTitle, LoadDanceFile and LoadStarDifficulty.
		/// </summary>
		private Dictionary<string, Stream> streams = new Dictionary<string, Stream>(500);

		private Metadata.CommonActionConfig commonActionConfig;

        private Metadata.TutorialConfig tutorialConfig;

        private System.Action<DanceDirector> completed;

        private MusicPlayback music;

        private TrackSet scoring;

        private DanceStatus status;

        private float delayRemaining;

        private bool completionPending;

		private static readonly DanceDirector instance = new DanceDirector();

        private bool autoPlayEnabled;

        private uint revision;

        /// <summary>
        /// 闲置舞蹈下的播放状态
        /// </summary>
        private LeisureState leisureState;
    }
}
