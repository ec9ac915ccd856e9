using System;
using System.Collections.Generic;
using System.IO;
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
	/// countdown the item screens show, the play room world and the download queue.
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
			RoomListService.c().ilv += listener;
			try
			{
				GetRoomList_Re page = new GetRoomList_Re { totalroom = 13, rangestart = 6, rangeend = 11 };
				page.list.Add(new RoomBriefInfo());
				page.list.Add(new RoomBriefInfo());
				Assert.Equal(HandleResult.OK, session.DispatchProtocol(page));
				Assert.Equal(13, RoomListService.c().f());
				Assert.Equal(6, RoomListService.c().g());

				GetRoomList_Re next = new GetRoomList_Re { totalroom = 13, rangestart = 12, rangeend = 17 };
				next.list.Add(new RoomBriefInfo());
				session.DispatchProtocol(next);
				Assert.Equal(new List<int> { 2, 1 }, told);
				Assert.Equal(12, RoomListService.c().g());
			}
			finally
			{
				RoomListService.c().ilv -= listener;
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
			CurrentRoom first = CurrentRoom.a(CurrentRoom.GameModeType.a);
			Assert.Same(first, WorldBase.Current());

			CurrentRoom.a(CurrentRoom.GameModeType.a);
			Assert.NotSame(first, CurrentRoom.d());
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
	}
}
