/*
 * Finds the nearest DynamicDestroyRoot above this object in Awake, unless one is already assigned,
 * and reports each enable and disable so the root can count active children.
 */
using UnityEngine;

public class DynamicDestroyMonitor : MonoBehaviour
{
    public DynamicDestroyRoot parent;

    void Awake()
    {
        for (Transform trans = transform.parent;
           parent == null && trans != null;
            trans = trans.parent )
        {
            parent = trans.GetComponent<DynamicDestroyRoot>();
        }
    }

    void OnEnable()
    {
        if (parent != null)
        {
            parent.ReportChildActive();
        }
    }

    void OnDisable()
    {
        if (parent != null)
        {
            parent.ReportChildDeactive();
        }
    }
}
