/*
 * Wraps one opaque Octets payload as protocol 34; marshal writes it and unmarshal reads it back as
 * the only field.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	public class GameDataSend : LANRAREL.IO.Protocol
	{
		
		public const int PROTOCOL_TYPE = 34;
		public Octets data;
		
		public GameDataSend() : base(34, 204800, 1)
		{		
			data = new Octets();
		}
		
		public override object Clone()
		{
			// data goes through Octets.Clone rather than assignment, so the copy does not simply
			// reuse this instance's reference.
			return new GameDataSend(){data = (Octets)data.Clone()};
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(data);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			data = os.unmarshal_Octets();
			return os;
		}
	}
}
