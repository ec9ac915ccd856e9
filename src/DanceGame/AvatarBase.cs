/*
 * Declares how an avatar ties a transform to one of its named bones.
 */
using UnityEngine;

namespace DanceGame
{
	public interface AvatarBase
	{
		void AttachToBone(string boneName, Transform target, XYZBool positionMask, XYZBool rotationMask, bool keepOffset, float delay);
	}
}
