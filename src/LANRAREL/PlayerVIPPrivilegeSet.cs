/*
 * Request of type 2017 whose only payload is a vector of GVIPPrivilege settings. marshal passes it
 * whole to the stream, and unmarshal fills it in place.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class PlayerVIPPrivilegeSet : Command
{
	public const int COMMAND_TYPE = 2017;
	public RpcDataVector<GVIPPrivilege>	VIP_privilege_settings = new RpcDataVector<GVIPPrivilege>();

	public override object Clone()
	{	
		PlayerVIPPrivilegeSet _PlayerVIPPrivilegeSet = new PlayerVIPPrivilegeSet();
		_PlayerVIPPrivilegeSet.VIP_privilege_settings = (RpcDataVector<GVIPPrivilege>)this.VIP_privilege_settings.Clone();
		return _PlayerVIPPrivilegeSet;
	}

	public PlayerVIPPrivilegeSet() : base(2017)
	{
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.VIP_privilege_settings);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// Reads into the vector created at field initialization, so the field must not be set to
		// null before this call.
		os.unmarshal(this.VIP_privilege_settings);
		return os;
	}
}

}
