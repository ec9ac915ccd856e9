/*
 * Reply of type 4430 that echoes the baby id and wing id behind a return code. Its layout is the
 * request's two fields with a leading int retcode, so the three reads in unmarshal must stay in
 * the order int, long, short.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	public class BabyTalentWingSet_Re : Command
	{
		public int         retcode;	////< 返回码， ERR_SUCCESS 表示成功
		public long        babyid;	////< 宝宝id
		public short        wingid;

		public const int COMMAND_TYPE = 4430;
		public BabyTalentWingSet_Re()
			: base( COMMAND_TYPE )
		{
			retcode = 0;
			babyid = 0;
			wingid = 0;
		}
		public override object Clone()
		{
			return new BabyTalentWingSet_Re( ) { retcode = this.retcode, babyid = this.babyid, wingid = this.wingid, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( retcode );
			os.marshal( babyid );
			os.marshal( wingid );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			retcode = os.unmarshal_int( );
			babyid = os.unmarshal_long( );
			wingid = os.unmarshal_short( );
			return os;
		}
	}
}
