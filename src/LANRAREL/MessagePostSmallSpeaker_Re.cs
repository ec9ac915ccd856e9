/*
 * Defines protocol message 153, a reply holding a local session id and a return code as ints.
 * Clone copies them field by field, and they are written and read in the order localsid, retcode.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   投递小喇叭消息结果
	//   由聊天服务器->网关
	public class MessagePostSmallSpeaker_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 153;

		public int	localsid;
		public int	retcode;

		public MessagePostSmallSpeaker_Re() : base(153, 32, 1)
		{
			localsid = 0;
			retcode = 0;
		}

		public override Object Clone()
		{
			MessagePostSmallSpeaker_Re _v_ = new MessagePostSmallSpeaker_Re();
			_v_.localsid = this.localsid;
			_v_.retcode = this.retcode;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(retcode);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			localsid = os.unmarshal_int();
			retcode = os.unmarshal_int();
			return os;
		}

	}
}
