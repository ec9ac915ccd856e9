/*
 * Feeds server reply objects through the session's protocol dispatch, or calls controller helpers
 * directly, and then checks the client state and events that follow. ChatMessenger, MailManager,
 * FriendActionHelper, CoupleManager and the club mapper are shared static or singleton state.
 * Tests that subscribe to them remove their handlers and reset them in finally blocks, so later
 * tests start clean. The Engine collection runs these tests one at a time with the other tests
 * that share that engine state.
 */
using System.Collections.Generic;
using ActivityControllers;
using Gameplay;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using ListItems;
using Metadata;
using UnityEngine;
using Xunit;

namespace LANRAREL.Tests
{
	/// <summary>
	/// The controller part's jobs, each through the session's protocol dispatch as the server's
	/// replies reach it: the chat log, the mailbox, the social lists, the game commands with the
	/// lover commands on them and the activity layouts.
	/// </summary>
	[Collection("Engine")]
	public class CtrlTests
	{
		/// <summary>
		/// Calls NetworkSession.Instance() before each dispatch and discards its result. It returns
		/// the dispatcher's HandleResult, so tests can assert OK or FAILED on a reply.
		/// </summary>
		static HandleResult Receive(LANRAREL.IO.Protocol p)
		{
			NetworkSession.Instance();
			return SessionController.GetInstance().DispatchProtocol(p);
		}

		/// <summary>
		/// Builds a mail with the given id and type and with the given number of attachments.
		/// Attachment item ids count up from 100, each with count 1, so attachments = 2 gives items
		/// 100 and 101.
		/// </summary>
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
		public void ChatLogKeepsTheLatestMessagesOfTheChatProtocolsAndTellsItsListeners()
		{
			// Reset comes before the listener is added, so messages left by earlier tests are
			// neither in the log nor counted as heard.
			ChatMessenger.Reset();
			List<ChatMessage2> heard = new List<ChatMessage2>();
			System.Action<ChatMessage2> listener = m => heard.Add(m);
			ChatMessenger.AddListener(listener);
			try
			{
				// Sends MaxMessages + 5 room messages. With the whisper that follows, that makes
				// MaxMessages + 6 chat messages, six more than the log keeps.
				for (int i = 0; i < ChatMessenger.MaxMessages + 5; i++)
				{
					MessageRecvRoom room = new MessageRecvRoom();
					room.message.content = new Octets("room " + i);
					Receive(room);
				}
				MessageRecvChat whisper = new MessageRecvChat();
				whisper.message.content = new Octets("psst");
				Receive(whisper);
				Receive(new MessagePostRoom_Re());

				// All MaxMessages + 6 chat messages reach the listener, while MessagePostRoom_Re
				// adds nothing to the count.
				Assert.Equal(ChatMessenger.MaxMessages + 6, heard.Count);
				List<ChatMessage2> log = ChatMessenger.GetMessages();
				Assert.Equal(ChatMessenger.MaxMessages, log.Count);
				// Only the newest MaxMessages stay in the log. Rooms 0 to 5 are dropped, so the
				// oldest entry kept is room 6, and the whisper is the newest.
				Assert.Equal("room 6", log[0].Content);
				Assert.Equal(ActivityControllers.ChannelType.Current, log[0].Channel);
				Assert.Equal(ActivityControllers.ChannelType.Whisper, log[log.Count - 1].Channel);
				Assert.Equal("psst", log[log.Count - 1].Content);
			}
			finally
			{
				// ChatMessenger is static, so the listener and the log are cleared here even when
				// an assertion fails.
				ChatMessenger.RemoveListener(listener);
				ChatMessenger.Reset();
			}
		}

		[Fact]
		public void ChatTextIsRefusedWhenEmptyOrWithoutWhisperTarget()
		{
			// A text of blanks only, a whisper with a null target and a text on the SystemMessage
			// channel are each refused.
			Assert.False(ChatMessenger.SendText(ActivityControllers.ChannelType.Current, null, "   "));
			Assert.False(ChatMessenger.SendText(ActivityControllers.ChannelType.Whisper, null, "hello"));
			Assert.False(ChatMessenger.SendText(ActivityControllers.ChannelType.SystemMessage, null, "hello"));
		}

		[Fact]
		public void MailboxFollowsFetchReadClaimDeleteAndRefusedReplies()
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
				// Mail 1 is a system mail with two attachments, and mail 2 is a user mail with
				// none. Later steps look them up in the matching dictionary.
				FetchMail_Re fetch = new FetchMail_Re();
				fetch.mailbox.sysmails.Add(NewMail(1, 1, 2));
				fetch.mailbox.usermails.Add(NewMail(2, 0, 0));
				Assert.Equal(HandleResult.OK, Receive(fetch));
				Assert.Equal(1, loaded);
				Assert.True(mails.GetSystemMails().ContainsKey(1));
				Assert.True(mails.GetUserMails().ContainsKey(2));

