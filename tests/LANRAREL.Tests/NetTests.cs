using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip.Compression;
using LANRAREL.Common;
using LANRAREL.Common.Security;
using LANRAREL.IO;
using LANRAREL.Rpcdata;
using Xunit;

namespace LANRAREL.Tests
{
	public class NetTests
	{
		static NetTests()
		{
			ProtocolList.RegisterProtocols();
			CommandList.RegisterCommands();
		}

		private static OctetsStream Frame(Protocol p)
		{
			return p.Encode(new OctetsStream());
		}

		[Fact]
		public void AddFriend_IsDecodedOnlyOnceItsWholeFrameHasArrived()
		{
			AddFriend sent = new AddFriend { roleid = 1L << 40, dstroleid = -2, dstname = new Octets("名字"), localsid = 7 };
			OctetsStream wire = Frame(sent);
			OctetsStream input = new OctetsStream();
			input.insert(0, wire.array(), 0, 5);
			Assert.Null(Protocol.Decode(input));
			input.insert(input.size(), wire.array(), 5, wire.size() - 5);
			wire = Frame(sent);
			input.insert(input.size(), wire.array(), 0, 3);

			AddFriend got = Assert.IsType<AddFriend>(Protocol.Decode(input));
			Assert.Equal(sent.roleid, got.roleid);
			Assert.Equal(sent.dstroleid, got.dstroleid);
			Assert.Equal("名字", got.dstname.getString());
			Assert.Equal(7u, got.localsid);
			Assert.Equal(3, input.size());
		}

		[Fact]
		public void Decode_RejectsUnknownTypesAndFramesOverTheSizeLimit()
		{
			OctetsStream unknown = new OctetsStream().compact_uint32(123456).compact_uint32(0);
			Assert.Throws<ProtocolException>(() => Protocol.Decode(unknown));
			OctetsStream big = new OctetsStream().compact_uint32(AddFriend.PROTOCOL_TYPE).compact_uint32(129);
			Assert.Throws<ProtocolException>(() => Protocol.Decode(big));
		}

		[Fact]
		public void Unmarshal_PastTheEnd_ThrowsMarshalException()
		{
			Assert.Throws<MarshalException>(() => new OctetsStream(new Octets(new byte[2])).unmarshal_int());
			OctetsStream os = new OctetsStream().compact_uint32(10);
			os.marshal((short)1);
			Assert.Throws<MarshalException>(() => os.unmarshal_Octets());
			Assert.Throws<MarshalException>(() => new AddFriend().unmarshal(new OctetsStream(new Octets(new byte[12]))));
		}

		[Theory]
		[InlineData(0u, 1)]
		[InlineData(0x7Fu, 1)]
		[InlineData(0x80u, 2)]
		[InlineData(0x3FFFu, 2)]
		[InlineData(0x4000u, 4)]
		[InlineData(0x1FFFFFFFu, 4)]
		[InlineData(0x20000000u, 5)]
		[InlineData(0xFFFFFFFFu, 5)]
		public void CompactUint32_TakesTheShortestFormAndReadsBack(uint value, int length)
		{
			OctetsStream os = new OctetsStream().compact_uint32(value);
			Assert.Equal(length, os.size());
			Assert.Equal(value, os.uncompact_uint32());
			Assert.True(os.eos());
		}

		[Fact]
		public void Octets_InsertAndEraseKeepTheOtherBytesInOrder()
		{
			Octets o = new Octets(new byte[] { 1, 2, 5 });
			o.insert(2, new byte[] { 9, 3, 4, 9 }, 1, 2);
			Assert.Equal(new Octets(new byte[] { 1, 2, 3, 4, 5 }), o);
			o.erase(1, 3);
			Assert.Equal(new byte[] { 1, 4, 5 }, o.getBytes());
			Assert.NotEqual(new Octets(new byte[] { 1, 4 }), o);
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
			Assert.Equal(-1, got.ranks[0].gender);
			Assert.Equal(800, got.ranks[1].score);
		}

		[Fact]
		public void Command_TravelsInGameDataSend()
		{
			GameDataSend packet = new GameDataSend { data = new DanceSync { sec = 42 }.Encode() };
			GameDataSend got = (GameDataSend)Protocol.Decode(Frame(packet));
			Assert.Equal(42, Assert.IsType<DanceSync>(Command.Decode(got.data)).sec);

			Assert.Null(Command.Decode(new OctetsStream().compact_uint32(999999)));
			Octets cut = new Octets(got.data);
			cut.resize(cut.size() - 1);
			Assert.Null(Command.Decode(cut));
		}

		[Fact]
		public void ChallengeHashes_GiveTheStandardDigests()
		{
			MD5Hash md5 = new MD5Hash();
			md5.Update(new Octets(Encoding.ASCII.GetBytes("a")));
			md5.Update(new Octets(Encoding.ASCII.GetBytes("bc")));
			Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Convert.ToHexString(md5.Final(new Octets()).getBytes()));

