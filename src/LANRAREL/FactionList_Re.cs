/*
 * Defines message type 4226, carrying retcode, page, total_faction_num, a vector of
 * FactionInfoBrief entries and localsid. Clone clones the vector, and marshal/unmarshal handle the
 * fields in the same order, with the vector between total_faction_num and localsid.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionList_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 4226; //protocol constant
		public int retcode;
		public int page;
		public int total_faction_num;
		public RpcDataVector<FactionInfoBrief> list;
		public uint localsid;

		// The constructor of protocol
 		public FactionList_Re() : base(PROTOCOL_TYPE, 102400, 1) 
		{
			retcode = 0;
			page = 0;
			total_faction_num = 0;
			list = new RpcDataVector<FactionInfoBrief>();
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FactionList_Re _Protocol_ = new FactionList_Re();
			_Protocol_.retcode = retcode;
			_Protocol_.page = page;
			_Protocol_.total_faction_num = total_faction_num;
			_Protocol_.list = (RpcDataVector<FactionInfoBrief>)list.Clone();
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(retcode);
			_Os_.marshal(page);
			// total_faction_num is sent independently of list, so nothing here makes it equal the
			// number of entries written next.
			_Os_.marshal(total_faction_num);
			_Os_.marshal(list);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			retcode = _Os_.unmarshal_int();
			page = _Os_.unmarshal_int();
			total_faction_num = _Os_.unmarshal_int();
			// list is not reassigned; entries are decoded into the vector the constructor created.
			_Os_.unmarshal(list);
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
