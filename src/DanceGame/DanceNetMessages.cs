/*
 * Sends dance results and sync through the course controller and tracks song playback.
 * DanceNetMessages builds a start confirmation, moves the controller into the dancing state on
 * sync, and grades the local score into an end message for state 7. MusicPlayback reads the music
 * block of a dance file, downloads the clip, and advances played time each frame in status d.
 * Times convert to ticks at 96 per beat. Audio starts only after both RequestStop has run and the
 * clip has loaded, whichever comes last. The most recently built instance is the static current
 * one and the conductor's BPM source.
 */
using System;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using Activities;
using Gameplay;
using App.Layout;

namespace DanceGame
{
    /// <summary>
    /// 舞蹈有关的网络数据封包
    /// </summary>
    public static class DanceNetMessages
    {
		/// <summary>
		/// 开始时向服务器确认origin，确保服务器经过了初始化
		/// </summary>
		public static void SendDanceStartConfirm()
		{
			DebugLog.Log("---->SendDanceStartConfirm", new object[0]);
			DanceStartConfirm confirm = new DanceStartConfirm();
			ProtocolSender.SendCommand(confirm);
		}

        /// <summary>
        /// 客户端时间同步（当切换面板和阶段有可接受延迟的时候，则由服务器来同步）
        /// </summary>
        /// <param name="sample">音乐采样进度 单位 样本数</param>
        public static void SendDanceSync(int sample)
        {
            // Enters state 6 if the controller is not already there, so the cast below finds the
            // dancing action; the sample count is passed on as progress.
            if (CourseController.Instance.GetCurrentState().Priority() != 6) {
                CourseController.Instance.ChangeState(6, (HostOptions)null);
            }
            DancingSceneAction action = CourseController.Instance.GetCurrentState() as DancingSceneAction;
            action.SetProgress(sample);

            DebugLog.Log("DanceSync at {0}", UnityEngine.Time.time.ToString());
        }

		/// <summary>
		/// 向服务器发送评分结果
		/// </summary>
		public static void SendMusicEnd() {
			MusicEnd music_end = new MusicEnd();
			music_end.scorelist = new RpcDataVector<PlayerDanceScore>();
            var danceScore = new PlayerDanceScore();
			danceScore.roleid = LocalPlayer.GetInstance().GetId();
			danceScore.accuracy = (float) NoteProcessor.GetInstance().JudgeEffects().GetScore();
			danceScore.score = StarPlayer.Instance().GetScore();
			danceScore.combo = StarPlayer.Instance().GetCombo();
			// Index 3 of the per-grade judge counts is taken as the miss count.
			danceScore.miss_number = (short) StarPlayer.Instance().JudgeCountsByGrade()[3];
			// Accuracy maps to a level: 1.0 or more is 1, 0.95 is 2, 0.85 is 3, 0.7 is 4 and
			// anything lower is 5; for example, 0.9 gives 3.
			if(danceScore.accuracy >= 1.0f) {
				danceScore.evaluatelevel = 1;
			} else if (danceScore.accuracy >= 0.95f) {
				danceScore.evaluatelevel = 2;
			} else if(danceScore.accuracy >= 0.85f) {
				danceScore.evaluatelevel = 3;
			} else if(danceScore.accuracy >= 0.7f) {
				danceScore.evaluatelevel = 4;
			} else {
				danceScore.evaluatelevel = 5;
			}
			// Replaces the current combo set above with the maximum combo.
			danceScore.combo = StarPlayer.Instance().GetMaxCombo();
			music_end.scorelist.Add(danceScore);
			// The message is handed to state 7 rather than sent from here.
			CourseController.Instance.ChangeState(7, new StatisticsState.MusicEndMessage() {Logger = music_end});
		}

		public static bool IsNetworkAvailable() {
			return true;
		}
	}

	/// <summary>
	/// 舞蹈的状态管理
	/// </summary>
	public class MusicPlayback : IBpmProvider {
		private delegate void BeatAction();

		public MusicPlayback() {
			// Each new instance replaces the static current one and the conductor's BPM provider.
			SetCurrent(this);
			Conductor.Instance.SetBpmProvider(this);
		}

