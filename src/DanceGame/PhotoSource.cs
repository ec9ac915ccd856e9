/*
 * Where a photo comes from: the camera (0) or the album (1).
 */
namespace DanceGame
{
	public enum PhotoSource
	{
		Camera,
		Album
	}
}
