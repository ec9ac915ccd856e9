/*
 * Protocol message carrying roleid, a GFactionApply vector, a GFactionInvite vector and localsid.
 * marshal and unmarshal process them in that order, and Clone clones both vectors.
 */
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
	public class FactionEx_Re : Protocol
	{	
		public const int PROTOCOL_TYPE = 4228;
		public long	roleid;
		public RpcDataVector<GFactionApply> apply_vec;
		public RpcDataVector<GFactionInvite> invite_vec;
		public uint    localsid;

		/// <summary>
		/// The second base argument, 200*1024 = 204800, is far larger than the 128 that most
		/// messages in this set pass.
		/// </summary>
		public FactionEx_Re() : base (4228, 200*1024, 1)
		{
			roleid = 0;
			apply_vec = new RpcDataVector<GFactionApply>();
			invite_vec = new RpcDataVector<GFactionInvite>();
			localsid = 0;
		}
		public override object Clone()
		{
			FactionEx_Re p = new FactionEx_Re();
			p.roleid = roleid;
			p.apply_vec = (RpcDataVector<GFactionApply>) apply_vec.Clone();
			p.invite_vec = (RpcDataVector<GFactionInvite>) invite_vec.Clone();
			p.localsid = localsid;
			return p;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(apply_vec);
			os.marshal(invite_vec);
			os.marshal(localsid);
			return os;
		}

		/// <summary>
		/// Both vectors are decoded into the instances the constructor created, apply_vec first.
		/// That order must match marshal.
		/// </summary>
		public override OctetsStream unmarshal(OctetsStream os)
		{
			roleid = os.unmarshal_long();
			os.unmarshal(apply_vec);
			os.unmarshal(invite_vec);
			localsid = os.unmarshal_uint();	
			return os;
		}
	}
};
