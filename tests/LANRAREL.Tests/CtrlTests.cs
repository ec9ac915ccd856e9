using System.Collections.Generic;
using Activities;
using ActivityControllers;
using DanceGame;
using Gameplay;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using ListItems;
using Metadata;
using Xunit;

namespace LANRAREL.Tests
{
	/// <summary>
	/// The controller part's jobs: the chat log, the mailbox, the social lists, the room rosters,
	/// the game commands with the lover commands on them, the activity layouts and the
	/// controller registry.
	/// </summary>
	[Collection("Engine")]
	public class CtrlTests
	{
		static LocalPlayer Self(long id)
		{
			LocalPlayer self = new LocalPlayer("self", Gender.Male);
			self.SetId(id);
			return self;
		}

		static Mail NewMail(int id, int type, int attachments)
		{
			Mail mail = new Mail();
			mail.head.mailid = id;
			mail.head.type = type;
			for (int i = 0; i < attachments; i++)
			{
				mail.body.attachobject.Add(new MailAttachObject { itemid = 100 + i, itemnum = 1 });
			}
			return mail;
		}

		[Fact]
		public void ChatLogKeepsTheLatestMessagesAndTellsItsListeners()
		{
			ChatMessenger.Reset();
			List<ChatMessage2> heard = new List<ChatMessage2>();
			System.Action<ChatMessage2> listener = m => heard.Add(m);
			ChatMessenger.AddListener(listener);
			try
			{
				for (int i = 0; i < ChatMessenger.MaxMessages + 5; i++)
				{
					ChatMessenger.c("notice " + i);
				}
				ChatMessenger.d("club news");
				MessageRecvSystem system = new MessageRecvSystem();
				system.message.content = new Octets("server says");
				ChatMessenger.a(system);
				ChatMessenger.a(new MessagePostRoom_Re());

				Assert.Equal(ChatMessenger.MaxMessages + 7, heard.Count);
				List<ChatMessage2> log = ChatMessenger.GetMessages();
				Assert.Equal(ChatMessenger.MaxMessages, log.Count);
				Assert.Equal("notice 7", log[0].Content);
				Assert.Equal(ActivityControllers.ChannelType.Club, log[log.Count - 2].Channel);
				Assert.Equal(ActivityControllers.ChannelType.SystemMessage, log[log.Count - 1].Channel);
				Assert.Equal("server says", log[log.Count - 1].Content);
			}
			finally
			{
				ChatMessenger.RemoveListener(listener);
				ChatMessenger.Reset();
			}
		}

		[Fact]
		public void ChatTextIsRefusedWhenEmptyOrWithoutWhisperTarget()
		{
			Assert.False(ChatMessenger.SendText(ActivityControllers.ChannelType.Current, null, "   "));
			Assert.False(ChatMessenger.SendText(ActivityControllers.ChannelType.Whisper, null, "hello"));
			Assert.False(ChatMessenger.SendText(ActivityControllers.ChannelType.SystemMessage, null, "hello"));
		}

		[Fact]
		public void MailboxFollowsFetchReadClaimAndDelete()
		{
			MailManager mails = MailManager.Instance();
			int loaded = 0, removed = 0, taken = 0;
			MailManager.SimpleNotifier onLoaded = () => loaded++;
			MailManager.SimpleNotifier onRemoved = () => removed++;
			MailManager.MailNotifier onTaken = m => taken++;
			mails.OnMailListLoaded += onLoaded;
			mails.OnMailsRemoved += onRemoved;
			mails.OnAttachmentTaken += onTaken;
			try
			{
				FetchMail_Re fetch = new FetchMail_Re();
				fetch.mailbox.sysmails.Add(NewMail(1, 1, 2));
				fetch.mailbox.usermails.Add(NewMail(2, 0, 0));
				Assert.Equal(HandleResult.OK, mails.b(fetch));
				Assert.Equal(1, loaded);
				Assert.True(mails.g().ContainsKey(1));
				Assert.True(mails.h().ContainsKey(2));

				Assert.False(MailManager.a(mails.h()[2]));
				mails.c(new MarkReadMail_Re { mailid = 2 });
				Assert.True(MailManager.a(mails.h()[2]));

				mails.d(new ObtainMailAttach_Re { mailid = 1, index = uint.MaxValue });
				Assert.Equal(1, taken);
				foreach (MailAttachObject attachment in mails.g()[1].body.attachobject)
				{
					Assert.Equal((byte)MailManager.AttachmentState.a, attachment.state);
				}

				mails.a(new DeleteMail_Re { mailid = 1 });
				Assert.Equal(1, removed);
				Assert.False(mails.g().ContainsKey(1));

				FetchMail_Re refused = new FetchMail_Re { retcode = 5 };
				Assert.Equal(HandleResult.FAILED, mails.b(refused));
				Assert.True(mails.h().ContainsKey(2));
				Assert.Equal(1, loaded);
			}
			finally
			{
				mails.OnMailListLoaded -= onLoaded;
				mails.OnMailsRemoved -= onRemoved;
				mails.OnAttachmentTaken -= onTaken;
			}
		}

