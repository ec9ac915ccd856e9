using System.Collections.Generic;
using System.IO;
using Gameplay;
using LANRAREL.Rpcdata;
using ListItems;
using Metadata;
using UnityEngine;
using Xunit;

namespace LANRAREL.Tests
{
	/// <summary>
	/// The server's replies that the game waits for, handed on from the game link to their
	/// handlers: the task manager's (registered when the game resets), the song menu's and the
	/// waiting hall's.
	/// </summary>
	[Collection("Engine")]
	public class HandOnTests
	{
		internal static HandleResult Receive(Command command)
		{
			NetworkSession.Instance();
			return SessionController.GetInstance().DispatchProtocol(new GameDataSend { data = command.Encode() });
		}

		/// <summary>
		/// A reset engine holding what the first scene holds, the UI cameras and the boot object,
		/// whose own start runs when start is set; no controller an earlier test made is left.
		/// </summary>
		internal static void Boot(bool start)
		{
			FrameLoop.Reset();
			UIControllerManager.ClearUIController();
			GameObject cameras = new GameObject("UICameras");
			for (int i = 1; i <= 7; i++)
			{
				new GameObject("UIOrthoCamera" + i, typeof(Camera), typeof(UICamera)).transform.parent = cameras.transform;
			}
			cameras.AddComponent<MBUICameras>();
			new GameObject("Game").AddComponent<Game>().enabled = start;
		}

