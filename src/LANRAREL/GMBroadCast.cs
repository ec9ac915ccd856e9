/*
 * Carries a broadcast message from gmroleid as protocol 1501, with the message held as raw Octets
 * between the role id and server_id.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GMBroadCast : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 1501;
		public long gmroleid;
		public Octets message;
		public int server_id;
		
		public GMBroadCast() : base(1501, 1024, 1)
		{		
			gmroleid = 0L;
			message = new Octets();
			server_id = 0;
		}
		
		public override object Clone()
		{
			// message goes through Octets.Clone instead of plain assignment, which would leave
			// both instances pointing at one Octets object.
			return new GMBroadCast(){gmroleid = gmroleid, message = (Octets)message.Clone(), server_id = server_id};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(gmroleid);
			os.marshal(message);
			os.marshal(server_id);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			gmroleid = os.unmarshal_long();
			message = os.unmarshal_Octets();
			server_id = os.unmarshal_int();
			return os;
		}
	}
}
