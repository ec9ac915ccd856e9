/*
 * Command 4442 carrying a byte oper (0..255) and an int pos, both 0 on construction; marshal
 * writes oper then pos and unmarshal reads a byte then an int to match.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyItemActivate : Command
	{	
		public const int COMMAND_TYPE = 4442;
		public byte oper;
		public int pos;
		
		public BabyItemActivate() : base(4442)
		{
			oper = 0;
			pos = 0;
		}
		
		public override object Clone()
		{
			return new BabyItemActivate(){oper = oper, pos = pos};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(oper);
			os.marshal(pos);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			oper = os.unmarshal_byte();
			pos = os.unmarshal_int();
			return os;
		}
	}
}
