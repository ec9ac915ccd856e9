/*
 * Request of type 4431 naming a baby and a work type byte. The long id is marshaled first and the
 * byte second, and unmarshal reads them back in that order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 宝宝工作请求
	public class BabyWorkStart : Command
	{
		public long        babyid;	////< 宝宝id
		public byte        work_type;	////< 工作类型(0:冒险，1:修习武学,2:萌化)

		public const int COMMAND_TYPE = 4431;
		public BabyWorkStart()
			: base( COMMAND_TYPE )
		{
			babyid = 0;
			work_type = 0;
		}
		public override object Clone()
		{
			return new BabyWorkStart( ) { babyid = this.babyid, work_type = this.work_type, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( babyid );
			os.marshal( work_type );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			babyid = os.unmarshal_long( );
			work_type = os.unmarshal_byte( );
			return os;
		}
	}
}
