/*
 * Stores an arena record: a ushort id, an int score, an sbyte grade and then seven reserved ints.
 * marshal writes all ten fields in declaration order, and unmarshal reads them with the matching
 * typed readers in the same order. Clone copies every field into a fresh instance, so the reserved
 * values survive a copy as well as a round trip.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class Arena
 */
public class Arena : LANRAREL.Common.MarshalData
{
	/// <summary>
	/// Unsigned 16-bit, so it ranges from 0 to 65535. It is read back with unmarshal_ushort, and
	/// ArenaChampion and ArenaMusic hold their arenaid as an int instead.
	/// </summary>
	public ushort arenaid;
	public int score;
	/// <summary>
	/// Signed 8-bit, so it ranges from -128 to 127. The sbyte overload and unmarshal_sbyte keep it
	/// at that width.
	/// </summary>
	public sbyte grade;
	/// <summary>
	/// Each reserved int is written and read like any other field. Removing one, or changing its
	/// type, shifts every value after it on the stream.
	/// </summary>
	public int reserved_used1;
	public int reserved_used2;
	public int reserved_used3;
	public int reserved_used4;
	public int reserved_used5;
	public int reserved_used6;
	public int reserved_used7;
	public Arena()
	{
		this.arenaid = 0;
		this.score = 0;
		this.grade = 0;
		this.reserved_used1 = 0;
		this.reserved_used2 = 0;
		this.reserved_used3 = 0;
		this.reserved_used4 = 0;
		this.reserved_used5 = 0;
		this.reserved_used6 = 0;
		this.reserved_used7 = 0;
	}

	public override object Clone()
	{
		Arena instance = new Arena();
		instance.arenaid = this.arenaid;
		instance.score = this.score;
		instance.grade = this.grade;
		instance.reserved_used1 = this.reserved_used1;
		instance.reserved_used2 = this.reserved_used2;
		instance.reserved_used3 = this.reserved_used3;
		instance.reserved_used4 = this.reserved_used4;
		instance.reserved_used5 = this.reserved_used5;
		instance.reserved_used6 = this.reserved_used6;
		instance.reserved_used7 = this.reserved_used7;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.arenaid);
		os.marshal(this.score);
		os.marshal(this.grade);
		os.marshal(this.reserved_used1);
		os.marshal(this.reserved_used2);
		os.marshal(this.reserved_used3);
		os.marshal(this.reserved_used4);
		os.marshal(this.reserved_used5);
		os.marshal(this.reserved_used6);
		os.marshal(this.reserved_used7);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// The reader types here (ushort, int, sbyte, then seven ints) must line up one for one
		// with marshal. Reading grade as an int, for example, would swallow bytes that belong to
		// reserved_used1.
		this.arenaid = os.unmarshal_ushort();
		this.score = os.unmarshal_int();
		this.grade = os.unmarshal_sbyte();
		this.reserved_used1 = os.unmarshal_int();
		this.reserved_used2 = os.unmarshal_int();
		this.reserved_used3 = os.unmarshal_int();
		this.reserved_used4 = os.unmarshal_int();
		this.reserved_used5 = os.unmarshal_int();
		this.reserved_used6 = os.unmarshal_int();
		this.reserved_used7 = os.unmarshal_int();
		return os;
	}
}
}
}
