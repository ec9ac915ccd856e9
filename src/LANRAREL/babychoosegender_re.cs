/*
 * Command 4405 repeating babyid and gender from BabyChooseGender (4404) with an int retcode placed
 * between them.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyChooseGender_Re : Command
	{	
		public const int COMMAND_TYPE = 4405;
		public long babyid;
		public int retcode;
		public int gender;
		
		public BabyChooseGender_Re() : base(4405)
		{
			babyid = 0;
			retcode = 0;
			gender = 0;
		}
		
		public override object Clone()
		{
			return new BabyChooseGender_Re(){babyid = babyid, retcode = retcode, gender = gender};
		}
		
		/// <summary>
		/// Order is babyid, retcode, gender; the last two are both ints, so a reordered read in
		/// unmarshal would swap them without any error.
		/// </summary>
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(babyid);
			os.marshal(retcode);
			os.marshal(gender);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			babyid = os.unmarshal_long();
			retcode = os.unmarshal_int();
			gender = os.unmarshal_int();
			return os;
		}
	}
}
