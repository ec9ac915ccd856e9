/*
 * Defines message type 4245, bundling roleid, rolename, recommend_roleid, a FactionInfoBrief and
 * localsid. Clone clones rolename and faction_info and copies the rest; marshal and unmarshal
 * process the fields in that order.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using LANRAREL.IO;

namespace LANRAREL
{
	public class FactionRecommendNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 4245; //protocol constant
		public long roleid;
		public Octets rolename;
		public long recommend_roleid;
		/// <summary>
		/// Set by the constructor and decoded in place by unmarshal, so this field keeps the same
		/// object across decodes.
		/// </summary>
		public FactionInfoBrief faction_info;
		public uint localsid;

		// The constructor of protocol
 		public FactionRecommendNotify() : base(PROTOCOL_TYPE, 1024, 1) 
		{
			roleid = 0;
			rolename = new Octets();
			recommend_roleid = 0;
			faction_info = new FactionInfoBrief();
			localsid = 0;
		}
		
		// Clone
		public override object Clone()
		{
			FactionRecommendNotify _Protocol_ = new FactionRecommendNotify();
			_Protocol_.roleid = roleid;
			_Protocol_.rolename = (Octets)rolename.Clone();
			_Protocol_.recommend_roleid = recommend_roleid;
			_Protocol_.faction_info = (FactionInfoBrief)faction_info.Clone();
			_Protocol_.localsid = localsid;
			return _Protocol_;
		}
		
		// Marshal Protocol Octets Stream OutPut
		public override OctetsStream marshal(OctetsStream _Os_)
		{
			_Os_.marshal(roleid);
			_Os_.marshal(rolename);
			_Os_.marshal(recommend_roleid);
			_Os_.marshal(faction_info);
			_Os_.marshal(localsid);
			return _Os_;
		}
		
		// Unmarshal Protocol Octets Stream InPut
		public override OctetsStream unmarshal(OctetsStream _Os_)
		{
			roleid = _Os_.unmarshal_long();
			// rolename is swapped for the newly read Octets, unlike faction_info, which keeps its
			// object.
			rolename = _Os_.unmarshal_Octets();
			recommend_roleid = _Os_.unmarshal_long();
			_Os_.unmarshal(faction_info);
			localsid = _Os_.unmarshal_uint();
			return _Os_;
		}

	}
}
