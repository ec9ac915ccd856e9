/*
 * Command 4424 with a single byte field, has_created_first_baby, starting at 0; the byte type
 * holds 0..255, and marshal and unmarshal move just that one byte.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyCommonInfoNotify : Command
	{	
		public const int COMMAND_TYPE = 4424;
		public byte has_created_first_baby;
		
		public BabyCommonInfoNotify() : base(4424)
		{
			has_created_first_baby = 0;
		}
		
		public override object Clone()
		{
			return new BabyCommonInfoNotify(){has_created_first_baby = has_created_first_baby};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(has_created_first_baby);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			has_created_first_baby = os.unmarshal_byte();
			return os;
		}
	}
}
