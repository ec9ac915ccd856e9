/*
 * Request of type 325 with the same field layout as AddFriend: roleid, dstroleid, dstname and
 * localsid. Marshal and unmarshal walk the fields in that order, and dstname is assigned from the
 * stream's Octets reader while the others are scalars.
 */
using System;

namespace LANRAREL
{
	//Served by Friends
	//Client->Friends
	public class AddToBlackList : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 325;
		public long roleid;
		public long dstroleid;
		public LANRAREL.Common.Octets dstname;
		public uint localsid;

		public AddToBlackList() : base(325, 128, 1)
		{
			roleid = 0L;
			dstroleid = 0L;
			dstname = new LANRAREL.Common.Octets();
			localsid = 0; 
		}

		public override System.Object Clone() 
		{
			AddToBlackList o = new AddToBlackList();
			o.roleid = roleid;
			o.dstroleid = dstroleid;
			// Copies dstname through its own Clone instead of sharing the reference with the
			// source message.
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
			dstname = os.unmarshal_Octets();
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
