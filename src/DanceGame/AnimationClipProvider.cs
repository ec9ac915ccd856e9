/*
 * Lazily created singleton that owns the camera animation clips loaded from an asset bundle, keyed
 * by clip name, and serves them to scene, visitor and vote camera code. LoadClips must run before
 * any lookup. GetSceneClips and GetClips turn configured name lists into clips, and the visitor
 * methods loop configured clips on the main camera's Animation. PlayVoteAnimation is a coroutine
 * that moves the camera from player to player through MoveTo and then pulls back to an overview. A
 * seeded random picks rest animations and is reseeded from the director's revision whenever
 * opening clips are requested.
 */
using System.Collections;
using System.Collections.Generic;
using Metadata;
using UnityEngine;
using App.Layout;
using Activities;
using Gameplay;

namespace DanceGame
{
	internal class AnimationClipProvider
	{
		/// <summary>
		/// Formation slots shared out among teams; 6 / teamSize gives the highest team index
		/// searched, e.g. 3 for pairs.
		/// </summary>
		private const int MaxTeamSlots = 6;

		private static AnimationClipProvider instance;

		private LoversModeAnimationConfig loversConfig;

		private SeededRandom random;

		private Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

		private string[] visitorClips = new string[0];

		/// <summary>
		/// Starts at -1 so the first PlayNextVisitorAnimation call advances to clip 0.
		/// </summary>
		private int visitorClipIndex = -1;

		/// <summary>
		/// Added to a player's height when placing the camera; -1 puts the camera one unit below
		/// the reference dancer's local y.
		/// </summary>
		private float cameraHeight = -1f;

		private float overviewDistance = 68f;

		private AnimationClipProvider()
		{
			this.random = new SeededRandom(718u);
		}

		public void LoadVisitorClips()
		{
			// Reads the configured names only once; later calls keep the array already loaded.
			bool notLoaded = this.visitorClips.Length == 0;
			if (notLoaded)
			{
				this.visitorClips = Config.Item<VisitorCameraAniamtionConfig>().clips;
			}
		}

		public void LoadClips(WebItem item)
		{
			// A missing item or bundle leaves the current clips untouched.
			bool missing = item == null || item.assetBundle == null;
			if (!missing)
			{
				// Clips from a previous bundle are dropped, so only this bundle's names resolve.
				this.clips.Clear();
				UnityEngine.Object[] array = item.assetBundle.LoadAll(typeof(AnimationClip));
				for (int i = 0; i < array.Length; i++)
				{
					UnityEngine.Object asset = array[i];
					AnimationClip animationClip = asset as AnimationClip;
					// A later clip with the same name replaces the earlier one.
					this.clips[animationClip.name] = animationClip;
				}
				// Unload(false) frees the bundle but keeps the clips already loaded, so the
				// dictionary entries stay usable after the item is disposed.
				item.assetBundle.Unload(false);
				item.Dispose();
				DebugLog.Log("CameraAnimation count: " + this.clips.Count, new object[0]);
			}
		}

		public List<AnimationClip> GetSceneClips(string sceneName, GameMode mode, CameraAnimationType type)
		{
			CameraAnimationForSceneTemplate cameraAnimationForSceneTemplate = null;
			foreach (CameraAnimationForSceneTemplate current in Template.Items<CameraAnimationForSceneTemplate>())
			{
				bool matches = current.name == sceneName;
				if (matches)
				{
					cameraAnimationForSceneTemplate = current;
					break;
				}
			}
			bool notFound = cameraAnimationForSceneTemplate == null;
			List<AnimationClip> result;
			if (notFound)
			{
				// Null, not an empty list, signals that no template exists for the scene.
				result = null;
			}
			else
			{
				List<AnimationClip> list = new List<AnimationClip>();
				string[] array = new string[0];
				// Types other than Opening and Finale leave the name array empty and yield an
				// empty list.
				switch (type)
				{
				case CameraAnimationType.Opening:
					// Restarts the rest-animation random from the director's revision plus 718,
					// e.g. revision 5 gives seed 723.
					this.random = new SeededRandom(DanceDirector.GetInstance().GetRevision() + 718u);
					array = cameraAnimationForSceneTemplate.dance_start_clip_names;
					break;
				case CameraAnimationType.Finale:
					array = cameraAnimationForSceneTemplate.dance_end_clip_names;
					break;
				}
				string[] names = array;
				for (int j = 0; j < names.Length; j++)
				{
					string key = names[j];
					// Blank names are skipped silently; unknown names are logged and left out, so
					// the list can be shorter than the name array.
					bool isEmpty = string.IsNullOrEmpty(key);
					if (!isEmpty)
					{
						AnimationClip animationClip = this.clips.Get(key);
						bool found = animationClip != null;
						if (found)
						{
							list.Add(animationClip);
						}
						else
						{
							DebugLog.LogError("lack camera animation {0}", new object[]
							{
								key
							});
						}
					}
				}
				result = list;
			}
			return result;
		}

