/*
 * Sits at the top of a three-level nest: a vector of AstrologyBestiary, each holding a vector of
 * AstrologyStar, followed here by four reserved ints. marshal walks that structure in order and
 * unmarshal reads it back the same way. Clone copies the bestiary vector through its Clone and the
 * ints by value.
 */
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;
namespace LANRAREL
{
namespace Rpcdata
{
/** @class AstrologyDetail
 */
public class AstrologyDetail : LANRAREL.Common.MarshalData
{
	public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.AstrologyBestiary> bestiarys;
	public int reserved1;
	public int reserved2;
	public int reserved3;
	public int reserved4;
	public AstrologyDetail()
	{
		// Must exist before unmarshal, which fills this vector in place instead of assigning one.
		this.bestiarys = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.AstrologyBestiary>();
		this.reserved1 = 0;
		this.reserved2 = 0;
		this.reserved3 = 0;
		this.reserved4 = 0;
	}

	public override object Clone()
	{
		AstrologyDetail instance = new AstrologyDetail();
		// The copy gets the vector returned by RpcDataVector.Clone rather than the original
		// reference.
		instance.bestiarys = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.AstrologyBestiary>)(this.bestiarys.Clone());
		instance.reserved1 = this.reserved1;
		instance.reserved2 = this.reserved2;
		instance.reserved3 = this.reserved3;
		instance.reserved4 = this.reserved4;
		return instance;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.bestiarys);
		os.marshal(this.reserved1);
		os.marshal(this.reserved2);
		os.marshal(this.reserved3);
		os.marshal(this.reserved4);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		// The entire nested bestiary data is consumed before the reserved ints are read. A change
		// to either nested layout therefore shifts these four values.
		os.unmarshal(this.bestiarys);
		this.reserved1 = os.unmarshal_int();
		this.reserved2 = os.unmarshal_int();
		this.reserved3 = os.unmarshal_int();
		this.reserved4 = os.unmarshal_int();
		return os;
	}
}
}
}
