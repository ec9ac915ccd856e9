/*
 * Pairs two role ids with a vector of CommemorationDay entries and serialises them as roleid1,
 * roleid2, then days. Clone copies the vector through its own Clone. unmarshal hands the existing
 * days vector to the stream instead of replacing it, so days must not be null.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
	public class SpouseCommemoration : MarshalData
	{
		public long roleid1;
		public long roleid2;
		public RpcDataVector<CommemorationDay> days;

		public SpouseCommemoration()
		{
			roleid1 = 0;
			roleid2 = 0;
			days = new RpcDataVector<CommemorationDay>();
		}

		public override Object Clone()
		{
			SpouseCommemoration o = new SpouseCommemoration();
			o.roleid1 = roleid1;
			o.roleid2 = roleid2;
			o.days = (RpcDataVector<CommemorationDay>)days.Clone();
			return o;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid1);
			os.marshal(roleid2);
			os.marshal(days);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid1 = os.unmarshal_long();
			roleid2 = os.unmarshal_long();
			os.unmarshal(days);
			return os;
		}
	}
}
