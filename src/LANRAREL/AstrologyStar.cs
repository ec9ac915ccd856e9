/*
 * Holds one star as three ints: convertmask and two reserved values. They are serialized in
 * declaration order. AstrologyBestiary stores vectors of these records.
 */
using LANRAREL;
using LANRAREL.Common;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class AstrologyStar
 */
public class AstrologyStar : LANRAREL.Common.MarshalData
{
	/// <summary>
	/// Kept as a plain int on the stream. This class does not read or test its bits.
	/// </summary>
	public int convertmask;
	public int reserved1;
	public int reserved2;
	public AstrologyStar()
	{
		this.convertmask = 0;
		this.reserved1 = 0;
		this.reserved2 = 0;
	}

	public override object Clone()
	{
		AstrologyStar instance = new AstrologyStar();
		instance.convertmask = this.convertmask;
		instance.reserved1 = this.reserved1;
		instance.reserved2 = this.reserved2;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.convertmask);
		os.marshal(this.reserved1);
		os.marshal(this.reserved2);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.convertmask = os.unmarshal_int();
		this.reserved1 = os.unmarshal_int();
		this.reserved2 = os.unmarshal_int();
		return os;
	}
}
}
}
