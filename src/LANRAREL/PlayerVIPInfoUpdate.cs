/*
 * Message of type 2016 pairing a long roleid with a vector of GVIPPrivilege entries. marshal
 * writes roleid, then the vector. unmarshal reads roleid and then fills the existing vector.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class PlayerVIPInfoUpdate : Command
{
	public const int COMMAND_TYPE = 2016;
	public long	roleid;
	public RpcDataVector<GVIPPrivilege>	VIP_privilege_settings = new RpcDataVector<GVIPPrivilege>();

	public override object Clone()
	{	
		PlayerVIPInfoUpdate _PlayerVIPInfoUpdate = new PlayerVIPInfoUpdate();
		_PlayerVIPInfoUpdate.roleid = this.roleid;
		// Clones the vector so the copy does not hold the same vector reference as this message.
		_PlayerVIPInfoUpdate.VIP_privilege_settings = (RpcDataVector<GVIPPrivilege>)this.VIP_privilege_settings.Clone();
		return _PlayerVIPInfoUpdate;
	}

	public PlayerVIPInfoUpdate() : base(2016)
	{
		this.roleid = 0L;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.roleid);
		os.marshal(this.VIP_privilege_settings);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.roleid = os.unmarshal_long();
		os.unmarshal(this.VIP_privilege_settings);
		return os;
	}
}

}
