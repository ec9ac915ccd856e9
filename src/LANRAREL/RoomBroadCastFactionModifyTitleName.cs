/*
 * Carries a long factionid and an RpcDataVector of GFactionOfficerTitle under command type 1212.
 * Clone copies the id and stores the vector's own Clone result rather than sharing the field.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
namespace LANRAREL {
public class RoomBroadCastFactionModifyTitleName : LANRAREL.Command {
	public const int COMMAND_TYPE = 1212;
	public long factionid;
	public RpcDataVector<GFactionOfficerTitle> faction_officer_title_vec;
	public RoomBroadCastFactionModifyTitleName():base(1212) {
 		factionid = 0;
 		faction_officer_title_vec = new RpcDataVector<GFactionOfficerTitle>();

	}

	public override object Clone() {
		return new RoomBroadCastFactionModifyTitleName(){factionid = factionid, faction_officer_title_vec = (RpcDataVector<GFactionOfficerTitle>)faction_officer_title_vec.Clone()};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(factionid);
		os.marshal(faction_officer_title_vec);
		return os;
	}

	/// <summary>
	/// Unlike factionid, the vector is not assigned but filled through os.unmarshal, so this relies
	/// on the instance the constructor created.
	/// </summary>
	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		factionid = os.unmarshal_long();
		os.unmarshal(faction_officer_title_vec);
		return os;
	}
}
}
