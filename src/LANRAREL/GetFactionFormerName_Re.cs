/*
 * Reply message holding the former names of a faction, tagged with faction_id, roleid and
 * localsid. marshal writes localsid, faction_id, roleid and then the name vector, and unmarshal
 * reads them back in that same order, so the two methods must change together when a field is
 * added or moved.
 */
namespace LANRAREL
{
	/// <summary>
	/// 一个家族改名之前的名字
	/// </summary>
	public class GetFactionFormerName_Re : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 4296;

		public int localsid;
		public long faction_id;
		public long roleid;
		public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.DBFactionFormerNameInfo> former_names; /* 历史名称，包含当前名字 */

		/// <summary>
		/// The first base argument equals PROTOCOL_TYPE. former_names starts as an empty vector
		/// because unmarshal fills that existing object instead of assigning a new one.
		/// </summary>
		public GetFactionFormerName_Re() : base(4296, 1024, 1)
		{
			localsid = 0;
			faction_id = 0L;
			roleid = 0L;
			former_names = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.DBFactionFormerNameInfo>();
		}

		public override object Clone()
		{
			return new GetFactionFormerName_Re{localsid = localsid, faction_id = faction_id, roleid = roleid, former_names = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.DBFactionFormerNameInfo>)former_names.Clone()};
		}

		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(localsid);
			os.marshal(faction_id);
			os.marshal(roleid);
			os.marshal(former_names);
			return os;
		}

		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			localsid = os.unmarshal_int();
			faction_id = os.unmarshal_long();
			roleid = os.unmarshal_long();
			os.unmarshal(former_names);
			return os;
		}
	}
}
