/*
 * Wraps a nested chat message record followed by an int localsid. Clone copies the record through
 * its own Clone, and unmarshal decodes into the existing record in place.
 */
using LANRAREL.IO;
using LANRAREL.Common;
namespace LANRAREL
{
	/// <summary>
	/// 聊天消息--field
	/// </summary>
	public class ChatMessage : Protocol
	{
		public new const int PROTOCOL_TYPE = 146 /*0x92*/;
		public Rpcdata.ChatMsg message;
		public int localsid;
		public ChatMessage() : base(146 /*0x92*/, 1024, 1)
		{

			this.message = new Rpcdata.ChatMsg();
			this.localsid = 0;
		}

		///<summary>
		/// 自动生成 copy函数
		///</summary>
		public override object Clone()
		{
			return new ChatMessage()
			{
				message = (Rpcdata.ChatMsg)message.Clone(),
				localsid = localsid,

			};
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(message);
			os.marshal(localsid);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			// Reads into the object created in the constructor, so message must not be set to null
			// before unmarshal runs.
			os.unmarshal(this.message);
			this.localsid = os.unmarshal_int();
			return os;
		}

	}
}
