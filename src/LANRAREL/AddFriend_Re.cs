/*
 * Reply of type 312 carrying a retcode, a GFriendInfo record and localsid, written and read in
 * that order. Clone copies the scalars and takes info's own Clone result.
 */
using System;

namespace LANRAREL
{
	//Served by Friends
	//Friends->C
	public class AddFriend_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 312;
		public int retcode;
		public LANRAREL.Rpcdata.GFriendInfo info;
		public uint localsid;

		public AddFriend_Re() : base(312, 1024, 1)
		{
			retcode = 0;
			info = new LANRAREL.Rpcdata.GFriendInfo();
			localsid = 0; 
		}

		public override System.Object Clone() 
		{
			AddFriend_Re o = new AddFriend_Re();
			o.retcode = retcode;
			o.info = (LANRAREL.Rpcdata.GFriendInfo)info.Clone();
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
			retcode = os.unmarshal_int();
			// info is filled in place, reusing the object made in the constructor, while the two
			// scalars are assigned from the stream.
			os.unmarshal(info);
			localsid = os.unmarshal_uint();
			return os;
		}
	}
}
