/*
 * Stores a star-collection statistics vector followed by four reserved ints. Clone copies all five
 * fields, and both stream methods handle them in declaration order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class CollectStarDetail : MarshalData
{
	public LANRAREL.Common.IntVector star_stat; // [3|2|1]连续收集x星星，连续完成的记录
	/// <summary>
	/// The reserved ints take part in Clone, marshal and unmarshal like any other field, so each
	/// holds a fixed place in the stream layout.
	/// </summary>
	public int reserver1; // 保留字段
	public int reserver2; // 保留字段
	public int reserved3; // 保留字段
	public int reserved4; // 保留字段

	public CollectStarDetail()
	{
		star_stat = new LANRAREL.Common.IntVector();
		reserver1 = 0;
		reserver2 = 0;
		reserved3 = 0;
		reserved4 = 0;
	}

	public override object Clone()
	{
		return new CollectStarDetail()
		{
			star_stat = (LANRAREL.Common.IntVector)this.star_stat.Clone(),
			reserver1 = this.reserver1,
			reserver2 = this.reserver2,
			reserved3 = this.reserved3,
			reserved4 = this.reserved4
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.star_stat);
		os.marshal(this.reserver1);
		os.marshal(this.reserver2);
		os.marshal(this.reserved3);
		os.marshal(this.reserved4);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// star_stat is read first, into its existing vector, before the four ints.
		os.unmarshal(this.star_stat);
		this.reserver1 = os.unmarshal_int();
		this.reserver2 = os.unmarshal_int();
		this.reserved3 = os.unmarshal_int();
		this.reserved4 = os.unmarshal_int();
		return os;
	}
}

}