		public override string ToString() {
			return
				string.Format(
					"StartTime={0}, PlayedTime={1}, TotalTime={2}, CurBeatPos={3}, LastBeatPos={4}, TotalSamples={5}, StartSample={6}, TotalBeatPos={7}",
					GetStartTime().ToString(), GetPlayedTime().ToString(), GetTotalTime().ToString(), GetCurrentBeat().ToString(), GetLastBeat().ToString(), GetTotalSamples().ToString(),
					GetStartSample().ToString(), GetTotalBeatPos().ToString());
		}

		/// <summary>
		/// 初始化播放状态
		/// </summary>
		public void ResetPlayback(FlowEvent s) {
			StopAudio(s);
			SetPlayedTime(0f);
			// Totals are set to 1 rather than 0, so the division by total samples in GetStartTime
			// stays defined.
			SetTotalSamples(1);
			SetTotalTime(1f);
			SetTotalBeatPos(1);
			currentBeat = 0;
			lastBeat = 0;
			// Clearing beatAction makes OnStatusChanged choose between tutorial and real-time
			// advancing again.
			beatAction = null;
		}

		private System.Collections.IEnumerator FadeOutMusic() {
			float fromTime = UnityEngine.Time.time;
			float toTime = fromTime + 10.0f;
			UnityEngine.AudioSource audio = Game.Instance.audio;
			float fromVolume = audio.volume;
			const float toVolume = 0f;
			// Volume falls linearly to zero over ten seconds; leaving the room ends the loop early
			// and skips Stop, and the original volume is restored either way.
			while (UnityEngine.Time.time < toTime && CurrentRoom.GetInstance() != null)
			{
				audio.volume = UnityEngine.Mathf.Lerp(fromVolume, toVolume, (UnityEngine.Time.time - fromTime) / 10.0f);
				yield return null;
			}
			if (CurrentRoom.GetInstance() != null)
				audio.Stop();
			audio.volume = fromVolume;
		}

		private void StopAudio(FlowEvent s)
		{
			if (s == FlowEvent.c) {
				Game.StartCoroutine(FadeOutMusic());
			} else {
				var audio = Game.Instance.audio;
				audio.Stop();
			}
		}

		public int GetCurrentBeat() {
			return currentBeat;
		}

		private void SetCurrentBeat(int s) {
			// lastBeat takes the smaller of the new and old values, so it is the previous beat
			// when moving forward and the new beat when moving back.
			lastBeat = System.Math.Min(s, currentBeat);
			currentBeat = s;
		}

		/// <summary>
		/// 取得歌曲的开始演奏时间
		/// return	开始演奏的时间
		/// </summary>
		public float GetStartTime() {
			// Scales the sample offset by seconds per sample; 22050 of 441000 samples in a 10 s
			// song is 0.5 s.
			return GetStartSample() * GetTotalTime() / GetTotalSamples();
		}

		public static float SecondsToTicks(float bpm, float bpmSpeed)
		{
			// Converts seconds (the first argument) at a BPM (the second) into ticks of 96 per
			// beat; 2 s at 120 BPM is 384 ticks.
			return bpm * bpmSpeed * 96 / 60;
		}

		public static float TicksToSeconds(int bpmBeatPos, float bpmSpeed) {
			// Converts ticks back to seconds, so 384 ticks at 120 BPM is 2 s.
			return bpmBeatPos * 60 / (96 * bpmSpeed);
		}

		public static float BeatsToSeconds(float time, float bpmSpeed) {
			// Converts beats to seconds; 4 beats at 120 BPM is 2 s.
			return time * 60 / bpmSpeed;
		}

		public float GetSecondsForTicks(int beatPos) {
			return TicksToSeconds(beatPos, GetTempo());
		}

		public float GetTicksForSeconds(float time) {
			return SecondsToTicks(time, GetTempo());
		}


