/*
 * Defines a reply of an integer retcode, a long roleid, a token byte string and an unsigned
 * localsid. Construction zeroes or empties them, Clone takes token's own Clone, and encoding keeps
 * that order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PlayerTokenGet_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 10007;

	//@{ variables
	public int retcode;
	public long roleid;
	public Octets token;
	public uint localsid;
	//@} variables

	public PlayerTokenGet_Re () 
		: base (10007, 1024, 0)
	{
		//@{ initialize
		retcode = 0;
		roleid = 0;
		token = new Octets ();
		localsid = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PlayerTokenGet_Re (){
			//@{ clone
			retcode = retcode,
			roleid = roleid,
			token = (Octets)token.Clone (),
			localsid = localsid
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (retcode);
		os.marshal (roleid);
		os.marshal (token);
		os.marshal (localsid);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		retcode = os.unmarshal_int();
		roleid = os.unmarshal_long();
		// token comes back as a new Octets from the stream, between roleid and localsid, in the
		// place where marshal wrote it.
		token = os.unmarshal_Octets ();
		localsid = os.unmarshal_uint();
		//@} unmarshal
		return os;
	}
};
};
