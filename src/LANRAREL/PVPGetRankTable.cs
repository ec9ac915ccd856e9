/*
 * Defines a four-integer request carrying hallid, aeraid, page and localsid. The constructor
 * zeroes them, Clone copies them, and marshal and unmarshal use one fixed order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PVPGetRankTable : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 4412;

	//@{ variables
	public int hallid;
	public int aeraid;
	public int page;
	public int localsid;
	//@} variables

	public PVPGetRankTable () 
		: base (4412, 32, 1)
	{
		//@{ initialize
		hallid = 0;
		aeraid = 0;
		page = 0;
		localsid = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PVPGetRankTable (){
			//@{ clone
			hallid = hallid,
			aeraid = aeraid,
			page = page,
			localsid = localsid
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (hallid);
		os.marshal (aeraid);
		os.marshal (page);
		// localsid goes last here, not first as in the other PVP messages that carry it, and
		// unmarshal reads it last to match.
		os.marshal (localsid);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		hallid = os.unmarshal_int();
		aeraid = os.unmarshal_int();
		page = os.unmarshal_int();
		localsid = os.unmarshal_int();
		//@} unmarshal
		return os;
	}
};
};
