/*
 * Command 4421 carrying an int retcode followed by a 64-bit babyid, both 0 on construction;
 * marshal writes int then long and unmarshal reads them in that same order.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyStage3Upgrade_Re : Command
	{	
		public const int COMMAND_TYPE = 4421;
		public int retcode;
		public long babyid;
		
		public BabyStage3Upgrade_Re() : base(4421)
		{
			retcode = 0;
			babyid = 0;
		}
		
		public override object Clone()
		{
			return new BabyStage3Upgrade_Re(){retcode = retcode, babyid = babyid};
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
