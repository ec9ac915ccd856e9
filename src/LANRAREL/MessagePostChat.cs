/*
 * Defines protocol message 146, a chat post holding a role id, a chat type, a one-field
 * token_timeout, a recipient name and content as raw Octets, and a local session id. marshal
 * writes these six fields in declaration order and unmarshal reads them back in the same order, so
 * the two lists must change together.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   客户端在私聊,组队,聊天室聊天时发送的
	//   由客户端->网关
	public class MessagePostChat : Protocol
	{
		public const int PROTOCOL_TYPE = 146;

		public long	roleid;
		public int	chat_type;
		/// <summary>
		/// Held as sbyte, so token_timeout can only range from -128 to 127.
		/// </summary>
		public sbyte	token_timeout;
		public Octets	toname;//   私聊时接收者
		public Octets	content;
		public int	localsid;

		public MessagePostChat() : base(146, 1024, 1)
		{
			roleid = 0L;
			chat_type = 0;
			token_timeout = 0;
			toname = new Octets();
			content = new Octets();
			localsid = 0;
		}

		public override Object Clone()
		{
			MessagePostChat _v_ = new MessagePostChat();
			_v_.roleid = this.roleid;
			_v_.chat_type = this.chat_type;
			_v_.token_timeout = this.token_timeout;
			_v_.toname = (Octets)this.toname.Clone();
			_v_.content = (Octets)this.content.Clone();
			_v_.localsid = this.localsid;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(chat_type);
			os.marshal(token_timeout);
			os.marshal(toname);
			os.marshal(content);
			os.marshal(localsid);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			chat_type = os.unmarshal_int();
			token_timeout = os.unmarshal_sbyte();
			// The Octets returned by the stream replaces the empty one the constructor made.
			toname = os.unmarshal_Octets();
			content = os.unmarshal_Octets();
			localsid = os.unmarshal_int();
			return os;
		}

	}
}
