/*
 * Tests the game link's wire layer from both ends: protocol frames made with Frame are fed back to
 * Protocol.Decode whole, cut short or malformed, and records, vectors and commands must come back
 * with their fields. The compact integer codec, the HMAC-MD5 key hash and the ARCFOUR cipher are
 * checked against fixed byte results. Socket tests use Connect to join the GLinkClient singleton
 * to a loopback listener, then read what arrives with FetchNewProtocols, polling through WaitFor.
 * Tests that touch the singleton, the platform object or the Game component put them back in
 * finally, so the next test starts with no session and no queued protocols.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using ActivityControllers;
using LANRAREL.Common;
using LANRAREL.Common.Security;
using LANRAREL.IO;
using LANRAREL.Rpcdata;
using UnityEngine;
using Xunit;

namespace LANRAREL.Tests
{
	/// <summary>
	/// Tests in this collection run one at a time, which the shared singletons here and FrameLoop's
	/// state need.
	/// </summary>
	[Collection("Engine")]
	public class NetTests
	{
		/// <summary>The game link's session, whose making registers the protocols and commands.</summary>
		static NetTests()
		{
			Gameplay.NetworkSession.Instance();
		}

		private static OctetsStream Frame(Protocol p)
		{
			// The frame starts with the compact type and the compact body length, the header
			// MalformedInput builds by hand.
			return p.Encode(new OctetsStream());
		}

		[Fact]
		public void AddFriend_IsDecodedOnlyOnceItsWholeFrameHasArrived()
		{
			AddFriend sent = new AddFriend { roleid = 1L << 40, dstroleid = -2, dstname = new Octets("名字"), localsid = 7 };
			OctetsStream wire = Frame(sent);
			OctetsStream input = new OctetsStream();
			// Five bytes are not a whole frame, so Decode must give null and leave the input to
			// wait for more.
			input.insert(0, wire.array(), 0, 5);
			Assert.Null(Protocol.Decode(input));
			input.insert(input.size(), wire.array(), 5, wire.size() - 5);
			wire = Frame(sent);
			// The first three bytes of a second copy follow, so the decode takes the complete
			// first frame and must leave exactly those 3 bytes in the input.
			input.insert(input.size(), wire.array(), 0, 3);

			AddFriend got = Assert.IsType<AddFriend>(Protocol.Decode(input));
			Assert.Equal(sent.roleid, got.roleid);
			Assert.Equal(sent.dstroleid, got.dstroleid);
			Assert.Equal("名字", got.dstname.getString());
			Assert.Equal(7u, got.localsid);
			Assert.Equal(3, input.size());
		}

		[Fact]
		public void MalformedInput_IsRejected()
		{
			// An unregistered type with an empty body throws; it must not be skipped quietly.
			OctetsStream unknown = new OctetsStream().compact_uint32(123456).compact_uint32(0);
			Assert.Throws<ProtocolException>(() => Protocol.Decode(unknown));
			// A declared body of 129 bytes is refused for AddFriend before any body arrives.
			OctetsStream big = new OctetsStream().compact_uint32(AddFriend.PROTOCOL_TYPE).compact_uint32(129);
			Assert.Throws<ProtocolException>(() => Protocol.Decode(big));
			// The two declared bytes are all there, but they are too few for AddFriend's fields.
			OctetsStream shortBody = new OctetsStream().compact_uint32(AddFriend.PROTOCOL_TYPE).compact_uint32(2);
			shortBody.marshal((short)0);
			Assert.Throws<ProtocolException>(() => Protocol.Decode(shortBody));
			// Unmarshalling straight from 12 zero bytes fails as a marshal error, not a protocol
			// error.
			Assert.Throws<MarshalException>(() => new AddFriend().unmarshal(new OctetsStream(new Octets(new byte[12]))));
		}

		/// <summary>
		/// Each value is the largest of its encoded length, so one more would take the next length;
		/// no case here gives 3 bytes.
		/// </summary>
		[Theory]
		[InlineData(0x7Fu, 1)]
		[InlineData(0x3FFFu, 2)]
		[InlineData(0x1FFFFFFFu, 4)]
		[InlineData(0xFFFFFFFFu, 5)]
		public void CompactUint32_TakesTheShortestFormAndReadsBack(uint value, int length)
		{
			OctetsStream os = new OctetsStream().compact_uint32(value);
			Assert.Equal(length, os.size());
			Assert.Equal(value, os.uncompact_uint32());
			// eos proves the read took every written byte and no more.
			Assert.True(os.eos());
		}

		[Fact]
		public void RpcDataVector_OfRecords_RoundTrips()
		{
			ArenaGetRank_Re sent = new ArenaGetRank_Re { arenaid = 3 };
			sent.ranks.Add(new GArenaRank { roleid = 11, rolename = new Octets("a"), rank = 1, score = 900, gender = -1 });
			sent.ranks.Add(new GArenaRank { roleid = 12, rolename = new Octets("bc"), rank = 2, score = 800 });

			ArenaGetRank_Re got = (ArenaGetRank_Re)Protocol.Decode(Frame(sent));
			Assert.Equal(3, got.arenaid);
			Assert.Equal(2, got.ranks.Count);
			Assert.Equal(new long[] { 11, 12 }, new[] { got.ranks[0].roleid, got.ranks[1].roleid });
			Assert.Equal("bc", got.ranks[1].rolename.getString());
			// A negative gender and the second record's fields check that each vector element
			// keeps its own values.
			Assert.Equal(-1, got.ranks[0].gender);
			Assert.Equal(800, got.ranks[1].score);

			MultipleRateInfosNotify rates = new MultipleRateInfosNotify { roleid = 9 };
			rates.multi_rate_infos.Add(new MultipleRateInfo { multiple_rate = 2f, end_timestamp = 100 });
			rates.multi_rate_infos.Add(new MultipleRateInfo { multiple_rate = 3f, end_timestamp = 200 });
			MultipleRateInfosNotify gotRates = (MultipleRateInfosNotify)Protocol.Decode(Frame(rates));
			Assert.Equal(9, gotRates.roleid);
			Assert.Equal(new[] { 2f, 3f }, new[] { gotRates.multi_rate_infos[0].multiple_rate, gotRates.multi_rate_infos[1].multiple_rate });
		}

		[Fact]
		public void Command_TravelsInGameDataSend()
		{
			GameDataSend packet = new GameDataSend { data = new DanceSync { sec = 42 }.Encode() };
			GameDataSend got = (GameDataSend)Protocol.Decode(Frame(packet));
			Assert.Equal(42, Assert.IsType<DanceSync>(Command.Decode(got.data)).sec);

			// An unknown command type gives null, not an exception as for protocols.
			Assert.Null(Command.Decode(new OctetsStream().compact_uint32(999999)));
			Octets cut = new Octets(got.data);
			// Dropping the last byte makes the command incomplete, which also gives null.
			cut.resize(cut.size() - 1);
			Assert.Null(Command.Decode(cut));
		}

		private static T WaitFor<T>(Func<T> get) where T : class
		{
			// Polls up to 500 times at 10 ms, about five seconds, and gives null if get never
			// returns anything.
			for (int i = 0; i < 500; i++)
			{
				T t = get();
				if (t != null)
					return t;
				Thread.Sleep(10);
			}
			return null;
		}

		/// <summary>
		/// The link's key (HMAC-MD5 of the password and the nonce) and its cipher (ARCFOUR) must be
		/// the standard ones a real server computes, not only agree with the server stand-in.
		/// </summary>
		[Fact]
		public void LinkSecurity_MatchesTheStandardHmacAndArcfour()
		{
			Octets key = new Octets(new byte[16]);
			Array.Fill(key.array(), (byte)0x0b, 0, 16);
			HMAC_MD5Hash hmac = new HMAC_MD5Hash();
			hmac.SetParameter(key);
			hmac.Update(new Octets(Encoding.ASCII.GetBytes("Hi There")));
			Assert.Equal("9294727A3638BB1C13F48EF8158BFC9D", Convert.ToHexString(hmac.Final(new Octets()).getBytes()));

			Security rc4 = Security.Create("ARCFOURSECURITY");
			rc4.SetParameter(new Octets(Encoding.ASCII.GetBytes("Key")));
			Assert.Equal("BBF316E8D9", Convert.ToHexString(rc4.Update(new Octets(Encoding.ASCII.GetBytes("Plain"))).getBytes()));
			Assert.Equal("40AF0AD3", Convert.ToHexString(rc4.Update(new Octets(Encoding.ASCII.GetBytes("text"))).getBytes()));
		}

		/// <summary>The link connected to a listener of the test's own, whose end it gives.</summary>
		static Socket Connect(GLinkClient link)
		{
			// Port 0 lets the system pick a free port, which the link is then pointed at.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			link.HostName = "127.0.0.1";
			link.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			Protocol.Client(link);
			PollIO.Init();
			// AcceptSocket blocks until the link's connect arrives; the listener is then stopped,
			// as only one connection is wanted.
			Socket server = listener.AcceptSocket();
			listener.Stop();
			return server;
		}

		[Fact]
		public void GLinkClient_HandsOnWhatArrivesAndReportsThePeersClose()
		{
			GLinkClient link = GLinkClient.GetInstance();
			using Socket server = Connect(link);
			Assert.NotNull(WaitFor(link.GetSession));

			OctetsStream two = Frame(new AddFriend { roleid = 5, dstname = new Octets("x") });
			// Both frames go out in one send, so the link must split them and keep their order.
			two.insert(two.size(), Frame(new AddFriend { roleid = 6 }));
			server.Send(two.getBytes());
			List<Protocol> got = new List<Protocol>();
			WaitFor(() => { link.FetchNewProtocols(got); return got.Count >= 2 ? got : null; });
			Assert.Equal(new long[] { 5, 6 }, got.ConvertAll(p => ((AddFriend)p).roleid).ToArray());

			// Closing the server's end makes the link queue a ClientCloseSession and record why it
			// closed.
			server.Close();
			got.Clear();
			WaitFor(() => { link.FetchNewProtocols(got); return got.Count > 0 ? got : null; });
			Assert.IsType<ClientCloseSession>(Assert.Single(got));
			Assert.Null(link.GetSession());
			Assert.Equal(CloseCode.CLOSE_ONRECV, link.LinkCloseCode);
			Assert.Equal(LinkState.Disconnected, link.Status);
			link.Logout();
		}

		/// <summary>
		/// The YY channel's challenge response sends the account's game value, its high half as the
		/// timestamp and its low half as the user id.
		/// </summary>
		[Fact]
		public void YyPlatform_ChallengeResponse_SendsTheGameValuesHalves()
		{
			// The platform singleton is swapped through its private static field and put back in
			// finally.
			FieldInfo platform = typeof(Gameplay.PlatformObject).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
			object kept = platform.GetValue(null);
			Gameplay.YyPlatform yy = new Gameplay.YyPlatform();
			platform.SetValue(null, yy);
			// 4294967298 is 1 × 2^32 + 2, so its high half is 1 and its low half 2, the values
			// checked below.
			yy.GetUserAccount().Game = "4294967298";
			yy.GetUserAccount().Token = "token";
			FrameLoop.Reset();
			// The Game component is disabled so that Game.Instance exists without its own updates
			// running.
			new GameObject("Game").AddComponent<Game>().enabled = false;
			Game.Instance.NetworkState = NetworkState.Online;
			GLinkClient link = GLinkClient.GetInstance();
			using Socket server = Connect(link);
			try
			{
				Assert.NotNull(WaitFor(link.GetSession));
				yy.BuildChallengeResponse(new Challenge(), link);
				byte[] buffer = new byte[1024];
				server.ReceiveTimeout = 5000;
				// A single receive must hold the whole WebResponse frame, hence the 1024-byte
				// buffer and five-second timeout.
				int length = server.Receive(buffer);
				WebResponse got = Assert.IsType<WebResponse>(Protocol.Decode(new OctetsStream(new Octets(buffer, 0, length))));
				Assert.Equal(1, got.timestamp);
				Assert.Equal(2, got.melvotix_userid);
			}
			finally
			{
				link.Logout();
				// Waiting for the session to drop and then draining the queue leaves no close
				// notice for the next test.
				WaitFor(() => link.GetSession() == null ? link : null);
				link.FetchNewProtocols(new List<Protocol>());
				platform.SetValue(null, kept);
				FrameLoop.Reset();
			}
		}

		/// <summary>
		/// Offline, what the link cannot send goes to the local server, whose answer comes back
		/// through the link as a received protocol.
		/// </summary>
		[Fact]
		public void Offline_TheLocalServerAnswersThroughTheLink()
		{
			FrameLoop.Reset();
			new GameObject("Game").AddComponent<Game>().enabled = false;
			HostPlayerData.Initialize();
			Game.Instance.NetworkState = NetworkState.Offline;
			GLinkClient link = GLinkClient.GetInstance();
			List<Protocol> got = new List<Protocol>();
			// This first fetch empties whatever earlier tests left queued.
			link.FetchNewProtocols(got);
			got.Clear();

			link.SendProtocol(new RoleList());
			// The local server's answer is ready at once: no frame step or wait comes between the
			// send and this fetch.
			link.FetchNewProtocols(got);
			Assert.IsType<RoleList_Re>(Assert.Single(got));
			FrameLoop.Reset();
		}
	}
}
