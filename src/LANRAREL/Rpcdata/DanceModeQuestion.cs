/*
 * Pairs a question id with an int vector of chosen options. Both stream methods handle the id
 * first, then the vector.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class DanceModeQuestion : MarshalData
{
	public int id; // 题目id
	public LANRAREL.Common.IntVector options; // 用户选择的答案集合

	public DanceModeQuestion()
	{
		id = 0;
		options = new LANRAREL.Common.IntVector();
	}

	public override object Clone()
	{
		return new DanceModeQuestion()
		{
			id = this.id,
			options = (LANRAREL.Common.IntVector)this.options.Clone()
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.id);
		os.marshal(this.options);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.id = os.unmarshal_int();
		// options is read into its existing vector instead of being reassigned.
		os.unmarshal(this.options);
		return os;
	}
}

}