				Assert.False(MailManager.IsRead(mails.GetUserMails()[2]));
				// A reply with a nonzero retcode yields FAILED and leaves the mail unread. The
				// same reply with no retcode then marks it read.
				Assert.Equal(HandleResult.FAILED, Receive(new MarkReadMail_Re { mailid = 2, retcode = 5 }));
				Assert.False(MailManager.IsRead(mails.GetUserMails()[2]));
				Receive(new MarkReadMail_Re { mailid = 2 });
				Assert.True(MailManager.IsRead(mails.GetUserMails()[2]));

				// An attachment reply for mail 9, which was never fetched, yields FAILED.
				Assert.Equal(HandleResult.FAILED, Receive(new ObtainMailAttach_Re { mailid = 9 }));
				// With index uint.MaxValue the test expects every attachment of mail 1 to reach
				// state a, and OnAttachmentTaken to fire only once.
				Receive(new ObtainMailAttach_Re { mailid = 1, index = uint.MaxValue });
				Assert.Equal(1, taken);
				foreach (MailAttachObject attachment in mails.GetSystemMails()[1].body.attachobject)
				{
					Assert.Equal((byte)MailManager.AttachmentState.a, attachment.state);
				}

				Receive(new DeleteMail_Re { mailid = 1 });
				Assert.Equal(1, removed);
				Assert.False(mails.GetSystemMails().ContainsKey(1));

				// A failed fetch keeps the mailbox loaded earlier and does not raise
				// OnMailListLoaded again.
				Assert.Equal(HandleResult.FAILED, Receive(new FetchMail_Re { retcode = 5 }));
				Assert.True(mails.GetUserMails().ContainsKey(2));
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
			// Role 1 is selected, which is why GetFriendShipByID(1) below gives self.
			HandOnTests.Start();
			HandOnTests.SelectRole(1);
			FriendActionHelper.Reset();
			int removed = 0;
			System.Action<SocialPlayer, SocialPlayer.SocialCategory> onRemoved = (p, c) => removed++;
			FriendActionHelper.OnFriendRemoved += onRemoved;
			try
			{
				// Friend 7 alone gives myAttention. The fan update for the same role then makes it
				// mutualAttention.
				GetFriends_Re friends = new GetFriends_Re();
				friends.friends.Add(new GFriendInfo { rid = 7, name = new Octets("seven"), online = 1, level = 3 });
				Receive(friends);
				Assert.Single(FriendActionHelper.GetFriendList());
				Assert.Equal(PopList.RelaionshipType.myAttention, FriendActionHelper.GetFriendShipByID(7));

				FanUpdateNotify fan = new FanUpdateNotify();
				fan.fan.rid = 7;
				fan.fan.name = new Octets("seven");
				Receive(fan);
				Assert.Equal(PopList.RelaionshipType.mutualAttention, FriendActionHelper.GetFriendShipByID(7));

				GetBlackList_Re black = new GetBlackList_Re();
				black.blacklist.Add(new GBlackListMemberInfo { rid = 8, name = new Octets("eight") });
				Receive(black);
				Assert.Equal(PopList.RelaionshipType.blackList, FriendActionHelper.GetFriendShipByID(8));
				// Role 9 appears in no list and counts as a stranger.
				Assert.Equal(PopList.RelaionshipType.stranger, FriendActionHelper.GetFriendShipByID(9));
				Assert.Equal(PopList.RelaionshipType.self, FriendActionHelper.GetFriendShipByID(1));

				// Deleting friend 7 fires OnFriendRemoved once and empties the friend list. Role 7
				// stays a fan, so it reads as attentionMe.
				Receive(new DelFriend_Re { friendid = 7 });
				Assert.Equal(1, removed);
				Assert.Empty(FriendActionHelper.GetFriendList());
				Assert.Equal(PopList.RelaionshipType.attentionMe, FriendActionHelper.GetFriendShipByID(7));
			}
			finally
			{
				FriendActionHelper.OnFriendRemoved -= onRemoved;
				FriendActionHelper.Reset();
			}
		}