		/// <summary>
		/// Loads the shipped metadata (Host/Data/.../metadata) as the game's start does.
		/// </summary>
		internal static void LoadShippedMetadata()
		{
			string root = System.AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "LANRAREL.sln")))
			{
				root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
			}
			string metadata = Path.Combine(root, "Host", "Data", "StreamingAssets", "TouchRes", "metadata");
			using (FileStream data = File.OpenRead(Path.Combine(metadata, "config.data")))
			{
				Config.Load(data);
			}
			using (FileStream data = File.OpenRead(Path.Combine(metadata, "template.data")))
			{
				Template.Load(data);
			}
			Assert.Null(Config.ErrorInfo);
			Assert.Null(Template.ErrorInfo);
		}

		/// <summary>
		/// A task record with no conditions, texts or guides, written field by field in TaskTemplate's
		/// _Load order as the metadata file holds it.
		/// </summary>
		static void LoadTask(int id)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			w.Write("Metadata.TaskTemplate");
			w.Write(false);
			w.Write(false);
			w.Write(0);
			w.Write(false);
			w.Write(0);
			w.Write(false);
			w.Write(false);
			w.Write(0);
			w.Write("ENoneClear");
			w.Write("ENoneClear");
			w.Write(false);
			w.Write(false);
			w.Write(id);
			w.Write(1);
			w.Write(1);
			w.Write(false);
			w.Write(0);
			w.Write(5);
			w.Write(false);
			w.Write("EAll");
			w.Write("NormalTask");
			w.Write(false);
			w.Write(false);
			ms.Position = 0;
			Template.Load(ms);
			Assert.Null(Template.ErrorInfo);
		}

		static TaskDataDetail Detail(int id, TaskState2 status, int progress)
		{
			return new TaskDataDetail { taskid = id, status = (int)status, repeat_count = progress };
		}

		/// <summary>
		/// The task info the game asks for on entering the world fills the active tasks with the
		/// server's status and progress and tells the task listeners; a change notice replaces the
		/// task; a refused info adds nothing.
		/// </summary>
		[Fact]
		public void TaskInfoAndChangesFillTheActiveTasks()
		{
			Boot(false);
			TaskManager tasks = TaskManager.GetInstance();
			tasks.RegisterHandlers();
			List<int> added = new List<int>();
			System.Action<int> listener = id => added.Add(id);
			tasks.AddTaskAddedListener(listener);
			try
			{
				GetTaskInfo_Re info = new GetTaskInfo_Re();
				info.state.activelist.Add(Detail(990001, TaskState2.Accepted, 3));
				info.state.activelist.Add(Detail(990002, TaskState2.Completed, 5));
				Assert.Equal(HandleResult.OK, Receive(info));
				Assert.Equal(TaskState2.Accepted, tasks.GetActiveTasks()[990001].GetStatus());
				Assert.Equal(3, tasks.GetActiveTasks()[990001].c());
				Assert.Equal(TaskState2.Completed, tasks.GetActiveTasks()[990002].GetStatus());

				Receive(new VaryTaskNotify { vary = Detail(990001, TaskState2.Completed, 5) });
				Assert.Equal(TaskState2.Completed, tasks.GetActiveTasks()[990001].GetStatus());
				Assert.Equal(new List<int> { 990001, 990002, 990001 }, added);

				GetTaskInfo_Re refused = new GetTaskInfo_Re { retcode = 1 };
				refused.state.activelist.Add(Detail(990003, TaskState2.Accepted, 0));
				Receive(refused);
				Assert.False(tasks.GetActiveTasks().ContainsKey(990003));
			}
			finally
			{
				tasks.RemoveTaskAddedListener(listener);
				tasks.Reset();
			}
		}

		/// <summary>
		/// An accepted task, once the server agrees, is running; a refusal leaves it as it was. A
		/// deleted one leaves the active tasks, counts as a repeat and tells the listeners.
		/// </summary>
		[Fact]
		public void ObtainedTaskRunsAndDeletedTaskIsAbandoned()
		{
			LoadTask(990011);
			Boot(false);
			TaskManager tasks = TaskManager.GetInstance();
			tasks.RegisterHandlers();
			List<int> removed = new List<int>();
			System.Action<int> listener = id => removed.Add(id);
			tasks.AddTaskRemovedListener(listener);
			try
			{
				Receive(new VaryTaskNotify { vary = Detail(990011, TaskState2.Acceptable, 0) });
				Receive(new ObtainTask_Re { retcode = 1, taskid = 990011 });
				Assert.Equal(TaskState2.Acceptable, tasks.GetActiveTasks()[990011].GetStatus());
				Receive(new ObtainTask_Re { taskid = 990011 });
				Assert.Equal(TaskState2.Accepted, tasks.GetActiveTasks()[990011].GetStatus());

				Receive(new DeleteTask_Re { taskid = 990011 });
				Assert.False(tasks.GetActiveTasks().ContainsKey(990011));
				Assert.True(tasks.GetCompletedTasks().ContainsKey(990011));
				Assert.Equal(new List<int> { 990011 }, removed);
			}
			finally
			{
				tasks.RemoveTaskRemovedListener(listener);
				tasks.Reset();
			}
		}

		/// <summary>
		/// With the song menu's controller up, the server's collection replaces the songs held as
		/// favourites, and its add and remove replies change them; a refused add changes nothing.
		/// </summary>
		[Fact]
		public void MusicCollectionRepliesKeepTheFavourites()
		{
			UIControllerProvider.GetChooseMusic();
			MusicCollectionGet_Re collection = new MusicCollectionGet_Re();
			collection.musicids.Add(5);
			collection.musicids.Add(6);
			Assert.Equal(HandleResult.OK, Receive(collection));
			Assert.True(SongLookup.IsCollection(5) && SongLookup.IsCollection(6));

			Receive(new MusicCollectionAdd_Re { musicid = 7 });
			Receive(new MusicCollectionAdd_Re { retcode = 1, musicid = 8 });
			MusicCollectionRemove_Re remove = new MusicCollectionRemove_Re();
			remove.musicids.Add(5);
			Receive(remove);
			Assert.True(SongLookup.IsCollection(7));
			Assert.False(SongLookup.IsCollection(8));
			Assert.False(SongLookup.IsCollection(5));

			Receive(new MusicCollectionGet_Re());
			Assert.False(SongLookup.IsCollection(6));
		}

		/// <summary>
		/// With the shipped metadata and the waiting hall's controller up, a room entered, created
		/// or joined at random takes the game to the waiting room of that room, whose scene loads
		/// and which is the room entered again later; a refusal stays.
		/// </summary>
		[Fact]
		public void RoomEnterRepliesEnterTheWaitingRoomOfTheirRoom()
		{
			LoadShippedMetadata();
			Boot(false);
			ItemRegistry.GetInstance().Clear2();
			new LocalPlayer("self", Gender.Male);
			UIControllerProvider.GetWaitHall();
			WorldBase before = WorldBase.Current();

			Receive(new RoomEnter_Re { retcode = 1, roomid = 7 });
			Assert.Same(before, WorldBase.Current());
			Receive(new RoomEnter_Re { roomid = 7 });
			Assert.Equal(7, WaitRoomWorld.Instance().RoomId());
			Receive(new RoomCreate_Re { roomid = 8 });
			Assert.Equal(8, WaitRoomWorld.Instance().RoomId());
			Receive(new RoomRandomEnter_Re { roomid = 9 });
			Assert.Equal(9, WaitRoomWorld.Instance().RoomId());
			FrameLoop.Step();
			Assert.Equal(Game.Instance.waitRoom, Application.loadedLevelName);
			Assert.NotNull(SceneLoader.Find(Game.Instance.waitRoom, WaitRoomWorld.Instance().StateId()));
			Assert.Equal(9, WaitRoomWorld.EnterCurrent().RoomId());
		}

		/// <summary>
		/// In the waiting room the room's detail fills the room state, the dancers (the other one
		/// with its player in the scene) and the lookers, our host entry making us the host who
		/// starts the dance; a member that leaves is let go, and our own leave goes back to the hall.
		/// </summary>
		[Fact]
		public void RoomRepliesFillTheWaitingRoomAndOurLeaveGoesBackToTheHall()
		{
			LoadShippedMetadata();
			FrameLoop.Reset();
			Boot(false);
			ItemRegistry.GetInstance().Clear2();
			new LocalPlayer("self", Gender.Male).SetId(41);
			UIControllerProvider.GetWaitHall();
			Receive(new RoomEnter_Re { roomid = 7 });

			RoomDetailInfo_Re detail = new RoomDetailInfo_Re { roomid = 7, roomname = new Common.Octets("room") };
			detail.list.Add(new RoomRoleInfo { roleid = 41, player_type = 3 });
			detail.list.Add(new RoomRoleInfo { roleid = 42, player_type = 2, status = 2 });
			detail.list.Add(new RoomRoleInfo { roleid = 43, player_type = 1 });
			Receive(detail);
			Assert.Equal(7, RoomState.GetInstance().GetRound());
			Assert.Equal("room", RoomState.GetInstance().GetRoomName());
			Assert.Equal(PlayerRole.c, RoomState.GetInstance().GetRoomKind());
			Assert.Equal(new List<long> { 41, 42 }, NoteRegistry.GetInstance().GetPlayers().ConvertAll(p => p.roleId));
			Assert.Equal(43L, Assert.Single(LookerManager.GetInstance().GetLookers()).roleId);
			Assert.NotNull(ItemRegistry.GetInstance().FindById(42));
			Assert.Equal(41L, WaitRoomWorld.GetFirstTimestamp());

			Receive(new RoomLeave_Re { roleid = 42 });
			Assert.Null(NoteRegistry.GetInstance().FindPlayer(42));
			Assert.Null(ItemRegistry.GetInstance().FindById(42));

			Receive(new RoomLeave_Re { roleid = 41 });
			Assert.Equal(WorldType.RoleCreateRoom, WorldBase.Current().WorldType());
			Assert.Empty(NoteRegistry.GetInstance().GetPlayers());
			Assert.Empty(LookerManager.GetInstance().GetLookers());
			Assert.Equal(PlayerRole.Normal, RoomState.GetInstance().GetRoomKind());
			FrameLoop.Reset();
		}
	}
}
