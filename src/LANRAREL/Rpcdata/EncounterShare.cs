/*
 * Holds a partner role id, an int end time and a vector of GEncounterEvent records. Clone clones
 * the vector, and both stream methods handle the three fields in declaration order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class EncounterShare : MarshalData
{
	public long partner; // 对方角色id
	public int end_time;
	public LANRAREL.Common.RpcDataVector<GEncounterEvent> event_list; // 共享时缘分事件列表

	public EncounterShare()
	{
		partner = 0L;
		end_time = 0;
		event_list = new LANRAREL.Common.RpcDataVector<GEncounterEvent>();
	}

	public override object Clone()
	{
		return new EncounterShare()
		{
			partner = this.partner,
			end_time = this.end_time,
			event_list = (LANRAREL.Common.RpcDataVector<GEncounterEvent>)this.event_list.Clone()
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.partner);
		os.marshal(this.end_time);
		os.marshal(this.event_list);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.partner = os.unmarshal_long();
		this.end_time = os.unmarshal_int();
		// event_list is filled in place through its existing vector.
		os.unmarshal(this.event_list);
		return os;
	}
}

}
