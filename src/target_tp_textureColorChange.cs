/*
 * Fades every object carrying objectTag between its own starting color and one shared target
 * color, in an endless loop. Start reads each color from either the diffuse color or _TintColor
 * and fills lists kept aligned by index with tagObjects. Update then steps through four phases:
 * hold originals for aDurationTime, blend to target over changeTime, hold target for
 * bDurationTime, and blend back. changeTheColors computes each blended frame, and changeMode_void
 * snaps to a phase's end colors and starts the next hold timer.
 */
using UnityEngine;
using System.Collections;
using DanceGame;

public class tp_textureColorChange : MonoBehaviour {
    public string objectTag = "darkenObject";
    public float aDurationTime = 5.0f;
    public float bDurationTime = 5.0f;
    public float changeTime = 1.0f;
    public ShaderColorMode shaderColor;
    public Color targetColor = Color.black;
    public bool reverse = false;
    GameObject[] tagObjects;
    /// <summary>
    /// Working colors written out during a blend, where entry i belongs to tagObjects[i].
    /// </summary>
    ArrayList changingColors = new ArrayList ();
    ArrayList orighinalColors = new ArrayList ();
    ArrayList targetColors = new ArrayList ();
    float aStartTime;
    float aToBStartTime;
    float bStartTime;
    float bToaStartTime;
    ChangePhase changeMode;
    bool startChange = true;

    bool _isReady = false;

    // Use this for initialization
    void Start () {
        // With no color mode there is no property to drive, so the component removes itself.
        if (shaderColor == ShaderColorMode.None) {
            Destroy (this);
        }
        try {
            tagObjects = GameObject.FindGameObjectsWithTag (objectTag);
            Color _color;
            foreach (GameObject tagObject in tagObjects) {
                if (shaderColor == ShaderColorMode.Diffuse) {
                    _color = tagObject.renderer.material.color;
                } else {
                    _color = tagObject.renderer.material.GetColor ("_TintColor");
                }
                changingColors.Add (_color);
                orighinalColors.Add (_color);
            }

            // One copy of targetColor per collected color keeps this list aligned with the others.
            for (int k = 0; k < changingColors.Count; k ++) {
                targetColors.Add (targetColor);
            }
        } catch {
            // Any failure here, such as a tagged object with no renderer, leaves _isReady false,
            // so Update never animates.
            startChange = false;
            return;
        }
        // reverse starts at the target colors in the second hold instead of at the originals in
        // the first.
        if (reverse) {
            changeMode_void (tagObjects, targetColors, ChangePhase.bFORa, shaderColor, ref bStartTime, out changeMode);
        } else {
            changeMode_void (tagObjects, orighinalColors, ChangePhase.aFORb, shaderColor, ref aStartTime, out changeMode);
        }
        _isReady = true;
    }

    // Update is called once per frame
    void Update () {
        if (!_isReady) {
            return;
        }
        if (startChange) {
            bool endFlag = false;

            switch (changeMode) {
                case ChangePhase.aFORb:
                    // With aDurationTime 5, the blend begins on the first frame at least 5 seconds
                    // after the hold started.
                    if (Time.time - aStartTime >= aDurationTime) {
                        changeMode = ChangePhase.a_b;
                        aToBStartTime = Time.time;
                        endFlag = false;
                    }
                    break;
                case ChangePhase.a_b:
                    changingColors = changeTheColors (orighinalColors, targetColors, changingColors, aToBStartTime, changeTime, out endFlag);
                    startChangingColors ();
                    if (endFlag) {
                        // The last blended frame stops short of t = 1, so the objects are snapped
                        // to the exact target colors before the second hold.
                        changeMode_void (tagObjects, targetColors, ChangePhase.bFORa, shaderColor, ref bStartTime, out changeMode);
                    }
                    break;
                case ChangePhase.bFORa:
                    if (Time.time - bStartTime >= bDurationTime) {
                        changeMode = ChangePhase.b_a;
                        bToaStartTime = Time.time;
                    }
                    break;
                case ChangePhase.b_a:
                    changingColors = changeTheColors (targetColors, orighinalColors, changingColors, bToaStartTime, changeTime, out endFlag);
                    startChangingColors ();
                    if (endFlag) {
                        changeMode_void (tagObjects, orighinalColors, ChangePhase.aFORb, shaderColor, ref aStartTime, out changeMode);
                    }
                    break;
            }
        }
    }

    void startChangingColors () {
        for (int i = 0; i < tagObjects.Length; i ++) {
            if (shaderColor == ShaderColorMode.Diffuse) {
                tagObjects [i].renderer.material.color = (Color)changingColors [i];
            } else {
                tagObjects [i].renderer.material.SetColor ("_TintColor", (Color)changingColors [i]);
            }
        }
    }

    /// <summary>
    /// Writes colorArray through the same diffuse or _TintColor choice, hands back the next phase
    /// and sets the given timer to now.
    /// </summary>
    void changeMode_void (GameObject[] objectArray, ArrayList colorArray, ChangePhase changeMode, ShaderColorMode shaderColor, ref float time, out ChangePhase outChangeMode) {
        for (int i = 0; i < objectArray.Length; i ++) {
            if (shaderColor == ShaderColorMode.Diffuse) {
                objectArray [i].renderer.material.color = (Color)colorArray [i];
            } else {
                objectArray [i].renderer.material.SetColor ("_TintColor", (Color)colorArray [i]);
            }
        }
        outChangeMode = changeMode;
        time = Time.time;
    }

    ArrayList changeTheColors (ArrayList startColors, ArrayList endColors, ArrayList mainColors, float startTime, float time, out bool foo) {
        // With changeTime 1 and 0.25 seconds gone, t is 0.25 and each color sits a quarter of the
        // way to its end.
        float t = (Time.time - startTime) / time;
        // Once t reaches 1 the colors are left alone and foo tells the caller to finish the phase.
        if (t >= 1) {
            foo = true;
        } else {
            for (int i = 0; i < mainColors.Count; i ++) {
                mainColors [i] = Color.Lerp ((Color)startColors [i], (Color)endColors [i], t);
            }
            foo = false;
        }
        return mainColors;
    }
}
/// <summary>
/// Serializable settings: an on/off switch, a smoothing flag, a color list defaulting to red, green
/// and blue, and a speed.
/// </summary>
[System.Serializable]
public class COLORCHANGER {
    public bool useColorChanger = false;
    public bool smooth = true;
    public Color[] colors = new Color[3] { Color.red, Color.green, Color.blue };
    public float colorSpeed = 1.0f;
}
