/*
 * Defines protocol message 155, a post carrying a role id, speaker_type, vip_level, chat_type, a
 * signed-byte token_timeout, content Octets and a local session id. Of the seven fields, only
 * content is a reference type, so it is the one member that Clone copies through Octets.Clone and
 * that unmarshal replaces with a returned Octets. The other fields are plain value copies.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   客户端在大喇叭发言时发送
	//   由客户端->网关
	public class MessagePostHugeSpeaker : Protocol
	{
		public const int PROTOCOL_TYPE = 155;

		public long	roleid;
		public int	speaker_type;
		public int	vip_level;
		public int	chat_type;
		public sbyte	token_timeout;
		public Octets	content;
		public int	localsid;

		public MessagePostHugeSpeaker() : base(155, 1024, 1)
		{
			roleid = 0L;
			speaker_type = 0;
			vip_level = 0;
			chat_type = 0;
			token_timeout = 0;
			content = new Octets();
			localsid = 0;
		}

		public override Object Clone()
		{
			MessagePostHugeSpeaker _v_ = new MessagePostHugeSpeaker();
			_v_.roleid = this.roleid;
			_v_.speaker_type = this.speaker_type;
			_v_.vip_level = this.vip_level;
			_v_.chat_type = this.chat_type;
			_v_.token_timeout = this.token_timeout;
			_v_.content = (Octets)this.content.Clone();
			_v_.localsid = this.localsid;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(speaker_type);
			os.marshal(vip_level);
			os.marshal(chat_type);
			// token_timeout sits between the int chat_type and the Octets content, and unmarshal
			// must read it with unmarshal_sbyte at that same position.
			os.marshal(token_timeout);
			os.marshal(content);
			os.marshal(localsid);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			speaker_type = os.unmarshal_int();
			vip_level = os.unmarshal_int();
			chat_type = os.unmarshal_int();
			token_timeout = os.unmarshal_sbyte();
			content = os.unmarshal_Octets();
			localsid = os.unmarshal_int();
			return os;
		}

	}
}
