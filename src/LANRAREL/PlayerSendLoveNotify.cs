/*
 * Defines a notification that adds a rolename byte string after roleid to the roleid, flag and
 * localsid fields of PlayerSendLove. Construction zeroes or empties the fields, Clone takes
 * rolename's own Clone, and encoding keeps one order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PlayerSendLoveNotify : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 10016;

	//@{ variables
	public long roleid;
	public Octets rolename;
	public sbyte flag;
	public int localsid;
	//@} variables

	public PlayerSendLoveNotify () 
		: base (10016, 128, 1)
	{
		//@{ initialize
		roleid = 0;
		rolename = new Octets ();
		flag = 0;
		localsid = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PlayerSendLoveNotify (){
			//@{ clone
			roleid = roleid,
			rolename = (Octets)rolename.Clone (),
			flag = flag,
			localsid = localsid
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (roleid);
		os.marshal (rolename);
		os.marshal (flag);
		os.marshal (localsid);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		roleid = os.unmarshal_long();
		// rolename is read between roleid and flag and replaced with a new Octets, matching where
		// marshal wrote it.
		rolename = os.unmarshal_Octets ();
		flag = os.unmarshal_sbyte();
		localsid = os.unmarshal_int();
		//@} unmarshal
		return os;
	}
};
};
