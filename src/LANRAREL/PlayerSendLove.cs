/*
 * Defines a request of a long roleid, a signed one-byte flag and an integer localsid. The fields
 * are zeroed on construction, copied by Clone, and written and read in that order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PlayerSendLove : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 10014;

	//@{ variables
	public long roleid;
	public sbyte flag;
	public int localsid;
	//@} variables

	public PlayerSendLove () 
		: base (10014, 32, 1)
	{
		//@{ initialize
		roleid = 0;
		flag = 0;
		localsid = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PlayerSendLove (){
			//@{ clone
			roleid = roleid,
			flag = flag,
			localsid = localsid
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (roleid);
		os.marshal (flag);
		os.marshal (localsid);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		roleid = os.unmarshal_long();
		// flag is an sbyte and localsid a signed int here, so the reads use unmarshal_sbyte and
		// unmarshal_int.
		flag = os.unmarshal_sbyte();
		localsid = os.unmarshal_int();
		//@} unmarshal
		return os;
	}
};
};
