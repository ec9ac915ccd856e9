/*
 * Tweens alpha across a hierarchy of NGUI panels and widgets. Each OnUpdate lerps from `from` to
 * `to` by the tween factor and writes that value to every collected panel and widget. Widgets are
 * gathered at Awake or in StartOnce, and panels lazily on first access.
 */
using System.Collections.Generic;
using UnityEngine;
using App.Layout;

public class TweenAlphaSuper : UITweener, IAlphaTarget
{
    public float from = 1f;
    public float to = 1f;
    public bool tweenChild = true;
    
    private UIPanel[] _panels;
    private UIWidget[] _widgets;
    /// <summary>
    /// The hierarchy is searched again whenever the cached array is empty, so a hierarchy with no
    /// panels is re-scanned on every update.
    /// </summary>
    private UIPanel[] _Panels 
    {
        get
        {
            if (_panels == null || _panels.Length == 0)
            {
                _panels = RefreshPanels( transform ).ToArray();
            }
            return _panels;
        }
    }

    void Awake()
    {
        this._widgets = RefreshWidgets(transform).ToArray();
	}

    /// <summary>
    /// Rebuilds the widget list from the current hierarchy, the same way Awake does.
    /// </summary>
    public void StartOnce()
    {
        this._widgets = RefreshWidgets(transform).ToArray();
    }

    private List<UIWidget> RefreshWidgets( Transform root )
    {
        List<UIWidget> list = new List<UIWidget>();
        // Widgets under a panel are left to that panel's alpha. This check also applies to the
        // root, so a root that has a UIPanel yields no widgets at all.
        if (root.GetComponent<UIPanel>() != null)// has a panel down below
        {
            return list;
        }

        UIWidget widget = root.GetComponent<UIWidget>();
        if (widget != null)
        {
            list.Add(widget);
        }

        // With tweenChild false, only the root itself is examined.
        if (tweenChild)
        {
            foreach (Transform child in root)
            {
                list.AddRange(RefreshWidgets(child));
            }
        }
        return list;
    }

    private List<UIPanel> RefreshPanels( Transform root )
    {
        List<UIPanel> list = new List<UIPanel>();
        UIPanel panel = root.GetComponent<UIPanel>();
        if (panel != null)
        {
            list.Add(panel);
        }

        if (tweenChild)
        {
            foreach (Transform child in root)
            {
                list.AddRange(RefreshPanels(child));
            }
        }
        return list;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        float val = Mathf.Lerp(from, to, factor);
        for (int i = 0; i < _Panels.Length; i++)
        {
            _Panels[i].alpha = val;
        }
        if (_widgets != null)
        {
            for (int i = 0; i < _widgets.Length; i++)
            {
                _widgets[i].alpha = val;
            }
        }
    }
}
