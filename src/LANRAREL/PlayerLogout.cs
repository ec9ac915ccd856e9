/*
 * Defines a message of an integer retcode, a long roleid, an integer provider_link_id and an
 * unsigned localsid. The fields are zeroed on construction, copied by Clone, and encoded in that
 * order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PlayerLogout : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 69;

	//@{ variables
	public int retcode;
	public long roleid;
	public int provider_link_id;
	public uint localsid;
	//@} variables

	public PlayerLogout () 
		: base (69, 32, 101)
	{
		//@{ initialize
		retcode = 0;
		roleid = 0;
		provider_link_id = 0;
		localsid = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PlayerLogout (){
			//@{ clone
			retcode = retcode,
			roleid = roleid,
			provider_link_id = provider_link_id,
			localsid = localsid
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (retcode);
		os.marshal (roleid);
		os.marshal (provider_link_id);
		os.marshal (localsid);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		retcode = os.unmarshal_int();
		// roleid is a long and localsid a uint, so each read uses the matching typed call.
		// Swapping either would misalign the fields after it.
		roleid = os.unmarshal_long();
		provider_link_id = os.unmarshal_int();
		localsid = os.unmarshal_uint();
		//@} unmarshal
		return os;
	}
};
};
