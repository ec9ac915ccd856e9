/*
 * Loads the wear-location animation config once, in the static constructor, into three tables
 * keyed by location: watch position, forward animation and reverse animation. The config arrays
 * are parallel by index, so locations[j] pairs with watch_positions[j], animations[0][j] and
 * animations[1][j], and a repeated location keeps its last entry. When the config is missing, both
 * lookups return 0.
 */
using System.Collections.Generic;
using UnityEngine;
using Metadata;
namespace ActivityControllers
{
	class WearLocationLookup
	{
		private static Dictionary<int, int> watchPositions;
		private static Dictionary<int, int> forwardAnimations;
		private static Dictionary<int, int> reverseAnimations;
		private static bool configMissing;

		static WearLocationLookup()
		{
			watchPositions = new Dictionary<int, int>();
			forwardAnimations = new Dictionary<int, int>();
			reverseAnimations = new Dictionary<int, int>();
			configMissing = false;
			WearLocationAnimationConfig wearLocationAnimationConfig = Config.Item<WearLocationAnimationConfig>();
			if (wearLocationAnimationConfig == null)
			{
				configMissing = true;
				return;
			}
			for (int i = wearLocationAnimationConfig.locations.Length,
                        j = 0; j < i; j++)
			{
				int num = wearLocationAnimationConfig.locations[j];
				watchPositions[num] = wearLocationAnimationConfig.watch_positions[j];
				forwardAnimations[num] = wearLocationAnimationConfig.animations[0][j];
				reverseAnimations[num] = wearLocationAnimationConfig.animations[1][j];
			}
		}

        /// <summary>
        /// 获取物品所在的位置
        /// </summary>
        public static int GetWatchPosition(int location)
		{
			if (configMissing)
			{
				return 0;
			}
			int result = ExtendedIDictionary.Get<int, int>(watchPositions, location);
			return result;
		}

        /// <summary>
        /// 获取身上移动背负的物体动作
        /// </summary>
        public static int GetAnimation(int location, int reverseAction)
		{
			if (configMissing)
			{
				return 0;
			}
			// A reverseAction of 0 picks the forward table; any other value picks the reverse one.
			Dictionary<int, int> anim = (reverseAction == 0) ? forwardAnimations : reverseAnimations;
			int result = ExtendedIDictionary.Get<int, int>(anim, location);
			return result;
		}
	}
}
