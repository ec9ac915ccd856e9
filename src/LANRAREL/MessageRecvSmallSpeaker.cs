/*
 * Defines protocol message 154, whose only content is a SpeakerMsg record. marshal and unmarshal
 * each pass that single record to the stream, and unmarshal fills the constructor's instance in
 * place.
 */
using System;
using LANRAREL.Common;
using LANRAREL.IO;

namespace LANRAREL
{
	//   聊天服务器向在线角色广播小喇叭
	//   由聊天服务器->网关
	public class MessageRecvSmallSpeaker : Protocol
	{
		public const int PROTOCOL_TYPE = 154;

		public Rpcdata.SpeakerMsg	message;

		public MessageRecvSmallSpeaker() : base(154, 1024, 1)
		{
			message = new Rpcdata.SpeakerMsg();
		}
		public override Object Clone() 
		{
		    MessageRecvSmallSpeaker _v_ = new MessageRecvSmallSpeaker();
		    _v_.message = (Rpcdata.SpeakerMsg)(this.message.Clone());
		    return _v_;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(message);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(message);
			return os;
		}

	}
}
