/*
 * Keeps only the materials given to Init that have both _FresnelColor and _FresnelWeight, and
 * saves each one's color and weight in matching arrays. While enabled, it alternates
 * _SparkMaterials and _RestoreMaterials every ToggleTime seconds. Enabling restarts the timer and
 * calls _SparkMaterials; disabling calls _RestoreMaterials.
 */
using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// 玩家高亮脚本
/// </summary>
internal class MBPlayerSparking : MonoBehaviour
{
    public Color NewColor = new Color(1, 0.9f, 0.5f, 1f);
    public float NewWeight = 1.0f;
    public float ToggleTime = 0.1f;

    Material[] _materials;
    Color[] _oldColors;
    float[] _oldWeights;
    float _startTime;
    bool _isSparking;

    void OnEnable()
    {
        _startTime = Time.time;
        _SparkMaterials();
    }

    void OnDisable()
    {
        _RestoreMaterials();
    }

    void Update()
    {
        // Nothing toggles until Init has run.
        if (_materials == null)
            return;

        // With ToggleTime 0.1 and a start at 2.0, the first frame at or after 2.1 switches state
        // and restarts the timer from that frame.
        if (Time.time - _startTime >= ToggleTime)
        {
            if (_isSparking)
                _RestoreMaterials();
            else
                _SparkMaterials();

            _isSparking = !_isSparking;
            _startTime = Time.time;
        }
    }

    private void _SparkMaterials()
    {
        if (_materials != null)
        {
            for (int i = 0; i < _materials.Length; i++)
            {
            }
        }
    }

    private void _RestoreMaterials()
    {
        if (_materials != null)
        {
            for (int i = 0; i < _materials.Length; i++)
            {
            }
        }
    }

    public void Init(System.Collections.Generic.IEnumerable<Material> materials)
    {
        // E.g. three inputs with two qualifying give arrays of length two; _oldColors[i] and
        // _oldWeights[i] belong to _materials[i].
        List<Material> mats = new List<Material>();
        foreach (Material mat in materials)
        {
            if (mat.HasProperty("_FresnelColor") && mat.HasProperty("_FresnelWeight"))
            {
                mats.Add(mat);
            }
        }
        _materials = mats.ToArray();
        int count = _materials.Length;
        _oldColors = new Color[count];
        _oldWeights = new float[count];
        for (int i = 0; i < count; i++)
        {
            Material mat = _materials[i];
            _oldColors[i] = mat.GetColor("_FresnelColor");
            _oldWeights[i] = mat.GetFloat("_FresnelWeight");
        }
        // Init ends with _SparkMaterials, as OnEnable does.
        _SparkMaterials();
    }
}
