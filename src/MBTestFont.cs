/*
 * After each camera render, waits for the end of the frame and draws the texture in a 10-pixel
 * square at the screen origin.
 */
using UnityEngine;
using System.Collections; 
using System.Collections.Generic;

[ExecuteInEditMode]
class MBTestFont : MonoBehaviour { 
	public Texture2D texture;
	private Material _material;
		
	void Update () {
	}  
	
	IEnumerator OnPostRender() 
	{
		yield return new WaitForEndOfFrame(); 
		if (!_material) {
			_material = new Material( Shader.Find( "velbetia/DepthMask" ));
		}
		Graphics.DrawTexture( new  Rect(0, 0,10, 10),texture, 0, 0, 0,0);
	}
}
