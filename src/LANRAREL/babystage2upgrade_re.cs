/*
 * Command 4415 carrying an int retcode followed by a 64-bit babyid, both 0 on construction;
 * marshal writes int then long and unmarshal reads them in that same order.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyStage2Upgrade_Re : Command
	{	
		public const int COMMAND_TYPE = 4415;
		public int retcode;
		public long babyid;
		
		public BabyStage2Upgrade_Re() : base(4415)
		{
			retcode = 0;
			babyid = 0;
		}
		
		public override object Clone()
		{
			return new BabyStage2Upgrade_Re(){retcode = retcode, babyid = babyid};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(babyid);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			babyid = os.unmarshal_long();
			return os;
		}
	}
}
