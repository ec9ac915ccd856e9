/*
 * Holds one former name and the int time it came into use. It is cloned and serialized as the name
 * followed by the time.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class FormerNameInfo : MarshalData
{
	public LANRAREL.Common.Octets name; // 历史使用名字
	public int use_start_time; // 开始使用该名字的时间

	public FormerNameInfo()
	{
		name = new LANRAREL.Common.Octets();
		use_start_time = 0;
	}

	public override object Clone()
	{
		return new FormerNameInfo()
		{
			name = (LANRAREL.Common.Octets)this.name.Clone(),
			use_start_time = this.use_start_time
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.name);
		os.marshal(this.use_start_time);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// The name is replaced by the Octets the stream returns rather than filled in place.
		this.name = os.unmarshal_Octets();
		this.use_start_time = os.unmarshal_int();
		return os;
	}
}

}
