/*
 * Defines a reply of integer localsid and retcode and a receiver byte string. The fields are
 * zeroed or empty on construction, copied by Clone, and written and read in that order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PostMail_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 1204;

	//@{ variables
	public int localsid;
	public int retcode;
	public Octets receiver;
	//@} variables

	public PostMail_Re () 
		: base (1204, 32, 1)
	{
		//@{ initialize
		localsid = 0;
		retcode = 0;
		receiver = new Octets ();
		//@} initialize
	}

	public override object Clone ()
	{
		return new PostMail_Re (){
			//@{ clone
			localsid = localsid,
			retcode = retcode,
			receiver = (Octets)receiver.Clone ()
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (localsid);
		os.marshal (retcode);
		os.marshal (receiver);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		localsid = os.unmarshal_int();
		retcode = os.unmarshal_int();
		// receiver is read last and replaced with a new Octets, after the two integers have been
		// read in marshal's order.
		receiver = os.unmarshal_Octets ();
		//@} unmarshal
		return os;
	}
};
};
