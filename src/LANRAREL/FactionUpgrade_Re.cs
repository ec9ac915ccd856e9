/*
 * Defines message type 4218, holding an int retcode, an sbyte level and localsid, all copied
 * directly by Clone.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionUpgrade_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 4218; //protocol constant
		public int retcode;
		/// <summary>
		/// level is an sbyte, so it holds -128 to 127; a larger value cannot be stored in this
		/// field.
		/// </summary>
		public sbyte level;
		public uint localsid;

		// The constructor of protocol
 		public FactionUpgrade_Re() : base(PROTOCOL_TYPE, 128, 1) 
		{
			retcode = 0;
			level = 0;
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FactionUpgrade_Re _Protocol_ = new FactionUpgrade_Re();
			_Protocol_.retcode = retcode;
			_Protocol_.level = level;
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(retcode);
			_Os_.marshal(level);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			retcode = _Os_.unmarshal_int();
			// Read with unmarshal_sbyte to match the sbyte that marshal writes.
			level = _Os_.unmarshal_sbyte();
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
