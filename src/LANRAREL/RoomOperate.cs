/*
 * Sends an sbyte oper and six arguments under command type 1007, typed in order as long, int,
 * Octets, long, long, long. The type 1008 reply repeats these seven fields between a leading
 * retcode and a trailing result.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomOperate : LANRAREL.Command {
	public const int COMMAND_TYPE = 1007;
	public sbyte oper;
	public long argument1;
	public int argument2;
	public Octets argument3;
	public long argument4;
	public long argument5;
	public long argument6;
	public RoomOperate():base(1007) {
 		oper = 0;
 		argument1 = 0;
 		argument2 = 0;
 		argument3 = new Octets();
 		argument4 = 0;
 		argument5 = 0;
 		argument6 = 0;
	}

	public override object Clone() {
		return new RoomOperate(){oper = oper, argument1 = argument1, argument2 = argument2, argument3 = (Octets)argument3.Clone(), argument4 = argument4, argument5 = argument5, argument6 = argument6};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(oper);
		os.marshal(argument1);
		os.marshal(argument2);
		os.marshal(argument3);
		os.marshal(argument4);
		os.marshal(argument5);
		os.marshal(argument6);
		return os;
	}

	/// <summary>
	/// Each read must match its marshal overload, because reading argument2 as a long instead of an
	/// int would read at a different width and misalign argument3 onward.
	/// </summary>
	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		oper = os.unmarshal_sbyte();
		argument1 = os.unmarshal_long();
		argument2 = os.unmarshal_int();
		argument3 = os.unmarshal_Octets();
		argument4 = os.unmarshal_long();
		argument5 = os.unmarshal_long();
		argument6 = os.unmarshal_long();
		return os;
	}
}
}
