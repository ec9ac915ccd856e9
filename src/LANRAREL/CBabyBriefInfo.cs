/*
 * Gives a brief baby record: two long ids, a name as Octets, and byte gender and stage. The fields
 * are written and read in that order. Clone copies the scalars and takes the name through
 * Octets.Clone.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class CBabyBriefInfo
 */
public class CBabyBriefInfo : LANRAREL.Common.MarshalData
{
	public long id;
	public long owner;
	public LANRAREL.Common.Octets name;
	public byte gender;
	public byte stage;
	public CBabyBriefInfo()
	{
		this.id = 0L;
		this.owner = 0L;
		this.name = new LANRAREL.Common.Octets();
		this.gender = 0;
		this.stage = 0;
	}

	public override object Clone()
	{
		CBabyBriefInfo instance = new CBabyBriefInfo();
		instance.id = this.id;
		instance.owner = this.owner;
		instance.name = (LANRAREL.Common.Octets)(this.name.Clone());
		instance.gender = this.gender;
		instance.stage = this.stage;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.id);
		os.marshal(this.owner);
		os.marshal(this.name);
		os.marshal(this.gender);
		os.marshal(this.stage);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.id = os.unmarshal_long();
		this.owner = os.unmarshal_long();
		// The name is replaced by the Octets returned from the stream. It is read between owner
		// and gender, matching marshal.
		this.name = os.unmarshal_Octets();
		this.gender = os.unmarshal_byte();
		this.stage = os.unmarshal_byte();
		return os;
	}
}
}
}
