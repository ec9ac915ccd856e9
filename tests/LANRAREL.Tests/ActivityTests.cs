using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Activities;
using Gameplay;
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using Metadata;
using UnityEngine;
using Xunit;

namespace LANRAREL.Tests
{
	/// <summary>
	/// The club, liveness, sign-in and continuous-login replies of the server, handed on from the
	/// game link with the shipped metadata loaded, as the game's start loads it.
	/// </summary>
	[Collection("Engine")]
	public class ActivityTests
	{
		static HandleResult Receive(LANRAREL.IO.Protocol protocol)
		{
			NetworkSession.Instance();
			return SessionController.GetInstance().DispatchProtocol(protocol);
		}

		/// <summary>
		/// In the hall, with the club screen the start puts up, the create dialog sends the club
		/// typed in it with the shipped default titles; the club created makes the local player its
		/// master, says so and shows the club screen on the player's club; its details list both
		/// members under the shipped title names, there too; the server's master change swaps the two
		/// members' titles; leaving it leaves no club, one member and the leave notice, and the
		/// screen on all clubs.
		/// </summary>
		[Fact]
		public void ClubIsCreatedListsItsTwoMembersAndIsLeft()
		{
			HandOnTests.Start();
			System.Net.Sockets.Socket server = HandOnTests.LogIn();
			HandOnTests.SelectRole(101);
			HandOnTests.EnterHall();
			PlayerIdMapper clubs = PlayerIdMapper.GetInstance();
			try
			{
				// The create dialog, opened as the main dialog's create button opens it: the name and
				// the short name typed, its confirm button.
				ListItems.UIControllerProvider.GetClubMain().StartRoutine();
				MBDlgBase create = DanceGame.DialogManager.FindDialog("dialog_createassociation");
				Assert.True(create.IsShow());
				foreach (string[] typed in new[] { new[] { "Input_name", "Stars" }, new[] { "Input_shortName", "S" } })
				{
					create.GetDlgItem(typed[0]).SendMessage("OnSelect", true);
					create.GetDlgItem(typed[0]).SendMessage("OnInput", typed[1]);
				}
				create.GetDlgItem("Button_confirm").SendMessage("OnClick");
				FactionCreate sent = Assert.Single(HandOnTests.Sent<FactionCreate>(server));
				Assert.Equal("Stars", sent.factionname.ToString());
				Assert.Equal("S", sent.factionsimplename.ToString());
				Assert.Equal(new[] { "defaultTitles_1", "defaultTitles_2", "defaultTitles_3" },
					sent.faction_officer_title_vec.Select(title => title.title_str.ToString()));

				Receive(new FactionCreate_Re { factionid = 7, factionname = new Octets("Stars"), factionsimplename = new Octets("S") });
				Assert.Equal(7L, clubs.GetFactionId());
				Assert.Equal("createClubSuccessHint Stars", ListItems.UIControllerProvider.GetSysMessage().CurrentPopup().Text);
				MBDlgBase main = DanceGame.DialogManager.FindDialog("dialog_association");
				Assert.True(main.IsShow());
				Assert.True(main.GetDlgItem<UICheckbox>("Checkbox_myAssociation").isChecked);
				FactionInfo_Re info = new FactionInfo_Re { factionid = 7, factionname = new Octets("Stars"), factionsimplename = new Octets("S"), level = 1, population = 2 };
				info.members.Add(new MemberInfo { roleid = 101, name = new Octets("self"), title = (byte)ClubTitle.Master, online = 1 });
				info.members.Add(new MemberInfo { roleid = 102, name = new Octets("friend"), title = (byte)ClubTitle.Member });
				Assert.Equal(HandleResult.OK, Receive(info));
				Assert.Equal(new[] { "defaultTitles_1", "defaultTitles_3" }, clubs.GetMembers(7).Select(m => clubs.GetTitleName((ClubTitle)m.title, 7)));
				Assert.Equal(2, main.GetDlgItem<UIListView>("ctrlgroup_playerList/list_playerList").Length);
				// The server's master change hands the master's title to the friend, and the friend's to us.
				Assert.Equal(HandleResult.OK, Receive(new FactionMasterUpdateNotify { old_master = 101, new_master = 102 }));
				Assert.Equal(new[] { "defaultTitles_3", "defaultTitles_1" }, clubs.GetMembers(7).Select(m => clubs.GetTitleName((ClubTitle)m.title, 7)));

				Receive(new FactionLeave_Re { roleid = 101, rolename = new Octets("self") });
				Assert.True(PlayerIdMapper.IsNoFaction(clubs.GetFactionId()));
				Assert.Equal(102L, clubs.GetMembers(7).Single().roleid);
				Assert.Equal("leaveClubNotifySelf Stars", ActivityControllers.ChatMessenger.GetMessages().Last().Content);
				Assert.True(main.GetDlgItem<UICheckbox>("Checkbox_allAssociations").isChecked);
			}
			finally
			{
				HandOnTests.LogOut(server);
				clubs.Reset();
				FrameLoop.Reset();
			}
		}

