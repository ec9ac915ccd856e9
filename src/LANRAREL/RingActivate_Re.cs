/*
 * Carries an int retcode and a 16-bit active_level under command type 3109. Both fields are
 * written and read in that order, so both sides agree on the layout.
 */
using System;
using LANRAREL.Common;
namespace LANRAREL {
public class RingActivate_Re : LANRAREL.Command {
	public const int COMMAND_TYPE = 3109;
	public int retcode;
	/// <summary>
	/// Int16, so it holds only -32768 to 32767, and unmarshal_short reads it back at that width.
	/// </summary>
	public System.Int16 active_level;
	public RingActivate_Re():base(3109) {
 		retcode = 0;
 		active_level = 0;
	}

	public override object Clone() {
		return new RingActivate_Re(){retcode = retcode, active_level = active_level};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(retcode);
		os.marshal(active_level);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		retcode = os.unmarshal_int();
		active_level = os.unmarshal_short();
		return os;
	}
}
}
