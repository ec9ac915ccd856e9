/*
 * Team colours: Normal is 0, and RED, GREEN and BLUE are 1 to 3.
 */
namespace Gameplay
{
	public enum TeamData
	{
		Normal,
		RED,
		GREEN,
		BLUE
	}
}
