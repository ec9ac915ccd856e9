/*
 * Defines protocol message 156, a reply of four ints: local session id, return code, speaker_type
 * and delay. Every field is a value type, so Clone is a field-by-field copy. A new field must be
 * added to the constructor, Clone, marshal and unmarshal alike.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   投递大喇叭消息结果
	//   由聊天服务器->网关
	public class MessagePostHugeSpeaker_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 156;
		public int	localsid;
		public int	retcode;
		public int	speaker_type;
		public int	delay;

		public MessagePostHugeSpeaker_Re() : base(156, 32, 1)
		{
			localsid = 0;
			retcode = 0;
			speaker_type = 0;
			delay = 0;
		}

		public override Object Clone()
		{
			MessagePostHugeSpeaker_Re _v_ = new MessagePostHugeSpeaker_Re();
			_v_.localsid = this.localsid;
			_v_.retcode = this.retcode;
			_v_.speaker_type = this.speaker_type;
			_v_.delay = this.delay;
			return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(retcode);
			os.marshal(speaker_type);
			os.marshal(delay);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			localsid = os.unmarshal_int();
			retcode = os.unmarshal_int();
			speaker_type = os.unmarshal_int();
			delay = os.unmarshal_int();
			return os;
		}

	}
}
