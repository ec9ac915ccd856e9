/*
 * Command 4414 carrying one 64-bit babyid, 0 on construction; marshal writes it, unmarshal reads
 * it with unmarshal_long, and Clone copies it to a new instance.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyStage2Upgrade : Command
	{	
		public const int COMMAND_TYPE = 4414;
		public long babyid;
		
		public BabyStage2Upgrade() : base(4414)
		{
			babyid = 0;
		}
		
		public override object Clone()
		{
			return new BabyStage2Upgrade(){babyid = babyid};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(babyid);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			babyid = os.unmarshal_long();
			return os;
		}
	}
}
