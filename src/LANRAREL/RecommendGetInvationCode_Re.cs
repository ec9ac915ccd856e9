/*
 * Reply of type 3702 with an int retcode followed by an Octets code. Clone clones code rather than
 * copying the reference.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;


namespace LANRAREL
{
public class RecommendGetInvationCode_Re : Command
{
	public const int COMMAND_TYPE = 3702;
	public int	retcode;
	public Octets	code = new Octets();

	public override object Clone()
	{	
		RecommendGetInvationCode_Re _RecommendGetInvationCode_Re = new RecommendGetInvationCode_Re();
		_RecommendGetInvationCode_Re.retcode = this.retcode;
		_RecommendGetInvationCode_Re.code = (Octets)this.code.Clone();
		return _RecommendGetInvationCode_Re;
	}

	public RecommendGetInvationCode_Re() : base(3702)
	{
		this.retcode = 0;
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.retcode);
		os.marshal(this.code);            
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.retcode = os.unmarshal_int();
		// Unlike the nested objects elsewhere, code is replaced by the Octets that
		// unmarshal_Octets returns instead of being filled in place.
		this.code = os.unmarshal_Octets();
		return os;
	}
}

}
