/*
 * Runs scripted camera moves through the Animation component on this object. It moves the camera
 * root to a start point, plays the chosen clips one after another by waiting out each clip's
 * length, then puts the root back. Finishing is signalled with SendMessage("_OnAnimationStop") or
 * SendMessage("_OnCameraShowTimeStop"), and the follow camera uses these messages to re-enable
 * itself. The show-time routine publishes the current and next clip states so other code can read
 * animation progress. After a start or vote animation it also hands control on to the course flow
 * or to the vote controller.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using DanceGame;
using Activities;
using Gameplay;
using App.Layout;

[RequireComponent(typeof(Animation))]
class MBCameraAnimation : MonoBehaviour
{
	/// <summary>
	/// Computed once in Awake from the current room's state, and reused as the root position for
	/// room-wide shots.
	/// </summary>
	Vector3 _spawnPoint;
	/// <summary>
	/// Set to the clip now playing during show time and cleared to null when the sequence ends.
	/// Before it is replaced, the previous clip's time is rewound to 0.
	/// </summary>
	public AnimationState ShowTimeCurrentClip { get; private set; }
	public AnimationState ShowTimeNextClip { get; private set; }
    
	bool _isLoversMode;
	bool _isBubbleMode;

	AnimationClipProvider _manager = AnimationClipProvider.GetInstance();

	private void Awake()
	{
		_spawnPoint = PoseFormation.GetSpawnPosition(CameraPresets.kResPosition, CurrentRoom.GetInstance().StateId());
		_isLoversMode = GameModeRules.GetInstance().IsLovers();
		_isBubbleMode = GameModeRules.GetInstance().IsBubble();
	}

	/// <summary>
	/// Disabled and None2 end at once, without moving the camera or sending a stop message.
	/// </summary>
	private IEnumerator _OnAnimationStart(CameraAnimationType type)
	{
		DebugLog.Info("MBCameraAnimation: _OnAnimationStart ++++++++");
		if (type == CameraAnimationType.Disabled)
			yield break;
		if (type == CameraAnimationType.None2)
			yield break;

		// With no room, waits one frame and then sends the stop message, so listeners such as the
		// follow camera still get re-enabled.
		if (CurrentRoom.GetInstance() == null)
		{
			yield return null;
			SendMessage("_OnAnimationStop");
			yield break;
		}

		// Root position saved before the move, so it can be restored when the animation ends.
		Vector3 originPos = Camera.main.transform.root.position;
		if (type != CameraAnimationType.None2)
			_SetCameraRootPos(_spawnPoint);

		if (type == CameraAnimationType.Voting)
		{
			yield return StartCoroutine(
				AnimationClipProvider.GetInstance().PlayVoteAnimation(RoomState.GetInstance().GetGameMode(), transform));
		}
		else
		{
			// Only Opening and Finale return clips. StartMove and every other type get null, take
			// the branch below, and finish after one frame through _WhenAnimationStop, which still
			// runs StartCompleted for StartMove.
			var todoAnimations = _GetTodoAnimationClips(type);
			float actionTime = _GetTotalAnimationClipLength(todoAnimations);
			if (todoAnimations == null || actionTime <= 0)
			{
				yield return null;
				DebugLog.Info("CameraAnimation Failed: type={0}, todoAnimations={1}, actionTime={2}",
					type, todoAnimations, actionTime);
				_WhenAnimationStop(type, originPos);
				yield break;
			}

			float speed = 1.0f;
			int index = 0;
			// Plays the clips in order, waiting each clip's length divided by its speed. With
			// speed 1, clips of 2 s and 3 s take 5 s in all.
			while (index != todoAnimations.Count)
			{
				var clip = todoAnimations[index];
				var name = clip.name;

				var state = animation[name];
				// Once stops the clip from looping while the coroutine is still waiting on it.
				state.wrapMode = WrapMode.Once;
				state.speed = speed;
				animation.Play(name);

				var myTime = state.length / speed;
				yield return new WaitForSeconds(myTime);

				++index;
			}
		}

		_WhenAnimationStop(type, originPos);
	}

	/// <summary>
	/// None2 and Finale return before the animation is stopped and the root restored, so the camera
	/// keeps its final pose and no stop message is sent.
	/// </summary>
	private void _WhenAnimationStop(CameraAnimationType type, Vector3 originPos)
	{
		if (type == CameraAnimationType.None2 ||
			type == CameraAnimationType.Finale)
			return;

		// We should restore camera root's Position immediately
		animation.Stop();
		var camera = Camera.main.transform;
		// Read before the root is restored, because _SetCameraRootPos rewrites localPosition. For
		// Voting, the root is then moved to this saved vector.
		var cameraPos = camera.localPosition;
		_SetCameraRootPos(originPos);

		if (type == CameraAnimationType.StartMove)
		{
			StartCompleted();
		}
		else if (type == CameraAnimationType.Voting)
		{
			_SetCameraRootPos(cameraPos);
			VoteCompleted();
			if (RoomState.GetInstance().GetRoomKind() == PlayerRole.PLAYER_TEAM_A ||
				RoomState.GetInstance().GetRoomKind() == PlayerRole.PLAYER_WATCH)
			{
				DebugLog.Info("PlayerType: {0}", RoomState.GetInstance().GetRoomKind());
				AnimationClipProvider.GetInstance().PlayVisitorAnimation();
			}
		}

		if (type != CameraAnimationType.Finale)
			SendMessage("_OnAnimationStop");
	}

	/// <summary>
	/// An empty receiver. SendMessage with its default options reports an error when no component
	/// on the object handles the name, and this method means one always does.
	/// </summary>
	private void _OnAnimationStop() { }

	/// <summary>
	/// In a seat dance, sends the start confirmation. Non-watchers also get a follow camera and the
	/// local player set as the current player. Outside a seat dance, the state changes only when no
	/// tutorial is active.
	/// </summary>
	void StartCompleted()
	{
		if (CourseController.Instance.CurrentDanceType() == RoleKind.kSeat)
		{
			LANRAREL.DanceStartConfirm startConfirm = new LANRAREL.DanceStartConfirm();
			ProtocolSender.SendCommand(startConfirm);

			if (RoomState.GetInstance().GetRoomKind() != PlayerRole.PLAYER_WATCH)
			{
				Camera actionCamera = Camera.main;
				if (null != actionCamera)
					actionCamera.gameObject.AddComponent<MBStarCameraFollower>();

				DanceProcessorBase.GetInstance().SetCurrentPlayer(LocalPlayer.GetInstance());
			}

			for (int i = 0; i < NoteRegistry.GetInstance().GetPlayers().Count; i++)
			{
                if (NoteRegistry.GetInstance().GetPlayers()[i] == null)
                    continue;
                
                Player player = ItemRegistry.GetInstance().FindById(NoteRegistry.GetInstance().GetPlayers()[i].RoleId);
                if (player != null)
                    player.GetPosition();
			}

		}
		else if (!TutorialManager.Instance().HasTutorial())
		{
			CourseController.Instance.ChangeState(5, null);
		}
	}

	void VoteCompleted()
	{
		DanceVoteController gameMode = CourseController.Instance.GetCurrentState() as DanceVoteController;
		if (null != gameMode)
		{
			gameMode.MarkCountdownEnded();
		}
	}

	/// <summary>
	/// Eases the camera toward the heads of the current session team's players. The move time is
	/// 1.5 s when time is below 0.1, and time plus 0.5 otherwise, so 2 gives 2.5 s.
	/// </summary>
	IEnumerator _PlayLoverSnapShotAnimation(float time)
	{
		var cameraTrans = Camera.main.transform;
		cameraTrans.animation.Stop();

		float moveTime = time;
		if (moveTime < 0.100f)
		{
			moveTime = 1.5f;
		}
		else
		{
			moveTime += 0.5f;
		}

		float startTime = Time.time;
		float finishTime = startTime + moveTime;

		// The session state, cast to int, is compared with each player's TeamId. Both the head and
		// head-nub transforms of every match are averaged.
		int teamID = (int)RoomState.GetInstance().GetSessionState();
		List<Transform> playerTrans = new List<Transform>();
		foreach (RankPlayer player in NoteRegistry.GetInstance().GetPlayers())
		{
			if (player.TeamId == teamID)
			{
				Player playerInTeam = ItemRegistry.GetInstance().FindById(player.RoleId);
				if (playerInTeam == null || playerInTeam.GetGameObject() == null)
					continue;
				playerTrans.Add(playerInTeam.HeadTransform());
				playerTrans.Add(playerInTeam.HeadNubTransform());
			}
		}

		Vector3 offset = new Vector3(0, -0.3f, 11.5f);
		Quaternion toQuat = new Quaternion(0, 1, 0, 0);

		while (Time.time < finishTime)
		{
			// The fraction of the move time elapsed, from 0 to 1. Each frame slerps from the
			// current pose, so the camera closes in faster than a linear blend would.
			float delta = (Time.time - startTime) / moveTime;
			Vector3 pos = Vector3.zero;
			int count = 0;
			foreach (Transform trans in playerTrans)
			{
				if (trans != null)
				{
					pos += trans.position;
					++count;
				}
			}

			// Ends early once every tracked transform has been destroyed.
			if (count == 0)
				yield break;

			pos /= count;
			pos = pos - cameraTrans.root.position + offset;
			// Target: the heads' average, relative to the root, plus a fixed offset. The rotation
			// target (0,1,0,0) is a 180° turn about Y.
			cameraTrans.localPosition = Vector3.Slerp(cameraTrans.localPosition, pos, delta);
			cameraTrans.localRotation = Quaternion.Slerp(cameraTrans.localRotation, toQuat, delta);

			yield return null;
		}
	}

	/// <summary>
	/// Finale also activates the players before its clips are fetched.
	/// </summary>
	List<AnimationClip> _GetTodoAnimationClips(CameraAnimationType type)
	{
		CurrentRoom currentRoom = CurrentRoom.GetInstance();
		string stageName = currentRoom.StateId().ToString();

		switch (type)
		{
		case CameraAnimationType.Opening:
			return _manager.GetSceneClips(stageName, RoomState.GetInstance().GetGameMode(), type);
		case CameraAnimationType.Finale:
			DanceProcessorBase processor = DanceProcessorBase.GetInstance();
			processor.ActivatePlayers();
			return _manager.GetSceneClips(stageName, RoomState.GetInstance().GetGameMode(), type);
		default:
			DebugLog.Error("unexpected CameraAnimationType");
			break;
		}

		return null;
	}

	/// <summary>
	/// Sums the clip lengths, and adds any clip the Animation component lacks under its own name.
	/// This must run before the play loops, which look up states by name. Clips of 1.5 s and 2 s
	/// give 3.5.
	/// </summary>
	float _GetTotalAnimationClipLength(IEnumerable<AnimationClip> clips)
	{
		if (clips == null)
			return 0;

		float length = 0f;
		foreach (var clip in clips)
		{
			var name = clip.name;
			var state = animation[name];
			if (null == state)
			{
				animation.AddClip(clip, name);
				state = animation[name];
			}
			length += state.length;
		}

		return length;
	}

	public void OnWatchAllPlayers(int playerCount)
	{
		DanceVoteController gameMode = CourseController.Instance.GetCurrentState() as DanceVoteController;
		if (null != gameMode)
		{
			gameMode.OnRoundTick(playerCount);
		}
	}

	public void OnForceVote()
	{
		DanceVoteController gameMode = CourseController.Instance.GetCurrentState() as DanceVoteController;
		if (null != gameMode)
		{
			gameMode.OnVoteRequested();
		}
	}

	public void SaveSnopshoot()
	{
		Game.StartCoroutine(ScreenshotService.Capture());
	}

	/// <summary>
	/// Odd seats turn -90° and even seats +90°. ResumePlayersFront applies the exact reverse, so
	/// the two calls must stay paired.
	/// </summary>
	void _AdjustPlayersFaceToFace()
	{
		DanceProcessorBase processor = DanceProcessorBase.GetInstance();
		ActorRegistry pm = ActorRegistry.GetInstance();
		foreach (Player player in processor.GetDancers())
		{
			DanceRole gameData = pm.Get(player.GetId());
			if (gameData.GetSeatIndex() % 2 == 1)
			{
				player.GetTransform().Rotate(Vector3.up, -90f);
			}
			else
			{
				player.GetTransform().Rotate(Vector3.up, 90f);
			}
		}
	}

	public void ResumePlayersFront()
	{
		DanceProcessorBase processor = DanceProcessorBase.GetInstance();
		ActorRegistry pm = ActorRegistry.GetInstance();
		if (processor == null || processor.GetDancers() == null)
		{
			DebugLog.Error("ResumePlayersFront:  processor.DancingPlayers == null!!");
			return;
		}
		foreach (Player player in processor.GetDancers())
		{
			DanceRole gameData = pm.Get(player.GetId());
			if (gameData.GetSeatIndex() % 2 == 1)
			{
				player.GetTransform().Rotate(Vector3.up, 90f);
			}
			else
			{
				player.GetTransform().Rotate(Vector3.up, -90f);
			}
		}
	}

	IEnumerator _OnCameraShowTimeStart(ShowTimeObject mark)
	{
		// Song time, in seconds, at the mark's tick position. It is used to subtract the time
		// already past since the mark began.
		float animStartTime = MusicPlayback.GetCurrent().GetSecondsForTicks(((ChartObject)mark).GetPosition());

		Vector3 originPos = Camera.main.transform.root.position;

		string[] clipNames = mark.GetPosition();
		// A soft mark in lovers mode and long marks use the spawn point. Other marks center on the
		// current player; when there is none, the root stays where it is.
		if (_isLoversMode && MarkKind.Soft == mark.GetTrack())
		{
			_SetCameraRootPos(_spawnPoint);
			clipNames = _manager.GetRandomRestAnimations();
		}
		else if (mark.IsLong())
		{
			_SetCameraRootPos(_spawnPoint);
		}
		else
		{
			DanceProcessorBase processor = DanceProcessorBase.GetInstance();
			Player player = processor.GetCurrentPlayer();
			if (null != player && null != player.GetTransform())
				_SetCameraRootPos(player.GetTransform().position);
		}

		var todoAnimations = _manager.GetClips(clipNames);
		float totalLength = _GetTotalAnimationClipLength(todoAnimations);

		float actionTime = MusicPlayback.GetCurrent().GetSecondsForTicks(((ChartObject)mark).GetLength());
		float timer = actionTime;
		// The time left equals the mark's length in seconds minus the time played since the mark
		// started. Unless the camera is stopped, the span of 384 ticks at the current tempo is
		// also taken off.
		timer -= MusicPlayback.GetCurrent().GetPlayedTime() - animStartTime;
		
		if (!mark.IsCameraStopped())
			timer -= MusicPlayback.TicksToSeconds(384, MusicPlayback.GetCurrent().GetTempo());

		// With nothing to play or no time left, waits one frame, then restores the root and sends
		// the show-time stop message.
		if (todoAnimations.Count == 0 || timer < 1e-6 || totalLength < 1e-6)
		{
			yield return null;
			_WhenCameraShowTimeStop(originPos);
			yield break;
		}

		float startTime = 0f;
		if (_isLoversMode && MarkKind.Soft == mark.GetTrack())
		{
			_AdjustPlayersFaceToFace();
		}
		else if (_isBubbleMode && !mark.IsAutoPlayed())
		{
			// In bubble mode, a mark of 672 ticks or less ends the coroutine here. A longer one
			// delays the clips by the span of 384 ticks.
			if (((ChartObject)mark).GetLength() <= 384 + 288)
				yield break;
			startTime = MusicPlayback.TicksToSeconds(384, MusicPlayback.GetCurrent().GetTempo()); // bubble animation fly time
		}

		var follower = gameObject.GetComponent<MBStarCameraFollower>();
		int index = 0;
		while (index != todoAnimations.Count)
		{
			var clip = todoAnimations[index];
			var name = clip.name;

			var state = animation[name];
			state.speed = 1.0f;
			if (ShowTimeCurrentClip != null)
				ShowTimeCurrentClip.time = 0f;
			ShowTimeCurrentClip = state;
			// The next clip is rewound ahead of time, so readers of ShowTimeNextClip see it at 0.
			if (index < todoAnimations.Count - 1)
			{
				ShowTimeNextClip = animation[todoAnimations[index + 1].name];
				ShowTimeNextClip.time = 0f;
			}
			else
			{
				ShowTimeNextClip = null;
			}

			// While a start delay remains, shorter clips are skipped by waiting out their length,
			// and the clip that spans the delay starts partway in. With a delay of 1 s and clips
			// of 0.6 s and 2 s, the first waits 0.6, then the second waits 0.4, starts at 0.4 and
			// plays for 1.6.
			if (startTime > 0f)
			{
				if (state.length < startTime)
				{
					yield return new WaitForSeconds(state.length);
				}
				else
				{
					yield return new WaitForSeconds(startTime);
					state.time = startTime;
					follower.enabled = false;
					animation.Play(name);
					yield return new WaitForSeconds(state.length - startTime);
				}
			}
			else
			{
				follower.enabled = false;
				animation.Play(name);
				// Cuts the sequence at the remaining time. With 4 s left and two 3 s clips, the
				// first plays fully and the second plays for 1 s.
				if (state.length > timer)
				{
					yield return new WaitForSeconds(timer);
					break;
				}
				else
				{
					yield return new WaitForSeconds(state.length);
				}
			}

			timer -= state.length;
			startTime -= state.length;
			++index;
		}

		ShowTimeCurrentClip = null;

		if (_isLoversMode && MarkKind.Soft == mark.GetTrack())
		{
			ResumePlayersFront();
		}

		// When the camera is stopped, the root is not restored and the last pose stays.
		if (!mark.IsCameraStopped())
			_WhenCameraShowTimeStop(originPos);
	}

	void _WhenCameraShowTimeStop(Vector3 originPos)
	{
		_SetCameraRootPos(originPos);
		SendMessage("_OnCameraShowTimeStop");
	}

	/// <summary>
	/// Forces the field of view back to 45 when an animation left it more than 1e-5 away, then
	/// stops the animation.
	/// </summary>
	void _OnCameraShowTimeStop()
	{
		Camera camera = Camera.main;
		if (Mathf.Abs(camera.fieldOfView - 45f) > 1e-5)
		{
			Debug.LogWarning(string.Format("Camera fov is not right!! fov: {0}, beatpos: {1}", camera.fieldOfView, MusicPlayback.GetCurrent().GetCurrentBeat()));
			camera.fieldOfView = 45f;
		}
		animation.Stop();
	}

	/// <summary>
	/// Moves the root to pos while setting the camera's local offset to its old world position
	/// minus pos. The local position is set first, because moving the root changes camera.position.
	/// For example, camera (0,5,0) and pos (2,0,0) give local (-2,5,0).
	/// </summary>
	void _SetCameraRootPos(Vector3 pos)
	{
		var camera = Camera.main.transform;
		camera.localPosition = camera.position - pos;
		camera.root.position = pos;
	}
}
