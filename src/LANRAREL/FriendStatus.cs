/*
 * Reports whether roleid is online as protocol 320, carrying the flag as a single byte and
 * localsid as an unsigned int.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class FriendStatus : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 320;
		public long roleid;
		public byte online;
		public uint localsid;
		
		public FriendStatus() : base(320, 32, 1)
		{		
			roleid = 0L;
			online = 0;
			localsid = 0u;
		}
		
		public override object Clone()
		{
			return new FriendStatus(){roleid = roleid, online = online, localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(online);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			// Each read uses the typed call for the field's declared type, byte and then uint;
			// changing a field's type means changing its marshal overload and unmarshal call
			// together.
			online = os.unmarshal_byte();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
