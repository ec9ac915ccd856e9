/*
 * Defines a notification of four integers, localsid, hallid, aeraid and rank. They are zeroed on
 * construction, copied by Clone, and written and read by marshal and unmarshal in that order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PVPZBAeraFinalRewardNotify : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 4420;

	//@{ variables
	public int localsid;
	public int hallid;
	public int aeraid;
	public int rank;
	//@} variables

	public PVPZBAeraFinalRewardNotify () 
		: base (4420, 32, 1)
	{
		//@{ initialize
		localsid = 0;
		hallid = 0;
		aeraid = 0;
		rank = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PVPZBAeraFinalRewardNotify (){
			//@{ clone
			localsid = localsid,
			hallid = hallid,
			aeraid = aeraid,
			rank = rank
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (localsid);
		// The fields and order match PVPHallRankNotify with aeraid inserted after hallid, so one
		// message cannot be decoded as the other.
		os.marshal (hallid);
		os.marshal (aeraid);
		os.marshal (rank);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		localsid = os.unmarshal_int();
		hallid = os.unmarshal_int();
		aeraid = os.unmarshal_int();
		rank = os.unmarshal_int();
		//@} unmarshal
		return os;
	}
};
};
