/*
 * Wraps a single AstrologyDetail record as command 2300; marshal and unmarshal hand the whole
 * record to the stream, so that record's own layout is this message's entire payload.
 */
namespace LANRAREL
{
	//协议类，由gnproto1.2工具自动生成，禁止修改
	public class AstrologyDetailNotify : Command
	{	
		/// <summary>
		/// Holds the same number that the constructor passes to base, so the two must be changed
		/// together.
		/// </summary>
		public const int COMMAND_TYPE = 2300;
		public LANRAREL.Rpcdata.AstrologyDetail data;
		
		public AstrologyDetailNotify() : base(2300)
		{
			data = new LANRAREL.Rpcdata.AstrologyDetail();
		}
		
		public override object Clone()
		{
			return new AstrologyDetailNotify(){data = (LANRAREL.Rpcdata.AstrologyDetail)data.Clone()};
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(data);
			return os;
		}
		
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			// Decodes into the instance the constructor made rather than assigning a new one, so
			// data must not be null here.
			os.unmarshal(data);
			return os;
		}
	}
}
