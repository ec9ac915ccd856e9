/*
 * Sends command type 3110 with no payload: marshal and unmarshal leave the stream untouched, and
 * Clone just makes a fresh instance.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RingKeep : LANRAREL.Command {
	public const int COMMAND_TYPE = 3110;
	public RingKeep():base(3110) {
	}

	public override object Clone() {
		RingKeep g = new RingKeep();
		return g;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		return os;
	}
}
}
