/*
 * Defines a message type with no fields. marshal and unmarshal return the stream without writing
 * or reading anything, and Clone returns a fresh instance because there is no state to copy.
 */
using LANRAREL.IO;
using LANRAREL.Common;

namespace LANRAREL
{
	/// <summary>
	/// COMPRESSBINDER 协议
	/// </summary>
	public class COMPRESSBINDER : Protocol
	{

		public new const int PROTOCOL_TYPE = 16;

		public COMPRESSBINDER() : base(16, 65536, 1)
		{
		}
		//自动生成 copy函数
		public override object Clone()
		{
			COMPRESSBINDER g = new COMPRESSBINDER();
			return g;
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			return os;
		}
	}
}
