/*
 * Defines a message with a single byte flag, which is zeroed on construction, copied by Clone, and
 * written and read through the byte overloads.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class PasswdOutdate : LANRAREL.IO.Protocol
{
	public const int PROTOCOL_TYPE = 554;

	//@{ variables
	public byte flag;
	//@} variables

	public PasswdOutdate () 
		: base (554, 4, 101)
	{
		//@{ initialize
		flag = 0;
		//@} initialize
	}

	public override object Clone ()
	{
		return new PasswdOutdate (){
			//@{ clone
			flag = flag
			//@} clone
		};
	}
	
	/// <summary>
	/// marshal returns the same stream it received, so callers can chain further writes.
	/// </summary>
	public override OctetsStream marshal (OctetsStream os)
	{
		//@{ marshal
		os.marshal (flag);
		//@} marshal
		return os;
	}
	
	public override OctetsStream unmarshal (OctetsStream os)
	{
		//@{ unmarshal
		flag = os.unmarshal_byte();
		//@} unmarshal
		return os;
	}
};
};
