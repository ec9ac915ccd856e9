/*
 * Carries a long roleid, a 16-bit active_ring_level and a byte ring_status under command type
 * 3117, and marshal and unmarshal walk the three fields in the same order.
 */
using System;
using LANRAREL.Common;
namespace LANRAREL {
public class RingInfoUpdateNotify : LANRAREL.Command {
	public const int COMMAND_TYPE = 3117;
	public long roleid;
	public System.Int16 active_ring_level;
	/// <summary>
	/// An unsigned byte holding 0 to 255, unlike the sbyte fields in the Room commands, and
	/// unmarshal_byte reads it back.
	/// </summary>
	public byte ring_status;
	public RingInfoUpdateNotify():base(3117) {
 		roleid = 0;
 		active_ring_level = 0;
 		ring_status = 0;
	}

	public override object Clone() {
		return new RingInfoUpdateNotify(){roleid = roleid, active_ring_level = active_ring_level, ring_status = ring_status};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(roleid);
		os.marshal(active_ring_level);
		os.marshal(ring_status);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		roleid = os.unmarshal_long();
		active_ring_level = os.unmarshal_short();
		ring_status = os.unmarshal_byte();
		return os;
	}
}
}
