/*
 * Routes each incoming protocol object by its type number to a registered handler, logs unknown
 * types and c results, then publishes the protocol on the message bus. Handlers exist only after
 * the constructor has run.
 */
using System.Collections.Generic;
using LANRAREL;

namespace Gameplay
{
	class ProtocolDispatcher
	{
		public const int DefaultType = 0;

		private const int PROTOCOL_PULLFILE_RESP = 7054;
		private const int PROTOCOL_DISCONNECT = 34;

		private delegate HandleResult ProtocolHandler(LANRAREL.IO.Protocol p);
		private readonly Dictionary<int, ProtocolHandler> handlers = new Dictionary<int, ProtocolHandler>();

		public ProtocolDispatcher()
		{
			// Registers the PullFileResp prototype for type 7054 alongside its handler; this is
			// the only handler entry, so every other type takes the unknown path in Dispatch.
			LANRAREL.IO.Protocol.Register(PROTOCOL_PULLFILE_RESP, new LANRAREL.PullFileResp());
			handlers.Add(PROTOCOL_PULLFILE_RESP, OnPullFileResp);
		}

		public HandleResult Dispatch(LANRAREL.IO.Protocol k)
		{
			if (k == null)
				return HandleResult.c;
			int n = k.getProtocolType();
			ProtocolHandler handler;
			if (!handlers.TryGetValue(n, out handler))
			{
				global::App.Layout.DebugLog.LogError("Received invalid protocol type ={0}", new object[]
				{
					n.ToString()
				});
				handler = null;
			}
			// Unknown types get result 2 without calling a handler; type 34 never logs an error on
			// a c result.
			HandleResult result = (HandleResult)(handler == null ? 2 : (int)handler(k));
			if (result == HandleResult.c && n != PROTOCOL_DISCONNECT)
			{
				global::App.Layout.DebugLog.LogError("An Error occured: Protocol type={0}", new object[]
				{
					n.ToString()
				});
			}
			// Publishing happens for unknown types and c results too; only a null protocol returns
			// before reaching it.
			global::DanceGame.MessageBus.Publish(k);
			return result;
		}

		//从服务器 PullFile 返回
		private HandleResult OnPullFileResp(LANRAREL.IO.Protocol k)
		{
			UnityEngine.Debug.Log("_OnProtocol_PullFileResp");
			global::ActivityControllers.ChatMessenger.OnPullFileResp(k as PullFileResp);
			return HandleResult.a;
		}
	}
}
