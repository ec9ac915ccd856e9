/*
 * Defines a request of a long roleid, a server_fill_data byte string and an unsigned localsid. The
 * constructor zeroes or empties them, Clone takes server_fill_data's own Clone, and marshal and
 * unmarshal share one order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PlayerTokenGet : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 10006;

	//@{ variables
	public long roleid;
	public Octets server_fill_data;
	public uint localsid;
	//@} variables

	public PlayerTokenGet () 
		: base (10006, 512, 0)
	{
		//@{ initialize
		roleid = 0;
		server_fill_data = new Octets ();
		localsid = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PlayerTokenGet (){
			//@{ clone
			roleid = roleid,
			server_fill_data = (Octets)server_fill_data.Clone (),
			localsid = localsid
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (roleid);
		os.marshal (server_fill_data);
		os.marshal (localsid);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		roleid = os.unmarshal_long();
		// server_fill_data is replaced by a new Octets read from the stream, and localsid follows
		// as a uint.
		server_fill_data = os.unmarshal_Octets ();
		localsid = os.unmarshal_uint();
		//@} unmarshal
		return os;
	}
};
};