		/// <summary>
		/// The liveness schedule names its stages from the shipped config; a completed stage adds
		/// its points once; an award is taken only when the server agrees.
		/// </summary>
		[Fact]
		public void LivenessScheduleArrivesAndItsAwardIsTaken()
		{
			HandOnTests.LoadShippedMetadata();
			HandOnTests.Boot(false);
			PlayerScheduleGet_Re schedule = new PlayerScheduleGet_Re();
			schedule.achievements.Add(new ClientAchievement { client_id = 1, count = 0, max_count = 1, activity = 10 });
			Assert.Equal(HandleResult.OK, HandOnTests.Receive(schedule));
			Assert.Equal("stages_0_name", OnlineSchedule.entries[1].name);

			HandOnTests.Receive(new PlayerScheduleUpdateNotify { client_id = 1, count = 1, flag = 1 });
			HandOnTests.Receive(new PlayerScheduleUpdateNotify { client_id = 1, count = 1, flag = 1 });
			Assert.True(OnlineSchedule.entries[1].isCompleted);
			Assert.Equal(10, OnlineSchedule.GetActionCount());

			HandOnTests.Receive(new PlayerScheduleAward_Re { retcode = 1, award_index = 1 });
			Assert.False(OnlineSchedule.IsAwardClaimed(0));
			HandOnTests.Receive(new PlayerScheduleAward_Re { award_index = 1 });
			Assert.True(OnlineSchedule.IsAwardClaimed(0));
		}

		/// <summary>
		/// A level change that shows a level's object, whose level controller registers as the
		/// listeners are told, tells that controller the next level change.
		/// </summary>
		[Fact]
		public void LevelControllerShownByALevelChangeIsToldTheNextOne()
		{
			LevelManager levels = LevelManager.Instance;
			int level = levels.GetCurrentLevel();
			levels.SetCurrentLevel(0);
			GameObject shown = new GameObject("shown");
			GameObject controlled = new GameObject("controlled");
			shown.SetActive(false);
			MBGfxLevelController_GameObject controller = shown.AddComponent<MBGfxLevelController_GameObject>();
			controller.GameObjects = new[] { controlled };
			controller.Enable = new bool[4];
			GameObject root = new GameObject("hierarchy");
			root.SetActive(false);
			MBHierarchy hierarchy = root.AddComponent<MBHierarchy>();
			hierarchy.Level1GameObjects = hierarchy.Level2GameObjects = hierarchy.Level3GameObjects = new GameObject[0];
			hierarchy.Level4GameObjects = new[] { shown };
			root.SetActive(true);
			try
			{
				levels.SetCurrentLevel(3);
				Assert.True(shown.activeSelf);
				levels.SetCurrentLevel(2);
				Assert.False(controlled.activeSelf);
			}
			finally
			{
				root.SetActive(false);
				levels.SetCurrentLevel(level);
			}
		}

		/// <summary>
		/// Restoring the registered panels but one, with or without its log, closes the others
		/// still shown.
		/// </summary>
		[Fact]
		public void RestoringPanelsClosesTheRegisteredOnesButTheGivenOne()
		{
			GameObject kept = new GameObject("panel_kept");
			List<string> told = new List<string>();
			ActivityControllers.UIHelper.RegisterPanel(kept, show => told.Add("kept " + show));
			ActivityControllers.UIHelper.RegisterPanel(new GameObject("panel_closed"), show => told.Add("closed " + show));
			try
			{
				ActivityControllers.UIHelper.RestorePanelsExcept(kept);
				ActivityControllers.UIHelper.RestorePanelsExceptLogged(kept);
				Assert.Equal(new[] { "closed False", "closed False" }, told);
			}
			finally
			{
				ActivityControllers.UIHelper.PanelStates.Clear();
			}
		}

