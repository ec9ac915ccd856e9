/*
 * Pairs two long parent ids with a vector of CBabyBriefInfo records. marshal writes them in the
 * fixed order parent1, parent2, babys, and unmarshal reads them back in that same order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class CBabysBriefInfo : MarshalData
{
	public long parent1; // 配偶1
	public long parent2; // 配偶2
	public LANRAREL.Common.RpcDataVector<CBabyBriefInfo> babys; // 孩子的信息

	public CBabysBriefInfo()
	{
		parent1 = 0L;
		parent2 = 0L;
		babys = new LANRAREL.Common.RpcDataVector<CBabyBriefInfo>();
	}

	public override object Clone()
	{
		return new CBabysBriefInfo()
		{
			parent1 = this.parent1,
			parent2 = this.parent2,
			babys = (LANRAREL.Common.RpcDataVector<CBabyBriefInfo>)this.babys.Clone()
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.parent1);
		os.marshal(this.parent2);
		os.marshal(this.babys);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.parent1 = os.unmarshal_long();
		this.parent2 = os.unmarshal_long();
		// babys is filled in place through its existing RpcDataVector instance rather than
		// reassigned.
		os.unmarshal(this.babys);
		return os;
	}
}

}
