/*
 * Defines protocol message 150, a reply of a local session id and a return code, both ints written
 * and read in that order. Its layout matches messages 153 and 159.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   投递聊天室聊天消息结果
	//   由聊天服务器->网关
	public class MessagePostRoom_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 150;

		public int	localsid;
		public int	retcode;

		public MessagePostRoom_Re() : base(150, 1024, 1)
		{
			localsid = 0;
			retcode = 0;
		}

		public override Object Clone()
		{
			MessagePostRoom_Re _v_ = new MessagePostRoom_Re();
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