		/// <summary>
		/// Commands come inside GameDataSend; after the login world's reset of the message bus the
		/// money and lover commands still reach the local player and the lover handlers.
		/// </summary>
		[Fact]
		public void GameCommandsUpdateMoneyAndReachTheLoverHandlersAfterLogin()
		{
			HandOnTests.Start();
			HandOnTests.SelectRole(1);
			LocalPlayer self = LocalPlayer.GetInstance();
			CoupleManager couple = CoupleManager.GetInstance();
			int cashTold = 0;
			// The cash subscription counts notifications, so one CashNotify must raise it exactly
			// once.
			CommandDispatcher.Instance.SubscribeCashChanged(() => cashTold++);
			List<string> lovers = new List<string>();
			System.Action<long, bool> onAdded = (id, ok) => lovers.Add("added " + id);
			System.Action<long, bool> onRemoved = (id, ok) => lovers.Add("removed " + id);
			couple.OnLoverAdded += onAdded;
			couple.LoverRemoved += onRemoved;
			try
			{
				// Each command is encoded and carried in the data of a GameDataSend, which the
				// dispatcher decodes.
				Assert.Equal(HandleResult.OK, Receive(new GameDataSend { data = new CashNotify { cash = 250 }.Encode() }));
				Assert.Equal(250, self.RMoney());
				Assert.Equal(1, cashTold);

				Receive(new GameDataSend { data = new LoverNotify { lover = 42 }.Encode() });
				Assert.Equal(42L, self.LoverId());
				Receive(new GameDataSend { data = new LoverBreakNotify { lover = 42 }.Encode() });
				Assert.Equal(0L, self.LoverId());
				// The added and removed handlers fire in the order the two commands arrived.
				Assert.Equal(new[] { "added 42", "removed 42" }, lovers.ToArray());
			}
			finally
			{
				couple.OnLoverAdded -= onAdded;
				couple.LoverRemoved -= onRemoved;
			}
		}

		/// <summary>
		/// A row's data counts as open only while its row is, so a row closed and opened again
		/// drops the pictures it held before: the bag's page of slots and the make list's icon.
		/// </summary>
		[Fact]
		public void ListRowDataDropsItsPicturesWhenItsRowOpensAgain()
		{
			ItemPictureSlots page = new ItemPictureSlots();
			page.slots[0] = new ActivityControllers.ItemSlot();
			MakeItemEntry entry = new MakeItemEntry();
			DanceGame.ListItemProxy pageRow = new DanceGame.ListItemProxy(), entryRow = new DanceGame.ListItemProxy();
			pageRow.SetItemData(page);
			entryRow.SetItemData(entry);
			// This first close and reopen happens before any picture is set. The second cycle
			// below is the one expected to drop the pictures set while the rows were open.
			pageRow.SetVisible(false);
			entryRow.SetVisible(false);
			pageRow.SetVisible(true);
			entryRow.SetVisible(true);
			page.slots[0].itemDisplay = new PictureItem(0);
			entry.ItemData.Icon = new PictureItem(0);

			pageRow.SetVisible(false);
			entryRow.SetVisible(false);
			pageRow.SetVisible(true);
			entryRow.SetVisible(true);
			Assert.Null(page.slots[0].itemDisplay);
			Assert.Null(entry.ItemData.Icon);
		}

		/// <summary>
		/// A lower title value ranks higher: in the hall, the master of a club just created, given
		/// the powers the shipped club config leaves out, has them over a member (an unknown role
		/// counts as one).
		/// </summary>
		[Fact]
		public void ClubOperationsGoToTheHigherTitleOverTheLower()
		{
			HandOnTests.Start();
			HandOnTests.SelectRole(1);
			HandOnTests.EnterHall();
			Activities.PlayerIdMapper clubs = Activities.PlayerIdMapper.GetInstance();
			ClubConfig config = clubs.GetConfig();
			// Only index 1 of the title power table grants an operation, Fire. The other entries
			// are null.
			config.titlePowerConfig = new[] { null, new[] { ClubOperation.Fire }, null, null };
			try
			{
				Receive(new FactionCreate_Re { factionid = 7, factionname = new Octets("Stars"), factionsimplename = new Octets("S") });
				// Role 99 is not in the club. As the summary says, it is ranked as a member, and
				// the new club's master may only Fire it.
				Assert.Equal(new[] { ClubOperation.Fire }, UIControllerProvider.GetClubMain().GetAvailableOperations(99));
			}
			finally
			{
				// The config object is shared, so its table is cleared and the mapper reset even
				// when the test fails.
				config.titlePowerConfig = null;
				clubs.Reset();
			}
		}

		[Fact]
		public void ActivityLayoutFollowsTheTemplateLayoutType()
		{
			// layout_type 2 yields a SignStateGroup that holds the same activity object. Type 10
			// yields a ShoppingCartGroup, while type 11 and a null activity yield null.
			Activities.DailySignActivity sign = new Activities.DailySignActivity { Template = new DailySignActivityTemplate { layout_type = 2 } };
			SignStateGroup layout = GroupLayout.CreateLayout(sign) as SignStateGroup;
			Assert.NotNull(layout);
			Assert.Same(sign, layout.GetSignActivity());
			Assert.IsType<ShoppingCartGroup>(GroupLayout.CreateLayout(new Activities.ShoppingCartInfo { Template = new ActivityTemplate { layout_type = 10 } }));
			Assert.Null(GroupLayout.CreateLayout(new Activities.ActivityAward { Template = new ActivityTemplate { layout_type = 11 } }));
			Assert.Null(GroupLayout.CreateLayout(null));
		}
	}
}
