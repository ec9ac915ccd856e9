/*
 * Returns roleid, a vector of Rpcdata.GDanceTogetherRoleInfo and localsid as protocol 350. The
 * vector sits between the two scalars on the wire.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GetDanceTogetherRoles_Re : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 350;
		public long roleid;
		public RpcDataVector<Rpcdata.GDanceTogetherRoleInfo> dance_togehers;
		public int localsid;
		
		public GetDanceTogetherRoles_Re() : base(350, 102400, 1)
		{		
			roleid = 0L;
			dance_togehers = new RpcDataVector<Rpcdata.GDanceTogetherRoleInfo>();
			localsid = 0;
		}
		
		public override object Clone()
		{
			return new GetDanceTogetherRoles_Re(){roleid = roleid, dance_togehers = (RpcDataVector<Rpcdata.GDanceTogetherRoleInfo>)dance_togehers.Clone(), localsid = localsid};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(dance_togehers);
			os.marshal(localsid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			// The vector is read in place between the two scalar reads, matching its middle
			// position in marshal; moving it in only one method would shift localsid.
			os.unmarshal(dance_togehers);
			localsid = os.unmarshal_int();
			return os;
		}
	}
}
