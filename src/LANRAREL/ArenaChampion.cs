/*
 * Pairs an int arena id with a long role id and a role name held as raw Octets. marshal writes
 * them in that order and unmarshal reads them back in that order. Clone copies the ids and takes
 * the name from Octets.Clone.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class ArenaChampion
 */
public class ArenaChampion : LANRAREL.Common.MarshalData
{
	public int arenaid;
	public long roleid;
	public LANRAREL.Common.Octets rolename;
	public ArenaChampion()
	{
		this.arenaid = 0;
		this.roleid = 0L;
		this.rolename = new LANRAREL.Common.Octets();
	}

	public override object Clone()
	{
		ArenaChampion instance = new ArenaChampion();
		instance.arenaid = this.arenaid;
		instance.roleid = this.roleid;
		instance.rolename = (LANRAREL.Common.Octets)(this.rolename.Clone());
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.arenaid);
		os.marshal(this.roleid);
		os.marshal(this.rolename);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.arenaid = os.unmarshal_int();
		this.roleid = os.unmarshal_long();
		// The name field is replaced by the Octets that unmarshal_Octets returns, rather than
		// being filled in place.
		this.rolename = os.unmarshal_Octets();
		return os;
	}
}
}
}
