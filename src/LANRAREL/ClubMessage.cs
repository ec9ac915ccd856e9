/*
 * Carries one ClubMsg record and an int localsid as protocol type 153; message is marshalled first
 * and localsid second, and unmarshal reads them back in that order.
 */
using LANRAREL.IO;
using LANRAREL.Rpcdata;
using LANRAREL.Common;

namespace LANRAREL
{
	///<summary>
	///ClubMessage
	///</summary>
	///<para>
	///协议id:153。序列化大小$sizeof()。
	///属性:message=$!{message}
	///属性:localsid=$!{localsid}
	///</para>
	public class ClubMessage : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 153;
		
		//data
		///<mdF for="消息">ClubMsg</mdF>
		public LANRAREL.Rpcdata.ClubMsg message;
		public int localsid;

		public ClubMessage() : base(153, 1024, 1)
		{

			message = new LANRAREL.Rpcdata.ClubMsg();
			localsid = 0;
		}

		public override object Clone ()
		{
			return new ClubMessage()
			{

				message = (LANRAREL.Rpcdata.ClubMsg)message.Clone(), 
				localsid = localsid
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
			
			os.unmarshal(message);
			// localsid is an int, so it is assigned from unmarshal_int instead of being filled in
			// place like message.
			this.localsid = os.unmarshal_int();

			return os;
		}
	}
}
