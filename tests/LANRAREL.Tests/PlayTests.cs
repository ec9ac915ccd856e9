using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using Activities;
using App.Layout;
using Gameplay;
using LANRAREL.Rpcdata;
using Metadata;
using UnityEngine;
using Xunit;

namespace LANRAREL.Tests
{
	/// <summary>
	/// The play part's jobs: the wait hall's room list, the dispatch of both links, the
	/// countdown the item screens show, the play room world, the download queue, the player
	/// guide, a dancer's clips and bones, a scene load and the item view's frame.
	/// </summary>
	[Collection("Engine")]
	public class PlayTests
	{
		/// <summary>
		/// A room list page from the server goes through the session's dispatch into the wait
		/// hall's room list, which tells its listeners; the next page replaces the rooms.
		/// </summary>
		[Fact]
		public void RoomListPage_ReplacesTheHallListAndTellsItsListeners()
		{
			NetworkSession.Instance();
			SessionController session = SessionController.GetInstance();
			List<int> told = new List<int>();
			RoomListService.RoomListChanged listener = info => told.Add(info.Rooms().Count);
			RoomListService.GetInstance().ListChanged += listener;
			try
			{
				GetRoomList_Re page = new GetRoomList_Re { totalroom = 13, rangestart = 6, rangeend = 11 };
				page.list.Add(new RoomBriefInfo());
				page.list.Add(new RoomBriefInfo());
				Assert.Equal(HandleResult.OK, session.DispatchProtocol(page));
				Assert.Equal(13, RoomListService.GetInstance().GetTotalRooms());
				Assert.Equal(6, RoomListService.GetInstance().GetRangeStart());

				GetRoomList_Re next = new GetRoomList_Re { totalroom = 13, rangestart = 12, rangeend = 17 };
				next.list.Add(new RoomBriefInfo());
				session.DispatchProtocol(next);
				Assert.Equal(new List<int> { 2, 1 }, told);
				Assert.Equal(12, RoomListService.GetInstance().GetRangeStart());
			}
			finally
			{
				RoomListService.GetInstance().ListChanged -= listener;
			}
		}

		[Fact]
		public void Dispatch_NullFails_UnhandledTypePassesOnTheGameLinkButFailsOnTheFileLink()
		{
			NetworkSession.Instance();
			Assert.Equal(HandleResult.FAILED, SessionController.GetInstance().DispatchProtocol(null));
			Assert.Equal(HandleResult.OK, SessionController.GetInstance().DispatchProtocol(new AddFriend()));

			ProtocolDispatcher fileLink = new ProtocolDispatcher();
			Assert.Equal(HandleResult.c, fileLink.Dispatch(null));
			Assert.Equal(HandleResult.c, fileLink.Dispatch(new AddFriend()));
		}

		[Fact]
		public void Countdown_ShowsTheTwoLargestUnitsAndThenFinishes()
		{
			bool finished = false;
			Assert.Equal("none", TimeFormatter.FormatCountdown(0, 100, "none", "d", "h", "m", "s", "done", ref finished));
			Assert.Equal("1d01h", TimeFormatter.FormatCountdown(90061, 0, "none", "d", "h", "m", "s", "done", ref finished));
			Assert.Equal("01h02m", TimeFormatter.FormatCountdown(3725, 0, "none", "d", "h", "m", "s", "done", ref finished));
			Assert.Equal("01m05s", TimeFormatter.FormatCountdown(65, 0, "none", "d", "h", "m", "s", "done", ref finished));
			Assert.False(finished);
			Assert.Equal("done", TimeFormatter.FormatCountdown(50, 60, "none", "d", "h", "m", "s", "done", ref finished));
			Assert.True(finished);
		}

		/// <summary>
		/// The play room world the wait hall opens replaces the current world; the next one
		/// entered from the hall says it did not come from role creation (whose entry, starting the
		/// first tutorial, StartTests follows), and the world type it replaced is kept as the
		/// previous one.
		/// </summary>
		[Fact]
		public void PlayRoomWorld_ReplacesTheCurrentOne_AndTellsTheTutorialHowItWasEntered()
		{
			CurrentRoom first = CurrentRoom.Enter(CurrentRoom.EntrySource.a);
			Assert.Same(first, WorldBase.Current());

			CurrentRoom.Enter(CurrentRoom.EntrySource.a);
			Assert.NotSame(first, CurrentRoom.GetInstance());
			Assert.Equal(WorldType.PlayRoom, WorldBase.CurrentType());
			Assert.False(TutorialManager.Instance().IsCreatingRole());
			Assert.True(TutorialManager.Instance().IsRoleOrWaitState());
		}