		/// <summary>
		/// In the hall, with the activity screen the start puts up opened by the hall's activity
		/// button, the activity list's notice makes a row a listed activity, with its name, the
		/// sign-in's marked claimable while today is unsigned, and shows the first's detail, the
		/// accumulated recharge's: its claim button with its label and nothing to claim; a tap on
		/// the sign-in's row selects it and shows its days instead, a cell a day: the signed days,
		/// today and the days missed each marked. The screen's re-sign opens the hidden buy dialog
		/// on the days missed, whose count stays between one day and those days and whose cost row
		/// shows the cost and the balance left as its buttons change the count: refused past the
		/// money, bought within it, which sends the re-sign. The accumulated recharge and spending
		/// notices load theirs.
		/// </summary>
		[Fact]
		public void DailySignInNoticeMarksTheSignedDays()
		{
			HandOnTests.Start();
			System.Net.Sockets.Socket server = HandOnTests.LogIn();
			HandOnTests.SelectRole(1);
			HandOnTests.EnterHall();
			ActivityManager activities = ActivityManager.GetInstance();
			activities.Reset();
			try
			{
				UIControllerManager.GetUIController<ListItems.NavigationPresenter>("UINavigationPageController")
					.OpenActivityList();
				HandOnTests.Receive(new ActivityListNotify { activities = { new ActivityInfo { activity_id = 2800102 },
					new ActivityInfo { activity_id = 2800004 } } });
				// The rows are made in the list's next frame.
				UIListView rows = DanceGame.DialogManager.FindDialog("dialog_activity")
					.GetDlgItem<UIListView>("list_activityName");
				Assert.True(FrameLoop.RunUntil(() => rows.Length == 2 && rows[1].listItem != null, 10));
				// The rows' names, and which of their claimable and selected marks show.
				string Marked(int row, string mark) => rows[row].listItem.transform.Find(mark).gameObject.activeSelf
					? mark : "";
				string Rows() => string.Join(" ", Enumerable.Range(0, 2).Select(row => rows[row].listItem.transform
					.Find("Label_activityName").GetComponent<UILabel>().text + Marked(row, "Sprite_new")
					+ Marked(row, "Sprite_select")));
				Assert.Equal("activity_2800102Sprite_select activity_2800004Sprite_new", Rows());
				MBDlgBase detail = DanceGame.DialogManager.FindDialog("dialog_activitydetail");
				GameObject claim = detail.GetDlgItem(
					"ctrlgroup_activityDetailCommon/ctrlgroup_activityReward/ctrlgroup_getreward/Button_getAward");
				Assert.True(claim.activeSelf);
				Assert.True(claim.transform.Find("Label").gameObject.activeSelf);
				Assert.False(claim.GetComponent<BoxCollider>().enabled);
				GameObject days = detail.GetDlgItem("ctrlgroup_dailyLogIn");
				Assert.False(days.activeSelf);
				rows[1].listItem.gameObject.SendMessage("OnClick");
				Assert.True(days.activeSelf);
				Assert.Equal("activity_2800102 activity_2800004Sprite_newSprite_select", Rows());

				SignUpStatusNotify notice = new SignUpStatusNotify();
				notice.status.day = 3;
				notice.status.signup_status = 3;
				Assert.Equal(HandleResult.OK, HandOnTests.Receive(notice));
				DailySignActivity sign = Assert.IsType<DailySignActivity>(activities.GetActivity(2800004));
				Assert.True(sign.IsInTimeWindow());
				Assert.Equal(2, sign.GetSignedCount());
				Assert.Equal(2, sign.GetCurrentSignIndex());
				Assert.True(sign.IsActive());
				// The first five day cells, made in their list's next frame: each day's number and
				// its mark, if shown.
				UIListView cells = detail.GetDlgItem<UIListView>("ctrlgroup_dailyLogIn/list_day");
				string Cells() => string.Join(" ", Enumerable.Range(0, 5).Select(day =>
				{
					Transform cell = cells[day].listItem.transform;
					UISprite mark = cell.Find("Sprite (common_sprite_a155)").GetComponent<UISprite>();
					return cell.Find("Label").GetComponent<UILabel>().text
						+ (mark.gameObject.activeSelf ? mark.spriteName.Substring(14) : "");
				}));
				Assert.True(FrameLoop.RunUntil(() => cells.Length == 30 && cells[4].listItem != null, 10));
				Assert.Equal("1a155 2a155 3a153 4 5", Cells());

				// Days 3 and 4 left unsigned are made up with the shipped re-sign item, as the shop
				// offers it at 100 coins a day, with 100 coins held; the cost row is made in its
				// list's next frame.
				notice.status.day = 5;
				HandOnTests.Receive(notice);
				Assert.True(FrameLoop.RunUntil(() => cells.Length == 30 && cells[4].listItem != null
					&& Cells() == "1a155 2a155 3a154 4a154 5a153", 10));
				HandOnTests.Receive(new MoneyNotify { money = 100 });
				ListItems.UIControllerProvider.GetActivityMain().ShowSignUpPage();
				ActivityControllers.HiddenBuyController buy = UIControllerManager
					.GetUIController<ActivityControllers.HiddenBuyController>("UIHiddenBuyController");
				MBDlgBase hidden = DanceGame.DialogManager.FindDialog("dialog_invisiblepurchase");
				UILabel count = hidden.GetDlgItem<UILabel>("ctrlgroup_content/ctrlgroup_quickBuyItem/Label");
				UIListView costs = hidden.GetDlgItem<UIListView>("ctrlgroup_content/list_chooseCurrency");
				Assert.True(FrameLoop.RunUntil(() => costs.Length == 1 && costs[0].listItem != null, 10));
				// The count, then the cost and the balance left its cost row shows.
				string Shown() => string.Join(" ", new[] { "Label_currencyNeed", "Label_currency" }.Select(label =>
					costs[0].listItem.transform.Find(label).GetComponent<UILabel>().text).Prepend(count.text));
				void Click(string button) => hidden.GetDlgItem("ctrlgroup_content/" + button).SendMessage("OnClick");
				Assert.Equal("2 200 -100", Shown());
				// - twice from two days stops at one day, + twice from there at the two days missed.
				Click("ctrlgroup_quickBuyItem/Button_minus");
				Click("ctrlgroup_quickBuyItem/Button_minus");
				Assert.Equal("1 100 0", Shown());
				Click("ctrlgroup_quickBuyItem/Button_add");
				Click("ctrlgroup_quickBuyItem/Button_add");
				Assert.Equal("2 200 -100", Shown());
				Click("Button_buy");
				Assert.Equal(Config.Item<ShopWords>().not_enough_money,
					ListItems.UIControllerProvider.GetSysMessage().CurrentPopup().Text);
				Assert.True(buy.IsOpen());
				Click("ctrlgroup_quickBuyItem/Button_minus");
				Click("Button_buy");
				Assert.False(buy.IsOpen());
				SignUpDelay resign = Assert.Single(HandOnTests.Sent<SignUpDelay>(server));
				Assert.Equal(new[] { 19001, 1 }, new[] { resign.signup_itemid, resign.number });

				HandOnTests.Receive(new ActivityAccumulateChargeNotify { info = { activity_id = 2800102, accumulate = 30 } });
				HandOnTests.Receive(new ActivityAccumulateComsumeNotify { info = { activity_id = 2800006, accumulate = 40 } });
				Assert.Equal(70f, ((AccumulateValueActivity)activities.GetActivity(2800102)).GetValueLacking(0));
				Assert.Equal(60f, ((AccumulateValueActivity)activities.GetActivity(2800006)).GetValueLacking(0));
			}
			finally
			{
				HandOnTests.LogOut(server);
				activities.Reset();
				FrameLoop.Reset();
			}
		}

