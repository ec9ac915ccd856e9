/*
 * Each frame, grows or shrinks this object's local scale by how much the clip panel's clip range
 * changed since the previous frame. Width tracks clip z and height tracks clip w.
 */
using UnityEngine;

public class UIAutoSizeBox : MonoBehaviour
{
    public UIPanel clipPanel;
    public bool fixWidth;
    public bool fixHeight;

    private Transform backPictureTransform { get { return _transform; } }

    private Vector4 _lastRect = Vector4.zero;


    private Transform _cachedTransform;
    private Transform _transform
    {
        get
        {
            if (_cachedTransform == null)
            {
                _cachedTransform = this.transform;
            }
            return _cachedTransform;
        }
    }

    /// <summary>
    /// Capturing the starting clip range keeps the first update from adding the whole clip size to
    /// the scale.
    /// </summary>
    void Start()
    {
        RefreshLastSize();
    }

    void Update()
    {
        RefreshSize();
    }

    private void RefreshLastSize()
    {
        if (null != backPictureTransform && clipPanel != null)
        {
            _lastRect = clipPanel.clipRange;
        }
    }

    private void RefreshSize()
    {
        if (null != this.clipPanel)
        {
            RefreshSizeOnClip();
        }
        RefreshLastSize();
    }

    private void RefreshSizeOnClip()
    {
        if (backPictureTransform != null)
        {
            var clipRange = clipPanel.clipRange;
            var widgetScale = backPictureTransform.localScale;
            var heightAdd = clipRange.w - _lastRect.w;
            var widthAdd = clipRange.z - _lastRect.z;
            var nextHeight = (heightAdd + widgetScale.y);
            var nextWidth = (widthAdd + widgetScale.x);

            var curScale = _transform.localScale;
            // Both scale reads come from this same transform, so the new x is just scale.x plus
            // the width change. For example, clip width 400 to 420 with scale.x 400 gives 420.
            _transform.localScale = new Vector3(curScale.x * nextWidth / widgetScale.x, curScale.y * nextHeight / widgetScale.y, curScale.z);
        }
    }
}
