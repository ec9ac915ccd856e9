/*
 * Carries a single RpcDataVector of RoomBriefInfo under command type 1018. Unmarshal fills the
 * existing vector in place, and Clone stores the vector's own Clone result.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
namespace LANRAREL {
public class RoomList_Re : LANRAREL.Command {
	public const int COMMAND_TYPE = 1018;
	public RpcDataVector<RoomBriefInfo> list;
	public RoomList_Re():base(1018) {
 		list = new RpcDataVector<RoomBriefInfo>();

	}

	public override object Clone() {
		return new RoomList_Re(){list = (RpcDataVector<RoomBriefInfo>)list.Clone()};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
		os.marshal(list);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
		os.unmarshal(list);
		return os;
	}
}
}
