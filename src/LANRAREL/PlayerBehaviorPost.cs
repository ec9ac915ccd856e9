/*
 * Defines a message with the same three fields and order as PlayerBehaviorNotify (roleid, btype
 * and arg) under its own type number 3301. Construction, Clone and encoding work the same way.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PlayerBehaviorPost : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 3301;

	//@{ variables
	public long roleid;
	public int btype;
	public Octets arg;
	//@} variables

	public PlayerBehaviorPost () 
		: base (3301, 32, 1)
	{
		//@{ initialize
		roleid = 0;
		btype = 0;
		arg = new Octets ();
		//@} initialize
	}

	public override object Clone ()
	{
		return new PlayerBehaviorPost (){
			//@{ clone
			roleid = roleid,
			btype = btype,
			arg = (Octets)arg.Clone ()
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (roleid);
		os.marshal (btype);
		// btype sits between roleid and arg on both the write side and the read side, so the two
		// calls must change together.
		os.marshal (arg);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		roleid = os.unmarshal_long();
		btype = os.unmarshal_int();
		arg = os.unmarshal_Octets ();
		//@} unmarshal
		return os;
	}
};
};
