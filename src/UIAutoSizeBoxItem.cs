using UnityEngine;

/// <summary>
/// Keeps a child element in step with a UIAutoSizeBox container. Each frame it takes the ratio
/// between the container's current and previous local scale. It applies that ratio to this object's
/// local position and, optionally, its local scale. The z component is never changed.
/// </summary>
public class UIAutoSizeBoxItem : MonoBehaviour {

    public UIAutoSizeBox container;
    public bool followPosition = true;
    public bool followScale;
    /// <summary>
    /// UniformX applies the x ratio to both axes and UniformY applies the y ratio to both.
    /// Independent gives each axis its own ratio.
    /// </summary>
    public enum ScaleStyle
    {
        UniformY,
        UniformX,
        Independent
    }
    public ScaleStyle scaleStyle;

    private Transform _cachedTransform;
    private Transform _transform
    {
        get
        {
            // Stays null while no container is set, which makes RefreshScale do nothing.
            if (_cachedTransform == null && container != null)
            {
                _cachedTransform = container.transform;
            }
            return _cachedTransform;
        }
    }

    private Transform _myCachedTransform;
    private Transform _myTransform
    {
        get
        {
            if (_myCachedTransform == null)
            {
                _myCachedTransform = this.transform;
            }
            return _myCachedTransform;
        }
    }

    void Start()
    {
        RefreshLastScale();
    }

    void Update()
    {
        // Scale is applied before the stored scale is refreshed, so each ratio covers exactly one
        // frame's change.
        RefreshScale();
        RefreshLastScale();
    }

    private Vector3 _lastScale = Vector3.zero;

    private void RefreshLastScale()
    {
        if (null != this._transform)
        {
            this._lastScale = this._transform.localScale;
        }
    }

    private void RefreshScale()
    {
        if (null != this._transform)
        {
            var curScale = this._transform.localScale;
            if (followPosition)
            {
                var localPos = this._myTransform.localPosition;
                // A container x scale going from 400 to 420 is a ratio of 1.05, which moves local
                // x from 100 to 105.
                this._myTransform.localPosition = new Vector3(localPos.x * curScale.x / _lastScale.x, localPos.y * curScale.y / _lastScale.y, localPos.z);
            }

            if (followScale)
            {
                var localScale = this._myTransform.localScale;
                var scaleF = curScale.x / _lastScale.x;
                var scaleA = curScale.y / _lastScale.y;
                if (scaleStyle == ScaleStyle.UniformX)
                    scaleA = scaleF;
                else if (scaleStyle == ScaleStyle.UniformY)
                    scaleF = scaleA;

                this._myTransform.localScale = new Vector3(localScale.x * scaleF, localScale.y * scaleA, localScale.z);
            }
        }
    }
}
