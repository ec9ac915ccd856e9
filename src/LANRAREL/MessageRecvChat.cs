/*
 * Defines protocol message 148, which delivers a chat type and a ChatMsg record, tagged with a
 * local session id and serialised in that order.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   聊天服务器向在线角色广播聊天
	//   由聊天服务器->网关
	public class MessageRecvChat : Protocol
	{
		public const int PROTOCOL_TYPE = 148;
		public int	localsid; // 服务端相关连接的sid
		public int	chat_type; // 聊天类型
		public Rpcdata.ChatMsg	message;

		public MessageRecvChat() : base(148, 1024, 1)
		{
			localsid = 0;
			chat_type = 0;
			message = new Rpcdata.ChatMsg();
		}
		public override Object Clone() 
		{
		    MessageRecvChat _v_ = new MessageRecvChat();
		    _v_.localsid = this.localsid;
		    _v_.chat_type = this.chat_type;
		    _v_.message = (Rpcdata.ChatMsg)(this.message.Clone());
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
			// The data is read into the ChatMsg the constructor made, and any return value is
			// ignored, so message must not be set to null before unmarshal runs.
			os.unmarshal(message);
			return os;
		}

	}
}
