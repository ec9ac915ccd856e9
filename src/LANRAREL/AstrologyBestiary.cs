/*
 * Holds a bestiary entry: an int id, a vector of AstrologyStar records and four reserved ints.
 * marshal writes the id, then the star vector (each element marshals itself), then the reserved
 * ints. unmarshal reads them back in that order. AstrologyDetail holds a vector of these entries,
 * so this layout is nested inside it.
 */
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class AstrologyBestiary
 */
public class AstrologyBestiary : LANRAREL.Common.MarshalData
{
	public int id;
	public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.AstrologyStar> stars;
	public int reserved1;
	public int reserved2;
	public int reserved3;
	public int reserved4;
	public AstrologyBestiary()
	{
		this.id = 0;
		// Created up front because unmarshal fills this vector in place. A null field here would
		// break deserialization.
		this.stars = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.AstrologyStar>();
		this.reserved1 = 0;
		this.reserved2 = 0;
		this.reserved3 = 0;
		this.reserved4 = 0;
	}

	public override object Clone()
	{
		AstrologyBestiary instance = new AstrologyBestiary();
		instance.id = this.id;
		// The star vector is copied through its own Clone, so the new entry does not share the
		// original's vector reference.
		instance.stars = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.AstrologyStar>)(this.stars.Clone());
		instance.reserved1 = this.reserved1;
		instance.reserved2 = this.reserved2;
		instance.reserved3 = this.reserved3;
		instance.reserved4 = this.reserved4;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.id);
		os.marshal(this.stars);
		os.marshal(this.reserved1);
		os.marshal(this.reserved2);
		os.marshal(this.reserved3);
		os.marshal(this.reserved4);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.id = os.unmarshal_int();
		// The stars are read between id and reserved1, the same position marshal writes them. The
		// reserved ints only line up after the whole vector is consumed.
		os.unmarshal(this.stars);
		this.reserved1 = os.unmarshal_int();
		this.reserved2 = os.unmarshal_int();
		this.reserved3 = os.unmarshal_int();
		this.reserved4 = os.unmarshal_int();
		return os;
	}
}
}
}
