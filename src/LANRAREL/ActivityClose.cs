/*
 * Carries one int id as a network message of type 8712: marshal writes id, unmarshal reads it back
 * from the same position, and Clone copies it into a new instance.
 */
using System;

namespace LANRAREL
{
	// S -> D
	public class ActivityClose : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8712;
		public int id;

		public ActivityClose() : base(8712, 32, 1)
		{
			id = 0;
		}

		public override System.Object Clone() 
		{
			ActivityClose o = new ActivityClose();
			o.id = id;
			return o;
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) 
		{
			os.marshal(id);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) 
		{
			id = os.unmarshal_int();
			return os;
		}
	}
}
