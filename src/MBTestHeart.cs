/*
 * Scatters count spheres over a heart-shaped region in edit and play mode, rebuilding them
 * whenever count, HeartWidth or HeartHeight changes.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
class MBTestHeart : MonoBehaviour {
	public int count = 400;
	public int HeartWidth = 4;
	public int HeartHeight = 2;
	public float scale = 0.6f;
	private List<GameObject> _hearts = new List<GameObject>();
	private int _lastCount;
	private int _lastA;
	private int _lastB;

	/// <summary>
	/// For a uniformly drawn x, rejection-samples y inside the ellipse with half-axes width and
	/// height. It then reflects points with x &lt; y across the line y = -x and rotates the result
	/// by 45 degrees.
	/// </summary>
	Vector3 _GetRandomHeartPosition(float width,float height) {
		var x = Random.Range(-width,width);
		var a = 1 - x * x / (width * width);
		var d = 1 / (height * height);
		while(true) {
			var y = Random.Range(-height,height);
			if(y * y * d < a) {
				if(x < y) {
					var tmp = x;
					x = -y;
					y = -tmp;
				}
				var result = new Vector3((x - y) * 0.70710856f,(x + y) * 0.70710856f,0);
				return result;
			}
		}
	}

	void _OnChange() {
		foreach(var go in _hearts) {
			// Edit mode needs DestroyImmediate, since Destroy is not allowed outside play.
			if(Application.isPlaying) Destroy(go); else DestroyImmediate(go);
		}
		_hearts.Clear();

		for(var i = 0;i < count;i ++) {
			var pos = _GetRandomHeartPosition(HeartWidth,HeartHeight);
			var go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
			go.transform.localScale = new Vector3(scale,scale,scale);
			go.transform.position = pos;
			_hearts.Add(go);
		}
	}

	// Update is called once per frame
	void Update () {
		count = Mathf.Max(1,count);
		HeartWidth = Mathf.Max(1,HeartWidth);
		HeartHeight = Mathf.Max(1,HeartHeight);
		if(count != _lastCount
		   || HeartWidth != _lastA
		   || HeartHeight != _lastB) {
			_OnChange();
			_lastCount = count;
			_lastA = HeartWidth;
			_lastB = HeartHeight;
		}
	}
}
