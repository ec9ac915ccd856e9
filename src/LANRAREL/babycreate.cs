/*
 * Command 4400 with no fields; marshal and unmarshal return the stream without writing or reading
 * anything, and Clone just builds a fresh instance.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyCreate : Command
	{	
		public const int COMMAND_TYPE = 4400;
		
		public BabyCreate() : base(4400)
		{
		}
		
		public override object Clone()
		{
			BabyCreate g = new BabyCreate();
			return g;
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			return os;
		}
	}
}
