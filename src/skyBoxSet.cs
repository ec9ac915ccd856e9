/*
 * Copies the fog, ambient light and skybox settings on this component into RenderSettings once, in
 * Start.
 */
using UnityEngine;

public class skyBoxSet : MonoBehaviour {
    public bool fog;
    public FogMode fogMode;
    public Color fogColor;
    public float fogDensity;
    public float fogStartDistance;
    public float fogEndDistance;
    public Color ambientLight;
    public Material skyBox;

	// Use this for initialization
	void Start () {
        if (skyBox != null)
        {
            // The skybox is replaced only when one is assigned, but every fog and ambient value is
            // written even when left at its default.
            RenderSettings.skybox = skyBox;
        }
        RenderSettings.fog = fog;
        RenderSettings.fogMode = fogMode;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogDensity = fogDensity;
        RenderSettings.fogStartDistance = fogStartDistance;
        RenderSettings.fogEndDistance = fogEndDistance;
        RenderSettings.ambientLight = ambientLight;
	}
}
