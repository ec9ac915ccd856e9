/*
 * Carries only an int retcode under command type 3111, so a retcode marshalled as 5 unmarshals
 * back as 5 because both methods touch this one field.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RingKeep_Re : LANRAREL.Command {
	public const int COMMAND_TYPE = 3111;
	public int retcode;
	public RingKeep_Re():base(3111) {
 		retcode = 0;
	}

	public override object Clone() {
		return new RingKeep_Re(){retcode = retcode};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(retcode);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		retcode = os.unmarshal_int();
		return os;
	}
}
}
