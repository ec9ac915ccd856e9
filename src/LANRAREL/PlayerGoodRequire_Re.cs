/*
 * Defines a reply of an integer retcode and an unsigned localsid. Both are zeroed on construction,
 * copied by Clone, and written and read in that order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PlayerGoodRequire_Re : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 190;

	//@{ variables
	public int retcode;
	public uint localsid;
	//@} variables

	public PlayerGoodRequire_Re () 
		: base (190, 64, 1)
	{
		//@{ initialize
		retcode = 0;
		localsid = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PlayerGoodRequire_Re (){
			//@{ clone
			retcode = retcode,
			localsid = localsid
			//@} clone
		};
	}
	
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (retcode);
		os.marshal (localsid);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		retcode = os.unmarshal_int();
		// localsid is unsigned here, so it is read with unmarshal_uint to match the uint overload
		// marshal used.
		localsid = os.unmarshal_uint();
		//@} unmarshal
		return os;
	}
};
};
