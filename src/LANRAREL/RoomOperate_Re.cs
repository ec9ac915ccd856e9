/*
 * Carries retcode, the seven RoomOperate fields in the same order and a trailing int result under
 * command type 1008. Clone copies the values and stores argument3's Clone result.
 */
using LANRAREL.Common;
namespace LANRAREL {
public class RoomOperate_Re : LANRAREL.Command {
	public const int COMMAND_TYPE = 1008;
	public int retcode;
	public sbyte oper;
	public long argument1;
	public int argument2;
	public Octets argument3;
	public long argument4;
	public long argument5;
	public long argument6;
	/// <summary>
	/// Read last, after all six arguments, so it decodes correctly only if every earlier field,
	/// including argument3's Octets, was consumed at the right width.
	/// </summary>
	public int result;
	public RoomOperate_Re():base(1008) {
 		retcode = 0;
 		oper = 0;
 		argument1 = 0;
 		argument2 = 0;
 		argument3 = new Octets();
 		argument4 = 0;
 		argument5 = 0;
 		argument6 = 0;
 		result = 0;
	}

	public override object Clone() {
		return new RoomOperate_Re(){retcode = retcode, oper = oper, argument1 = argument1, argument2 = argument2, argument3 = (Octets)argument3.Clone(), argument4 = argument4, argument5 = argument5, argument6 = argument6, result = result};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(retcode);
		os.marshal(oper);
		os.marshal(argument1);
		os.marshal(argument2);
		os.marshal(argument3);
		os.marshal(argument4);
		os.marshal(argument5);
		os.marshal(argument6);
		os.marshal(result);
		return os;
	}

	/// <summary>
	/// The middle seven reads match RoomOperate.unmarshal line for line, so reordering one class
	/// without the other makes the request and reply layouts differ.
	/// </summary>
	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		retcode = os.unmarshal_int();
		oper = os.unmarshal_sbyte();
		argument1 = os.unmarshal_long();
		argument2 = os.unmarshal_int();
		argument3 = os.unmarshal_Octets();
		argument4 = os.unmarshal_long();
		argument5 = os.unmarshal_long();
		argument6 = os.unmarshal_long();
		result = os.unmarshal_int();
		return os;
	}
}
}