		/// <summary>
		/// Visits each team or player in turn, one round per teamSize slots up to the room maximum:
		/// it moves the camera in front of the target, poses it, waits for the pose clip, then
		/// pulls back to show everyone and triggers the vote. teamSize must be at least 1, because
		/// it divides MaxTeamSlots and steps the round loop.
		/// </summary>
		public IEnumerator PlayVoteAnimation(GameMode mode, Transform transform)
		{
			float moveToNextPlayerTime = CourseController.GetCourseConfig().vote_cameraMoveToNextPlayerTime;
			float moveToSeeAllTime = CourseController.GetCourseConfig().vote_cameraMoveToSeeAllTime;
			float voteTime = CourseController.GetCourseConfig().vote_voteTime;
			float forceVoteDelay = 0.5f;
			transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			Player[] dancers = DanceDirector.GetInstance().GetCurrentState().GetDancers();
			// Camera height follows the first dancer, so the dancers array must not be empty.
			Vector3 overview = new Vector3(0f, dancers[0].GetTransform().localPosition.y + this.cameraHeight, 25f);
			int teamSize = GameModeRules.GetInstance().GetModeLevel(mode);
			int maxPlayers = RoomState.GetInstance().GetMaxPlayers();
			CameraPresets formation = PoseFormation.GetFormationType(mode);
			int stateId = CurrentRoom.GetCurrent().StateId();
			float totalX = 0f;
			List<Player> visited = new List<Player>();
			int lastTeam = -1;
			int teamCount = MaxTeamSlots / teamSize;
			DanceVoteController voteController = CourseController.Instance.CurrentActivity() as DanceVoteController;
			// Example: six players in pairs gives rounds 0, 2 and 4, each showing one team.
			for (int round = 0; round < maxPlayers; round += teamSize)
			{
				dancers = DanceDirector.GetInstance().GetCurrentState().GetDancers();
				float targetX = 0f;
				Player target = null;
				// The search starts at the team after the last one shown, so each team is visited
				// at most once and teams without ranked players are skipped, up to index
				// teamCount.
				int team = ++lastTeam;
				if (teamSize > 1)
				{
					while (team <= teamCount)
					{
						foreach (RankPlayer rankPlayer in NoteRegistry.GetInstance().GetRankPlayers())
						{
							if (rankPlayer.TeamIndex == team)
							{
								target = ItemRegistry.GetInstance().FindById(rankPlayer.PlayerId);
								lastTeam = team;
								break;
							}
						}
						if (target != null)
						{
							break;
						}
						team++;
					}
					if (target != null)
					{
						// Averages the formation x of the team's slots, which are 1-based, so
						// round 2 of pairs uses positions 3 and 4; each slot also adds to totalX
						// for the final centre.
						for (int i = 0; i != teamSize; i++)
						{
							Vector3 position = PoseFormation.GetFormationPosition(formation, maxPlayers, round + i + 1, stateId);
							targetX += position.x;
							totalX += position.x;
						}
						targetX /= teamSize;
					}
				}
				else
				{
					// In solo mode the target is the first non-spectator dancer not yet shown,
					// compared by reference, and the round is passed as its team.
					for (int i = 0; i < dancers.Length; i++)
					{
						Player dancer = dancers[i];
						if (dancer.SceneKind() == PlayerRole.Spectator)
						{
							continue;
						}
						bool alreadyVisited = false;
						foreach (Player seen in visited)
						{
							if (object.ReferenceEquals(dancer, seen))
							{
								alreadyVisited = true;
								break;
							}
						}
						if (!alreadyVisited)
						{
							target = dancer;
							targetX = target.GetTransform().position.x;
							visited.Add(target);
							team = round;
							break;
						}
					}
				}
				if (target != null)
				{
					// Takes the target's x relative to the camera's parent. The first round moves
					// in zero time, so the camera snaps into place.
					float offsetX = targetX - transform.parent.position.x;
					yield return Game.StartCoroutine(this.MoveTo(transform.localPosition, new Vector3(offsetX, overview.y, overview.z), (round == 0) ? 0f : moveToNextPlayerTime, transform));
					voteController.PlacePlayersForPose(round, target, team);
					// Waits for this round's pose clip length, or one second when the clip is
					// missing.
					yield return new WaitForSeconds(this.GetPoseLength(round, target));
				}
				else
				{
					DebugLog.Log("VoteAnimation playerInTeam = null", new object[0]);
				}
			}
			overview = new Vector3(0f, overview.y, this.overviewDistance);
			// Centres the overview on totalX divided by maxPlayers.
			totalX /= maxPlayers;
			overview.x = totalX;
			yield return Game.StartCoroutine(this.MoveTo(transform.localPosition, overview, moveToSeeAllTime, transform));
			transform.SendMessage("OnWatchAllPlayers", NoteRegistry.GetInstance().GetRankPlayers().Count);
			// With exactly one ranked player the voting wait is skipped and the force-vote message
			// follows at once.
			if (NoteRegistry.GetInstance().GetRankPlayers().Count != 1)
			{
				// The force-vote delay is subtracted so the overview-to-end time totals voteTime.
				yield return new WaitForSeconds(voteTime - forceVoteDelay);
			}
			transform.SendMessage("OnForceVote");
			yield return new WaitForSeconds(forceVoteDelay);
		}

