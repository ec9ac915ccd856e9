/*
 * Declares a level-change callback and a per-object, per-level visibility query with an out
 * result.
 */
using UnityEngine;

namespace Activities
{
    public interface ILevelListener
    {
        void ChangeToLevel(int level);

        bool GetVisible(GameObject go, int level, out bool visible);
    }
}
