/*
 * Carries a baby id and a talent id as command type 4427. marshal writes the long id and then the
 * talent byte, and unmarshal must read them back in that same order and width. Clone copies both
 * values into a new instance.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	public class BabyTalentTrain : Command
	{
		public long        babyid;	////< 宝宝id
		public byte        talentid;	////< 宝宝的talentid,目前只有性格talentid 为 1，后期开放天赋时会另外添加

		public const int COMMAND_TYPE = 4427;
		public BabyTalentTrain()
			: base( COMMAND_TYPE )
		{
			babyid = 0;
			talentid = 0;
		}
		public override object Clone()
		{
			return new BabyTalentTrain( ) { babyid = this.babyid, talentid = this.talentid, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( babyid );
			os.marshal( talentid );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			babyid = os.unmarshal_long( );
			talentid = os.unmarshal_byte( );
			return os;
		}
	}
}