		public string[] GetRandomRestAnimations()
		{
			bool notLoaded = this.loversConfig == null;
			if (notLoaded)
			{
				this.loversConfig = Config.Item<LoversModeAnimationConfig>();
			}
			// Picks one configured rest animation set, itself an array of names, through the
			// seeded random.
			int index = this.random.NextInRange(0, this.loversConfig.restAnimations.Length);
			return this.loversConfig.restAnimations[index];
		}

		/// <summary>
		/// Linearly interpolates the local position over time seconds of game time, one step per
		/// frame. A time of zero or less skips the loop, so nothing divides by zero and the
		/// transform snaps straight to the target. Stops early if the transform is destroyed.
		/// </summary>
		private IEnumerator MoveTo(Vector3 from, Vector3 to, float time, Transform transform)
		{
			float startTime = Time.time;
			float remaining = time + startTime - Time.time;
			while (remaining > 0f)
			{
				if (transform == null)
				{
					yield break;
				}
				transform.localPosition = Vector3.Lerp(from, to, 1f - remaining / time);
				yield return null;
				remaining = time + startTime - Time.time;
			}
			if (transform != null)
			{
				transform.localPosition = to;
			}
		}

		/// <summary>
		/// Same lookup as for scene clip lists, on any name array: blanks are skipped, and missing
		/// clips are logged and omitted.
		/// </summary>
		public List<AnimationClip> GetClips(string[] names)
		{
			List<AnimationClip> list = new List<AnimationClip>();
			string[] array = names;
			for (int i = 0; i < array.Length; i++)
			{
				string key = array[i];
				bool isEmpty = string.IsNullOrEmpty(key);
				if (!isEmpty)
				{
					AnimationClip animationClip = this.clips.Get(key);
					bool found = animationClip != null;
					if (found)
					{
						list.Add(animationClip);
					}
					else
					{
						DebugLog.LogError("lack camera animation {0}", new object[]
						{
							key
						});
					}
				}
			}
			return list;
		}

