/*
 * Defines a three-integer notification of localsid, hallid and rank. The fields are zeroed on
 * construction, copied by Clone, and written and read in that order by marshal and unmarshal.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PVPHallRankNotify : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 4414;

	//@{ variables
	public int localsid;
	public int hallid;
	public int rank;
	//@} variables

	public PVPHallRankNotify () 
		: base (4414, 32, 1)
	{
		//@{ initialize
		localsid = 0;
		hallid = 0;
		rank = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PVPHallRankNotify (){
			//@{ clone
			localsid = localsid,
			hallid = hallid,
			rank = rank
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (localsid);
		os.marshal (hallid);
		// Any new field must go at the same position in both marshal and unmarshal, and also into
		// Clone, or decoding shifts.
		os.marshal (rank);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		localsid = os.unmarshal_int();
		hallid = os.unmarshal_int();
		rank = os.unmarshal_int();
		//@} unmarshal
		return os;
	}
};
};
