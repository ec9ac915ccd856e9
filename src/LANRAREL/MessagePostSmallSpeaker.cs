/*
 * Defines protocol message 152, the smallest of the post messages, which holds a role id, content
 * Octets and a local session id, serialised in that order.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   客户端在小喇叭发言时发送
	//   由客户端->网关
	public class MessagePostSmallSpeaker : Protocol
	{
		public const int PROTOCOL_TYPE = 152;

		public long	roleid;
		public Octets	content;
		public int	localsid;

		public MessagePostSmallSpeaker() : base(152, 1024, 1)
		{
			roleid = 0L;
			content = new Octets();
			localsid = 0;
		}

		public override Object Clone()
		{
			MessagePostSmallSpeaker _v_ = new MessagePostSmallSpeaker();
			_v_.roleid = this.roleid;
			// content is cloned through Octets.Clone rather than shared by reference, while the
			// two scalar fields are copied directly.
			_v_.content = (Octets)this.content.Clone();
			_v_.localsid = this.localsid;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(content);
			os.marshal(localsid);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			content = os.unmarshal_Octets();
			localsid = os.unmarshal_int();
			return os;
		}

	}
}
