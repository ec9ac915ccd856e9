/*
 * Command 4404 carrying babyid and an int gender, both 0 when constructed; marshal writes babyid
 * then gender and unmarshal reads a long then an int in the same order.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyChooseGender : Command
	{	
		public const int COMMAND_TYPE = 4404;
		public long babyid;
		public int gender;
		
		public BabyChooseGender() : base(4404)
		{
			babyid = 0;
			gender = 0;
		}
		
		public override object Clone()
		{
			return new BabyChooseGender(){babyid = babyid, gender = gender};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(babyid);
			os.marshal(gender);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			babyid = os.unmarshal_long();
			gender = os.unmarshal_int();
			return os;
		}
	}
}
