/*
 * Defines a notification of hallid, aeraid, opentime and closetime. All four are integers that the
 * constructor zeroes, Clone copies, and marshal and unmarshal handle in that order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PVPZBAeraOpenNotify : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 4421;

	//@{ variables
	public int hallid;
	public int aeraid;
	public int opentime;
	public int closetime;
	//@} variables

	public PVPZBAeraOpenNotify () 
		: base (4421, 64, 1)
	{
		//@{ initialize
		hallid = 0;
		aeraid = 0;
		opentime = 0;
		closetime = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PVPZBAeraOpenNotify (){
			//@{ clone
			hallid = hallid,
			aeraid = aeraid,
			opentime = opentime,
			closetime = closetime
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (hallid);
		os.marshal (aeraid);
		os.marshal (opentime);
		os.marshal (closetime);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		hallid = os.unmarshal_int();
		aeraid = os.unmarshal_int();
		// opentime and closetime are plain int values read in the order written. Nothing here
		// checks that closetime comes after opentime.
		opentime = os.unmarshal_int();
		closetime = os.unmarshal_int();
		//@} unmarshal
		return os;
	}
};
};