		public void PlayNextVisitorAnimation()
		{
			// Does nothing unless the current activity's priority is 6.
			bool otherActivity = CourseController.Instance.CurrentActivity().Priority() != 6;
			if (!otherActivity)
			{
				this.visitorClipIndex++;
				// Wraps around: with three clips, index 2 advances to 3 and resets to 0.
				bool pastEnd = this.visitorClipIndex >= this.visitorClips.Length;
				if (pastEnd)
				{
					this.visitorClipIndex = 0;
				}
				string text = this.visitorClips[this.visitorClipIndex];
				Animation animation = Camera.main.animation;
				// The clip is added to the camera's Animation only on first use of its name; the
				// dictionary indexer throws if LoadClips supplied no clip of that name.
				bool missing = animation[text] == null;
				if (missing)
				{
					animation.AddClip(this.clips[text], text);
				}
				animation[text].wrapMode = WrapMode.Loop;
				animation.Play(text);
			}
		}

		public void PlayVisitorAnimation()
		{
			bool noRoom = CurrentRoom.GetCurrent() == null;
			if (noRoom)
			{
				DebugLog.Log("PlayVisitorAnimtion PlayRoom.Current == null", new object[0]);
			}
			else
			{
				// Moves the camera root to the visitor spawn point and offsets the camera's local
				// position by the same amount. This keeps its world position when its parent is
				// that root and the root is unrotated and unscaled.
				Vector3 vector = PoseFormation.GetSpawnPosition(CameraPresets.Visitor, CurrentRoom.GetCurrent().StateId());
				Transform transform = Camera.main.transform;
				transform.localPosition = transform.position - vector;
				transform.root.position = vector;
				DebugLog.Assert(this.visitorClips.Length > 0);
				// Always restarts from the first clip, unlike PlayNextVisitorAnimation.
				this.visitorClipIndex = 0;
				string text = this.visitorClips[this.visitorClipIndex];
				Animation animation = Camera.main.animation;
				bool missing = animation[text] == null;
				if (missing)
				{
					animation.AddClip(this.clips[text], text);
				}
				animation[text].wrapMode = WrapMode.Loop;
				animation.Play(text);
			}
		}

		/// <summary>
		/// Returns the point distance units along the parent's forward axis from the player's local
		/// position, at the player's height plus cameraHeight; a null player gives the zero vector.
		/// </summary>
		private Vector3 GetPositionInFront(Player player, float distance)
		{
			bool hasPlayer = player != null;
			Vector3 result;
			if (hasPlayer)
			{
				Transform transform = player.GetTransform();
				float y = transform.localPosition.y;
				Vector3 vector = transform.localPosition + transform.parent.forward * distance;
				result = new Vector3(vector.x, y + this.cameraHeight, vector.z);
			}
			else
			{
				result = Vector3.zero;
			}
			return result;
		}

		private float GetPoseLength(int round, Player player)
		{
			// The pose name arrays are indexed by round, so they need every round value reached,
			// e.g. indices 0, 2 and 4 for six players in pairs.
			string actionName = (player.CurrentGender() == Gender.Male) ? CourseController.GetCourseConfig().vote_poseActionName_boy[round] : CourseController.GetCourseConfig().vote_poseActionName_girl[round];
			AnimationClip animationClip = player.ActiveController().GetAnimationClip(actionName);
			bool found = null != animationClip;
			float result;
			if (found)
			{
				result = animationClip.length;
			}
			else
			{
				result = 1f;
			}
			return result;
		}

		public static AnimationClipProvider GetInstance()
		{
			bool notCreated = AnimationClipProvider.instance == null;
			if (notCreated)
			{
				AnimationClipProvider.instance = new AnimationClipProvider();
			}
			return AnimationClipProvider.instance;
		}
	}
}
