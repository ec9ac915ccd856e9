/*
 * Holds a buff as an item id and a remaining amount, both ints. They are serialized in that order.
 * Clone copies the two values.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class Buff
 */
public class Buff : LANRAREL.Common.MarshalData
{
	/// <summary>
	/// These constants are compile-time values of the class. They are not written by marshal and do
	/// not change the stream layout.
	/// </summary>
	public const int BUFFTYPE_DOUBLE_EXP = 3;
	public const int BUFFTYPE_DOUBLE_COIN = 4;
	public int itemid;
	public int remain;
	public Buff()
	{
		this.itemid = 0;
		this.remain = 0;
	}

	public override object Clone()
	{
		Buff instance = new Buff();
		instance.itemid = this.itemid;
		instance.remain = this.remain;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.itemid);
		os.marshal(this.remain);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.itemid = os.unmarshal_int();
		this.remain = os.unmarshal_int();
		return os;
	}
}
}
}
