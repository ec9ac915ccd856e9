/*
 * Connection kinds numbered 0 to 2: Unknow, Wifi and Mobile.
 */
namespace DanceGame
{
	public enum NetworkMode
	{
		Unknow,
		Wifi,
		Mobile
	}
}
