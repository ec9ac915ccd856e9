/*
 * Command 4407 carrying babyid then retcode; unlike BabyChangeName_Re (4409), the long comes
 * before the int, and unmarshal reads long then int to match marshal.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyBornNow_Re : Command
	{	
		public const int COMMAND_TYPE = 4407;
		public long babyid;
		public int retcode;
		
		public BabyBornNow_Re() : base(4407)
		{
			babyid = 0;
			retcode = 0;
		}
		
		public override object Clone()
		{
			return new BabyBornNow_Re(){babyid = babyid, retcode = retcode};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(babyid);
			os.marshal(retcode);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			babyid = os.unmarshal_long();
			retcode = os.unmarshal_int();
			return os;
		}
	}
}
