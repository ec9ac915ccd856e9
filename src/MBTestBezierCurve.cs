/*
 * Interactive test for BezierCurve. Right-clicks add control points, each shown by a small cube,
 * and left-dragging a cube moves its point. After each change the curve is re-tessellated and
 * drawn through the LineRenderer. Its points are also projected to screen space so OnGUI can mark
 * them.
 */
using UnityEngine;
using System.Collections.Generic;
using App.Layout;

[ExecuteInEditMode]
public class MBTestBezierCurve : MonoBehaviour {
	private List<Vector3> _controlPoints= new List<Vector3>();
	public float Smoothness = -0.9f;
	private float _lastSmoothness;
	private List<GameObject> _controlObjects = new List<GameObject>();
	private LineRenderer _lineRender;
	private BezierCurve _bezier = new BezierCurve();
	private Transform _transControlObjectToMove;
	private List<Vector3> _touchPoints = new List<Vector3>();

	// Use this for initialization
	void Start () {
		_lineRender = GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Clamped more tightly than Tessellate does; any change, including the first frame's,
		// triggers a redraw.
		Smoothness = Mathf.Clamp(Smoothness,-0.999f,-0.8f);
		if(_lastSmoothness != Smoothness) {
			_RepaintDrawPoints();
			_lastSmoothness = Smoothness;
		}
		_ProcessInput();
	}

	void OnGUI() {
		var startY = 20f;
		if(GUI.Button(new Rect(10,startY,50,30),"Clear")) {
			_Clear();
		}


		foreach(var pos in _touchPoints) {
			// GUI coordinates start at the top left while screen positions start at the bottom,
			// hence the flipped y.
			var rect = new Rect(pos.x,Screen.height - pos.y ,10,10);
			GUI.Box(rect,string.Empty);
		}
	}

	void _Clear() {
		_controlPoints.Clear();
		_controlObjects.ForEach(go=>{
			Destroy(go);
		});
		_controlObjects.Clear();
		_touchPoints.Clear();
		_bezier.ControlPoints = _controlPoints.ToArray();
		_SetLinePoints(_controlPoints.ToArray());
	}

	void _ProcessInput() {
		if(Input.GetMouseButtonDown(0)) {
			var pos = Input.mousePosition;
			var cam = Camera.main;
			var ray = cam.ScreenPointToRay(pos);
			RaycastHit hitInfo;
			// Any collider hit becomes the drag target, not only the control cubes.
			if(Physics.Raycast(ray,out hitInfo)) {
				_transControlObjectToMove = hitInfo.transform;
			}
		} else if(Input.GetMouseButtonUp(0)) {
			_transControlObjectToMove = null;
		} else if(Input.GetMouseButtonDown(1)) {
			var pos = Input.mousePosition;
			// Points are placed 4 units in front of the camera, the same depth used while
			// dragging.
			var pointInMap = Camera.main.ScreenToWorldPoint(new Vector3(pos.x,pos.y,4));
			_controlPoints.Add(pointInMap);
			_bezier.ControlPoints = _controlPoints.ToArray();
			var go = GameObject.CreatePrimitive(PrimitiveType.Cube);
			go.transform.position = pointInMap;
			go.transform.localScale = new Vector3(0.2f,0.2f,0.2f);
			_controlObjects.Add(go);
			_RepaintDrawPoints();
		}

		if(null != _transControlObjectToMove) {
			if(Input.GetMouseButton(0)) {
				var pos = Input.mousePosition;
				var pointInMap = Camera.main.ScreenToWorldPoint(new Vector3(pos.x,pos.y,4));

				for(var i = 0;i < _controlPoints.Count;i ++) {
					// The dragged point is found by matching the object's current position, so the
					// first point there is moved; if none matches, only the object moves.
					if(_controlPoints[i] == _transControlObjectToMove.position) {
						_controlPoints[i] = pointInMap;
						break;
					}
				}
				_bezier.ControlPoints = _controlPoints.ToArray();
				_RepaintDrawPoints();

				// Moving the object to the same value keeps it matching its control point in the
				// next frame's search.
				_transControlObjectToMove.position = pointInMap;
			}
		}
	}

	void _RepaintDrawPoints() {
		var drawPoints = _bezier.Tessellate(Smoothness);
		_SetLinePoints(drawPoints);

		var mainCam = Camera.main;
		_touchPoints.Clear();
		foreach(var pos in drawPoints) {
			var posInScreen = mainCam.WorldToScreenPoint(pos);
			_touchPoints.Add(posInScreen);
		}
	}

	void _SetLinePoints(Vector3[] points) {
		_lineRender.SetVertexCount(points.Length);
		for(var i = 0;i < points.Length;i ++) {
			_lineRender.SetPosition(i,points[i]);
		}
	}
}
