/*
 * Describes one dated entry with an id, a type byte, an int time, a title and two sub-texts. Clone
 * copies it, and marshal and unmarshal move the six fields through an OctetsStream in declaration
 * order.
 */
using LANRAREL.Common;

namespace LANRAREL.Rpcdata
{
public class CommemorationDay : MarshalData
{
	public int id; // 日子的唯一标示
	/// <summary>
	/// type is kept as a raw byte; nothing here checks or maps its values.
	/// </summary>
	public byte type; // 日子类型，是生日还是纪念日，还是其他
	/// <summary>
	/// time is a plain 32-bit int, and its unit is not fixed by this class.
	/// </summary>
	public int time; // 日子时间
	public LANRAREL.Common.Octets title; // 主标题
	public LANRAREL.Common.Octets comment1; // 子文字1
	public LANRAREL.Common.Octets comment2; // 子文字2

	public CommemorationDay()
	{
		id = 0;
		type = 0;
		time = 0;
		title = new LANRAREL.Common.Octets();
		comment1 = new LANRAREL.Common.Octets();
		comment2 = new LANRAREL.Common.Octets();
	}

	public override object Clone()
	{
		return new CommemorationDay()
		{
			id = this.id,
			type = this.type,
			time = this.time,
			title = (LANRAREL.Common.Octets)this.title.Clone(),
			comment1 = (LANRAREL.Common.Octets)this.comment1.Clone(),
			comment2 = (LANRAREL.Common.Octets)this.comment2.Clone()
		};
	}

	public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
	{
		os.marshal(this.id);
		os.marshal(this.type);
		os.marshal(this.time);
		os.marshal(this.title);
		os.marshal(this.comment1);
		os.marshal(this.comment2);
		return os;
	}

	public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
	{
		this.id = os.unmarshal_int();
		this.type = os.unmarshal_byte();
		this.time = os.unmarshal_int();
		// The three text fields are Octets, so their text encoding is left to the code that fills
		// and reads them.
		this.title = os.unmarshal_Octets();
		this.comment1 = os.unmarshal_Octets();
		this.comment2 = os.unmarshal_Octets();
		return os;
	}
}

}
