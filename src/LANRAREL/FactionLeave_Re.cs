/*
 * Defines message type 4216, which carries an int retcode with a role id, a role name and
 * localsid. Clone copies the value fields and clones rolename; marshal and unmarshal share the
 * order retcode, roleid, rolename, localsid.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionLeave_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 4216; //protocol constant
		public int retcode;
		public long roleid;
		public Octets rolename;
		public uint localsid;

		// The constructor of protocol
 		public FactionLeave_Re() : base(PROTOCOL_TYPE, 128, 1) 
		{
			retcode = 0;
			roleid = 0;
			rolename = new Octets();
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FactionLeave_Re _Protocol_ = new FactionLeave_Re();
			_Protocol_.retcode = retcode;
			_Protocol_.roleid = roleid;
			_Protocol_.rolename = (Octets)rolename.Clone();
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(retcode);
			_Os_.marshal(roleid);
			_Os_.marshal(rolename);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			retcode = _Os_.unmarshal_int();
			roleid = _Os_.unmarshal_long();
			// rolename is replaced by the Octets the stream returns, so the object held before the
			// call is dropped rather than overwritten.
			rolename = _Os_.unmarshal_Octets();
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
