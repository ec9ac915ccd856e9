/*
 * Reply of type 4432 to starting baby work, carrying a return code, the baby id, the work type,
 * today's work count, the energy value and an end timestamp. marshal and unmarshal share one field
 * order with mixed widths (int, long, byte, short, int, int), so adding or moving a field means
 * changing both methods together.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 宝宝开始工作请求返回
	public class BabyWorkStart_Re : Command
	{
		public int         retcode;	////< 返回码， ERR_SUCCESS 表示成功
		public long        babyid;	////< 宝宝id
		public byte        work_type;	////< 当前工作类型，如果retcode是ERR_SUCCESS则表示开始这个工作，其他表示错误
		public short        today_work_num;	////< 今天的工作次数
		public int         energy_value;	////< 宝宝当前的元神值
		/// <summary>
		/// Example: with work_end_time 5000, a current timestamp of 4999 means the work is still
		/// running, while 5000 or later means it is done. Being an int, the field holds at most
		/// 2147483647.
		/// </summary>
		public int         work_end_time;	////< 当前工作完成的时间戳(当现在的时间戳大于等于这个时间戳则表示宝宝工作已经完成)

		public const int COMMAND_TYPE = 4432;
		public BabyWorkStart_Re()
			: base( COMMAND_TYPE )
		{
			retcode = 0;
			babyid = 0;
			work_type = 0;
			today_work_num = 0;
			energy_value = 0;
			work_end_time = 0;
		}
		public override object Clone()
		{
			return new BabyWorkStart_Re( ) { retcode = this.retcode, babyid = this.babyid, work_type = this.work_type, today_work_num = this.today_work_num, energy_value = this.energy_value, work_end_time = this.work_end_time, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( retcode );
			os.marshal( babyid );
			os.marshal( work_type );
			os.marshal( today_work_num );
			os.marshal( energy_value );
			os.marshal( work_end_time );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			retcode = os.unmarshal_int( );
			babyid = os.unmarshal_long( );
			work_type = os.unmarshal_byte( );
			today_work_num = os.unmarshal_short( );
			energy_value = os.unmarshal_int( );
			work_end_time = os.unmarshal_int( );
			return os;
		}
	}
}
