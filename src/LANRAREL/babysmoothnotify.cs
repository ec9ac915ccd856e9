/*
 * Command 4441 carrying a 64-bit babyid and a byte smooth_state (0..255), both 0 on construction;
 * marshal writes babyid first and unmarshal reads a long then a byte to match.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabySmoothNotify : Command
	{	
		public const int COMMAND_TYPE = 4441;
		public long babyid;
		public byte smooth_state;
		
		public BabySmoothNotify() : base(4441)
		{
			babyid = 0;
			smooth_state = 0;
		}
		
		public override object Clone()
		{
			return new BabySmoothNotify(){babyid = babyid, smooth_state = smooth_state};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(babyid);
			os.marshal(smooth_state);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			babyid = os.unmarshal_long();
			smooth_state = os.unmarshal_byte();
			return os;
		}
	}
}
