/*
 * Watches the host avatar's collisions. Entering one clears flagged so it can jump again. While
 * contact lasts, each step under 0.5 units adds to a counter, and past 500 the position goes to
 * ToWorldDirection and the count restarts.
 */
using UnityEngine;


internal class MBPlayer : MonoBehaviour
{
    private Gameplay.LocalPlayer _hostPlayer;
    private int _count = 0;
    private Vector3 _enterPosition = Vector3.zero;

    void Start()
    {
        // Captured once; a LocalPlayer built later is not seen.
        _hostPlayer = Gameplay.LocalPlayer.GetInstance();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (_hostPlayer == null || null == _hostPlayer.GetGameObject())
        {
            return;
        }
        _enterPosition = _hostPlayer.GetPosition();

        ((Gameplay.Player)_hostPlayer).SetFlagged(false);
    }

    void OnCollisionStay(Collision collisionInfo)
    {
        if (_hostPlayer == null || null == _hostPlayer.GetGameObject())
        {
            return;
        }
        float distance = Vector3.Distance(_enterPosition, _hostPlayer.GetPosition());
        if (distance < 0.5f)
        {
            // The count resets only when it fires, so short steps add up over the contact.
            _count++;
        }
        if (_count > 500)
        {
            _hostPlayer.ToWorldDirection(_hostPlayer.GetPosition());
            _count = 0;
        }
        _enterPosition = _hostPlayer.GetPosition();
    }
}
