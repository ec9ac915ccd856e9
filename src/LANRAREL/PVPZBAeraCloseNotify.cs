/*
 * Defines a notification of hallid, aeraid, nextopentime, a long champion, a championname byte
 * string and a one-byte championgender. The constructor zeroes or empties these fields, and Clone
 * takes championname's own Clone. marshal and unmarshal share one order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PVPZBAeraCloseNotify : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 4422;

	//@{ variables
	public int hallid;
	public int aeraid;
	public int nextopentime;
	public long champion;
	public Octets championname;
	public byte championgender;
	//@} variables

	public PVPZBAeraCloseNotify () 
		: base (4422, 64, 1)
	{
		//@{ initialize
		hallid = 0;
		aeraid = 0;
		nextopentime = 0;
		champion = 0;
		championname = new Octets ();
		championgender = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PVPZBAeraCloseNotify (){
			//@{ clone
			hallid = hallid,
			aeraid = aeraid,
			nextopentime = nextopentime,
			champion = champion,
			championname = (Octets)championname.Clone (),
			championgender = championgender
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (hallid);
		os.marshal (aeraid);
		os.marshal (nextopentime);
		os.marshal (champion);
		os.marshal (championname);
		os.marshal (championgender);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		hallid = os.unmarshal_int();
		aeraid = os.unmarshal_int();
		nextopentime = os.unmarshal_int();
		champion = os.unmarshal_long();
		// championname is replaced by a new Octets from unmarshal_Octets, unlike vector fields,
		// which are filled in place. championgender is then read with unmarshal_byte to match its
		// unsigned byte type.
		championname = os.unmarshal_Octets ();
		championgender = os.unmarshal_byte();
		//@} unmarshal
		return os;
	}
};
};
