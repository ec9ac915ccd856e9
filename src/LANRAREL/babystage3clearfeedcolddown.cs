/*
 * Command 4418 carrying one 64-bit babyid, 0 on construction; marshal and unmarshal move just that
 * value, and Clone copies it into a new instance.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyStage3ClearFeedColddown : Command
	{	
		public const int COMMAND_TYPE = 4418;
		public long babyid;
		
		public BabyStage3ClearFeedColddown() : base(4418)
		{
			babyid = 0;
		}
		
		public override object Clone()
		{
			return new BabyStage3ClearFeedColddown(){babyid = babyid};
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
