/*
 * Holds one club message: a message id, the sender's id and name, a signed gender byte, a club id
 * and the content. Clone copies these fields and the stream methods handle them in that order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class ClubMsg : MarshalData
{
	public int mid; // 消息id
	public long from; // 发送人ID
	public LANRAREL.Common.Octets name; // 发送者的名称
	/// <summary>
	/// gender is read with unmarshal_sbyte, so its declared type has to stay in step with that read
	/// call.
	/// </summary>
	public sbyte gender; // 发送者的性别
	public int clubid; // 社团id
	public LANRAREL.Common.Octets content; // 内容

	public ClubMsg()
	{
		mid = 0;
		from = 0L;
		name = new LANRAREL.Common.Octets();
		gender = 0;
		clubid = 0;
		content = new LANRAREL.Common.Octets();
	}

	public override object Clone()
	{
		return new ClubMsg()
		{
			mid = this.mid,
			from = this.from,
			name = (LANRAREL.Common.Octets)this.name.Clone(),
			gender = this.gender,
			clubid = this.clubid,
			content = (LANRAREL.Common.Octets)this.content.Clone()
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.mid);
		os.marshal(this.from);
		os.marshal(this.name);
		os.marshal(this.gender);
		os.marshal(this.clubid);
		os.marshal(this.content);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.mid = os.unmarshal_int();
		this.from = os.unmarshal_long();
		// name and content are replaced by the Octets objects the stream returns.
		this.name = os.unmarshal_Octets();
		this.gender = os.unmarshal_sbyte();
		this.clubid = os.unmarshal_int();
		this.content = os.unmarshal_Octets();
		return os;
	}
}

}
