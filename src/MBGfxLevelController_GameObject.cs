/*
 * Level listener that switches a fixed set of objects, with all their descendants, on or off from
 * Enable indexed by the level. It claims no object in visibility queries.
 */
using Activities;
using UnityEngine;

public class MBGfxLevelController_GameObject : MonoBehaviour, ILevelListener
{

    public GameObject[] GameObjects;
    public bool[] Enable;

    void OnEnable()
    {
        LevelManager.Instance.Register(this);
    }

    void OnDisable()
    {
        LevelManager.Instance.Unregister(this);
    }

    public void ChangeToLevel(int level)
    {
        GameObjects.ForEach(obj => obj.SetActiveDeeply(Enable[level]));
    }

    public bool GetVisible(GameObject go, int level, out bool visible)
    {
        visible = false;

        return false;
    }
}
