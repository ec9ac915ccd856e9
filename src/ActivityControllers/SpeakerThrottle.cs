/*
 * Rate-limits actions with one shared timestamp checked against two cooldowns on Unity's
 * Time.time.
 */
using UnityEngine;

namespace ActivityControllers
{
    internal static class SpeakerThrottle
    {
        public static bool TryPassShortCooldown()
        {
            float time = Time.time;
            // Passing either check stamps lastTime, so a pass at time 10 blocks the short check
            // until 11 and the long one until 12.
            if (time - SpeakerThrottle.lastTime >= SpeakerThrottle.shortCooldown)
            {
                SpeakerThrottle.lastTime = time;
                return true;
            }
            return false;
        }

        public static bool TryPassLongCooldown()
        {
            float time = Time.time;
            if (time - SpeakerThrottle.lastTime >= SpeakerThrottle.longCooldown)
            {
                SpeakerThrottle.lastTime = time;
                return true;
            }
            return false;
        }

        public static void ResetCooldown()
        {
            // Zero lets the next check pass once Time.time reaches that cooldown.
            SpeakerThrottle.lastTime = 0f;
        }

        private static float lastTime;

        private static float shortCooldown = 1f;

        private static float longCooldown = 2f;
    }
}
