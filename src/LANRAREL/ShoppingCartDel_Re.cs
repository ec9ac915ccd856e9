/*
 * Replies with an int return code, then the same flag and index fields as ShoppingCartDel.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class ShoppingCartDel_Re : Command
{
	public const int COMMAND_TYPE = 4024;
	
	public int retcode;
	public sbyte flag;
	public int index;

	public ShoppingCartDel_Re() : base(4024)
	{
		retcode = 0;
		flag = 0;
		index = 0;
	}

	public override object Clone()
	{
		ShoppingCartDel_Re g = new ShoppingCartDel_Re();
		g.retcode = retcode;
		g.flag = flag;
		g.index = index;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(retcode);
		os.marshal(flag);
		os.marshal(index);
		return os;
	}

	/// <summary>
	/// The read order retcode, flag, index mirrors marshal. Because an sbyte sits between two ints,
	/// the byte widths must match the writer exactly.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		retcode = os.unmarshal_int();
		flag = os.unmarshal_sbyte();
		index = os.unmarshal_int();
		return os;
	}
}
}
