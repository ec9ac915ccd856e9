/*
 * Switches scene objects on or off for the current graphics level. A request to hide always hides.
 * A request to show asks LevelManager whether a level listener claims the object, and only a
 * claimed object can end up hidden.
 */
using UnityEngine;

namespace Activities
{
    internal static class GameObjectExtensions
    {
        public static void SetLevelActive(
            this GameObject gameObject, bool value)
        {
            if (!value)
            {
                gameObject.SetActive(false);
                return;
            }
            bool visible = true;
            // IsVisible returns false only when no listener claims the object and it is inactive,
            // so such an object is switched on. An unclaimed active object comes back true with
            // visible true and is left as it is.
            if (!LevelManager.Instance.IsVisible(gameObject, out visible))
            {
                gameObject.SetActive(true);
                return;
            }
            if (!visible)
            {
                gameObject.SetActive(false);
                return;
            }
        }

        public static void SetLevelActiveDeep(
            this GameObject gameObject, bool value)
        {
            if (!value)
            {
                gameObject.SetActiveDeeply(false);
                return;
            }
            bool visible = true;
            if (!LevelManager.Instance.IsVisible(gameObject, out visible))
            {
                gameObject.SetActiveDeeply(true);
                return;
            }
            // Each child is passed through the same rules, with this object's visibility as its
            // request.
            gameObject.SetActive(visible);
            foreach (Transform child in gameObject.transform)
                SetLevelActiveDeep(child.gameObject, visible);
        }
    }
}
