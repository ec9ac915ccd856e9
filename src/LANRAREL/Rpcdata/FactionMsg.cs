/*
 * Represents one faction chat message: a sender id and name, signed gender and status bytes, an
 * unsigned VIP byte, the content, a file name and a voice length. Clone calls Clone on the three
 * Octets fields, and both stream methods handle all eight fields in declaration order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class FactionMsg : MarshalData
{
	public long from; // 发送人ID
	public LANRAREL.Common.Octets fromname; // 发送者的名称
	public sbyte fromgender; // 发送者的性别
	/// <summary>
	/// status is still written and read even though it is a reserved legacy byte, because removing
	/// it would shift every field after it.
	/// </summary>
	public sbyte status; // 状态（历史保留字段）
	/// <summary>
	/// vip_level is an unsigned byte while the two fields before it are sbyte, so its read uses
	/// unmarshal_byte.
	/// </summary>
	public byte vip_level; // 发送者的vip等级
	public LANRAREL.Common.Octets content; // 内容
	public LANRAREL.Common.Octets filename; // 文件名
	public long voice_length; // 语音的长度

	public FactionMsg()
	{
		from = 0L;
		fromname = new LANRAREL.Common.Octets();
		fromgender = 0;
		status = 0;
		vip_level = 0;
		content = new LANRAREL.Common.Octets();
		filename = new LANRAREL.Common.Octets();
		voice_length = 0L;
	}

	public override object Clone()
	{
		return new FactionMsg()
		{
			from = this.from,
			fromname = (LANRAREL.Common.Octets)this.fromname.Clone(),
			fromgender = this.fromgender,
			status = this.status,
			vip_level = this.vip_level,
			content = (LANRAREL.Common.Octets)this.content.Clone(),
			filename = (LANRAREL.Common.Octets)this.filename.Clone(),
			voice_length = this.voice_length
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.from);
		os.marshal(this.fromname);
		os.marshal(this.fromgender);
		os.marshal(this.status);
		os.marshal(this.vip_level);
		os.marshal(this.content);
		os.marshal(this.filename);
		os.marshal(this.voice_length);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.from = os.unmarshal_long();
		this.fromname = os.unmarshal_Octets();
		this.fromgender = os.unmarshal_sbyte();
		this.status = os.unmarshal_sbyte();
		this.vip_level = os.unmarshal_byte();
		this.content = os.unmarshal_Octets();
		this.filename = os.unmarshal_Octets();
		// voice_length is a long, so it is read with unmarshal_long to match the long that marshal
		// writes.
		this.voice_length = os.unmarshal_long();
		return os;
	}
}

}
