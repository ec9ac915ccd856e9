/*
 * Command 4411 carrying an int retcode, a 64-bit babyid, then three ints: growth_value,
 * feed_colddown_time and today_feed_count.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class BabyStage2Feed_Re : Command
	{	
		public const int COMMAND_TYPE = 4411;
		public int retcode;
		public long babyid;
		public int growth_value;
		/// <summary>
		/// Carried as a raw int; nothing in this class converts it or checks its unit.
		/// </summary>
		public int feed_colddown_time;
		public int today_feed_count;
		
		public BabyStage2Feed_Re() : base(4411)
		{
			retcode = 0;
			babyid = 0;
			growth_value = 0;
			feed_colddown_time = 0;
			today_feed_count = 0;
		}
		
		public override object Clone()
		{
			return new BabyStage2Feed_Re(){retcode = retcode, babyid = babyid, growth_value = growth_value, feed_colddown_time = feed_colddown_time, today_feed_count = today_feed_count};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			// Order is retcode, babyid, growth_value, feed_colddown_time, today_feed_count; the
			// last three are all ints, so misordered reads in unmarshal would shuffle them
			// silently instead of failing.
			os.marshal(retcode);
			os.marshal(babyid);
			os.marshal(growth_value);
			os.marshal(feed_colddown_time);
			os.marshal(today_feed_count);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			retcode = os.unmarshal_int();
			babyid = os.unmarshal_long();
			growth_value = os.unmarshal_int();
			feed_colddown_time = os.unmarshal_int();
			today_feed_count = os.unmarshal_int();
			return os;
		}
	}
}
