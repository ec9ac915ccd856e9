/*
 * Shows or hides the bigObjects set through SetActiveDeeply, skipping null entries, and exposes
 * the last instance to run Start.
 */
using UnityEngine;

class MBWaitRoomObjectHiding : MonoBehaviour
{
    public GameObject[] bigObjects;

    /// <summary>
    /// Set only in Start and never cleared, so it stays null until some instance has started.
    /// </summary>
    public static MBWaitRoomObjectHiding Instance { get; private set; }

    void Start()
    {
        Instance = this;
    }

    public void Hide()
    {
        foreach (var obj in bigObjects)
        {
            if (obj != null)
            {
                obj.SetActiveDeeply(false);
            }
        }
    }

    public void Show()
    {
        foreach (var obj in bigObjects)
        {
            if (obj != null)
            {
                obj.SetActiveDeeply(true);
            }
        }
    }
}
