/*
 * Defines a request of localsid, roleid, oper and arg1. The constructor zeroes them, Clone copies
 * them, and marshal and unmarshal use the same order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PVPOperation : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 4406;

	//@{ variables
	public int localsid;
	public long roleid;
	//@} variables
	public int oper;
	public int arg1;

	public PVPOperation () 
		: base (4406, 256, 1)
	{
		//@{ initialize
		localsid = 0;
		roleid = 0;
		oper = 0;
		arg1 = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PVPOperation (){
			//@{ clone
			localsid = localsid,
			roleid = roleid,
			oper = oper,
			arg1 = arg1
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (localsid);
		os.marshal (roleid);
		os.marshal (oper);
		os.marshal (arg1);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		localsid = os.unmarshal_int();
		roleid = os.unmarshal_long();
		oper = os.unmarshal_int();
		arg1 = os.unmarshal_int();
		//@} unmarshal
		return os;
	}
};
};