		[Fact]
		public void RelationsFollowTheFriendProtocols()
		{
			Self(1);
			FriendActionHelper.i();
			int removed = 0;
			System.Action<SocialPlayer, SocialPlayer.SocialCategory> onRemoved = (p, c) => removed++;
			FriendActionHelper.OnFriendRemoved += onRemoved;
			try
			{
				GetFriends_Re friends = new GetFriends_Re();
				friends.friends.Add(new GFriendInfo { rid = 7, name = new Octets("seven"), online = 1, level = 3 });
				FriendActionHelper.e(friends);
				Assert.Single(FriendActionHelper.x());
				Assert.Equal(PopList.RelaionshipType.myAttention, FriendActionHelper.GetFriendShipByID(7));

				FanUpdateNotify fan = new FanUpdateNotify();
				fan.fan.rid = 7;
				fan.fan.name = new Octets("seven");
				FriendActionHelper.r(fan);
				Assert.Equal(PopList.RelaionshipType.mutualAttention, FriendActionHelper.GetFriendShipByID(7));

				GetBlackList_Re black = new GetBlackList_Re();
				black.blacklist.Add(new GBlackListMemberInfo { rid = 8, name = new Octets("eight") });
				FriendActionHelper.g(black);
				Assert.Equal(PopList.RelaionshipType.blackList, FriendActionHelper.GetFriendShipByID(8));
				Assert.Equal(PopList.RelaionshipType.stranger, FriendActionHelper.GetFriendShipByID(9));
				Assert.Equal(PopList.RelaionshipType.self, FriendActionHelper.GetFriendShipByID(1));

				FriendActionHelper.o(new DelFriend_Re { friendid = 7 });
				Assert.Equal(1, removed);
				Assert.Empty(FriendActionHelper.x());
				Assert.Equal(PopList.RelaionshipType.attentionMe, FriendActionHelper.GetFriendShipByID(7));
			}
			finally
			{
				FriendActionHelper.OnFriendRemoved -= onRemoved;
				FriendActionHelper.i();
			}
		}

		[Fact]
		public void RosterTellsAddRefreshAndClear()
		{
			LookerManager lookers = LookerManager.GetInstance();
			((uuuu)lookers).a();
			List<string> told = new List<string>();
			uuuu.vvvv added = id => told.Add("add " + id);
			uuuu.vvvv refreshed = id => told.Add("refresh " + id);
			System.Action cleared = () => told.Add("clear");
			lookers.ilz += added;
			lookers.ima += refreshed;
			lookers.imc += cleared;
			try
			{
				lookers.a(new RankPlayer { roleId = 5, name = "a" });
				lookers.a(new RankPlayer { roleId = 5, name = "b" });
				Assert.Single(lookers.GetLookers());
				Assert.Equal("b", lookers.GetInvitationByRoleID(5).name);
				Assert.Null(lookers.b(6));
				((uuuu)lookers).a();
				Assert.Empty(lookers.GetLookers());
				Assert.Equal(new[] { "add 5", "refresh 5", "clear" }, told.ToArray());
			}
			finally
			{
				lookers.ilz -= added;
				lookers.ima -= refreshed;
				lookers.imc -= cleared;
			}
		}

		[Fact]
		public void GameCommandsUpdateMoneyAndReachTheLoverHandlers()
		{
			LocalPlayer self = Self(1);
			CoupleManager couple = CoupleManager.GetInstance();
			couple.Reset();
			int cashTold = 0;
			CommandDispatcher.Instance.SubscribeCashChanged(() => cashTold++);
			List<string> lovers = new List<string>();
			System.Action<long, bool> onAdded = (id, ok) => lovers.Add("added " + id);
			System.Action<long, bool> onRemoved = (id, ok) => lovers.Add("removed " + id);
			couple.OnLoverAdded += onAdded;
			couple.LoverRemoved += onRemoved;
			try
			{
				Assert.Equal(HandleResult.OK, CommandDispatcher.Instance.DispatchCommand(new CashNotify { cash = 250 }));
				Assert.Equal(250, self.Stamp());
				Assert.Equal(1, cashTold);
				Assert.Equal(HandleResult.FAILED, CommandDispatcher.Instance.DispatchCommand(null));

				CommandDispatcher.Instance.DispatchCommand(new LoverNotify { lover = 42 });
				Assert.Equal(42L, self.EnsureFlyPose());
				CommandDispatcher.Instance.DispatchCommand(new LoverBreakNotify { lover = 42 });
				Assert.Equal(0L, self.EnsureFlyPose());
				Assert.Equal(new[] { "added 42", "removed 42" }, lovers.ToArray());
			}
			finally
			{
				couple.OnLoverAdded -= onAdded;
				couple.LoverRemoved -= onRemoved;
			}
		}

		[Fact]
		public void ActivityLayoutFollowsTheTemplateLayoutType()
		{
			Activities.DailySignActivity sign = new Activities.DailySignActivity { Template = new DailySignActivityTemplate { layout_type = 2 } };
			SignStateGroup layout = GroupLayout.CreateLayout(sign) as SignStateGroup;
			Assert.NotNull(layout);
			Assert.Same(sign, layout.e());
			Assert.IsType<ShoppingCartGroup>(GroupLayout.CreateLayout(new ShoppingCartInfo { Template = new ActivityTemplate { layout_type = 10 } }));
			Assert.Null(GroupLayout.CreateLayout(new ActivityAward { Template = new ActivityTemplate { layout_type = 11 } }));
			Assert.Null(GroupLayout.CreateLayout(null));
		}

		[Fact]
		public void ControllersAreHandedOutOncePerKey()
		{
			SelectListController select = UIControllerProvider.GetCoveredSelect();
			Assert.Same(select, UIControllerManager.GetUIController<SelectListController>("UICoveredSelectController"));
			Assert.Same(select, UIControllerProvider.GetCoveredSelect());
			Assert.Null(UIControllerManager.GetUIController<ChatRoomController>("UICoveredSelectController"));
		}
	}
}
