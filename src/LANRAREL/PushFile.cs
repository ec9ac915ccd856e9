/*
 * Wire message of type 7051 for a push-file request. It carries a sequence number, role, zone and
 * team ids, a file type, a token with its type, and the file contents to upload. marshal writes
 * the fields in declaration order, and unmarshal reads them back in that same order with
 * type-matched readers.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
		/// <summary>
		/// 客户端发来的推文件请求 
		///  
		/// </summary>
		public class PushFile : LANRAREL.IO.Protocol
		{
			/// <summary>
			/// Must equal the first argument the constructor passes to Protocol.
			/// </summary>
			public const int PROTOCOL_TYPE = 7051;
	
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
			/// 要上传的文件 
			/// </summary>		
			public LANRAREL.Common.Octets file;

			/// <summary>
			/// Scalars start at 0, and token and file start as new empty Octets instances, so an
			/// unfilled message has no null fields.
			/// </summary>
			public PushFile() : base(7051, 902400, 1)
			{
				seq = 0;
				roleid = 0;
				zoneid = 0;
				teamid = 0;
				ftype = 0;
				token_type = 0;
				token = new LANRAREL.Common.Octets();
				file = new LANRAREL.Common.Octets();
			}

			/// <summary>
			/// Copies the scalars and runs token and file through their own Clone.
			/// </summary>
			public override object Clone()
			{
				return new PushFile
				{
					seq = seq,
					roleid = roleid,
					zoneid = zoneid,
					teamid = teamid,
					ftype = ftype,
					token_type = token_type,
					token = (LANRAREL.Common.Octets)token.Clone(),
					file = (LANRAREL.Common.Octets)file.Clone(),
				};
			}

			/// <summary>
			/// The write order, with the ids as long and the rest as int, has to match unmarshal
			/// field for field.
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
				os.marshal(this.file);
				return os;
			}

			/// <summary>
			/// Replaces every field from the stream, ending with the file bytes.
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
				this.file = os.unmarshal_Octets();
				return os;
			}
		}
}
