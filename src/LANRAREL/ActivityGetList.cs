/*
 * Network request of type 8716 holding localsid and roleid. Marshal writes an int and then a long,
 * and unmarshal must read them back in exactly that order for the bytes to line up.
 */
using System;

namespace LANRAREL
{
	//Served by ActivityManager 
	//Client->ActivityManager
	public class ActivityGetList : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8716;
		public int localsid;
		public long roleid;

		/// <summary>
		/// Passes the same number as PROTOCOL_TYPE to the base; both fields start at zero, so a
		/// fresh message marshals as all zeros.
		/// </summary>
		public ActivityGetList() : base(8716, 32, 1)
		{
			localsid = 0;
			roleid = 0L;
		}

		public override System.Object Clone() 
		{
			ActivityGetList o = new ActivityGetList();
			o.localsid = localsid;
			o.roleid = roleid;
			return o;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) 
		{
			os.marshal(localsid);
			os.marshal(roleid);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) 
		{
			localsid = os.unmarshal_int();
			roleid = os.unmarshal_long();
			return os;
		}
	}
}
