/*
 * Holds per-role encounter settings as four byte flags or counts, followed by reserved fields of
 * mixed width: a byte, a short, an int and three longs. Clone copies every field by value, and
 * both stream methods keep the same field order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class EncounterPrivate : MarshalData
{
	public byte status; // 是否开启
	public byte gender_filter; // 对象性别筛选
	public byte enable_match; // 是否有正在进行的缘分匹配
	/// <summary>
	/// cash_create is a byte, so it can only hold values from 0 to 255.
	/// </summary>
	public byte cash_create; // 自动发起多少次会要求本人扣费
	/// <summary>
	/// The reserved fields differ in type, so each read in unmarshal must use the matching width:
	/// byte, short, int, then long for the last three.
	/// </summary>
	public byte reserver11;
	public short reserved12;
	public int reserved13; // 保留
	public long reserved2; // 保留
	public long reserved3; // 保留
	public long reserved4; // 保留

	public EncounterPrivate()
	{
		status = 0;
		gender_filter = 0;
		enable_match = 0;
		cash_create = 0;
		reserver11 = 0;
		reserved12 = 0;
		reserved13 = 0;
		reserved2 = 0L;
		reserved3 = 0L;
		reserved4 = 0L;
	}

	public override object Clone()
	{
		return new EncounterPrivate()
		{
			status = this.status,
			gender_filter = this.gender_filter,
			enable_match = this.enable_match,
			cash_create = this.cash_create,
			reserver11 = this.reserver11,
			reserved12 = this.reserved12,
			reserved13 = this.reserved13,
			reserved2 = this.reserved2,
			reserved3 = this.reserved3,
			reserved4 = this.reserved4
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.status);
		os.marshal(this.gender_filter);
		os.marshal(this.enable_match);
		os.marshal(this.cash_create);
		os.marshal(this.reserver11);
		os.marshal(this.reserved12);
		os.marshal(this.reserved13);
		os.marshal(this.reserved2);
		os.marshal(this.reserved3);
		os.marshal(this.reserved4);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// The first five reads all use unmarshal_byte, so swapping any two of them would go
		// unnoticed and mix up the flags.
		this.status = os.unmarshal_byte();
		this.gender_filter = os.unmarshal_byte();
		this.enable_match = os.unmarshal_byte();
		this.cash_create = os.unmarshal_byte();
		this.reserver11 = os.unmarshal_byte();
		this.reserved12 = os.unmarshal_short();
		this.reserved13 = os.unmarshal_int();
		this.reserved2 = os.unmarshal_long();
		this.reserved3 = os.unmarshal_long();
		this.reserved4 = os.unmarshal_long();
		return os;
	}
}

}
