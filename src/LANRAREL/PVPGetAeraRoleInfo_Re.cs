/*
 * Defines a reply that carries the localsid, roleid, hallid and aeraid fields of
 * PVPGetAeraRoleInfo, plus a retcode and seven more integer values. The constructor zeroes all
 * twelve fields and Clone copies each one. marshal and unmarshal walk the same sequence, so the
 * reply decodes field by field.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PVPGetAeraRoleInfo_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 4416;

	//@{ variables
	public int localsid;
	public int retcode;
	public long roleid;
	public int hallid;
	public int aeraid;
	public int level;
	public int victory_num;
	public int loss_num;
	public int goal;
	public int quinella;
	public int rank;
	public int pkweight;
	//@} variables

	public PVPGetAeraRoleInfo_Re () 
		: base (4416, 256, 1)
	{
		//@{ initialize
		localsid = 0;
		retcode = 0;
		roleid = 0;
		hallid = 0;
		aeraid = 0;
		level = 0;
		victory_num = 0;
		loss_num = 0;
		goal = 0;
		quinella = 0;
		rank = 0;
		pkweight = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PVPGetAeraRoleInfo_Re (){
			//@{ clone
			localsid = localsid,
			retcode = retcode,
			roleid = roleid,
			hallid = hallid,
			aeraid = aeraid,
			level = level,
			victory_num = victory_num,
			loss_num = loss_num,
			goal = goal,
			quinella = quinella,
			rank = rank,
			pkweight = pkweight
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (localsid);
		os.marshal (retcode);
		// The reply puts retcode before roleid, which the request does not have. Copying the field
		// order from PVPGetAeraRoleInfo would shift every later value.
		os.marshal (roleid);
		os.marshal (hallid);
		os.marshal (aeraid);
		os.marshal (level);
		os.marshal (victory_num);
		os.marshal (loss_num);
		os.marshal (goal);
		os.marshal (quinella);
		os.marshal (rank);
		os.marshal (pkweight);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		localsid = os.unmarshal_int();
		retcode = os.unmarshal_int();
		// roleid is the only long here. It must be read with unmarshal_long at this position, or
		// every later field would be read from the wrong place.
		roleid = os.unmarshal_long();
		hallid = os.unmarshal_int();
		aeraid = os.unmarshal_int();
		level = os.unmarshal_int();
		victory_num = os.unmarshal_int();
		loss_num = os.unmarshal_int();
		goal = os.unmarshal_int();
		quinella = os.unmarshal_int();
		rank = os.unmarshal_int();
		pkweight = os.unmarshal_int();
		//@} unmarshal
		return os;
	}
};
};
