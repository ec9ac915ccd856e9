/*
 * Request of type 311 that names a target by dstroleid and dstname for roleid, tagged with
 * localsid. Marshal writes long, long, Octets, uint, and unmarshal reads the same sequence, so a
 * change to one side must be mirrored in the other.
 */
using System;

namespace LANRAREL
{
	//Served by Friends
	//Client->Friends
	public class AddFriend : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 311;
		public long roleid;
		public long dstroleid;
		public LANRAREL.Common.Octets dstname;
		public uint localsid;

		public AddFriend() : base(311, 128, 1)
		{
			roleid = 0L;
			dstroleid = 0L;
			dstname = new LANRAREL.Common.Octets();
			localsid = 0; 
		}

		public override System.Object Clone() 
		{
			AddFriend o = new AddFriend();
			o.roleid = roleid;
			o.dstroleid = dstroleid;
			o.dstname = (LANRAREL.Common.Octets)dstname.Clone();
			o.localsid = localsid;
			return o;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) 
		{
			os.marshal(roleid);
			os.marshal(dstroleid);
			os.marshal(dstname);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) 
		{
			roleid = os.unmarshal_long();
			dstroleid = os.unmarshal_long();
			// The name field is replaced by the Octets the stream returns rather than filled in
			// place, unlike nested records in other messages.
			dstname = os.unmarshal_Octets();
			localsid = os.unmarshal_uint();
			return os;
		}
		
	}
}
