/*
 * Defines protocol message 159, a two-field reply made of a local session id and a return code,
 * each written and read as an int in that order.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   投递帮派聊天消息结果
	//   由聊天服务器->网关
	public class MessagePostFaction_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 159;

		public int	localsid;
		public int	retcode;

		public MessagePostFaction_Re() : base(159, 32, 1)
		{
			localsid = 0;
			retcode = 0;
		}

		public override Object Clone()
		{
			MessagePostFaction_Re _v_ = new MessagePostFaction_Re();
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
