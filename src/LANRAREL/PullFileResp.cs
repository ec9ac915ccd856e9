/*
 * Wire message of type 7054 that answers a pull-file request. It carries a result code, then the
 * request's sequence number, role, zone and team ids, file type and file name, plus an MD5 sum and
 * the file attachment. marshal and unmarshal handle the fields in the same fixed order, so any new
 * field has to be added to both at the same position.
 */
using LANRAREL.Common;
using LANRAREL.IO;
namespace LANRAREL
{
		/// <summary>
		/// 管理器返回的拉消息给客户端 
		/// 
		/// </summary>
		public class PullFileResp : LANRAREL.IO.Protocol
		{
			/// <summary>
			/// Must equal the first argument the constructor passes to Protocol.
			/// </summary>
			public const int PROTOCOL_TYPE = 7054;
	
			/// <summary>
			/// Written and read before seq, so it leads the byte layout.
			/// </summary>
			public int result;

			/// <summary>
			/// 消息序列号 
			/// </summary>		
			public int seq;
			/// <summary>
			/// 角色ID 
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
			/// 文件名 
			/// </summary>		
			public LANRAREL.Common.Octets filename;
			/// <summary>
			/// 文件MD5 
			/// </summary>		
			public LANRAREL.Common.Octets md5_sum;
			/// <summary>
			/// 文件附件 
			/// </summary>		
			public LANRAREL.Common.Octets attachment;

			/// <summary>
			/// Scalars start at 0, and the three Octets fields start as new empty instances, so a
			/// default response marshals without null fields.
			/// </summary>
			public PullFileResp() : base(7054, 1048576, 1)
			{
				result = 0;
				seq = 0;
				roleid = 0;
				zoneid = 0;
				teamid = 0;
				ftype = 0;
				filename = new LANRAREL.Common.Octets();
				md5_sum = new LANRAREL.Common.Octets();
				attachment = new LANRAREL.Common.Octets();
			}

			/// <summary>
			/// Copies the scalars and runs filename, md5_sum and attachment through their own
			/// Clone.
			/// </summary>
			public override object Clone()
			{
				return new PullFileResp
				{
					result = result,
					seq = seq,
					roleid = roleid,
					zoneid = zoneid,
					teamid = teamid,
					ftype = ftype,
					filename = (LANRAREL.Common.Octets)filename.Clone(),
					md5_sum = (LANRAREL.Common.Octets)md5_sum.Clone(),
					attachment = (LANRAREL.Common.Octets)attachment.Clone(),
				};
			}

			/// <summary>
			/// Field order and widths here define the layout; unmarshal mirrors them exactly.
			/// </summary>
			public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
			{
				os.marshal(this.result);
				os.marshal(this.seq);
				os.marshal(this.roleid);
				os.marshal(this.zoneid);
				os.marshal(this.teamid);
				os.marshal(this.ftype);
				os.marshal(this.filename);
				os.marshal(this.md5_sum);
				os.marshal(this.attachment);
				return os;
			}

			/// <summary>
			/// Reads result first and attachment last, matching marshal.
			/// </summary>
			public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
			{
				this.result = os.unmarshal_int();
				this.seq = os.unmarshal_int();
				this.roleid = os.unmarshal_long();
				this.zoneid = os.unmarshal_int();
				this.teamid = os.unmarshal_long();
				this.ftype = os.unmarshal_int();
				this.filename = os.unmarshal_Octets();
				this.md5_sum = os.unmarshal_Octets();
				this.attachment = os.unmarshal_Octets();
				return os;
			}
		}
}
