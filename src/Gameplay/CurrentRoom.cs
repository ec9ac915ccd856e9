using Activities;
using Metadata;

namespace Gameplay
{
	/// <summary>
	/// The play-room world where a dance runs. Entering it makes it WorldBase.Current(), takes the
	/// room's current scene as state id and starts the star course, whose loading state loads that
	/// scene.
	/// </summary>
	internal class CurrentRoom : WorldBase
	{
		public enum GameEventType
		{
			a,
			b,
			c,
			d,
			e,
			DanceStopped = b
		}

		public enum EnterKind
		{
			WaitHall,
			CreateRole
		}

		public enum EntrySource
		{
			a,
			b
		}

		private int roomId;

		private EnterKind enterKind;

		private GameEventType lastEvent;

		private CurrentRoom(int roomId, EnterKind kind)
		{
			this.roomId = roomId;
			this.enterKind = kind;
		}

		public override WorldType WorldType()
		{
			return Metadata.WorldType.PlayRoom;
		}

		public static CurrentRoom GetInstance()
		{
			return Current() as CurrentRoom;
		}

		public static CurrentRoom Instance()
		{
			return GetInstance();
		}

		public static CurrentRoom GetCurrent()
		{
			return GetInstance();
		}

		public static CurrentRoom Enter(int roomId)
		{
			CurrentRoom room = new CurrentRoom(roomId, EnterKind.WaitHall);
			room.SetStateId(RoomState.GetInstance().GetCurrentScene().id);
			CourseController.Instance.Start(null);
			return room;
		}

		public static CurrentRoom Enter(int roomId, EnterKind kind, GameMode mode)
		{
			CourseController.Instance.SetMode(mode);
			RoomState.GetInstance().SetGameMode(mode);
			return new CurrentRoom(roomId, kind);
		}

		/// <summary>
		/// b enters straight from the create-role room, a from the wait hall. Entering from the
		/// create-role room starts the first tutorial in the game mode the hall set.
		/// </summary>
		public static CurrentRoom Enter(EntrySource type)
		{
			if (type != EntrySource.b)
			{
				return new CurrentRoom(-1, EnterKind.WaitHall);
			}
			GameMode mode = RoomState.GetInstance().GetGameMode();
			CurrentRoom room = new CurrentRoom(-1, EnterKind.CreateRole);
			TutorialManager.Instance().BeginTutorial(e_StartType.GuessEntering, mode);
			return room;
		}

		public int GetRoomId()
		{
			return roomId;
		}

		public EnterKind GetEnterKind()
		{
			return enterKind;
		}

		public bool IsLoaded()
		{
			SceneLoader loader = SceneLoader.Find(Game.Instance.playRoom, StateId());
			return loader != null && loader.Progress() >= 1f;
		}

		/// <summary>
		/// Reloads the scene of the current state id when a dancer's data changed after loading.
		/// </summary>
		public void Refresh()
		{
			SceneLoader.Load(Game.Instance.playRoom, StateId());
		}

		public void NotifyEvent(GameEventType type)
		{
			lastEvent = type;
		}
	}
}
