/*
 * A command of type 3106 with no payload, identified only by the type number passed to the base
 * constructor, since marshal and unmarshal return the stream unchanged.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RingUpgrade : LANRAREL.Command {
	public const int COMMAND_TYPE = 3106;
	public RingUpgrade():base(3106) {
	}

	public override object Clone() {
		RingUpgrade g = new RingUpgrade();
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
