/*
 * Carries one achievement's client id, current progress, maximum progress and activity value as
 * four ints. Clone copies them field by field, and both stream methods handle them in declaration
 * order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class ClientAchievement : MarshalData
{
	public int client_id; // 成就客户端ID
	public int count; // 玩家完成的最高进度
	public int max_count; // 最大进度
	public int activity; // 因为成就产生的活跃度

	public ClientAchievement()
	{
		client_id = 0;
		count = 0;
		max_count = 0;
		activity = 0;
	}

	public override object Clone()
	{
		return new ClientAchievement()
		{
			client_id = this.client_id,
			count = this.count,
			max_count = this.max_count,
			activity = this.activity
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.client_id);
		os.marshal(this.count);
		os.marshal(this.max_count);
		os.marshal(this.activity);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// All four fields are ints, so the stream gives no type check; the read order alone
		// decides which value lands in count and which in max_count.
		this.client_id = os.unmarshal_int();
		this.count = os.unmarshal_int();
		this.max_count = os.unmarshal_int();
		this.activity = os.unmarshal_int();
		return os;
	}
}

}
