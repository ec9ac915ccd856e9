using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Gameplay;
using LANRAREL.IO;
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
		/// whose own start runs when start is set; no controller an earlier test made is left, nor
		/// its dialog manager, which holds the UI cameras it took on first use, gone now: the next
		/// one, made as a new start makes it, takes these. Without the start, the game is reset as
		/// the start's login world resets it, which registers the handlers of the server's replies.
		/// </summary>
		internal static void Boot(bool start)
		{
			FrameLoop.Reset();
			UIControllerManager.ClearUIController();
			typeof(DanceGame.DialogManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static)
				.SetValue(null, null);
			SceneObjects.PutUpUICameras();
			new GameObject("Game").AddComponent<Game>().enabled = start;
			if (!start)
			{
				// The metadata and the stage manager the start loads and makes before it.
				LoadShippedMetadata();
				Activities.StageManager.Initialize();
				DanceGame.DialogManager.ResetGame();
			}
		}

		/// <summary>
		/// The boot object's own start on the Host's data, as a new player's (no settings kept), up
		/// to its login screen.
		/// </summary>
		internal static void Start()
		{
			FrameLoop.DataRoot = System.AppContext.BaseDirectory;
			File.Delete(Path.Combine(FrameLoop.DataRoot, "PlayerPrefs.txt"));
			FrameLoop.Paced = false;
			Game.WebRoot = null;
			Game.CurProgress = 0f;
			Boot(true);
			Assert.True(FrameLoop.RunUntil(() => WorldBase.Current() is LoginWorldState && Game.CurProgress >= 1f, 600));
		}

		/// <summary>
		/// Our role, in the given club if any, made at the given time if any (Unix seconds), picked
		/// from the server's role list and selected, as the login's replies take it: the game makes
		/// the local player, sets up the shop's offers and registers the player. A role created
		/// instead is made on the role-create screen the empty role list opens, and the server's
		/// answer, wearing the shipped body the role-create patterns give, dresses our player, as a
		/// dancer needs. Online with no link, what the game sends goes nowhere.
		/// </summary>
		internal static void SelectRole(long role, long club = 0, bool created = false, int createTime = 0)
		{
			Game.Instance.NetworkState = NetworkState.Onine;
			RoleList_Re roles = new RoleList_Re { handle = -1 };
			roles.roleinfo.id = created ? 0 : role;
			roles.roleinfo.factionid = club;
			roles.roleinfo.create_time = createTime;
			roles.roleinfo.name = new Common.Octets("self");
			Receive(roles);
			if (created)
			{
				Assert.True(FrameLoop.RunUntil(() => WorldBase.Current() is DanceGame.PlayRoomScene, 60));
				Activities.RoleCreator creator = new Activities.RoleCreator();
				creator.SetRoleName("self");
				Assert.True(creator.CreateRole());
				CreateRole_Re answer = new CreateRole_Re { roleid = role };
				answer.roleinfo.id = role;
				answer.roleinfo.equipment.Add(new GInventory { id = 1001, pos = 1 });
				Receive(answer);
			}
			Receive(new SelectRole_Re());
		}

		/// <summary>
		/// The login info of a role that played its first tutorial (level 1, customize data version
		/// 2, no guide finished, dance partners on, the tutorial's bubble flag off, its guard flag,
		/// the star-normal tutorial's skip, set when that tutorial is done, and its init flag on), or
		/// the customize data given, and the hall entered as the player info's answer enters it, with
		/// what the start puts up there.
		/// </summary>
		internal static void EnterHall(bool starNormalDone = false, Common.Octets customizeData = null)
		{
			Receive(new BaseInfoNotify { level = 1, customize_data = customizeData ?? new Common.OctetsStream()
				.marshal(2u).marshal(0u).marshal(true).marshal(false).marshal(starNormalDone).marshal(true) });
			DanceGame.PlayRoomScene.Enter();
			Assert.True(FrameLoop.RunUntil(() => Application.loadedLevelName == WorldType.RoleCreateRoom.ToString(), 60));
			SceneObjects.PutUp();
		}

		/// <summary>
		/// What the game sent to the socket since the last look, protocols and the commands their
		/// game data carries, of the given type.
		/// </summary>
		internal static List<T> Sent<T>(Socket server)
		{
			Common.OctetsStream input = new Common.OctetsStream();
			byte[] buffer = new byte[4096];
			while (server.Poll(200000, SelectMode.SelectRead))
			{
				int read = server.Receive(buffer);
				if (read == 0)
				{
					break;
				}
				input.insert(input.size(), buffer, 0, read);
			}
			List<object> sent = new List<object>();
			for (Protocol protocol = Protocol.Decode(input); protocol != null; protocol = Protocol.Decode(input))
			{
				sent.Add(protocol is GameDataSend ? Command.Decode(((GameDataSend)protocol).data) : protocol);
			}
			return sent.OfType<T>().ToList();
		}

		/// <summary>
		/// From the login screen, logged in to a listener of the test's own that answers nothing:
		/// what the game sends comes out of the socket returned. The link starts as a new start's,
		/// whatever close an earlier run left it with.
		/// </summary>
		internal static Socket LogIn()
		{
			GLinkClient.GetInstance().Logout();
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Game.Instance.NetworkState = NetworkState.Onine;
			Game.Instance.Login("self", "secret", "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
			Socket server = listener.AcceptSocket();
			listener.Stop();
			// The link's poll thread takes the connection; what is sent before is held back.
			Assert.True(SpinWait.SpinUntil(() => GLinkClient.Instance.Status == LinkState.Connected, 5000));
			return server;
		}

		/// <summary>
		/// The game logged out of the test's listener, and the link's close let go; the listener's
		/// socket closes after, so the link takes the close as its own and is ready for a new login.
		/// </summary>
		internal static void LogOut(Socket server)
		{
			NetworkSession.Instance().Logout();
			for (int i = 0; i < 100 && GLinkClient.GetInstance().GetSession() != null; i++)
			{
				Thread.Sleep(10);
			}
			server.Close();
			GLinkClient.GetInstance().FetchNewProtocols(new List<Protocol>());
		}

		internal static HandleResult Receive(Protocol protocol)
		{
			NetworkSession.Instance();
			return SessionController.GetInstance().DispatchProtocol(protocol);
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

		static TaskDataDetail Detail(int id, TaskState2 status, int progress)
		{
			return new TaskDataDetail { taskid = id, status = (int)status, repeat_count = progress };
		}

		/// <summary>
		/// In the hall, whose controllers follow the tasks, with what the start puts up there, the
		/// task info the game asks for on entering the world fills the active tasks with all the
		/// shipped tasks it lists, at the server's status and progress, and tells the task
		/// listeners; a change notice replaces the task; a refused info adds nothing.
		/// </summary>
		[Fact]
		public void TaskInfoAndChangesFillTheActiveTasks()
		{
			LoadShippedMetadata();
			Boot(false);
			// The hall, entered as the world is, and what the start puts up once its level loaded.
			NetworkSession.Instance();
			DanceGame.PlayRoomScene.Enter();
			FrameLoop.Step();
			SceneObjects.PutUp();
			TaskManager tasks = TaskManager.GetInstance();
			List<int> added = new List<int>();
			System.Action<int> listener = id => added.Add(id);
			tasks.AddTaskAddedListener(listener);
			try
			{
				GetTaskInfo_Re info = new GetTaskInfo_Re();
				info.state.activelist.Add(Detail(990001, TaskState2.Accepted, 3));
				info.state.activelist.Add(Detail(990002, TaskState2.Completed, 5));
				info.state.activelist.Add(Detail(990003, TaskState2.Accepted, 0));
				Assert.Equal(HandleResult.OK, Receive(info));
				Assert.Equal(TaskState2.Accepted, tasks.GetActiveTasks()[990001].GetStatus());
				Assert.Equal(3, tasks.GetActiveTasks()[990001].GetRepeatCount1());
				Assert.Equal(TaskState2.Completed, tasks.GetActiveTasks()[990002].GetStatus());

				Receive(new VaryTaskNotify { vary = Detail(990001, TaskState2.Completed, 5) });
				Assert.Equal(TaskState2.Completed, tasks.GetActiveTasks()[990001].GetStatus());
				Assert.Equal(new List<int> { 990001, 990002, 990003, 990001 }, added);

				GetTaskInfo_Re refused = new GetTaskInfo_Re { retcode = 1 };
				refused.state.activelist.Add(Detail(990004, TaskState2.Accepted, 0));
				Receive(refused);
				Assert.False(tasks.GetActiveTasks().ContainsKey(990004));

				// The main menu's left switch folds its menu out and back.
				ActivityControllers.MainMenuController menu = UIControllerManager.GetUIController<ActivityControllers.MainMenuController>("UIMainMenuController");
				bool shown = menu.MainMenuShow;
				menu.MainMenuSwitchLeft();
				Assert.NotEqual(shown, menu.MainMenuShow);
				menu.MainMenuSwitchLeft();
				Assert.Equal(shown, menu.MainMenuShow);
			}
			finally
			{
				tasks.RemoveTaskAddedListener(listener);
				tasks.Reset();
				FrameLoop.Reset();
			}
		}

		/// <summary>
		/// An accepted task, once the server agrees, is running; a refusal leaves it as it was. A
		/// deleted one leaves the active tasks, counts as a repeat and tells the listeners.
		/// </summary>
		[Fact]
		public void ObtainedTaskRunsAndDeletedTaskIsAbandoned()
		{
			LoadShippedMetadata();
			Boot(false);
			TaskManager tasks = TaskManager.GetInstance();
			List<int> removed = new List<int>();
			System.Action<int> listener = id => removed.Add(id);
			tasks.AddTaskRemovedListener(listener);
			try
			{
				Receive(new VaryTaskNotify { vary = Detail(990003, TaskState2.Acceptable, 0) });
				Receive(new ObtainTask_Re { retcode = 1, taskid = 990003 });
				Assert.Equal(TaskState2.Acceptable, tasks.GetActiveTasks()[990003].GetStatus());
				Receive(new ObtainTask_Re { taskid = 990003 });
				Assert.Equal(TaskState2.Accepted, tasks.GetActiveTasks()[990003].GetStatus());

				Receive(new DeleteTask_Re { taskid = 990003 });
				Assert.False(tasks.GetActiveTasks().ContainsKey(990003));
				Assert.True(tasks.GetCompletedTasks().ContainsKey(990003));
				Assert.Equal(new List<int> { 990003 }, removed);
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
		/// From the start on the shipped data, our role selected and the waiting hall's controller
		/// up, a room entered, created or joined at random takes the game to the waiting room of
		/// that room, which is the room entered again later and whose scene loads; a refusal stays.
		/// </summary>
		[Fact]
		public void RoomEnterRepliesEnterTheWaitingRoomOfTheirRoom()
		{
			Start();
			SelectRole(1);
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
			// The scene loaded, the waiting room's entry goes on: its loading screen moves.
			Assert.True(FrameLoop.RunUntil(() => Game.CurProgress > 0f, 60));
		}

		/// <summary>
		/// Online from the start, with our role created and dressed as the server's answer has it,
		/// in the waiting room the room's detail fills the room state, the
		/// dancers (the other one with its player in the scene) and the lookers, our host entry
		/// making us the host who starts the dance; a member who joins later is added too. The
		/// looks the other members' players are asked for dress them and the waiting room brings
		/// them in; the other dancer's ready and its cancel show in its entry. The dance start that
		/// answers the host's start makes both dancers and loads the play room, where the round
		/// reaches its dancing; the host appointed to the other dancer makes us a plain dancer,
		/// whose ready counts once answered, not when refused. A member that leaves is let go, and
		/// our own leave goes back to the hall.
		/// </summary>
		[Fact]
		public void RoomRepliesFillTheWaitingRoomStartTheRoundAndOurLeaveGoesBackToTheHall()
		{
			Start();
			Socket server = LogIn();
			try
			{
				SelectRole(41, created: true);
				Receive(new RoomEnter_Re { roomid = 7 });

				RoomDetailInfo_Re detail = new RoomDetailInfo_Re { roomid = 7, roomname = new Common.Octets("room") };
				detail.list.Add(new RoomRoleInfo { roleid = 41, player_type = 3 });
				detail.list.Add(new RoomRoleInfo { roleid = 42, player_type = 2 });
				Receive(detail);
				Receive(new RoomMember_Re { info = new RoomRoleInfo { roleid = 43, player_type = 1 } });
				Assert.Equal(7, RoomState.GetInstance().GetRound());
				Assert.Equal("room", RoomState.GetInstance().GetRoomName());
				Assert.Equal(PlayerRole.c, RoomState.GetInstance().GetRoomKind());
				Assert.Equal(new List<long> { 41, 42 }, NoteRegistry.GetInstance().GetPlayers().ConvertAll(p => p.roleId));
				Assert.Equal(43L, Assert.Single(LookerManager.GetInstance().GetLookers()).roleId);
				Assert.NotNull(ItemRegistry.GetInstance().FindById(42));
				Assert.Equal(41L, WaitRoomWorld.GetFirstTimestamp());
				Assert.Equal(new long[] { 42, 43 }, Sent<GetPlayerShowInfo>(server).Select(asked => asked.target_roleid));

				// The others wear the shipped body, as our created role does.
				GetPlayerShowInfo_Re show = new GetPlayerShowInfo_Re();
				show.equipment.Add(new GInventory { id = 1001, pos = 1 });
				foreach (long role in new long[] { 42, 43 })
				{
					show.target_roleid = role;
					Receive(show);
					Assert.NotNull(ItemRegistry.GetInstance().FindById(role).ActiveController().FindItemById(1001));
				}
				Receive(new RoomNotify { oper = 2, roleid = 42 });
				Assert.Equal(2, NoteRegistry.GetInstance().FindPlayer(42).PlayerState);
				Receive(new RoomNotify { oper = 3, roleid = 42 });
				Assert.NotEqual(2, NoteRegistry.GetInstance().FindPlayer(42).PlayerState);
				Receive(new RoomNotify { oper = 2, roleid = 42 });
				Assert.True(FrameLoop.RunUntil(() => { SceneObjects.PutUp(); return ItemRegistry.GetInstance().FindById(42).HasTransform(); }, 60));

				WaitRoomWorld.StartDance();
				DanceStart start = new DanceStart { dancetype = 1, musicid = 0xf4241, mode = (int)GameMode.StarNormal };
				start.players.Add(new DanceRoleInfo { roleid = 41 });
				start.players.Add(new DanceRoleInfo { roleid = 42 });
				Receive(start);
				Assert.Equal(2, DanceGame.ActorRegistry.GetInstance().Count);
				Assert.True(FrameLoop.RunUntil(() => { SceneObjects.PutUp(); return Activities.CourseController.Instance.GetCurrentState() is Activities.DanceVoteController; }, 600));
				Assert.Equal(Game.Instance.playRoom, Application.loadedLevelName);
				Receive(new DanceSync { sec = 1 });
				Assert.IsType<DanceGame.DancingSceneAction>(Activities.CourseController.Instance.GetCurrentState());
				Assert.True(FrameLoop.RunUntil(() => DanceGame.DanceDirector.GetInstance().GetStatus() == DanceGame.DanceStatus.d, 60));
				// The server's status of the other dancer during the round puts it ahead of us in the rank.
				Receive(new StarPlayerStatusNotify { roleid = 42, score = 500f, blood = 80f, combo = 3f });
				DanceGame.DanceRole other = DanceGame.ActorRegistry.GetInstance().Get(42);
				Assert.Equal(new[] { 500f, 80f, 3f }, new[] { other.GetScore(), other.GetBlood(), other.GetCombo() });
				Assert.Equal(new[] { 1, 2 }, new[] { other.GetScoreRank(), DanceGame.ActorRegistry.GetInstance().Get(41).GetScoreRank() });

				Receive(new RoomNotify { oper = 21, roleid = 41, para1 = 42 });
				Assert.Equal(PlayerRole.Normal, RoomState.GetInstance().GetRoomKind());
				Assert.Equal(42L, WaitRoomWorld.GetFirstTimestamp());
				// Our ready refused by the server leaves us not ready; answered, we are.
				Receive(new RoomOperate_Re { retcode = 1, oper = 2 });
				Assert.False(UIControllerProvider.GetWaitingRoom().IsRoomPrepared());
				Receive(new RoomOperate_Re { oper = 2 });
				Assert.True(UIControllerProvider.GetWaitingRoom().IsRoomPrepared());

				Receive(new RoomLeave_Re { roleid = 42 });
				Assert.Null(NoteRegistry.GetInstance().FindPlayer(42));
				Assert.Null(ItemRegistry.GetInstance().FindById(42));

				Receive(new RoomLeave_Re { roleid = 41 });
				Assert.Equal(WorldType.RoleCreateRoom, WorldBase.Current().WorldType());
				Assert.Empty(NoteRegistry.GetInstance().GetPlayers());
				Assert.Empty(LookerManager.GetInstance().GetLookers());
				Assert.Equal(PlayerRole.Normal, RoomState.GetInstance().GetRoomKind());
			}
			finally
			{
				LogOut(server);
				FrameLoop.Reset();
			}
		}
	}
}
