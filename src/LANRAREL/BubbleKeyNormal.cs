/*
 * Command 1085 that sends a byte vector of bubbles followed by one byte. The vector goes first and
 * is filled in place by unmarshal, which relies on the constructor having allocated it. finalperf
 * follows as a single byte, and a fresh instance holds zero.
 */
using LANRAREL.Common;

namespace LANRAREL
{
	////\file AUTO GENERATED, DO NOT MODIFY!

	////\brief 泡泡龙游戏数据一次传输
	public class BubbleKeyNormal : Command
	{
		public ByteVector  notes;	////< 一次传输的泡泡队列
		public byte        finalperf;	////< 如果不为0的话，泡泡队列清空前一个泡泡的类型

		public const int COMMAND_TYPE = 1085;
		public BubbleKeyNormal()
			: base( COMMAND_TYPE )
		{
			notes = new ByteVector();
			finalperf = 0;
		}
		public override object Clone()
		{
			return new BubbleKeyNormal( ) { notes = (ByteVector)this.notes.Clone(), finalperf = this.finalperf, };
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(notes);
			os.marshal( finalperf );
			return os;
		}
		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(notes);
			finalperf = os.unmarshal_byte( );
			return os;
		}
	}
}
