/*
 * Drives the look of a button effect. LerpFactor scales effectObj between maxScale and minScale,
 * and the public setters push tint, hue, saturation and brightness values into materials.
 * SetTintColor picks one of three colours by index and writes _TintColor on this object and its
 * direct children. The hue, saturation and brightness setters pick from their arrays by index and
 * write _Rotate, _Saturation or _Bright through the whole hierarchy. OnEnable resets the scale to
 * maxScale.
 */
using UnityEngine;

public class mstarUI_button_effect : MonoBehaviour
{
    public GameObject effectObj;
    public float maxScale = 1.5f;
    public float minScale = 1.34f;
    public float speed;

    private float _lerpFactor = 0;

    public Color SecondColor = new Color(1f, 1f, 1f, 1f);
    public Color FirstColor = new Color(0.7f, 0.7f, 0.7f, 1f);
    public Color ThirdColor = new Color(0.1f, 0.1f, 0.1f, 0.5f);

    public float[] ColorHueAngles = new float[] { 0, 30, 60, 90, 120, 180, 210, 240, 270, 300, 330 };
    public float[] ColorSaturationFactors = new float[] { 0, 0.1f, 0.5f, 1, 2};
    public float[] ColorBrightnessFactors = new float[] { 0, 0.1f, 0.5f, 1, 2 };
    
    void OnEnable()
    {
        LerpFactor = 0;
    }

    /// <summary>
    /// Reading renderer.material gives each renderer its own material instance, so other objects
    /// that share the material keep their tint.
    /// </summary>
    private void _SetTintColor(Color color)
    {
        foreach (Transform trans in transform)
        {
            Renderer oneRenderer = trans.gameObject.renderer;
            if (null == oneRenderer)
            {
                continue;
            }

            Material oneMat = oneRenderer.material;
            if (oneMat.HasProperty("_TintColor"))
            {
                oneMat.SetColor("_TintColor", color);
            }
        }

        Renderer renderer = gameObject.renderer;
        if (null != renderer)
        {
            Material material = renderer.material;
            if (material.HasProperty("_TintColor"))
            {
                material.SetColor("_TintColor", color);
            }
        }
    }

    /// <summary>
    /// Walks the hierarchy depth first from trans and skips any material that lacks the named
    /// property.
    /// </summary>
    private void _RecursiveSetFloatParam(Transform trans, string name, float val)
    {
        Renderer renderer = trans.gameObject.renderer;
        if (null != renderer)
        {
            Material material = renderer.material;
            if (material.HasProperty(name))
            {
                material.SetFloat(name, val);
            }
        }
        foreach (Transform t in trans)
        {
            _RecursiveSetFloatParam(t, name, val);
        }
    }

    private void _SetColorHue(float angleInDegree)
    {
        _RecursiveSetFloatParam(transform, "_Rotate", angleInDegree);
    }

    private void _SetColorSaturation(float saturationFactor)
    {
        _RecursiveSetFloatParam(transform, "_Saturation", saturationFactor);
    }

    private void _SetColorBrightness(float bright)
    {
        _RecursiveSetFloatParam(transform, "_Bright", bright);
    }

    #region property && inner functions

    public void SetTintColor(int idxTintColor)
    {
        // Indexes other than 0, 1 and 2 change nothing.
        if (idxTintColor == 0)
        {
            _SetTintColor(FirstColor);
        }
        else if (idxTintColor == 1)
        {
            _SetTintColor(SecondColor);
        }
        else if (idxTintColor == 2)
        {
            _SetTintColor(ThirdColor);
        }
    }

    public void SetColorHue(int idx)
    {
        if (ColorHueAngles != null && ColorHueAngles.Length > 0)
        {
            // The index wraps. With the 11 default angles, idx 13 gives 13 % 11 = 2, which is hue
            // 60. idx must not be negative, because C#'s % keeps the sign.
            _SetColorHue(ColorHueAngles[idx % ColorHueAngles.Length]);
        }
    }

    public void SetColorSaturation(int idx)
    {
        if (ColorSaturationFactors != null && ColorSaturationFactors.Length > 0)
        {
            _SetColorSaturation(ColorSaturationFactors[idx % ColorSaturationFactors.Length]);
        }
    }

    public void SetColorBrightness(int idx)
    {
        if (ColorBrightnessFactors != null && ColorBrightnessFactors.Length > 0)
        {
            _SetColorBrightness(ColorBrightnessFactors[idx % ColorBrightnessFactors.Length]);
        }
    }
    public float LerpFactor
    {
        get { return _lerpFactor; }
        set
        {
            if (null != effectObj)
            {
                // A linear map. With the defaults, value 0 gives maxScale 1.5, 1 gives minScale
                // 1.34 and 0.5 gives 1.42. Values outside 0 to 1 extrapolate.
                float scale = maxScale + (minScale - maxScale) * value;
                // A scale of zero or less leaves effectObj unchanged, but the factor is still
                // stored.
                if (scale > 0)
                {
                    effectObj.transform.localScale = new Vector3(scale, scale, scale);
                }
            }
            
            _lerpFactor = value;
        }
    }
    #endregion
}
