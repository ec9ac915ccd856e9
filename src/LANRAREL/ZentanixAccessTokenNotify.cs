using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	/// <summary>
	/// Carries a single access token and has no role id or localsid field.
	/// </summary>
	public class ZentanixAccessTokenNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 200110; //protocol constant
		public Octets access_token;

		// The constructor of protocol
 		public ZentanixAccessTokenNotify() : base(PROTOCOL_TYPE, 1024, 1) 
		{
			access_token = new Octets();
		}
		
		// Clone
		public override object Clone()
		{
			ZentanixAccessTokenNotify _Protocol_ = new ZentanixAccessTokenNotify();
			// The token is cloned so the copy does not share the bytes.
			_Protocol_.access_token = (Octets)access_token.Clone();
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(access_token);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			access_token = _Os_.unmarshal_Octets();
			return _Os_;
		}

	}
}
