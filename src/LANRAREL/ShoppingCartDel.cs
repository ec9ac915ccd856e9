/*
 * Carries a signed flag byte and an int index, written and read in that order.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class ShoppingCartDel : Command
{
	public const int COMMAND_TYPE = 4023;
	
	/// <summary>
	/// Marshalled as a single signed byte ahead of index; this class does not interpret its values.
	/// </summary>
	public sbyte flag;
	public int index;

	public ShoppingCartDel() : base(4023)
	{
		flag = 0;
		index = 0;
	}

	public override object Clone()
	{
		ShoppingCartDel g = new ShoppingCartDel();
		g.flag = flag;
		g.index = index;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(flag);
		os.marshal(index);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		flag = os.unmarshal_sbyte();
		index = os.unmarshal_int();
		return os;
	}
}
}
