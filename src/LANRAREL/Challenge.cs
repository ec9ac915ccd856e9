/*
 * Carries a nonce, a version number, an edition byte sequence and a one-byte algo value, and
 * serializes them in that order. Clone copies both Octets, so the copy does not share them with
 * the source.
 */
using LANRAREL.IO;
using LANRAREL.Common;
namespace LANRAREL
{
	public class Challenge : Protocol
	{

		public new const int PROTOCOL_TYPE = 1;
		public Octets nonce;
		public uint version;
		public Octets edition;
		public sbyte algo;
		public Challenge() : base(1, 64, 101)
		{

			this.nonce = new Octets();
			this.version = 0;
			this.edition = new Octets();
			this.algo = 0;
		}

		///<summary>
		/// 自动生成 copy函数
		///</summary>
		public override object Clone()
		{
			return new Challenge()
			{
				nonce = (Octets)nonce.Clone(),
				version = version,
				edition = (Octets)edition.Clone(),
				algo = algo,

			};
		}
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(nonce);
			os.marshal(version);
			os.marshal(edition);
			// algo is a signed byte, so it is written and read with the sbyte calls and its values
			// must fit in -128 to 127.
			os.marshal(algo);
			return os;
		}
		public override OctetsStream unmarshal(OctetsStream os)
		{
			this.nonce = os.unmarshal_Octets();
			this.version = os.unmarshal_uint();
			this.edition = os.unmarshal_Octets();
			this.algo = os.unmarshal_sbyte();
			return os;
		}

	}
}