		//	下载音乐文件
		public void LoadMusic(System.IO.BinaryReader reader, int version) {
			//	有时候读不到音乐文件，结果就是舞蹈失败
			stopRequested = false;
			clipLoaded = false;

			// The block is read in this order: name, tempo, start sample, sample rate, total time
			// in milliseconds, a reserved int, a 16-byte hash, three names, a length-prefixed
			// extra blob and total samples.
			var musicName = MusicHelpers.ReadLengthPrefixedString(reader);

			// The clip arrives through OnMusicLoaded, which plays it only if playback has already
			// been requested.
			Game.TryDownloadMusic(musicName, OnMusicLoaded);

			SetTempo(reader.ReadSingle());

			//	BGM采样点起始偏移
			SetStartSample(reader.ReadInt32());

			//	歌曲采样率
			SetSampleRate(reader.ReadInt32());

			SetTotalTime(reader.ReadSingle() * 0.001f);
			var reserved = reader.ReadInt32();

			byte[] musicMd5 = reader.ReadBytes(16);

			//	名称
			string musicFileName = ReadName(reader);
			string actionFileName = ReadName(reader);
			string extraFileName = ReadName(reader);

			var extraLength = reader.ReadInt32();
			if (extraLength > 0) {
				reader.ReadBytes(extraLength);
			}

			SetTotalSamples((int)reader.ReadSingle());

			// Starts the beat at a negative value, before the song begins.
			SetCurrentBeat(-318);
			// Total ticks cover the song after the start offset: 10 s, 441000 samples, start 22050
			// and 120 BPM give 10 × 418950 / 441000 × 192 = 1824 ticks.
			SetTotalBeatPos((int) (((float) GetTotalTime()) * (GetTotalSamples() - ((float) GetStartSample())) / GetTotalSamples() * ((float) GetTempo()) * 96f / 60f));
		}

		/// <summary>
		/// 开始播放音乐
		/// </summary>
		public void RequestStop() {
			// Sets the play flag and tries to play from the clip's start; if the clip has not
			// loaded yet, OnMusicLoaded starts it later.
			this.stopRequested = true;
			bool s = false;
			this.PlayAudio(s);
			Conductor.Instance.SetBpm(this.GetTempo());
			CurrentRoom room = CurrentRoom.GetInstance();
			if(room != null) {
				room.NotifyEvent(CurrentRoom.GameEventType.b);
			}
		}

		private void PlayAudio(bool isMiddlePlay) {
			// Both flags are required, so whichever of RequestStop or the download callback
			// happens second actually starts the audio.
			if(!stopRequested || !clipLoaded) {
				return;
			}
			UnityEngine.AudioSource u = Game.Instance.audio;
			DebugLog.AssertCondition(!u.isPlaying);
			u.Play();
			// A mid-song start seeks to the played time plus the start offset.
			if(isMiddlePlay) {
				u.time = GetPlayedTime() + GetStartTime();
			}
			bool flag = TutorialManager.Instance().HasTutorial();
			if(flag) {
				u.mute = true;
			}
			DebugLog.Log("audio.volume= {0}, audio.isPlaying= {1}, audio.mute={2}, audio.time={3}, PlayedTime={4}, StartTime={5}, isMiddlePlay={6}", u.volume.ToString(), u.isPlaying.ToString(), u.mute.ToString(), u.time.ToString(), GetPlayedTime().ToString(), GetStartTime().ToString(), isMiddlePlay.ToString());
		}

		/// <summary>
		/// 计算出播放的时间
		/// </summary>
		public void BeginPlayback() {
			SetPlayedTime(ActionTimeline.InitialTime());
			// playStartTime is backdated by the initial time, so AdvanceRealTime yields
			// InitialTime now and counts up from there.
			playStartTime = UnityEngine.Time.time - ActionTimeline.InitialTime();
			//	将时间向后推一点，方便玩家调整
			if(TutorialManager.Instance().HasTutorial()) {
				SetPlayedTime(GetPlayedTime() - 0.11f);
			}
			beatAction = null;
		}

		/// <summary>
		/// 表演状态
		/// </summary>
		public void OnStatusChanged(DanceStatus s) {
			// Only status d advances time and beat; the advancer is chosen once and kept until
			// playback is reset.
			if (s == DanceStatus.d) {
				if(beatAction == null) {
					var tutorial = TutorialManager.Instance().CurrentTutorial();
					if(tutorial != null) {
						beatAction = this.AdvanceTutorialTime;
					} else {
						beatAction = this.AdvanceRealTime;
					}
				}

				beatAction();

				// The beat is played time in ticks, truncated; 1.5 s at 120 BPM is 288.
				SetCurrentBeat((int) GetTicksForSeconds(GetPlayedTime()));
			}
		}

