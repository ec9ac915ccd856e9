/*
 * Defines message type 4238, with retcode, contribution, contribution_total, itemid and localsid.
 * Every field is a value type, so Clone is a field-by-field copy, and marshal/unmarshal keep the
 * same order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionSignIn_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 4238; //protocol constant
		public int retcode;
		public int contribution;
		public int contribution_total;
		public int itemid;
		public uint localsid;

		// The constructor of protocol
 		public FactionSignIn_Re() : base(PROTOCOL_TYPE, 128, 1) 
		{
			retcode = 0;
			contribution = 0;
			contribution_total = 0;
			itemid = 0;
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FactionSignIn_Re _Protocol_ = new FactionSignIn_Re();
			_Protocol_.retcode = retcode;
			_Protocol_.contribution = contribution;
			_Protocol_.contribution_total = contribution_total;
			_Protocol_.itemid = itemid;
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(retcode);
			// contribution and contribution_total are separate ints with no relation enforced
			// here; both travel as written, including zero or negative values.
			_Os_.marshal(contribution);
			_Os_.marshal(contribution_total);
			_Os_.marshal(itemid);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			retcode = _Os_.unmarshal_int();
			contribution = _Os_.unmarshal_int();
			contribution_total = _Os_.unmarshal_int();
			// itemid is read as the int that follows the two contribution values; since all three
			// share a type, reordering would misassign them silently.
			itemid = _Os_.unmarshal_int();
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
