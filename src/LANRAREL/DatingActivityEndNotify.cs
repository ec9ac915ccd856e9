/*
 * Carries a single int end time as protocol type 8611; marshal and unmarshal move only that field,
 * so the body is that one value.
 */
namespace LANRAREL
{
	public class DatingActivityEndNotify : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8611;
		public int end_time;

		public DatingActivityEndNotify() : base(PROTOCOL_TYPE, 128, 1)
		{
			end_time = 0;
		}

		public override object Clone()
		{
			return new DatingActivityEndNotify
			{
				end_time = end_time
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(end_time);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			end_time = os.unmarshal_int();
			return os;
		}
	}
}
