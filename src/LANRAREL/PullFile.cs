/*
 * Wire message of type 7053 for a pull-file request. It carries a sequence number, role, zone and
 * team ids, a file type, a token with its type, and a file name. marshal writes the fields in
 * declaration order, and unmarshal reads them back in the same order with readers matching each
 * field's type.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
		/// <summary>
		/// 客户端发来的拉文件请求 
		///  
		/// </summary>
		public class PullFile : LANRAREL.IO.Protocol
		{
			/// <summary>
			/// Must equal the first argument the constructor passes to Protocol.
			/// </summary>
			public const int PROTOCOL_TYPE = 7053;
	
			/// <summary>
			/// 请求消息序列号 
			/// </summary>		
			public int seq;
			/// <summary>
			/// 请求发起的角色ID 
			/// </summary>		
			public long roleid;
			/// <summary>
			/// 区ID 
			/// </summary>		
			public int zoneid;
			/// <summary>
			/// 队伍ID 
			/// </summary>		
			public long teamid;
			/// <summary>
			/// 文件类型 
			/// </summary>		
			public int ftype;
			/// <summary>
			/// token类型 
			/// </summary>		
			public int token_type;
			/// <summary>
			/// token 
			/// </summary>		
			public LANRAREL.Common.Octets token;
			/// <summary>
			/// 文件名 
			/// </summary>		
			public LANRAREL.Common.Octets filename;

			/// <summary>
			/// Scalars start at 0, and each Octets field gets a new empty instance, so a fresh
			/// message has no null fields to marshal.
			/// </summary>
			public PullFile() : base(7053, 1024, 1)
			{
				seq = 0;
				roleid = 0;
				zoneid = 0;
				teamid = 0;
				ftype = 0;
				token_type = 0;
				token = new LANRAREL.Common.Octets();
				filename = new LANRAREL.Common.Octets();
			}

			/// <summary>
			/// Copies the scalars and runs each Octets field through its own Clone.
			/// </summary>
			public override object Clone()
			{
				return new PullFile
				{
					seq = seq,
					roleid = roleid,
					zoneid = zoneid,
					teamid = teamid,
					ftype = ftype,
					token_type = token_type,
					token = (LANRAREL.Common.Octets)token.Clone(),
					filename = (LANRAREL.Common.Octets)filename.Clone(),
				};
			}

			/// <summary>
			/// The write order and widths here define the byte layout; unmarshal must match them
			/// field for field, including int versus long.
			/// </summary>
			public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
			{
				os.marshal(this.seq);
				os.marshal(this.roleid);
				os.marshal(this.zoneid);
				os.marshal(this.teamid);
				os.marshal(this.ftype);
				os.marshal(this.token_type);
				os.marshal(this.token);
				os.marshal(this.filename);
				return os;
			}

			/// <summary>
			/// Overwrites every field, replacing the Octets fields with instances read from the
			/// stream.
			/// </summary>
			public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
			{
				this.seq = os.unmarshal_int();
				this.roleid = os.unmarshal_long();
				this.zoneid = os.unmarshal_int();
				this.teamid = os.unmarshal_long();
				this.ftype = os.unmarshal_int();
				this.token_type = os.unmarshal_int();
				this.token = os.unmarshal_Octets();
				this.filename = os.unmarshal_Octets();
				return os;
			}
		}
}
