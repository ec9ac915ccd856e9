/*
 * Holds an int id counter and a vector of MailConfirm records. marshal writes the counter before
 * the vector, and unmarshal reads them back the same way.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class DelayWork : MarshalData
{
	/// <summary>
	/// The counter is only stored and serialized here; nothing in this class advances it.
	/// </summary>
	public int nexttxnid; // 下一个，在使用延时框架没有唯一标示时，使用该id
	public LANRAREL.Common.RpcDataVector<MailConfirm> mailconfirms;

	public DelayWork()
	{
		nexttxnid = 0;
		mailconfirms = new LANRAREL.Common.RpcDataVector<MailConfirm>();
	}

	public override object Clone()
	{
		return new DelayWork()
		{
			nexttxnid = this.nexttxnid,
			mailconfirms = (LANRAREL.Common.RpcDataVector<MailConfirm>)this.mailconfirms.Clone()
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.nexttxnid);
		os.marshal(this.mailconfirms);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.nexttxnid = os.unmarshal_int();
		os.unmarshal(this.mailconfirms);
		return os;
	}
}

}
