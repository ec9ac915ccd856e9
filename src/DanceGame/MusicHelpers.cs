/*
 * Holds shared layout and timing constants and small static helpers: one reads a length-prefixed
 * character string from a binary stream, one maps a judge type to a judgement grade, and one
 * halves an integer.
 */
using System;
using System.IO;

namespace DanceGame
{
public class MusicHelpers
{

	public const string MyMusicsFolder = "MyMusics\\";
	public const int SmallItemSize = 96;
	public const int DefaultOffset = 384;
	public const int DoubleOffset = 768;
	public const float UnlimitedTime = 9999f;
	public const float ShortDelay = 12f;
	public const float UnitScale = 1f;
	public const float ShortWindow = 2f;
	public const float LongWindow = 7f;
	public const float HalfWindow = 0.5f;
	public const float DoubleWindow = 2f;
	public const float ModerateWindow = 5f;
	public const float ModerateRate = 5f;
	public const float LateWindow = 9.5f;
	public const int MediumOffset = 384;
	public const float FadeDuration = 5f;
	public const int PanelWidth = 288;
	public const int MediumItemSize = 96;
	public const int SmallStep = 32;
	public const int LargeStep = 128;
	public const string NotesBundlePath = "notes/notes1.unity3d";
	/// <summary>
	/// Reads a 32-bit count, then reads that many chars using the reader's encoding. A count of
	/// zero or less returns an empty string and reads nothing more.
	/// </summary>
	public static String ReadLengthPrefixedString(BinaryReader l)
	{
		int i = l.ReadInt32();
		if (i > 0)
		{
			char[] chars = l.ReadChars(i);

			return new String(chars);
		}
		return String.Empty;
	}
	/// <summary>
	/// Each listed judge type maps to the grade of the same name. Any other value falls back to
	/// Miss.
	/// </summary>
	public static JudgeGrade ToJudgementGrade(JudgeType l)
	{
		switch (l)
		{
			case JudgeType.Perfect:
				return JudgeGrade.Perfect;

			case JudgeType.Cool:
				return JudgeGrade.Cool;

			case JudgeType.Nice:
				return JudgeGrade.Nice;

			case JudgeType.Good:
				return JudgeGrade.Good;


			case JudgeType.Bad:
				return JudgeGrade.Bad;

			case JudgeType.Miss:
				return JudgeGrade.Miss;
			default:
				return JudgeGrade.Miss;
		}
	}

	/// <summary>
	/// Uses integer division, which truncates toward zero: 7 gives 3 and -7 gives -3.
	/// </summary>
	public static int Half(int l)
	{
		return l / 2;
	}
	}
}
