/*
 * Defines a notification of a long roleid, a name byte string, a one-byte gender and an integer
 * quinella. The fields are created zeroed or empty, copied by Clone, and encoded in one order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PVPZBQuinellaNotify : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 4419;

	//@{ variables
	public long roleid;
	public Octets name;
	public byte gender;
	public int quinella;
	//@} variables

	public PVPZBQuinellaNotify () 
		: base (4419, 32, 1)
	{
		//@{ initialize
		roleid = 0;
		name = new Octets ();
		gender = 0;
		quinella = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PVPZBQuinellaNotify (){
			//@{ clone
			roleid = roleid,
			name = (Octets)name.Clone (),
			gender = gender,
			quinella = quinella
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (roleid);
		os.marshal (name);
		os.marshal (gender);
		os.marshal (quinella);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		roleid = os.unmarshal_long();
		// name gets a fresh Octets from the stream. gender is read with unmarshal_byte to match
		// its byte type and the overload marshal used.
		name = os.unmarshal_Octets ();
		gender = os.unmarshal_byte();
		quinella = os.unmarshal_int();
		//@} unmarshal
		return os;
	}
};
};