		/// <summary>
		/// While the dance holds background downloads back, a background item stays queued and
		/// the others go on; once allowed again it runs with the next download queued.
		/// </summary>
		[Fact]
		public void Downloads_BackgroundWaitsWhileHeldBack_AndRunsWithTheNextQueuedOne()
		{
			string dataRoot = Path.Combine(Path.GetTempPath(), "lanrarel-play-" + Guid.NewGuid().ToString("N"));
			string files = Path.Combine(dataRoot, "Data", "StreamingAssets", "TouchRes", "play");
			Directory.CreateDirectory(files);
			foreach (string name in new[] { "bg", "fg", "next" })
			{
				File.WriteAllText(Path.Combine(files, name + ".txt"), name);
			}
			List<string> done = new List<string>();
			try
			{
				FrameLoop.Reset();
				FrameLoop.DataRoot = dataRoot;
				new GameObject("Game").AddComponent<Game>().enabled = false;
				PriorityDownloadQueue queue = new PriorityDownloadQueue();
				Game.IsBackgroundDownloadEnabled = false;
				queue.Enqueue(new WebItemWWW("play/bg.txt", web => done.Add(web.Text)), QueuePriority.Background);
				queue.Enqueue(new WebItemWWW("play/fg.txt", web => done.Add(web.Text)), QueuePriority.Normal);
				Assert.True(FrameLoop.RunUntil(() => done.Count > 0, 100));
				Assert.False(FrameLoop.RunUntil(() => done.Count > 1, 20));
				Assert.Equal(new List<string> { "fg" }, done);
				Assert.Single(queue.GetAllItems());

				Game.IsBackgroundDownloadEnabled = true;
				queue.Enqueue(new WebItemWWW("play/next.txt", web => done.Add(web.Text)), QueuePriority.Normal);
				Assert.True(FrameLoop.RunUntil(() => done.Count == 3, 100));
				Assert.Contains("bg", done);
				Assert.Empty(queue.GetAllItems());
			}
			finally
			{
				Game.IsBackgroundDownloadEnabled = true;
				FrameLoop.Reset();
				Directory.Delete(dataRoot, true);
			}
		}

