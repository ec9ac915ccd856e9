/*
 * Reply of type 2018 with an int retcode, a long roleid and a vector of GVIPPrivilege settings.
 * marshal writes them in that order and unmarshal reads them back in the same order. Clone copies
 * the scalars and clones the vector.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class PlayerVIPPrivilegeSet_Re : Command
{
	public const int COMMAND_TYPE = 2018;
	public int	retcode;
	public long	roleid;
	public RpcDataVector<GVIPPrivilege>	VIP_privilege_settings = new RpcDataVector<GVIPPrivilege>();

	public override object Clone()
	{	
		PlayerVIPPrivilegeSet_Re _PlayerVIPPrivilegeSet_Re = new PlayerVIPPrivilegeSet_Re();
		_PlayerVIPPrivilegeSet_Re.retcode = this.retcode;
		_PlayerVIPPrivilegeSet_Re.roleid = this.roleid;
		_PlayerVIPPrivilegeSet_Re.VIP_privilege_settings = (RpcDataVector<GVIPPrivilege>)this.VIP_privilege_settings.Clone();
		return _PlayerVIPPrivilegeSet_Re;
	}

	public PlayerVIPPrivilegeSet_Re() : base(2018)
	{
		this.retcode = 0;
		this.roleid = 0L;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.retcode);
		os.marshal(this.roleid);
		os.marshal(this.VIP_privilege_settings);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.retcode = os.unmarshal_int();
		// roleid is a long here, unlike the int retcode before it, so the read widths must follow
		// the declared types exactly.
		this.roleid = os.unmarshal_long();
		os.unmarshal(this.VIP_privilege_settings);
		return os;
	}
}

}
