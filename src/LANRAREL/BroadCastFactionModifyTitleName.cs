/*
 * Carries a faction id followed by a vector of officer title records. The vector is cloned as a
 * whole, and on decode it is filled in place.
 */
using LANRAREL.IO;
using LANRAREL.Common;
namespace LANRAREL
{
	/// <summary>
	/// 修改帮派职称名称广播--field
	/// </summary>
	public class BroadCastFactionModifyTitleName : Protocol
	{
		public new const int PROTOCOL_TYPE = 4298 /*0x10CA*/;
		public long factionid;
		public Common.RpcDataVector<Rpcdata.GFactionOfficerTitle> faction_officer_title_vec;
		public BroadCastFactionModifyTitleName() : base(4298 /*0x10CA*/, 2048, 1)
		{

			this.factionid = 0;
			// unmarshal fills this vector in place instead of assigning a new one, so it must
			// exist before decoding.
			this.faction_officer_title_vec = new Common.RpcDataVector<Rpcdata.GFactionOfficerTitle>();
		}

		///<summary>
		/// 自动生成 copy函数
		///</summary>
		public override object Clone()
		{
			return new BroadCastFactionModifyTitleName()
			{
				factionid = factionid,
				faction_officer_title_vec = (Common.RpcDataVector<Rpcdata.GFactionOfficerTitle>)faction_officer_title_vec.Clone(),

			};
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(factionid);
			// The id goes before the vector, matching the read order in unmarshal.
			os.marshal(faction_officer_title_vec);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			this.factionid = os.unmarshal_long();
			os.unmarshal(this.faction_officer_title_vec);
			return os;
		}

	}
}
