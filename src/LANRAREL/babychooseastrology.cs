/*
 * Command 4402 carrying babyid and an int astrology, both 0 when constructed; the payload is
 * babyid followed by astrology, and unmarshal reads long then int in that same order.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyChooseAstrology : Command
	{	
		public const int COMMAND_TYPE = 4402;
		public long babyid;
		public int astrology;
		
		public BabyChooseAstrology() : base(4402)
		{
			babyid = 0;
			astrology = 0;
		}
		
		public override object Clone()
		{
			return new BabyChooseAstrology(){babyid = babyid, astrology = astrology};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(babyid);
			os.marshal(astrology);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			babyid = os.unmarshal_long();
			astrology = os.unmarshal_int();
			return os;
		}
	}
}
