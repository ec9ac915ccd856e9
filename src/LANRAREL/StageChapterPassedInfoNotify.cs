/*
 * Carries one 64-bit value, stage_chapter_passed_mask, written and read as a long.
 */
namespace LANRAREL
{
using System.Net.Sockets;
using LANRAREL.Common;

public class StageChapterPassedInfoNotify : Command
{
	public const int COMMAND_TYPE = 3526;
	
	/// <summary>
	/// Held as a long, giving 64 bits; the class stores and transfers it without examining
	/// individual bits.
	/// </summary>
	public long stage_chapter_passed_mask;

	public StageChapterPassedInfoNotify() : base(3526)
	{
		stage_chapter_passed_mask = 0;
	}

	public override object Clone()
	{
		StageChapterPassedInfoNotify g = new StageChapterPassedInfoNotify();
		g.stage_chapter_passed_mask = stage_chapter_passed_mask;
		return g;
	}

	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(stage_chapter_passed_mask);
		return os;
	}

	public override OctetsStream unmarshal(OctetsStream os)
	{
		stage_chapter_passed_mask = os.unmarshal_long();
		return os;
	}
}

}
