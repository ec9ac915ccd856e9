/*
 * Tags a guide highlight object. When enabled it records the nearest ancestor UIListView; if it is
 * disabled while NormalDisable is unset, it asks PlayerGuideManager to restart the guide on it.
 */
using Gameplay;
using UnityEngine;

public class MBPlayerGuideGlitter : MonoBehaviour
{
    public enum GlitterKind
    {
        Normal = 0,
        Alternate = 1
    }

    void OnEnable()
    {
        NormalDisable = false;
        Transform parent = transform.parent;
        while (parent != null)
        {
            this.ParentList = parent.GetComponent<UIListView>();
            if (this.ParentList != null) break;
            parent = parent.parent;
        }
    }

    void OnDisable()
    {
        // Guide cleanup sets NormalDisable first, so only other disables trigger a restart.
        if (!NormalDisable)
            PlayerGuideManager.Instance().StartGuideOnParent(gameObject);
        this.ParentList = null;
    }

    public UIListView ParentList = null;
    public bool NormalDisable = false;

    public GlitterKind type;
}
