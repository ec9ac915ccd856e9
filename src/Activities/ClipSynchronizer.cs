/*
 * Plays dance clips on every dancer in step with the music beat. The constructor subscribes for
 * the current player, and Initialize takes the music, the segment table and the dancers, then
 * starts a coroutine that preloads clips and finally creates the predictor. Tick does nothing
 * until a current player is reported. After that, it plays a predicted cue when one is due,
 * otherwise the next table segment when that is due. It then rescales the clip speed at each
 * 96-beat step of the segment's level deltas. When the table runs out, the director is told the
 * dance is completing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DanceGame;
using ListItems;
using Gameplay;
using UnityEngine;
using App.Layout;

namespace Activities
{
	/// <summary>
	/// 专业舞曲，掌控玩家动作的。
	/// </summary>
	internal class ClipSynchronizer
	{
		/// <summary>
		/// 掌控时间的组件
		/// </summary>
		private MusicPlayback music;
		
		/// <summary>
		/// 当前玩家
		/// </summary>
		private Player currentPlayer;
		
		/// <summary>
		/// 所有玩家
		/// </summary>
		private Player[] players;

		/// <summary>
		/// 当前这首歌的进度下标
		/// </summary>
		private int segmentIndex;

		/// <summary>
		/// 最近一次调整速度的片断下标
		/// </summary>
		private int lastLevelIndex;

		/// <summary>
		/// dance动作预计分析器
		/// </summary>
		private ActionPredictor predictor;

		/// <summary>
		/// 当前这首歌的动作表
		/// </summary>
		private ActionTimeline.Segment[] segments;

		/// <summary>
		/// 当前动作片断
		/// </summary>
		private ActionTimeline.Segment currentSegment;

		/// <summary>
		/// 各玩家当前动作的动画状态
		/// </summary>
		private AnimationState[] states = new AnimationState[1];

		//
		// ================================================
		// 初始化接口
		
		public ClipSynchronizer()
		{
			// The callback only stores the player; Tick stays idle until it fires.
			DanceProcessorBase processor = DanceProcessorBase.GetInstance ();
			processor.AddPlayerListener (new Action< Player > (OnNewPlayerCallBack));
		}

		//
		// ================================================
		// 公开接口

		public void Initialize()
		{
			music = MusicPlayback.GetCurrent ();
			
			ActionTimeline timeline = ActionTimeline.Instance;
			segments = timeline.GetSegments ();
			
			DanceProcessorBase processor = DanceProcessorBase.GetInstance ();
			players = processor.GetDancers ();
			// states[i] holds the animation state scheduled on players[i].
			states = new AnimationState[players.Length];

			// predictor stays null until the coroutine ends, so earlier ticks play only table
			// segments.
			Game.StartCoroutine (PrepareClips());
		}
		
		/// <summary>
		/// 玩家中途有变化的时候，用来调整
		/// </summary>
		public void ResizeStates()
		{
			players = DanceProcessorBase.GetInstance ().GetDancers ();
			// Keeps states indexed the same way as the refreshed dancer list.
			states = ExtendedArray.Resize (states, players.Length);
		}
		
		/// <summary>
		/// 驱动动画事件
		/// </summary>
		public void Tick()
		{
			if (currentPlayer == null) {
				return;
			}
			
			ApplyNextActions();
			UpdateSpeeds();
		}

		//
		// ================================================
		// 私有接口
		
		private void ApplyNextActions()
		{
			if (predictor != null) {
				ActionCue cue = predictor.Predict(currentPlayer);
				// Only the current player's cue decides timing; once it is due, every player gets
				// its own predicted clip.
				if (cue != null && IsDue(cue)) {
					ApplyPredictedActions();
					// Clearing the segment stops UpdateSpeeds from rescaling predicted clips.
					currentSegment = null;
					
					ActionTimeline.Segment next = PeekSegment();
					// Skips at most one table segment that starts at or before the cue, so the
					// table does not replay it.
					if (next != null && next.GetStartTick () <= cue.GetStartTick ()) {
						segmentIndex++;
					}
				} else {
					ApplyTableActions();
				}
			} else {
				ApplyTableActions();
			}
		}
		
		/// <summary>
		/// 从txt配表来
		/// </summary>
		private void ApplyTableActions()
		{
			ActionTimeline.Segment segment = PeekSegment();
			if (segment == null || !IsDue (segment)) {
				return;
			}
			
			for (int count = players.Length, i = 0; i < count; i++) {
				Player player = players [i];
				
				// Each player's state is replaced by the newly scheduled clip.
				states [i] = player.ScheduleBeatClip (segment.GetClipName (), segment.GetActionBeat ());
			}

			currentSegment = segment;
			segmentIndex++;

			// Set to -1 so the UpdateSpeeds call just below applies level 0.
			lastLevelIndex = -1;

			UpdateSpeeds ();

			// Fires on the segment that empties the table; later ticks find no segment and return
			// early.
			if(PeekSegment() == null)
			{
				OnTableFinished();
			}
		}

		/// <summary>
		/// 从动作预计来
		/// </summary>
		private void ApplyPredictedActions()
		{
			DebugLog.Assert (null != predictor);
			
			for (int count = players.Length, i = 0; i < count; i++) {
				Player player = players [i];
				ActionCue cue = predictor.Predict (player);
				
				if (cue != null) {
					states [i] = player.ScheduleBeatClip (cue.GetClipName (), cue.GetActionBeat ());
				}
			}
			
			predictor.Advance ();
		}

		private bool IsDue(ActionCue cue)
		{
			int delta = cue.GetStartTick () - music.GetCurrentBeat ();
			// Due once the start beat is reached, or up to 4 beats early while the current
			// player's rig is idle; a cue at 100 with the beat at 96 gives a delta of 4.
			bool due = delta <= 0 || (!currentPlayer.IsRigPlaying() && delta < 5);
			return due;
		}

		/// <summary>
		/// 动作表播放完毕时，通知舞蹈结束
		/// </summary>
		private void OnTableFinished()
		{	
			DanceDirector director = DanceDirector.GetInstance ();
			if(director.GetStatus() == DanceStatus.Playing)
			{
				ActionTimeline timeline = ActionTimeline.Instance;
				// Autoplay follows the timeline's reversed flag, and mirrored timelines also
				// refresh the room on completion.
				director.SetAutoPlayEnabled(timeline.IsReversed());

				director.SetCompletionPending (true);

				if(timeline.IsMirrored())
				{
					director.AddCompleted(new Action<DanceDirector>(OnPlayerDanceDataChange));
				}
			}
		}

		private void UpdateSpeeds()
		{
			// A frame of 0 would divide by zero below.
			if (currentSegment == null || currentSegment.frame == 0 || music == null) {
				return;
			}
			
			// Integer step of 96 beats since segment start; 250 beats in gives t = 2, and speed
			// changes only when t rises within levelDeltas.
			int t = (music.GetCurrentBeat () - currentSegment.GetStartTick ()) / 96;
			if (t > lastLevelIndex && t < currentSegment.levelDeltas.Length) {
				// With a tempo of 120, a delta of 30 and a frame of 60, 120*30/60/60 = 1, so each
				// state's speed becomes its length times 1.
				float speed = music.GetTempo () * currentSegment.levelDeltas [t] / currentSegment.frame / 60f;
				foreach (AnimationState state in states) {
					if (null != state) {
						state.speed = state.length * speed;
					}
				}
				
				lastLevelIndex = t;
			}
		}

		private void OnPlayerDanceDataChange(DanceDirector director)
		{
			CurrentRoom room = CurrentRoom.GetInstance ();
			if(room != null)
			{
				room.Refresh ();
			}
		}

		System.Collections.IEnumerator PrepareClips()
		{
			while(CurrentRoom.GetInstance() == null)
			{
				yield return null;
			}

			// The local player's role comes from the room kind and other players' from SceneKind;
			// this waits until every non-audience player has a game object.
			while(ExtendedEnumerable.Any<Player>(ItemRegistry.GetInstance (),(Player p)=>(p.GetId() == LocalPlayer.GetInstance().GetId() ? RoomState.GetInstance().GetRoomKind() : p.SceneKind()) != PlayerRole.Audience && p.GetGameObject ()== null))
			{
				yield return null;
			}


			ActionTimeline timeline = ActionTimeline.Instance;
			foreach(ActionTimeline.Segment segment in timeline.GetSegments())
			{
				string clipName = segment.GetClipName();
				// Preloads one segment's clip on all non-audience players per frame.
				foreach(Player player in ExtendedEnumerable.Filter<Player>(ItemRegistry.GetInstance (), (Player p)=>(p.GetId() == LocalPlayer.GetInstance().GetId() ? RoomState.GetInstance().GetRoomKind() : p.SceneKind()) != PlayerRole.Audience))
				{
					player.PrepareClip(clipName);
				}
				
				yield return null;
			}

			predictor = ActionPredictor.Create ();
		}
		
		private ActionTimeline.Segment PeekSegment()
		{
			// Any index out of range gives null, which the callers treat as "no segment".
			if (segmentIndex >= 0 && segmentIndex < segments.Length) {
				return segments [segmentIndex];
			} else {
				return null;
			}
		}
		
		private void OnNewPlayerCallBack(Player player)
		{
			currentPlayer = player;
		}
	}
}
