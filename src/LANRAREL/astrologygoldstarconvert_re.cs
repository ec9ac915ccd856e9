/*
 * Command 2305 carrying an int retcode, the byte id and an int index, all starting at 0.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class AstrologyGoldStarConvert_Re : Command
	{	
		public const int COMMAND_TYPE = 2305;
		public int retcode;
		public byte id;
		public int index;
		
		public AstrologyGoldStarConvert_Re() : base(2305)
		{
			retcode = 0;
			id = 0;
			index = 0;
		}
		
		public override object Clone()
		{
			return new AstrologyGoldStarConvert_Re(){retcode = retcode, id = id, index = index};
		}
		
		/// <summary>
		/// Field order is the wire order: retcode, id, index; unmarshal must read int, byte, int in
		/// this same sequence or every later field is misread.
		/// </summary>
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(id);
			os.marshal(index);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			id = os.unmarshal_byte();
			index = os.unmarshal_int();
			return os;
		}
	}
}
