/*
 * Turns the object toward the camera each LateUpdate, using Camera.main or else Camera.current,
 * and disables itself if neither exists.
 */
using UnityEngine;
[AddComponentMenu("SelneNo/Object Look At Camera")]
public class tp_ObjLookAtCamera : MonoBehaviour
{
	public bool _2D;
	
	private Transform _cameraTransform;
	
	private Transform _transform;
	
	void OnEnable()
	{
		_transform = this.transform;
		if(null != Camera.main)
		{
			_cameraTransform = Camera.main.transform;
		}
		else if(null != Camera.current)
		{
			_cameraTransform = Camera.current.transform;
		}
		
		if(null == _cameraTransform)
		{
			enabled = false;
		}
	}
	
	void LateUpdate()
	{
		if(_2D)
		{
			_transform.LookAt(_cameraTransform);
		}
		else
		{
			// Keeps its own x and z angles and takes the camera's yaw plus 180 degrees, so a
			// camera yaw of 30 gives 210.
			float x = _transform.eulerAngles.x;
			float y = _cameraTransform.eulerAngles.y;
			float z = _transform.eulerAngles.z;
			_transform.eulerAngles = new Vector3(x,y+180,z);
		}
	}
}
