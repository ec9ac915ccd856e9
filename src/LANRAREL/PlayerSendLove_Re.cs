/*
 * Defines a reply of an integer retcode, a signed one-byte flag and an integer localsid. The
 * fields are zeroed on construction, copied by Clone, and written and read in that order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PlayerSendLove_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 10015;

	//@{ variables
	public int retcode;
	public sbyte flag;
	public int localsid;
	//@} variables

	public PlayerSendLove_Re () 
		: base (10015, 32, 1)
	{
		//@{ initialize
		retcode = 0;
		flag = 0;
		localsid = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PlayerSendLove_Re (){
			//@{ clone
			retcode = retcode,
			flag = flag,
			localsid = localsid
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (retcode);
		os.marshal (flag);
		// localsid goes last, after flag, the same position it has in PlayerSendLove.
		os.marshal (localsid);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		retcode = os.unmarshal_int();
		flag = os.unmarshal_sbyte();
		localsid = os.unmarshal_int();
		//@} unmarshal
		return os;
	}
};
};
