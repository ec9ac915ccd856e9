/*
 * Keeps this object at the 3D point where a 2D target shows on screen, at the depth of a 3D
 * target, such as a shadow under a 2D character's feet. Each LateUpdate turns the 2D position into
 * pixels, projects it out to that depth, scales the object with the depth and copies the camera's
 * rotation.
 */
using UnityEngine;

/// <summary>
/// Create 3D object with the scale and position match 2D guide image.
/// 2D 캐릭터의 발(또는 해당 Object)의 위치에 그림자가 생기도록.
/// </summary>
public class MB2DFollower : MonoBehaviour
{
    private Camera mainCamera = null;
	private Transform cachedTransform = null;
    
    public Vector3 Offset;
    public Transform Target2D;
    public Transform Target3DForZOnly;
    public float ScaleAt1Z;
    
    void Awake()
	{
		this.cachedTransform = this.transform;
	}	
    
	void LateUpdate()
	{
		if(null != this.Target2D && null != this.Target3DForZOnly)
		{
	        if(null != this.mainCamera)
	        {
                // Target2D x and y are read as 0..1 fractions of the screen, e.g. x 0.5 on a
                // 1280-wide screen gives 640 px; Offset is in pixels, and its z is dropped below.
                Vector3 viewportPosition = new Vector3(this.Target2D.position.x * Screen.width, this.Target2D.position.y * Screen.height, 0f) + this.Offset;

                float distance = Vector3.Dot(this.Target3DForZOnly.position - this.mainCamera.transform.position, this.mainCamera.transform.forward);
                
                viewportPosition = this.mainCamera.ScreenToWorldPoint(new Vector3(viewportPosition.x, viewportPosition.y, distance));
                
	            this.cachedTransform.position = viewportPosition;
                // Scale grows linearly with depth so a perspective camera shows a fixed size, e.g.
                // ScaleAt1Z 0.1 at distance 10 gives scale 1.
                this.cachedTransform.localScale = new Vector3(this.ScaleAt1Z * distance, this.ScaleAt1Z * distance, this.ScaleAt1Z * distance);
                this.cachedTransform.rotation = this.mainCamera.transform.rotation;
	        }
	        else
	        {
	            if(null == this.mainCamera)
	            {
	                // The lookup by name runs only while no camera is held; on the frame it
	                // succeeds, the object is not yet placed.
	                GameObject g = GameObject.Find("FixedCamera");
	                if(null != g)
	                    this.mainCamera = g.camera;
	            }
	        }
	    }
	}
}
