/*
 * Request of type 4429 that pairs a baby id with a wing id stored as a short. marshal writes the
 * long id before the short, and unmarshal reads them in that same order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	public class BabyTalentWingSet : Command
	{
		public long        babyid;	////< 宝宝id
		public short        wingid;

		public const int COMMAND_TYPE = 4429;
		public BabyTalentWingSet()
			: base( COMMAND_TYPE )
		{
			babyid = 0;
			wingid = 0;
		}
		public override object Clone()
		{
			return new BabyTalentWingSet( ) { babyid = this.babyid, wingid = this.wingid, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( babyid );
			os.marshal( wingid );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			babyid = os.unmarshal_long( );
			wingid = os.unmarshal_short( );
			return os;
		}
	}
}
