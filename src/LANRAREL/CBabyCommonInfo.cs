/*
 * Holds shared baby data: two parent groups, each a long id, a name as Octets and a byte gender,
 * followed by a byte stage and an Octets detail blob. marshal writes parent1's group, then
 * parent2's group, then stage and detail. unmarshal reads them back in exactly that sequence.
 * Clone copies the scalars and gives each of the three Octets fields its own Clone result.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class CBabyCommonInfo
 */
public class CBabyCommonInfo : LANRAREL.Common.MarshalData
{
	public long parent1;
	public LANRAREL.Common.Octets parent1_name;
	public byte parent1_gender;
	public long parent2;
	public LANRAREL.Common.Octets parent2_name;
	public byte parent2_gender;
	public byte stage;
	/// <summary>
	/// detail is an opaque byte buffer. This class only carries it and never parses its contents.
	/// </summary>
	public LANRAREL.Common.Octets detail;
	public CBabyCommonInfo()
	{
		this.parent1 = 0L;
		this.parent1_name = new LANRAREL.Common.Octets();
		this.parent1_gender = 0;
		this.parent2 = 0L;
		this.parent2_name = new LANRAREL.Common.Octets();
		this.parent2_gender = 0;
		this.stage = 0;
		this.detail = new LANRAREL.Common.Octets();
	}

	public override object Clone()
	{
		// All three Octets fields are copied through Clone, so the new instance does not hold the
		// original's buffer references.
		CBabyCommonInfo instance = new CBabyCommonInfo();
		instance.parent1 = this.parent1;
		instance.parent1_name = (LANRAREL.Common.Octets)(this.parent1_name.Clone());
		instance.parent1_gender = this.parent1_gender;
		instance.parent2 = this.parent2;
		instance.parent2_name = (LANRAREL.Common.Octets)(this.parent2_name.Clone());
		instance.parent2_gender = this.parent2_gender;
		instance.stage = this.stage;
		instance.detail = (LANRAREL.Common.Octets)(this.detail.Clone());
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.parent1);
		os.marshal(this.parent1_name);
		os.marshal(this.parent1_gender);
		os.marshal(this.parent2);
		os.marshal(this.parent2_name);
		os.marshal(this.parent2_gender);
		os.marshal(this.stage);
		os.marshal(this.detail);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// The read sequence repeats the parent group pattern (long, Octets, byte) twice, then
		// stage and detail. Misordering any line shifts every field after it.
		this.parent1 = os.unmarshal_long();
		this.parent1_name = os.unmarshal_Octets();
		this.parent1_gender = os.unmarshal_byte();
		this.parent2 = os.unmarshal_long();
		this.parent2_name = os.unmarshal_Octets();
		this.parent2_gender = os.unmarshal_byte();
		this.stage = os.unmarshal_byte();
		this.detail = os.unmarshal_Octets();
		return os;
	}
}
}
}
