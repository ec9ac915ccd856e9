using System.Linq;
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
		/// members under the shipped title names, there too; leaving it leaves no club, one member
		/// and the leave notice, and the screen on all clubs.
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
		/// The daily sign-in notice loads the shipped sign-in activity and marks the signed days and
		/// today, still to sign; a day missed is made up through the hidden buy, refused without the
		/// money and bought with it. The accumulated recharge and spending notices load theirs.
		/// </summary>
		[Fact]
		public void DailySignInNoticeMarksTheSignedDays()
		{
			HandOnTests.Start();
			ActivityManager activities = ActivityManager.GetInstance();
			activities.Reset();

			SignUpStatusNotify notice = new SignUpStatusNotify();
			notice.status.day = 3;
			notice.status.signup_status = 3;
			Assert.Equal(HandleResult.OK, HandOnTests.Receive(notice));
			DailySignActivity sign = Assert.IsType<DailySignActivity>(activities.GetActivity(2800004));
			Assert.True(sign.IsInTimeWindow());
			Assert.Equal(2, sign.GetSignedCount());
			Assert.Equal(2, sign.GetCurrentSignIndex());
			Assert.True(sign.IsActive());

			// Day 3 left unsigned is made up with the shipped re-sign item, as the shop offers it.
			notice.status.day = 4;
			HandOnTests.Receive(notice);
			HandOnTests.SelectRole(1);
			Gameplay.CurrentRoom.a(Gameplay.CurrentRoom.GameModeType.a);
			ListItems.UIControllerProvider.GetActivityMain();
			((ActivityControllers.DailySignActivity)ActivityControllers.ActivityHandler.GetHandler(sign)).OpenDetail();
			ActivityControllers.HiddenBuyController buy = UIControllerManager.GetUIController<ActivityControllers.HiddenBuyController>("UIHiddenBuyController");
			buy.Name();
			Assert.Equal(Config.Item<ShopWords>().not_enough_money, ListItems.UIControllerProvider.GetSysMessage().CurrentPopup().Text);
			HandOnTests.Receive(new MoneyNotify { money = 100 });
			buy.Name();
			Assert.False(buy.IsOpen());

			HandOnTests.Receive(new ActivityAccumulateChargeNotify { info = { activity_id = 2800102, accumulate = 30 } });
			HandOnTests.Receive(new ActivityAccumulateComsumeNotify { info = { activity_id = 2800006, accumulate = 40 } });
			Assert.Equal(70f, ((AccumulateValueActivity)activities.GetActivity(2800102)).c(0));
			Assert.Equal(60f, ((AccumulateValueActivity)activities.GetActivity(2800006)).c(0));
			activities.Reset();
			FrameLoop.Reset();
		}

		/// <summary>
		/// In the hall, the continuous login's status notice (three days logged in, the first
		/// claimed) shows on the login dialog the start puts up, a row a day: the first claimed, the
		/// next two to claim, the rest not yet; a day's button asks for that day's reward, which a
		/// refusal leaves unclaimed and the reply marks claimed.
		/// </summary>
		[Fact]
		public void ContinuousLoginDayIsClaimedThroughItsButton()
		{
			HandOnTests.Start();
			System.Net.Sockets.Socket server = HandOnTests.LogIn();
			HandOnTests.SelectRole(101);
			HandOnTests.EnterHall();
			try
			{
				AccumulateLoginStatusNotify notice = new AccumulateLoginStatusNotify();
				notice.status.login_status = 7;
				notice.status.reward_status = 1;
				notice.status.day = 3;
				Assert.Equal(HandleResult.OK, HandOnTests.Receive(notice));
				// The login dialog, popped as the hall's activities routine pops it after the update notice.
				ActivityControllers.ActivityMainController activity = ListItems.UIControllerProvider.GetActivityMain();
				Game.StartCoroutine(activity.Name());
				MBDlgBase login = DanceGame.DialogManager.FindDialog("dialog_continuouslogin");
				Assert.True(login.IsShow());
				UIListView days = login.GetDlgItem<UIListView>("ctrlgroup_catalog/list_continuousLogin");
				Assert.True(FrameLoop.RunUntil(() => days.Length == 7 && days[6].listItem != null, 10));
				Assert.True(days[0].listItem.transform.Find("button/haveGot").gameObject.activeSelf);
				Assert.True(days[3].listItem.transform.Find("button/can'tGet").gameObject.activeSelf);
				GameObject claim = days[2].listItem.transform.Find("button/Button_canGet").gameObject;
				Assert.True(claim.activeSelf);

				claim.SendMessage("OnClick");
				Assert.Equal((byte)3, Assert.Single(HandOnTests.Sent<AccumulateLoginObtainReward>(server)).day_number);
				HandOnTests.Receive(new AccumulateLoginObtainReward_Re { retcode = 1, day_number = 3 });
				Assert.Equal(1, activity.GetAccumulateStatus().reward_status);
				HandOnTests.Receive(new AccumulateLoginObtainReward_Re { day_number = 3 });
				Assert.Equal(5, activity.GetAccumulateStatus().reward_status);
			}
			finally
			{
				HandOnTests.LogOut(server);
				FrameLoop.Reset();
			}
		}
	}
}
