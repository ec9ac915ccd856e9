/*
 * Defines protocol message 161, which carries a SystemMsg record tagged with a local session id,
 * written and read as localsid and then message.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   向在线的角色发送系统消息
	//   由聊天服务器->网关
	public class MessageRecvSystem : Protocol
	{
		public const int PROTOCOL_TYPE = 161;

		public int	localsid;
		public Rpcdata.SystemMsg	message;

		public MessageRecvSystem() : base(161, 1024, 1)
		{
			localsid = 0;
			message = new Rpcdata.SystemMsg();
		}
		public override Object Clone() 
		{
		    MessageRecvSystem _v_ = new MessageRecvSystem();
		    _v_.localsid = this.localsid;
		    _v_.message = (Rpcdata.SystemMsg)(this.message.Clone());
		    return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(message);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			localsid = os.unmarshal_int();
			// The data fills the SystemMsg allocated in the constructor, and the return value of
			// the stream call is not used.
			os.unmarshal(message);
			return os;
		}

	}
}
