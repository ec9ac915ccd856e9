/*
 * Defines protocol message 151, which delivers a RoomMsg with a chat type, tagged with a local
 * session id. Its layout of localsid, chat_type, message matches messages 148 and 160.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   聊天服务器向在线角色广播聊天室聊天
	//   由聊天服务器->网关
	public class MessageRecvRoom : Protocol
	{
		public const int PROTOCOL_TYPE = 151;

		public int	localsid;
		public int	chat_type;
		public Rpcdata.RoomMsg	message;

		public MessageRecvRoom() : base(151, 1024, 1)
		{
			localsid = 0;
			chat_type = 0;
			message = new Rpcdata.RoomMsg();
		}
		public override Object Clone() 
		{
		    MessageRecvRoom _v_ = new MessageRecvRoom();
		    _v_.localsid = this.localsid;
		    _v_.chat_type = this.chat_type;
		    // The cloned object is cast back to RoomMsg, so a Clone result of any other type makes
		    // the cast throw InvalidCastException.
		    _v_.message = (Rpcdata.RoomMsg)(this.message.Clone());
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
			os.unmarshal(message);
			return os;
		}

	}
}
