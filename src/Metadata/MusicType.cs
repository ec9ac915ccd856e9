/*
 * Two song enums, each numbered from 0 in declaration order.
 */
namespace Metadata
{
	public enum MusicStyle
	{
		Normal,
		Hide
	}

	public enum MusicType
	{
		Normal,
		Star,
		Bubble,
		Vos,
		Taiko,
		StarTouch
	}
}