			Octets key = new Octets(new byte[16]);
			Array.Fill(key.array(), (byte)0x0b, 0, 16);
			HMAC_MD5Hash hmac = new HMAC_MD5Hash();
			hmac.SetParameter(key);
			key.clear();
			hmac.Update(new Octets(Encoding.ASCII.GetBytes("Hi There")));
			Assert.Equal("9294727A3638BB1C13F48EF8158BFC9D", Convert.ToHexString(hmac.Final(key).getBytes()));
		}

		[Fact]
		public void Arcfour_EnciphersAsTheStandardCipher()
		{
			LANRAREL.Common.Security.Security rc4 = LANRAREL.Common.Security.Security.Create("ARCFOURSECURITY");
			rc4.SetParameter(new Octets(Encoding.ASCII.GetBytes("Key")));
			Octets text = new Octets(Encoding.ASCII.GetBytes("Plain"));
			Assert.Equal("BBF316E8D9", Convert.ToHexString(rc4.Update(text).getBytes()));
			Assert.Equal("40AF0AD3", Convert.ToHexString(rc4.Update(new Octets(Encoding.ASCII.GetBytes("text"))).getBytes()));
		}

		/// <summary>
		/// What a peer sends under DECOMPRESSARCFOURSECURITY: raw deflate of the session, flushed at
		/// each send, then enciphered.
		/// </summary>
		private sealed class Compressor
		{
			private readonly Deflater deflater = new Deflater(Deflater.DEFAULT_COMPRESSION, true);
			private readonly LANRAREL.Common.Security.Security cipher = LANRAREL.Common.Security.Security.Create("ARCFOURSECURITY");

			public Compressor(Octets key)
			{
				cipher.SetParameter(key);
			}

			public byte[] Pack(Octets data)
			{
				deflater.SetInput(data.getBytes());
				deflater.Flush();
				Octets packed = new Octets();
				byte[] buf = new byte[1024];
				int n;
				while ((n = deflater.Deflate(buf)) > 0)
					packed.insert(packed.size(), buf, 0, n);
				return cipher.Update(packed).getBytes();
			}
		}

		private static T WaitFor<T>(Func<T> get) where T : class
		{
			for (int i = 0; i < 500; i++)
			{
				T t = get();
				if (t != null)
					return t;
				Thread.Sleep(10);
			}
			return null;
		}

		[Fact]
		public void GLinkClient_ExchangesProtocolsUnderTheLinkSecurityAndReportsTheClose()
		{
			GLinkClient link = GLinkClient.GetInstance();
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			link.HostName = "127.0.0.1";
			link.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			Protocol.Client(link);
			PollIO.Init();
			using Socket server = listener.AcceptSocket();
			listener.Stop();
			Session session = WaitFor(link.GetSession);
			Assert.NotNull(session);
			Assert.True(ActiveIO.ConnectSuccess);

			Octets okey = new Octets(new byte[] { 1, 2, 3 });
			Octets ikey = new Octets(new byte[] { 4, 5, 6, 7 });
			link.SetOSecurity(session, "ARCFOURSECURITY", okey);
			link.SetISecurity(session, "DECOMPRESSARCFOURSECURITY", ikey);
			link.Send(session, new KeyExchange { nonce = new Octets(new byte[] { 9, 8 }), blkickuser = 1 });
			OctetsStream input = new OctetsStream();
			LANRAREL.Common.Security.Security decipher = LANRAREL.Common.Security.Security.Create("ARCFOURSECURITY");
			decipher.SetParameter(okey);
			KeyExchange ke = null;
			byte[] rb = new byte[256];
			while (ke == null)
			{
				int n = server.Receive(rb);
				Assert.True(n > 0);
				input.insert(input.size(), decipher.Update(new Octets(rb, 0, n)));
				ke = (KeyExchange)Protocol.Decode(input);
			}
			Assert.Equal(new byte[] { 9, 8 }, ke.nonce.getBytes());
			Assert.Equal(1, ke.blkickuser);

			Compressor compressor = new Compressor(ikey);
			OctetsStream two = Frame(new AddFriend { roleid = 5, dstname = new Octets("x") });
			two.insert(two.size(), Frame(new AddFriend { roleid = 6 }));
			byte[] packed = compressor.Pack(two);
			server.Send(packed, 0, 4, SocketFlags.None);
			Thread.Sleep(50);
			server.Send(packed, 4, packed.Length - 4, SocketFlags.None);
			List<Protocol> got = new List<Protocol>();
			WaitFor(() => { link.FetchNewProtocols(got); return got.Count >= 2 ? got : null; });
			Assert.Equal(new long[] { 5, 6 }, got.ConvertAll(p => ((AddFriend)p).roleid).ToArray());

			server.Close();
			got.Clear();
			WaitFor(() => { link.FetchNewProtocols(got); return got.Count > 0 ? got : null; });
			Assert.IsType<ClientCloseSession>(Assert.Single(got));
			Assert.Null(link.GetSession());
			Assert.Equal(CloseCode.CLOSE_ONRECV, link.LinkCloseCode);
			Assert.Equal(LinkState.Disconnected, link.Status);
		}
	}
}
