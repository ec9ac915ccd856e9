/*
 * Defines a four-field request whose constructor zeroes every field, whose Clone copies them, and
 * whose marshal and unmarshal write and read them in the same order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PVPGetAeraRoleInfo : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 4415;

	//@{ variables
	public int localsid;
	public long roleid;
	public int hallid;
	public int aeraid;
	//@} variables

	public PVPGetAeraRoleInfo () 
		: base (4415, 32, 1)
	{
		//@{ initialize
		localsid = 0;
		roleid = 0;
		hallid = 0;
		aeraid = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PVPGetAeraRoleInfo (){
			//@{ clone
			localsid = localsid,
			roleid = roleid,
			hallid = hallid,
			aeraid = aeraid
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (localsid);
		// roleid is a long, so marshal uses the long overload here, and unmarshal must read it
		// back with unmarshal_long at the same position.
		os.marshal (roleid);
		os.marshal (hallid);
		os.marshal (aeraid);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		localsid = os.unmarshal_int();
		roleid = os.unmarshal_long();
		hallid = os.unmarshal_int();
		aeraid = os.unmarshal_int();
		//@} unmarshal
		return os;
	}
};
};
