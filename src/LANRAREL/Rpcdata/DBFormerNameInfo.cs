/*
 * Records one former name, the times it started and stopped being used, and two reserved ints. It
 * has the same layout as the faction variant, minus the short name.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class DBFormerNameInfo : MarshalData
{
	public LANRAREL.Common.Octets name; // 历史使用名字
	/// <summary>
	/// No check ties the two times together; a zero end time simply passes through Clone and both
	/// stream methods.
	/// </summary>
	public int use_start_time; // 开始使用该名字的时间
	public int use_end_time; // 停止使用该名字的时间
	public int reserver1; // 保留字段
	public int reserver2; // 保留字段

	public DBFormerNameInfo()
	{
		name = new LANRAREL.Common.Octets();
		use_start_time = 0;
		use_end_time = 0;
		reserver1 = 0;
		reserver2 = 0;
	}

	public override object Clone()
	{
		return new DBFormerNameInfo()
		{
			name = (LANRAREL.Common.Octets)this.name.Clone(),
			use_start_time = this.use_start_time,
			use_end_time = this.use_end_time,
			reserver1 = this.reserver1,
			reserver2 = this.reserver2
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		// The wire order is name, use_start_time, use_end_time, reserver1, reserver2, matching the
		// reads in unmarshal.
		os.marshal(this.name);
		os.marshal(this.use_start_time);
		os.marshal(this.use_end_time);
		os.marshal(this.reserver1);
		os.marshal(this.reserver2);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.name = os.unmarshal_Octets();
		this.use_start_time = os.unmarshal_int();
		this.use_end_time = os.unmarshal_int();
		this.reserver1 = os.unmarshal_int();
		this.reserver2 = os.unmarshal_int();
		return os;
	}
}

}
