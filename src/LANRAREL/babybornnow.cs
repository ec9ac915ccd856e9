/*
 * Command 4406 carrying one 64-bit babyid, starting at 0; marshal and unmarshal move only that
 * value, and Clone copies it into a new instance.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyBornNow : Command
	{	
		public const int COMMAND_TYPE = 4406;
		public long babyid;
		
		public BabyBornNow() : base(4406)
		{
			babyid = 0;
		}
		
		public override object Clone()
		{
			return new BabyBornNow(){babyid = babyid};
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
