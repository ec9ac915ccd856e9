/*
 * Represents one chat message between two roles: sender and receiver ids, names, gender and VIP
 * bytes, the content, a file name and a voice length. Clone copies the value fields and calls
 * Clone on each Octets field. marshal writes the eleven fields in declaration order and unmarshal
 * reads them back in that order, so adding or moving a field means changing both methods together.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class ChatMsg : MarshalData
{
	public long from; // 发送人ID
	public LANRAREL.Common.Octets fromname; // 发送人名称
	public byte fromgender; // 发送人性别
	public byte fromvip_level; // 发送人VIP等级
	public long to; // 接收人
	public LANRAREL.Common.Octets toname; // 接收人名称
	public byte togender; // 性别（保留字段）
	public byte tovip_level; // 接收人VIP等级
	public LANRAREL.Common.Octets content; // 内容
	public LANRAREL.Common.Octets filename; // 文件名
	public long voice_length; // 语音的长度

	public ChatMsg()
	{
		from = 0L;
		fromname = new LANRAREL.Common.Octets();
		fromgender = 0;
		fromvip_level = 0;
		to = 0L;
		toname = new LANRAREL.Common.Octets();
		togender = 0;
		tovip_level = 0;
		content = new LANRAREL.Common.Octets();
		filename = new LANRAREL.Common.Octets();
		voice_length = 0L;
	}

	public override object Clone()
	{
		return new ChatMsg()
		{
			from = this.from,
			fromname = (LANRAREL.Common.Octets)this.fromname.Clone(),
			fromgender = this.fromgender,
			fromvip_level = this.fromvip_level,
			to = this.to,
			toname = (LANRAREL.Common.Octets)this.toname.Clone(),
			togender = this.togender,
			tovip_level = this.tovip_level,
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
		os.marshal(this.fromvip_level);
		os.marshal(this.to);
		os.marshal(this.toname);
		os.marshal(this.togender);
		os.marshal(this.tovip_level);
		os.marshal(this.content);
		os.marshal(this.filename);
		os.marshal(this.voice_length);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.from = os.unmarshal_long();
		// Octets fields take the value the stream returns, which replaces the Octets objects built
		// in the constructor instead of filling them in place.
		this.fromname = os.unmarshal_Octets();
		this.fromgender = os.unmarshal_byte();
		this.fromvip_level = os.unmarshal_byte();
		this.to = os.unmarshal_long();
		this.toname = os.unmarshal_Octets();
		// togender is still read even though it is only a reserved byte, because skipping it would
		// shift every later field.
		this.togender = os.unmarshal_byte();
		this.tovip_level = os.unmarshal_byte();
		this.content = os.unmarshal_Octets();
		this.filename = os.unmarshal_Octets();
		this.voice_length = os.unmarshal_long();
		return os;
	}
}

}
