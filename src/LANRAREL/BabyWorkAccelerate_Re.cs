/*
 * Reply of type 4434 made of a return code followed by the baby id. unmarshal reads the int before
 * the long, mirroring marshal, and swapping the two reads would misread both fields.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	public class BabyWorkAccelerate_Re : Command
	{
		public int         retcode;	////< 返回码， ERR_SUCCESS 表示成功
		public long        babyid;	////< 宝宝id

		public const int COMMAND_TYPE = 4434;
		public BabyWorkAccelerate_Re()
			: base( COMMAND_TYPE )
		{
			retcode = 0;
			babyid = 0;
		}
		public override object Clone()
		{
			return new BabyWorkAccelerate_Re( ) { retcode = this.retcode, babyid = this.babyid, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( retcode );
			os.marshal( babyid );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			retcode = os.unmarshal_int( );
			babyid = os.unmarshal_long( );
			return os;
		}
	}
}
