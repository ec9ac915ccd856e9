/*
 * Carries a single int start time as protocol type 8610, the id just below the end notice; marshal
 * writes and unmarshal reads only that field.
 */
namespace LANRAREL
{
	public class DatingActivityStartNotify : LANRAREL.IO.Protocol
	{
		public const int PROTOCOL_TYPE = 8610;
		public int start_time;

		public DatingActivityStartNotify() : base(PROTOCOL_TYPE, 128, 1)
		{
			start_time = 0;
		}

		public override object Clone()
		{
			return new DatingActivityStartNotify
			{
				start_time = start_time
			};
		}

		public override Common.OctetsStream marshal(Common.OctetsStream os)
		{
			os.marshal(start_time);
			return os;
		}

		public override Common.OctetsStream unmarshal(Common.OctetsStream os)
		{
			start_time = os.unmarshal_int();
			return os;
		}
	}
}
