/*
 * Defines message type 4248, with retcode, roleid, a vector of GPair entries named obtain_items,
 * and localsid. Clone clones the vector; marshal and unmarshal put it between roleid and localsid.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionTopRankAward_Re : Protocol
	{
		/// <summary>
		/// 4248 skips 4247, so this code is not FactionTopRankAward's type plus one.
		/// </summary>
		public const int PROTOCOL_TYPE = 4248; //protocol constant
		public int retcode;
		public long roleid;
		public RpcDataVector<GPair> obtain_items;
		public uint localsid;

		// The constructor of protocol
 		public FactionTopRankAward_Re() : base(PROTOCOL_TYPE, 128, 1) 
		{
			retcode = 0;
			roleid = 0;
			obtain_items = new RpcDataVector<GPair>();
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FactionTopRankAward_Re _Protocol_ = new FactionTopRankAward_Re();
			_Protocol_.retcode = retcode;
			_Protocol_.roleid = roleid;
			_Protocol_.obtain_items = (RpcDataVector<GPair>)obtain_items.Clone();
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(retcode);
			_Os_.marshal(roleid);
			_Os_.marshal(obtain_items);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			retcode = _Os_.unmarshal_int();
			roleid = _Os_.unmarshal_long();
			// obtain_items is decoded into the existing vector rather than reassigned, unlike the
			// scalar fields around it.
			_Os_.unmarshal(obtain_items);
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
