/*
 * Serves as a network protocol message, not a plain data record. It carries a long role id, two
 * vectors of faction apply and invite records, and a uint localsid. marshal writes the fields in
 * that order and unmarshal fills the two vectors in place between the role id and localsid. Clone
 * copies the scalars and takes each vector through its Clone.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
/** @class RoleFactionEx_Re
 */
public class RoleFactionEx_Re : LANRAREL.IO.Protocol
{
	/// <summary>
	/// The same value, 4230, is passed as the first base-constructor argument below.
	/// </summary>
	public const int PROTOCOL_TYPE = 4230;
	public long roleid;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleFactionApply> apply_factions;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleFactionInvite> invite_factions;
	public uint localsid;
	/// <summary>
	/// The first argument repeats PROTOCOL_TYPE. The other two are passed to the Protocol base
	/// unchanged.
	/// </summary>
	public RoleFactionEx_Re() : base(4230, 204800, 1)
	{
		this.roleid = 0L;
		this.apply_factions = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleFactionApply>();
		this.invite_factions = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleFactionInvite>();
		this.localsid = 0;
	}

	public override object Clone()
	{
		RoleFactionEx_Re instance = new RoleFactionEx_Re();
		instance.roleid = this.roleid;
		instance.apply_factions = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleFactionApply>)(this.apply_factions.Clone());
		instance.invite_factions = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleFactionInvite>)(this.invite_factions.Clone());
		instance.localsid = this.localsid;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.roleid);
		os.marshal(this.apply_factions);
		os.marshal(this.invite_factions);
		os.marshal(this.localsid);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.roleid = os.unmarshal_long();
		// apply_factions must be read before invite_factions, matching marshal. Both vectors are
		// filled in place, so the constructor's instances must be present.
		os.unmarshal(this.apply_factions);
		os.unmarshal(this.invite_factions);
		this.localsid = os.unmarshal_uint();
		return os;
	}
}
}
