/*
 * Command 4437 carrying babyid and an int skilloutput_id, both 0 on construction; marshal writes
 * long then int, unmarshal reads them back in that order, and Clone copies both values.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyItemCombine : Command
	{	
		public const int COMMAND_TYPE = 4437;
		public long babyid;
		public int skilloutput_id;
		
		public BabyItemCombine() : base(4437)
		{
			babyid = 0;
			skilloutput_id = 0;
		}
		
		public override object Clone()
		{
			return new BabyItemCombine(){babyid = babyid, skilloutput_id = skilloutput_id};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(babyid);
			os.marshal(skilloutput_id);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			babyid = os.unmarshal_long();
			skilloutput_id = os.unmarshal_int();
			return os;
		}
	}
}
