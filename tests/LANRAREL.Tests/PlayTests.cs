using System.Collections.Generic;
using App.Layout;
using Gameplay;
using LANRAREL.Rpcdata;
using Xunit;

namespace LANRAREL.Tests
{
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

		[Fact]
		public void ProgressFlags_ReadZeroUntilSet_AndKeysOfKindTwelveAreAlwaysDone()
		{
			long key = 0x7A11L;
			Assert.Equal(0, FlagStore.Get(key));
			FlagStore.Set(key, 40);
			Assert.Equal(40, FlagStore.Get(key));
			FlagStore.Remove(key);
			Assert.Equal(0, FlagStore.Get(key));
			Assert.Equal(100, FlagStore.Get((12L << 54) | 5L));
		}

		[Fact]
		public void ResourceCheck_FailsAFileThePatchManifestDoesNotList()
		{
			bool? passed = null;
			string checkedName = null;
			Md5Verifier verifier = new Md5Verifier("ui/unlisted.unity3d", (ok, name) => { passed = ok; checkedName = name; });
			verifier.Run("0cc175b9c0f1b6a831c399e269772661");
			Assert.False(passed);
			Assert.Equal("ui/unlisted.unity3d", checkedName);
		}
	}
}
