/*
 * Defines protocol message 157, which carries a SpeakerMsg record and a chat type but no local
 * session id. Unlike messages 148, 151 and 160, the record is written and read before the int.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   聊天服务器向在线角色广播大喇叭
	//   由聊天服务器->网关
	public class MessageRecvHugeSpeaker : Protocol
	{
		public const int PROTOCOL_TYPE = 157;

		public Rpcdata.SpeakerMsg	message;
		public int	chat_type;

		public MessageRecvHugeSpeaker() : base(157, 1024, 1)
		{
			message = new Rpcdata.SpeakerMsg();
			chat_type = 0;
		}
		public override Object Clone() 
		{
		    MessageRecvHugeSpeaker _v_ = new MessageRecvHugeSpeaker();
		    _v_.message = (Rpcdata.SpeakerMsg)(this.message.Clone());
		    _v_.chat_type = this.chat_type;
		    return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(message);
			os.marshal(chat_type);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(message);
			chat_type = os.unmarshal_int();
			return os;
		}

	}
}
