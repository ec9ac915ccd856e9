/*
 * Describes one activity as four ints: id, activity_id and a begin/end time pair. They are
 * serialized through OctetsStream in declaration order and read back in the same order. Clone
 * makes a value copy.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class ActivityInfo
 */
public class ActivityInfo : LANRAREL.Common.MarshalData
{
	public int id;
	public int activity_id;
	/// <summary>
	/// begin_time and end_time are stored and sent exactly as given. Nothing in this class compares
	/// them with each other or with a clock.
	/// </summary>
	public int begin_time;
	public int end_time;
	public ActivityInfo()
	{
		this.id = 0;
		this.activity_id = 0;
		this.begin_time = 0;
		this.end_time = 0;
	}

	public override object Clone()
	{
		ActivityInfo instance = new ActivityInfo();
		instance.id = this.id;
		instance.activity_id = this.activity_id;
		instance.begin_time = this.begin_time;
		instance.end_time = this.end_time;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.id);
		os.marshal(this.activity_id);
		os.marshal(this.begin_time);
		os.marshal(this.end_time);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.id = os.unmarshal_int();
		this.activity_id = os.unmarshal_int();
		this.begin_time = os.unmarshal_int();
		this.end_time = os.unmarshal_int();
		return os;
	}
}
}
}
