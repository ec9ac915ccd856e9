/*
 * Command 4420 carrying one 64-bit babyid, 0 on construction; marshal writes it, unmarshal reads
 * it with unmarshal_long, and Clone copies it to a new instance.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyStage3Upgrade : Command
	{	
		public const int COMMAND_TYPE = 4420;
		public long babyid;
		
		public BabyStage3Upgrade() : base(4420)
		{
			babyid = 0;
		}
		
		public override object Clone()
		{
			return new BabyStage3Upgrade(){babyid = babyid};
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
