/*
 * Command 4433 whose only payload is the baby id. marshal and unmarshal each move that single
 * long, and Clone copies it into a new instance.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 宝宝工作，加速请求
	public class BabyWorkAccelerate : Command
	{
		public long        babyid;	////< 宝宝id

		public const int COMMAND_TYPE = 4433;
		public BabyWorkAccelerate()
			: base( COMMAND_TYPE )
		{
			babyid = 0;
		}
		public override object Clone()
		{
			return new BabyWorkAccelerate( ) { babyid = this.babyid, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( babyid );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			babyid = os.unmarshal_long( );
			return os;
		}
	}
}
