/*
 * Records one earlier name and short name of a faction, the period it was in use, and two reserved
 * ints. All six fields are serialized in declaration order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class DBFactionFormerNameInfo : MarshalData
{
	public LANRAREL.Common.Octets name; // 历史使用名字
	public LANRAREL.Common.Octets simple_name; // 历史使用简称
	/// <summary>
	/// Both times are plain ints; nothing here checks that use_end_time comes after use_start_time.
	/// </summary>
	public int use_start_time; // 开始使用该名字的时间
	public int use_end_time; // 停止使用该名字的时间
	public int reserver1; // 保留字段
	public int reserver2; // 保留字段

	public DBFactionFormerNameInfo()
	{
		name = new LANRAREL.Common.Octets();
		simple_name = new LANRAREL.Common.Octets();
		use_start_time = 0;
		use_end_time = 0;
		reserver1 = 0;
		reserver2 = 0;
	}

	public override object Clone()
	{
		// Clone calls Clone on both Octets fields and copies the four ints directly.
		return new DBFactionFormerNameInfo()
		{
			name = (LANRAREL.Common.Octets)this.name.Clone(),
			simple_name = (LANRAREL.Common.Octets)this.simple_name.Clone(),
			use_start_time = this.use_start_time,
			use_end_time = this.use_end_time,
			reserver1 = this.reserver1,
			reserver2 = this.reserver2
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		// The two Octets fields come first, then the four ints. A reader must follow this exact
		// order, as unmarshal does.
		os.marshal(this.name);
		os.marshal(this.simple_name);
		os.marshal(this.use_start_time);
		os.marshal(this.use_end_time);
		os.marshal(this.reserver1);
		os.marshal(this.reserver2);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.name = os.unmarshal_Octets();
		this.simple_name = os.unmarshal_Octets();
		this.use_start_time = os.unmarshal_int();
		this.use_end_time = os.unmarshal_int();
		this.reserver1 = os.unmarshal_int();
		this.reserver2 = os.unmarshal_int();
		return os;
	}
}

}
