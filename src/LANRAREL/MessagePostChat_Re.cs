/*
 * Defines protocol message 147, which returns a return code together with a recipient name and
 * chat content, tagged with a local session id. The fields are written and read as localsid,
 * retcode, toname, content.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   发送聊天信息的返回
	//   由聊天服务器->网关
	public class MessagePostChat_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 147;

		public int	localsid;
		public int	retcode;
		public Octets	toname;//   接受聊天的角色
		public Octets	content;//   聊天内容（转回给自己）

		public MessagePostChat_Re() : base(147, 1024, 1)
		{
			localsid = 0;
			retcode = 0;
			toname = new Octets();
			content = new Octets();
		}

		public override Object Clone()
		{
			MessagePostChat_Re _v_ = new MessagePostChat_Re();
			_v_.localsid = this.localsid;
			_v_.retcode = this.retcode;
			// Both Octets fields go through Clone instead of being assigned by reference.
			_v_.toname = (Octets)this.toname.Clone();
			_v_.content = (Octets)this.content.Clone();
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(retcode);
			os.marshal(toname);
			os.marshal(content);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			localsid = os.unmarshal_int();
			retcode = os.unmarshal_int();
			toname = os.unmarshal_Octets();
			content = os.unmarshal_Octets();
			return os;
		}

	}
}
