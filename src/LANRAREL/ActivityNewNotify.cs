/*
 * Message of type 8701 with no payload. Marshal and unmarshal leave the stream untouched, so only
 * the type identifies it, and Clone just builds a new empty instance.
 */
using System;

namespace LANRAREL
{
	// D -> C
	public class ActivityNewNotify : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8701;

		public ActivityNewNotify() : base(8701, 200, 1)
		{
		}

		public override System.Object Clone() 
		{
			ActivityNewNotify o = new ActivityNewNotify();
			return o;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) 
		{
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) 
		{
			return os;
		}
	}
}
