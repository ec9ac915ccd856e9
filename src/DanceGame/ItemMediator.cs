/*
 * An empty class with no members or state of its own.
 */
namespace DanceGame
{
	public class ItemMediator
	{
	}
}