		/// <summary>
		/// Online, a new role (made now, after the guides' cut-off date, no system guide done)
		/// enters the hall, whose entry routine runs to its end, and the shipped system guide
		/// starts with its markers on the main menu's left switch. Another button's event leaves it
		/// there; the switch's event sends its progress and takes it on to the shop's close. Logged
		/// out there, the next login starts it anew on the switch, whose event takes it on to the
		/// shop's close, marked once the shop opens, whose event ends it: its bit is saved in the
		/// customize data sent.
		/// The role's next login, with that data, starts no guide.
		/// </summary>
		[Fact]
		public void ShippedSystemGuideLeadsANewRoleOnceThroughTheHall()
		{
			// Our role enters the hall with the given customize data (none: a new role's), and the
			// hall's entry routine runs to its end: the announcement closed, the continuous login
			// all claimed, the activity list in.
			Socket EnterHall(Common.Octets customizeData)
			{
				HandOnTests.Start();
				Socket link = HandOnTests.LogIn();
				HandOnTests.SelectRole(61, createTime: (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
				HandOnTests.EnterHall(customizeData: customizeData);
				HandOnTests.Receive(new AccumulateLoginStatusNotify { status = { reward_status = 127 } });
				HandOnTests.Receive(new ActivityListNotify());
				MBDlgBase notice = DanceGame.DialogManager.FindDialog("dialog_updateinfo");
				Assert.True(FrameLoop.RunUntil(() => notice.IsShow(), 30));
				notice.GetDlgItem("Button_close").SendMessage("OnClick");
				Assert.True(FrameLoop.RunUntil(() => PlayerGuideManager.enabled, 30));
				return link;
			}
			Socket server = EnterHall(null);
			try
			{
				PlayerGuideManager guides = PlayerGuideManager.Instance();
				GameObject left = GameObject.Find("UIMainMenuRoot/dialog_mainmenu/ImageButton_left");
				Assert.True(guides.IsGuideRunning());
				Assert.Equal(2, left.GetComponentsInChildren<MBPlayerGuideGlitter>().Length);
				DanceGame.DialogManager.FindDialog("dialog_actionlist").GetDlgItem("ImageButton_right")
					.SendMessage("OnClick");
				Assert.Equal(0, guides.CurrentGuide.GetStepIndex());
				Assert.Equal(2, left.GetComponentsInChildren<MBPlayerGuideGlitter>().Length);

				left.SendMessage("OnClick");
				PlayerGuide progress = Assert.Single(HandOnTests.Sent<PlayerGuide>(server));
				Assert.Equal(new[] { 1500, 0 }, new[] { progress.guide_id, progress.step_id });
				Assert.Empty(left.GetComponentsInChildren<MBPlayerGuideGlitter>());
				// Logged out before the shop opens, the next login starts the guide anew, on the
				// left switch.
				HandOnTests.LogOut(server);
				server = EnterHall(null);
				left = GameObject.Find("UIMainMenuRoot/dialog_mainmenu/ImageButton_left");
				Assert.Equal(2, left.GetComponentsInChildren<MBPlayerGuideGlitter>().Length);
				left.SendMessage("OnClick");
				UIControllerManager.GetUIController<ListItems.NavigationPresenter>("UINavigationPageController")
					.OpenShop();
				GameObject close = GameObject.Find("UIShopRoot/dialog_shop/Button_close");
				Assert.Equal(2, close.GetComponentsInChildren<MBPlayerGuideGlitter>().Length);
				close.SendMessage("OnClick");
				Assert.False(guides.IsGuideRunning());
				// Its end is saved a frame later.
				FrameLoop.Step();
				PlayerCustomizeDataSet saved = HandOnTests.Sent<PlayerCustomizeDataSet>(server)[^1];
				Common.OctetsStream data = new Common.OctetsStream(saved.customize_data);
				Assert.Equal(new[] { 2u, 1u }, new[] { data.unmarshal_uint(), data.unmarshal_uint() });

				HandOnTests.LogOut(server);
				server = EnterHall(saved.customize_data);
				Assert.Empty(GameObject.Find("UIMainMenuRoot/dialog_mainmenu/ImageButton_left")
					.GetComponentsInChildren<MBPlayerGuideGlitter>());
			}
			finally
			{
				HandOnTests.LogOut(server);
				FrameLoop.Reset();
			}
		}

		/// <summary>
		/// Our created role in a room whose other member, role 42, wears the shipped body: the
		/// waiting room puts up that dancer's model (blank art: no clips, its children standing
		/// for the bones).
		/// </summary>
		static Player WaitingRoomDancer()
		{
			HandOnTests.Start();
			HandOnTests.SelectRole(41, created: true);
			HandOnTests.Receive(new RoomEnter_Re { roomid = 7 });
			RoomDetailInfo_Re detail = new RoomDetailInfo_Re { roomid = 7, roomname = new Common.Octets("room") };
			detail.list.Add(new RoomRoleInfo { roleid = 41, player_type = 3 });
			detail.list.Add(new RoomRoleInfo { roleid = 42, player_type = 2 });
			HandOnTests.Receive(detail);
			GetPlayerShowInfo_Re show = new GetPlayerShowInfo_Re { target_roleid = 42 };
			show.equipment.Add(new GInventory { id = 1001, pos = 1 });
			HandOnTests.Receive(show);
			Player dancer = ItemRegistry.GetInstance().FindById(42);
			Assert.True(FrameLoop.RunUntil(() => { SceneObjects.PutUp(); return dancer.HasTransform(); }, 60));
			return dancer;
		}

		/// <summary>
		/// A clip that no template names never arrives: the model hidden while it loads shows
		/// again.
		/// </summary>
		[Fact]
		public void AClipThatNeverArrives_ShowsTheModelAgain()
		{
			try
			{
				AvatarBuilder body = WaitingRoomDancer().ActiveController();
				body.PlayAnimationWrapped("no_such_clip", WrapMode.Loop);
				Assert.True(FrameLoop.RunUntil(() => body.ModelRoot().activeSelf, 10));
			}
			finally
			{
				FrameLoop.Reset();
			}
		}

		/// <summary>
		/// Once every attachment was let go, a bone of the player and of its body takes one again.
		/// </summary>
		[Fact]
		public void AfterAllAttachmentsWereLetGo_ABoneTakesOneAgain()
		{
			try
			{
				Player dancer = WaitingRoomDancer();
				Transform target = new GameObject("attachment").transform;
				XYZBool all = new XYZBool { x = true, y = true, z = true };
				dancer.AttachToBone("Title", target, all, all);
				dancer.DetachAllFromBones();
				FrameLoop.Step();
				Assert.Null(target.GetComponent<tp_ObjectLinker>());
				dancer.AttachToBone("Title", target, all, all);
				Assert.NotNull(target.GetComponent<tp_ObjectLinker>());

				AvatarBuilder body = dancer.ActiveController();
				body.DetachAllFromBones();
				FrameLoop.Step();
				body.AttachToBone("Title", target, all, all);
				Assert.NotNull(target.GetComponent<tp_ObjectLinker>());
			}
			finally
			{
				FrameLoop.Reset();
			}
		}

		/// <summary>
		/// A scene whose bundle fails to download still ends its load: the callback runs.
		/// </summary>
		[Fact]
		public void SceneWhoseDownloadFails_StillEndsItsLoad()
		{
			try
			{
				FrameLoop.DataRoot = AppContext.BaseDirectory;
				Game.WebRoot = null;
				HandOnTests.Boot(false);
				bool loaded = false;
				SceneLoader.Load("NoSuchScene", 1, () => loaded = true);
				Assert.True(FrameLoop.RunUntil(() => loaded, 30));
			}
			finally
			{
				FrameLoop.Reset();
			}
		}

		/// <summary>
		/// An item whose name colour has no frame sprite binds, its frame left as it was.
		/// </summary>
		[Fact]
		public void ItemView_ANameColourWithNoFrameSprite_KeepsTheFrame()
		{
			ItemInfoView view = new ItemInfoView { ColorFrame = new GameObject("frame").AddComponent<UISprite>() };
			view.ColorFrame.spriteName = "common_itemColor_01";
			view.Bind(new IvtrItemTemplate { name_color = 0x123456 });
			Assert.Equal("common_itemColor_01", view.ColorFrame.spriteName);
		}
	}
}
