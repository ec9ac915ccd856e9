/*
 * Counts players sharing this graphics object; every AddPlayer needs a matching RemovePlayer for
 * IsAllPlayerRemoved to report zero.
 */
using UnityEngine;

internal class MBMultiplePlayerGfx : MonoBehaviour
{
    #region Check Deletion

    public void AddPlayer()
    {
        ++_playerCount;
    }

    public void RemovePlayer()
    {
        --_playerCount;
    }

    public bool IsAllPlayerRemoved()
    {
        return _playerCount == 0;
    }

    #endregion

    int _playerCount;
}
