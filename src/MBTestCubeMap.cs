using UnityEngine;

class MBTestCubeMap : MonoBehaviour {

	public Cubemap cubemap;
	
	/// <summary>
	/// Builds a 256 pixel cubemap, binds it to the material's _Cube slot, and re-renders it from
	/// the main camera every frame.
	/// </summary>
	void Awake() {
		cubemap = new Cubemap(256,TextureFormat.ARGB32,false);
		// Set material's texCube property to our generated cubemap.
		renderer.material.SetTexture("_Cube", cubemap); 
	}
	
	// Update is called once per frame
	void Update () {
		var cam = Camera.main;
		// No main camera in the scene means nothing to render this frame.
		if(null == cam) {
			return;
		}
		cam.RenderToCubemap(cubemap);
	}
}