		private void AdvanceTutorialTime() {
			var tutorial = TutorialManager.Instance().CurrentTutorial();
			// Tutorial time advances by the smoothed frame time only while the tutorial allows, so
			// the song position can pause.
			if(tutorial != null && tutorial.CanAdvance()) {
				tutorial.OnBeat(GetCurrentBeat());
				SetPlayedTime(GetPlayedTime() + UnityEngine.Time.smoothDeltaTime);
			}
		}

		private void AdvanceRealTime() {
			SetPlayedTime(UnityEngine.Time.time - playStartTime);
		}

		public int GetBeatIndex() {
			// Uses 96 ticks per beat; negative ticks truncate toward zero.
			return GetCurrentBeat() / 96;
		}

		private string ReadName(System.IO.BinaryReader s) {
			int length = s.ReadInt32();
			// Names are capped at 499 characters, and each character is read as a 16-bit value.
			if(length > 499) {
				length = 499;
			}

			char[] cs = new char[length];

			for(int i = 0; i < length; i++) {
				cs[i] = (char) s.ReadInt16();
			}

			return new string(cs);
		}


		private void OnMusicLoaded(UnityEngine.AudioClip clip, bool isMiddlePlay) {
			UnityEngine.AudioSource v = Game.Instance.audio;
			// Stops whatever is playing and swaps in the new clip before trying to play.
			v.Stop();
			v.clip = clip;
			clipLoaded = true;
			PlayAudio(isMiddlePlay);
		}
		public float GetTempo() {
			return tempo;
		}

		public int GetBpm() {
			// Truncates the float tempo.
			return (int)GetTempo();
		}

		private void SetTempo(float s) {
			tempo = s;
		}

		public int GetStartSample() {
			return startSample;
		}

		private void SetStartSample(int s) {
			startSample = s;
		}

		public float GetPlayedTime() {
			return playedTime;
		}

		public void SetPlayedTime(float s) {
			playedTime = s;
		}

		public int GetTotalSamples() {
			return totalSamples;
		}

		private void SetTotalSamples(int s) {
			totalSamples = s;
		}

		public float GetTotalTime() {
			return totalTime;
		}

		private void SetTotalTime(float s) {
			totalTime = s;
		}

		public int GetSampleRate() {
			return sampleRate;
		}

		private void SetSampleRate(int s) {
			sampleRate = s;
		}

		public int GetTotalBeatPos() {
			return totalBeatPos;
		}

		private void SetTotalBeatPos(int s) {
			totalBeatPos = s;
		}

		public int GetLastBeat() {
			return lastBeat;
		}

		public bool IsStopRequested() {
			return stopRequested;
		}

		public static MusicPlayback GetCurrent() {
			return current;
		}

		private static void SetCurrent(MusicPlayback s) {
			current = s;
		}

		private static MusicPlayback current;

		private bool stopRequested;

		/// <summary>
		/// BGM文件是否下载完成
		/// </summary>
		private bool clipLoaded;

		private MusicPlayback.BeatAction beatAction;

		/// <summary>
		/// 歌曲开始演奏时间 秒
		/// </summary>
		private float playStartTime;

		/// <summary>
		/// 歌曲速度
		/// </summary>
		private float tempo;

		/// <summary>
		/// BGM采样点起始偏移
		/// </summary>
		private int startSample;

		/// <summary>
		/// 已播放时间 秒
		/// </summary>
		private float playedTime;

		/// <summary>
		/// 时长,samples值
		/// </summary>
		private int totalSamples;

		/// <summary>
		/// 时长，秒
		/// </summary>
		private float totalTime;

		/// <summary>
		/// 歌曲采样率
		/// </summary>
		private int sampleRate;

		/// <summary>
		/// 时长,beatpos值
		/// </summary>
		private int totalBeatPos;

		private int currentBeat;

		private int lastBeat;
	}
}
