/*
 * Reply shape for talent training, numbered 4428, holding a return code, the baby id, the new
 * talent value and the talent level. marshal and unmarshal walk the four fields in one fixed order
 * (int, long, int, int), so any reader of the stream must use the same sequence.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	public class BabyTalentTrain_Re : Command
	{
		public int         retcode;	////< 返回码， ERR_SUCCESS 表示成功
		public long        babyid;	////< 宝宝id
                                        public int talent_value;	////< 天赋的值：目前只有性格值
                                        /// <summary>
                                        /// The constructor also sets this to zero, so an instance
                                        /// whose level is never assigned or decoded reads as an
                                        /// unchanged talent.
                                        /// </summary>
                                        public int talent_level;	////< 当前性格的等级， 传0时，此处表示性格没有变化，

		public const int COMMAND_TYPE = 4428;
		public BabyTalentTrain_Re()
			: base( COMMAND_TYPE )
		{
			retcode = 0;
			babyid = 0;
			talent_value = 0;
			talent_level = 0;
		}
		public override object Clone()
		{
			return new BabyTalentTrain_Re( ) { retcode = this.retcode, babyid = this.babyid, talent_value = this.talent_value, talent_level = this.talent_level, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal( retcode );
			os.marshal( babyid );
			os.marshal( talent_value );
			os.marshal( talent_level );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			retcode = os.unmarshal_int( );
			babyid = os.unmarshal_long( );
			talent_value = os.unmarshal_int( );
			talent_level = os.unmarshal_int( );
			return os;
		}
	}
}
