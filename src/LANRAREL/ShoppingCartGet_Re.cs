/*
 * Carries a vector of ShoppingDetail records with no return code ahead of it, unlike the add
 * reply.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class ShoppingCartGet_Re : Command
{
	public const int COMMAND_TYPE = 4026;
		
	public RpcDataVector<Rpcdata.ShoppingDetail> items;

	public ShoppingCartGet_Re() : base(4026)
	{
		items = new RpcDataVector<Rpcdata.ShoppingDetail>();
	}

	public override object Clone()
	{
		ShoppingCartGet_Re g = new ShoppingCartGet_Re();
		g.items = (RpcDataVector<Rpcdata.ShoppingDetail>)items.Clone();
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(items);
		return os;
	}

	/// <summary>
	/// Fills the items instance allocated in the constructor instead of replacing it, so the vector
	/// type controls how entries are read.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(items);
		return os;
	}
}
}
