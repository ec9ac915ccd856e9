/*
 * Defines protocol message 160, which delivers a FactionMsg record with a chat type, tagged with a
 * local session id. It uses the same three-field layout as message 148.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   向在线角色广播帮派端聊天
	//   由聊天服务器->网关
	public class MessageRecvFaction : Protocol
	{
		public const int PROTOCOL_TYPE = 160;

		public int	localsid;
		public int	chat_type;
		public Rpcdata.FactionMsg	message;

		public MessageRecvFaction() : base(160, 1024, 1)
		{
			localsid = 0;
			chat_type = 0;
			message = new Rpcdata.FactionMsg();
		}
		public override Object Clone() 
		{
		    MessageRecvFaction _v_ = new MessageRecvFaction();
		    _v_.localsid = this.localsid;
		    _v_.chat_type = this.chat_type;
		    _v_.message = (Rpcdata.FactionMsg)(this.message.Clone());
		    return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(chat_type);
			os.marshal(message);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			localsid = os.unmarshal_int();
			chat_type = os.unmarshal_int();
			// The FactionMsg is filled in place rather than assigned, so the instance from the
			// constructor must already exist.
			os.unmarshal(message);
			return os;
		}

	}
}
