/*
 * Command 4422 carrying one 64-bit babyid, which starts at 0; marshal writes it and unmarshal
 * reads it back with unmarshal_long, keeping both sides the same width.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyActivate : Command
	{	
		public const int COMMAND_TYPE = 4422;
		public long babyid;
		
		public BabyActivate() : base(4422)
		{
			babyid = 0;
		}
		
		public override object Clone()
		{
			return new BabyActivate(){babyid = babyid};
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
