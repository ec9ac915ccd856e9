/*
 * Carries an int retcode then a 16-bit ring_level under command type 3107, the same layout as the
 * type 3109 reply but with a differently named second field.
 */
using System;
using LANRAREL.Common;
namespace LANRAREL {
public class RingUpgrade_Re : LANRAREL.Command {
	public const int COMMAND_TYPE = 3107;
	public int retcode;
	/// <summary>
	/// Int16 must stay paired with unmarshal_short, or the reader consumes a different width than
	/// the writer produced.
	/// </summary>
	public System.Int16 ring_level;
	public RingUpgrade_Re():base(3107) {
 		retcode = 0;
 		ring_level = 0;
	}

	public override object Clone() {
		return new RingUpgrade_Re(){retcode = retcode, ring_level = ring_level};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(retcode);
		os.marshal(ring_level);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		retcode = os.unmarshal_int();
		ring_level = os.unmarshal_short();
		return os;
	}
}
}
