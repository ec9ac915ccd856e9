/*
 * Broadcast of type 1088 describing one player's changed state: role id, score, combo count, rage
 * value and final bubble type. All five fields are value types, so Clone copies them directly.
 * marshal and unmarshal use the order long, float, short, int, byte.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 泡泡龙玩家状态改变的转播
	public class BubblePlayerStatusNotify : Command
	{
		public long        roleid;	////< 状态改变玩家的id
		/// <summary>
		/// Score travels as a float, so fractional scores survive the round trip, but values beyond
		/// about seven significant digits lose precision.
		/// </summary>
		public float       score;	////< 更新后的当前分数
		public short        combo;	////< 这次状态改变的combo次数
		public int         burstvalue;	////< 当前的怒气值
		public byte        finalperf;	////< 如果不为0的话，泡泡队列清空前一个泡泡的类型

		public const int COMMAND_TYPE = 1088;
		public BubblePlayerStatusNotify()
			: base( COMMAND_TYPE )
		{
			roleid = 0;
			score = 0;
			combo = 0;
			burstvalue = 0;
			finalperf = 0;
		}
		public override object Clone()
		{
			return new BubblePlayerStatusNotify( ) { roleid = this.roleid, score = this.score, combo = this.combo, burstvalue = this.burstvalue, finalperf = this.finalperf, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( roleid );
			os.marshal( score );
			os.marshal( combo );
			os.marshal( burstvalue );
			os.marshal( finalperf );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			roleid = os.unmarshal_long( );
			score = os.unmarshal_float( );
			combo = os.unmarshal_short( );
			burstvalue = os.unmarshal_int( );
			finalperf = os.unmarshal_byte( );
			return os;
		}
	}
}
