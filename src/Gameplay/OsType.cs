/*
 * Operating system kind; the single member Mobile has value 0.
 */
namespace Gameplay
{
	public enum OsType
	{
		Mobile
	}
}
