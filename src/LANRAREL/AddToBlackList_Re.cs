/*
 * Reply of type 326 carrying a retcode, a GBlackListMemberInfo record and localsid. The record is
 * created once in the constructor. Unmarshal fills it in place, while Clone takes the record's own
 * Clone result instead of sharing the reference.
 */
using System;

namespace LANRAREL
{
	//Served by Friends
	//Friends->C
	public class AddToBlackList_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 326;
		public int retcode;
		public LANRAREL.Rpcdata.GBlackListMemberInfo info;
		public uint localsid;

		public AddToBlackList_Re() : base(326, 128, 1)
		{
			retcode = 0;
			info = new LANRAREL.Rpcdata.GBlackListMemberInfo();
			localsid = 0; 
		}

		public override System.Object Clone() 
		{
			AddToBlackList_Re o = new AddToBlackList_Re();
			o.retcode = retcode;
			o.info = (LANRAREL.Rpcdata.GBlackListMemberInfo)info.Clone();
			o.localsid = localsid;
			return o;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) 
		{
			os.marshal(retcode);
			os.marshal(info);
			os.marshal(localsid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) 
		{
			// The read order retcode, info, localsid must match the marshal order exactly.
			retcode = os.unmarshal_int();
			os.unmarshal(info);
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
