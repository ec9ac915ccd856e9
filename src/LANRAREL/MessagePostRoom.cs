/*
 * Defines protocol message 149, a post whose five fields and wire order are the same as message
 * 158: role id, chat type, signed-byte token_timeout, content Octets and local session id.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   客户端在聊天室聊天时发送的
	//   由客户端->网关
	public class MessagePostRoom : Protocol
	{
		public const int PROTOCOL_TYPE = 149;

		public long	roleid;
		public int	chat_type;
		public sbyte	token_timeout;
		public Octets	content;
		public int	localsid;

		public MessagePostRoom() : base(149, 1024, 1)
		{
			roleid = 0L;
			chat_type = 0;
			token_timeout = 0;
			// content starts as an empty Octets so that Clone, which calls content.Clone(), also
			// works on a freshly constructed message.
			content = new Octets();
			localsid = 0;
		}

		public override Object Clone()
		{
			MessagePostRoom _v_ = new MessagePostRoom();
			_v_.roleid = this.roleid;
			_v_.chat_type = this.chat_type;
			_v_.token_timeout = this.token_timeout;
			_v_.content = (Octets)this.content.Clone();
			_v_.localsid = this.localsid;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(chat_type);
			os.marshal(token_timeout);
			os.marshal(content);
			os.marshal(localsid);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			chat_type = os.unmarshal_int();
			token_timeout = os.unmarshal_sbyte();
			content = os.unmarshal_Octets();
			localsid = os.unmarshal_int();
			return os;
		}

	}
}
