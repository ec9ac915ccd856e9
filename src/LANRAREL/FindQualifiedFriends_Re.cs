/*
 * Defines message type 8603, with retcode, localsid, an Octets host_city and a vector of
 * QualifiedPlayer entries. Clone clones host_city and players; marshal and unmarshal use the order
 * retcode, localsid, host_city, players.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FindQualifiedFriends_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 8603; //protocol constant
		public int retcode;
		public int localsid;
		public Octets host_city;
		public RpcDataVector<QualifiedPlayer> players;

		// The constructor of protocol
 		public FindQualifiedFriends_Re() : base(PROTOCOL_TYPE, 4096, 1) 
		{
			retcode = 0;
			localsid = 0;
			host_city = new Octets();
			players = new RpcDataVector<QualifiedPlayer>();
		}
		
		// Clone
		public override object Clone()
		{
			FindQualifiedFriends_Re _Protocol_ = new FindQualifiedFriends_Re();
			_Protocol_.retcode = retcode;
			_Protocol_.localsid = localsid;
			_Protocol_.host_city = (Octets)host_city.Clone();
			_Protocol_.players = (RpcDataVector<QualifiedPlayer>)players.Clone();
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(retcode);
			_Os_.marshal(localsid);
			// host_city precedes players, so the reader has to finish the Octets value before it
			// can start on the vector.
			_Os_.marshal(host_city);
			_Os_.marshal(players);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			retcode = _Os_.unmarshal_int();
			localsid = _Os_.unmarshal_int();
			host_city = _Os_.unmarshal_Octets();
			// players is filled in place, while host_city above is replaced.
			_Os_.unmarshal(players);
			return _Os_;
		}

	}
}
