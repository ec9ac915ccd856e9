/*
 * Defines a reply with six integer fields and a vector of PVPRankRecord entries. The constructor
 * zeroes the integers and creates the vector empty. Clone copies the integers and takes the
 * vector's own Clone, and marshal and unmarshal keep the same order with the vector last.
 */
using LANRAREL.Rpcdata;
using LANRAREL.Common;

namespace LANRAREL
{
public class PVPGetRankTable_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 4413;

	//@{ variables
	public int localsid;
	public int retcode;
	public int hallid;
	public int aeraid;
	public int page;
	public int totalpage;
	public RpcDataVector<PVPRankRecord> ranks;
	//@} variables

	public PVPGetRankTable_Re () 
		: base (4413, 1024, 1)
	{
		//@{ initialize
		localsid = 0;
		retcode = 0;
		hallid = 0;
		aeraid = 0;
		page = 0;
		totalpage = 0;
		ranks = new RpcDataVector<PVPRankRecord> ();
		//@} initialize
	}

	public override object Clone ()
	{
		return new PVPGetRankTable_Re (){
			//@{ clone
			localsid = localsid,
			retcode = retcode,
			hallid = hallid,
			aeraid = aeraid,
			page = page,
			totalpage = totalpage,
			ranks = (RpcDataVector<PVPRankRecord>)ranks.Clone ()
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (localsid);
		os.marshal (retcode);
		os.marshal (hallid);
		os.marshal (aeraid);
		os.marshal (page);
		os.marshal (totalpage);
		os.marshal (ranks);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		localsid = os.unmarshal_int();
		retcode = os.unmarshal_int();
		hallid = os.unmarshal_int();
		aeraid = os.unmarshal_int();
		page = os.unmarshal_int();
		totalpage = os.unmarshal_int();
		// Unlike the integer fields, ranks is filled in place through os.unmarshal rather than
		// assigned, so it relies on the constructor having created the vector.
		os.unmarshal (ranks);
		//@} unmarshal
		return os;
	}
};
};
