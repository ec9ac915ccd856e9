/*
 * Runs a dance session for a set of players and keeps one processor in a static slot, which each
 * constructor overwrites and StopDance clears. The dancer list is built lazily from the actor
 * registry, then reshaped by PrepareDancers, ReduceToActivePlayer or RemovePlayer. StartDance
 * sorts the list, makes the local player current and then calls the subclass's OnStart. The song
 * timer is set in StartDance and cleared in StopDance, so RouteCommand passes commands to
 * HandleCommand only in between. Listeners hear each change of current player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DanceGame
{
	internal abstract class DanceProcessorBase
	{
		protected abstract void OnStart();

		protected abstract void OnStop();

		protected abstract void HandleCommand(DanceStatus command);

		public abstract void Begin();

		public abstract void Finish();

		public abstract bool IsRunning();

		public DanceProcessorBase()
		{
			SetInstance(this);
		}

		/// <summary>
		/// Synchronized locks on this processor, so concurrent adds and removes cannot lose a
		/// delegate while the multicast delegate is rebuilt.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void AddPlayerListener(Action<global::Gameplay.Player> obj)
		{
			currentPlayerChanged += obj;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void RemovePlayerListener(Action<global::Gameplay.Player> obj)
		{
			currentPlayerChanged -= obj;
		}

		/// <summary>
		/// GetDancers fills the cache first if it is empty. With exactly one dancer, partners of
		/// that player's gender are spawned, and the list becomes the player followed by every
		/// partner, e.g. two partners give [player, partner0, partner1]. With any other count,
		/// partners are despawned and the list is kept.
		/// </summary>
		public virtual void PrepareDancers()
		{
			DancePartnerManager partnerManager = DancePartnerManager.Instance();
			SetSingleDancer(GetDancers().Length == 1);
			if (IsSingleDancerState())
			{
				global::Gameplay.Player player = GetDancers()[0];
				global::App.Layout.DebugLog.Log(player == global::Gameplay.LocalPlayer.GetInstance(), "The only DancingPlayers should be the HostPlayer", new object[0]);
				partnerManager.SpawnPartners(player.CurrentGender());
				global::Gameplay.Player[] array = new global::Gameplay.Player[partnerManager.PartnerCount + 1];
				array[0] = player;
				Array.Copy(partnerManager.Partners(), 0, array, 1, partnerManager.PartnerCount);
				dancers = array;
			}
			else
			{
				partnerManager.DespawnPartners();
			}
		}

		/// <summary>
		/// Keeps only the last dancer in list order whose scene kind is not Abandoned, and despawns
		/// the partners, leaving a one-element list.
		/// </summary>
		public virtual void ReduceToActivePlayer()
		{
			global::Gameplay.Player remaining = null;
			foreach (global::Gameplay.Player player in dancers)
			{
				if (player.SceneKind() != global::Gameplay.PlayerRole.Abandoned)
				{
					remaining = player;
				}
			}
			DancePartnerManager partnerManager = DancePartnerManager.Instance();
			partnerManager.DespawnPartners();
			dancers = new global::Gameplay.Player[]
			{
				remaining
			};
		}

		/// <summary>
		/// The id is copied to a local that the filter lambda captures. An empty list returns at
		/// once, and an unknown id leaves the contents unchanged.
		/// </summary>
		public virtual void RemovePlayer(long playerId)
		{
			long id = playerId;
			if (dancers.Length == 0)
			{
				return;
			}
			dancers = global::ExtendedEnumerable.ToArray<global::Gameplay.Player>(global::ExtendedEnumerable.Filter<global::Gameplay.Player>(dancers, (global::Gameplay.Player p) => p.GetId() != id));
		}

		public void StartDance()
		{
			global::App.Layout.DebugLog.Log("DanceProcessorBase:Start(), DancingPlayers.Length={0}", new object[]
			{
				GetDancers().Length
			});
			SetSongTimer(MusicPlayback.GetCurrent());
			// Finished state is true only in SingDuet and PK rooms.
			SetFinishedState(global::Gameplay.RoomState.GetInstance().GetRoomKind() == global::Gameplay.PlayerRole.SingDuet || global::Gameplay.RoomState.GetInstance().GetRoomKind() == global::Gameplay.PlayerRole.PK);
			global::Gameplay.Player[] array = GetDancers();
			// GetDancers returns the cached array itself, so this in-place sort by world x
			// reorders the stored list from left to right for later callers too.
			Array.Sort<global::Gameplay.Player>(array, delegate(global::Gameplay.Player p1, global::Gameplay.Player p2)
			{
				Vector3 position = p1.GetGameObject().transform.position;
				return position.x.CompareTo(p2.GetGameObject().transform.position.x);
			});
			global::Gameplay.LocalPlayer localPlayer = global::Gameplay.LocalPlayer.GetInstance();
			// The current player is set, and listeners are notified, before the dancers are hidden
			// and OnStart runs, so the subclass starts from that state.
			SetCurrentPlayer(localPlayer);
			DeactivatePlayers();
			OnStart();
		}

		public void StopDance()
		{
			global::App.Layout.DebugLog.Log("DanceProcessorBase: Stopping", new object[0]);
			global::Gameplay.CurrentRoom room = global::Gameplay.CurrentRoom.GetInstance();
			if (room != null)
			{
				room.NotifyEvent(global::Gameplay.CurrentRoom.GameEventType.DanceStopped);
			}
			// Without a tutorial and outside plain mode, the finale camera animation starts
			// instead of the dancers being shown again right away.
			if (!global::Activities.TutorialManager.Instance().HasTutorial() && !GameModeRules.GetInstance().IsPlain())
			{
				StartCameraAnimation(CameraAnimationType.Finale);
			}
			else
			{
				ActivatePlayers();
			}
			OnStop();
			// Clearing the timer makes RouteCommand ignore any later command.
			SetSongTimer(null);
			SetInstance(null);
		}

		public void RouteCommand(DanceStatus command)
		{
			if (GetSongTimer() != null)
			{
				HandleCommand(command);
			}
		}

		public void StartCameraAnimation(CameraAnimationType type)
		{
			Camera main = Camera.main;
			// The message goes to the main camera only if one exists, and the log line is written
			// either way.
			if (null != main)
			{
				main.SendMessage("_OnAnimationStart", type);
			}
			global::App.Layout.DebugLog.Log("StartCameraAnimation, mainCamera={0}, type={1}", new object[]
			{
				main,
				type.ToString()
			});
		}

		public void DeactivatePlayers()
		{
			IEnumerable<global::Gameplay.Player> dancingPlayers = GetDancingPlayers();
			IEnumerable<global::Gameplay.Player> enumerable = dancingPlayers;
			global::ExtendedEnumerable.ForEach<global::Gameplay.Player>(enumerable, delegate(global::Gameplay.Player player)
			{
				player.SetVisibilityFlag(false, global::Gameplay.Player.VisibilityFlag.Dancing);
			});
		}

		/// <summary>
		/// Turns the Dancing visibility flag on for every dancer except the current player.
		/// </summary>
		public void ActivateOthers()
		{
			foreach (global::Gameplay.Player player in GetDancers())
			{
				if (player != GetCurrentPlayer())
				{
					player.SetVisibilityFlag(true, global::Gameplay.Player.VisibilityFlag.Dancing);
				}
			}
		}

		public void ActivatePlayers()
		{
			IEnumerable<global::Gameplay.Player> dancingPlayers = GetDancingPlayers();
			IEnumerable<global::Gameplay.Player> enumerable = dancingPlayers;
			global::ExtendedEnumerable.ForEach<global::Gameplay.Player>(enumerable, delegate(global::Gameplay.Player player)
			{
				player.SetVisibilityFlag(true, global::Gameplay.Player.VisibilityFlag.Dancing);
			});
		}

		private IEnumerable<global::Gameplay.Player> GetDancingPlayers()
		{
			return null;
		}

		public global::Gameplay.Player GetCurrentPlayer()
		{
			return currentPlayer;
		}

		/// <summary>
		/// Listeners run synchronously after the field is updated, so a listener that reads
		/// GetCurrentPlayer sees the new value.
		/// </summary>
		public void SetCurrentPlayer(global::Gameplay.Player player)
		{
			currentPlayer = player;
			if (currentPlayerChanged != null)
			{
				currentPlayerChanged(player);
			}
		}

		public static bool CanDance()
		{
			// True when the patch config is off and dancing is enabled, or whenever a tutorial is
			// active.
			return (!global::App.Layout.PatchConfig.IsEnabled && danceEnabled) || global::Activities.TutorialManager.Instance().IsTutorialActive();
		}

		public static void SetDanceEnabled(bool enabled)
		{
			danceEnabled = enabled;
		}

		public static DanceProcessorBase GetInstance()
		{
			return instance;
		}

		private static void SetInstance(DanceProcessorBase value)
		{
			instance = value;
		}

		public MusicPlayback GetSongTimer()
		{
			return songTimer;
		}

		private void SetSongTimer(MusicPlayback value)
		{
			songTimer = value;
		}

		public bool IsFinishedState()
		{
			return finishedState;
		}

		private void SetFinishedState(bool value)
		{
			finishedState = value;
		}

		public bool IsPreparedState()
		{
			return prepared;
		}

		public void SetPrepared(bool value)
		{
			prepared = value;
		}

		public int GetPhase()
		{
			return phase;
		}

		public void SetPhase(int value)
		{
			phase = value;
		}

		public bool IsSingleDancerState()
		{
			return singleDancer;
		}

		protected void SetSingleDancer(bool value)
		{
			singleDancer = value;
		}

		/// <summary>
		/// The array is built only while the cache is null. Null entries are skipped, the rest are
		/// ordered by slot index (slots 2, 0, 1 become 0, 1, 2), and each is resolved to a player
		/// by its id. Later calls return the same array until another method replaces it.
		/// </summary>
		public global::Gameplay.Player[] GetDancers()
		{
			if (dancers == null)
			{
				ActorRegistry registry = ActorRegistry.GetInstance();
				global::Gameplay.ItemRegistry items = global::Gameplay.ItemRegistry.GetInstance();
				List<DanceRole> list = new List<DanceRole>();
				foreach (DanceRole role in registry.Entries.Values)
				{
					if (role != null)
					{
						list.Add(role);
					}
				}
				List<DanceRole> list2 = list;
				list2.Sort((DanceRole left, DanceRole right) => left.GetSlotIndex().CompareTo(right.GetSlotIndex()));
				dancers = new global::Gameplay.Player[list.Count];
				for (int i = 0; i < list.Count; i++)
				{
					dancers[i] = items.FindById(list[i].GetPlayerId());
				}
			}
			return dancers;
		}

		private global::Gameplay.Player currentPlayer;

		private static bool danceEnabled;

		private global::Gameplay.Player[] dancers;

		private Action<global::Gameplay.Player> currentPlayerChanged;

		private static DanceProcessorBase instance;

		private MusicPlayback songTimer;

		private bool finishedState;

		private bool prepared;

		private int phase;

		private bool singleDancer;
	}
}