		/// <summary>
		/// Online against the server stand-in, a new role plays its first tutorial and comes back
		/// to the hall, whose entry shows the shipped announcement and, only once its close button
		/// is clicked, pops the continuous login the server told on entering the world: its first
		/// day logged in, none claimed, a row a day with that day's label, the first to claim, the
		/// rest not yet. The second day's claim, not logged in, is refused and leaves it
		/// unclaimed; the first day's button asks for its reward, which the server's answer marks
		/// claimed. At the next login the server tells that day claimed, and the login popped
		/// again shows its row claimed, with no claim button; the hall's entry waits while it is
		/// open and, once it is cancelled, goes on past the ad board to the player guide.
		/// </summary>
		[Fact]
		public void ContinuousLoginDayIsClaimedThroughItsButton()
		{
			HandOnTests.Start();
			StringBuilder serverLog = new StringBuilder();
			using (Process server = StartTests.StartServer(serverLog, out int port))
			{
				try
				{
					Assert.NotEqual(0, port);
					// A new start knows of no finished tutorial until the server's base info tells.
					TutorialManager tutorials = TutorialManager.Instance();
					tutorials.SetBubbleFinished(false);
					FrameLoop.Paced = true;
					Game.Instance.NetworkState = NetworkState.Onine;
					Game.Instance.Login("player", "secret", "127.0.0.1", port);
					Assert.True(FrameLoop.RunUntil(() => WorldBase.Current() is DanceGame.PlayRoomScene,
						300));
					RoleCreator creator = new RoleCreator();
					creator.SetRoleName("Dancer");
					Assert.True(creator.CreateRole());
					Assert.True(FrameLoop.RunUntil(() => tutorials.CurrentTutorial() != null, 300));
					// Its round runs to its end and back to the hall, whose entry shows the
					// announcement. (After an earlier test's role 1, whose player info the game
					// keeps a minute, the hall is entered before the role's base info, which then
					// sends the role through the tutorial once more.)
					FrameLoop.Paced = false;
					MBDlgBase announcement = null;
					Assert.True(FrameLoop.RunUntil(() =>
					{
						SceneObjects.PutUp();
						announcement = DanceGame.DialogManager.FindDialog("dialog_updateinfo");
						return announcement != null && announcement.IsShow();
					}, 2000));
					FrameLoop.Paced = true;
					Assert.True(tutorials.IsBubbleFinished());
					Assert.Equal(Config.Item<CommonString>().announcements[0].content,
						announcement.GetDlgItem<UIRichText>("Label_content").text);
					// The login waits for the announcement's close, however long it stays open.
					MBDlgBase login = DanceGame.DialogManager.FindDialog("dialog_continuouslogin");
					Assert.False(FrameLoop.RunUntil(() => login.IsShow(), 30));
					announcement.GetDlgItem("Button_close").SendMessage("OnClick");
					Assert.True(FrameLoop.RunUntil(() => login.IsShow(), 30));
					UIListView days = login.GetDlgItem<UIListView>("ctrlgroup_catalog/list_continuousLogin");
					Assert.True(FrameLoop.RunUntil(() => days.Length == 7 && days[6].listItem != null, 10));
					// A row's day label and its claim state, as the row shows them.
					string[] labels = { "One", "Two", "Three", "Four", "Five", "Six", "Seven" };
					string Shown(int row) => string.Join(" ", labels.Select(day => "label/Label_day" + day)
						.Concat(new[] { "button/Button_canGet", "button/can'tGet", "button/haveGot" })
						.Where(child => days[row].listItem.transform.Find(child).gameObject.activeSelf));
					Assert.Equal(labels.Select((day, row) => "label/Label_day" + day
						+ (row == 0 ? " button/Button_canGet" : " button/can'tGet")),
						Enumerable.Range(0, 7).Select(Shown));

					ActivityControllers.ActivityMainController activity =
						ListItems.UIControllerProvider.GetActivityMain();
					// The second day's claim, sent as its row's button sends it (inactive, the day
					// not logged in), is refused; its answer comes before the first day's.
					ProtocolSender.SendCommand(new AccumulateLoginObtainReward { day_number = 2 });
					days[0].listItem.transform.Find("button/Button_canGet").gameObject.SendMessage("OnClick");
					Assert.True(FrameLoop.RunUntil(() => (activity.GetAccumulateStatus().reward_status & 1) != 0,
						30));
					Assert.Equal(1, activity.GetAccumulateStatus().reward_status);

					StartTests.LogOut();
					HandOnTests.Start();
					FrameLoop.Paced = true;
					Game.Instance.NetworkState = NetworkState.Onine;
					Game.Instance.Login("player", "secret", "127.0.0.1", port);
					Assert.True(FrameLoop.RunUntil(() =>
					{
						SceneObjects.PutUp();
						announcement = DanceGame.DialogManager.FindDialog("dialog_updateinfo");
						return announcement != null && announcement.IsShow();
					}, 300));
					activity = ListItems.UIControllerProvider.GetActivityMain();
					Assert.Equal(1, activity.GetAccumulateStatus().reward_status);
					announcement.GetDlgItem("Button_close").SendMessage("OnClick");
					login = DanceGame.DialogManager.FindDialog("dialog_continuouslogin");
					Assert.True(FrameLoop.RunUntil(() => login.IsShow(), 30));
					days = login.GetDlgItem<UIListView>("ctrlgroup_catalog/list_continuousLogin");
					Assert.True(FrameLoop.RunUntil(() => days.Length == 7 && days[6].listItem != null, 10));
					Assert.Equal(labels.Select((day, row) => "label/Label_day" + day
						+ (row == 0 ? " button/haveGot" : " button/can'tGet")),
						Enumerable.Range(0, 7).Select(Shown));
					// The hall's entry waits while the login is open, and goes on to the guide
					// once it is cancelled.
					Assert.False(FrameLoop.RunUntil(() => PlayerGuideManager.enabled, 30));
					login.GetDlgItem("ctrlgroup_catalog/Button_cancel").SendMessage("OnClick");
					Assert.True(FrameLoop.RunUntil(() => PlayerGuideManager.enabled, 30));
					Assert.True(PlayerGuideManager.Instance().IsGuideRunning());
				}
				finally
				{
					StartTests.LogOut();
					server.Kill();
					TutorialManager.Instance().SetBubbleFinished(false);
					FrameLoop.Reset();
					FrameLoop.Paced = false;
				}
			}
		}
	}
}
