/*
 * Defines a notification of five integers followed by a nested PVPPKUnitBrief called rival. The
 * constructor zeroes the integers and creates an empty rival. Clone takes rival's own Clone, and
 * marshal and unmarshal handle rival last.
 */
using LANRAREL.Rpcdata;
using LANRAREL.Common;

namespace LANRAREL
{
public class PVPPKNotify : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 4405;

	//@{ variables
	public int localsid;
	public int aeraid;
	public int musicid;
	public int mode;
	public int scene;
	public PVPPKUnitBrief rival;
	//@} variables

	public PVPPKNotify () 
		: base (4405, 1024, 1)
	{
		//@{ initialize
		localsid = 0;
		aeraid = 0;
		musicid = 0;
		mode = 0;
		scene = 0;
		rival = new PVPPKUnitBrief ();
		//@} initialize
	}

	public override object Clone ()
	{
		return new PVPPKNotify (){
			//@{ clone
			localsid = localsid,
			aeraid = aeraid,
			musicid = musicid,
			mode = mode,
			scene = scene,
			rival = (PVPPKUnitBrief)rival.Clone ()
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (localsid);
		os.marshal (aeraid);
		os.marshal (musicid);
		os.marshal (mode);
		os.marshal (scene);
		os.marshal (rival);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		localsid = os.unmarshal_int();
		aeraid = os.unmarshal_int();
		musicid = os.unmarshal_int();
		mode = os.unmarshal_int();
		scene = os.unmarshal_int();
		// rival is decoded into the existing object through os.unmarshal rather than replaced, so
		// it must not be null when this runs.
		os.unmarshal (rival);
		//@} unmarshal
		return os;
	}
};
};
