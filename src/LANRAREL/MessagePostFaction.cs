/*
 * Defines protocol message 158, a post with a role id, a chat type, a signed-byte token_timeout,
 * content Octets and a local session id. Its layout is that of message 146 without the toname
 * field.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   客户端在帮派里聊天时发送的
	//   由客户端->网关
	public class MessagePostFaction : Protocol
	{
		public const int PROTOCOL_TYPE = 158;

		public long	roleid;
		public int	chat_type;
		public sbyte	token_timeout;
		public Octets	content;
		public int	localsid;

		public MessagePostFaction() : base(158, 1024, 1)
		{
			roleid = 0L;
			chat_type = 0;
			token_timeout = 0;
			content = new Octets();
			localsid = 0;
		}

		public override Object Clone()
		{
			MessagePostFaction _v_ = new MessagePostFaction();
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
			// unmarshal follows the same five-step order as marshal, so a field added to one list
			// but not the other would shift every later read.
			token_timeout = os.unmarshal_sbyte();
			content = os.unmarshal_Octets();
			localsid = os.unmarshal_int();
			return os;
		}

	}
}
