/*
 * Defines a reply of four integers, localsid, retcode, oper and arg1. They are zeroed on
 * construction, copied by Clone, and written and read in that order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PVPOperation_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 4407;

	//@{ variables
	public int localsid;
	public int retcode;
	public int oper;
	public int arg1;
	//@} variables

	public PVPOperation_Re () 
		: base (4407, 256, 1)
	{
		//@{ initialize
		localsid = 0;
		retcode = 0;
		oper = 0;
		arg1 = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PVPOperation_Re (){
			//@{ clone
			localsid = localsid,
			retcode = retcode,
			oper = oper,
			arg1 = arg1
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (localsid);
		os.marshal (retcode);
		os.marshal (oper);
		os.marshal (arg1);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		localsid = os.unmarshal_int();
		// retcode is read second, straight after localsid, matching marshal. oper and arg1 follow
		// it, as in the request, but without a roleid.
		retcode = os.unmarshal_int();
		oper = os.unmarshal_int();
		arg1 = os.unmarshal_int();
		//@} unmarshal
		return os;
	}
};
};
