/*
 * Defines a message of a long roleid, an integer btype and an arg byte string. The constructor
 * zeroes or empties them, Clone takes arg's own Clone, and marshal and unmarshal share one order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PlayerBehaviorNotify : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 3302;

	//@{ variables
	public long roleid;
	public int btype;
	public Octets arg;
	//@} variables

	public PlayerBehaviorNotify () 
		: base (3302, 32, 1)
	{
		//@{ initialize
		roleid = 0;
		btype = 0;
		arg = new Octets ();
		//@} initialize
	}

	public override object Clone ()
	{
		return new PlayerBehaviorNotify (){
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
		os.marshal (arg);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		roleid = os.unmarshal_long();
		btype = os.unmarshal_int();
		// arg is read last and replaced with a new Octets from the stream.
		arg = os.unmarshal_Octets ();
		//@} unmarshal
		return os;
	}
};
};
