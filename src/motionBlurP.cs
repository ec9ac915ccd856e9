/*
 * Adds motion blur to sceneCamera while the mouse moves and fades it out after the mouse stops. In
 * any frame where the mouse position changed, blurAmount is reset to 0.8 and the shader is set. A
 * still mouse sets startDestory, and from the next frame blurAmount falls by lagSpeed per second
 * until it reaches 0 and the component is removed.
 */
using UnityEngine;

public class motionBlurP : MonoBehaviour {

    public GameObject motionObject;
    public Camera sceneCamera;
    public float lagSpeed = 1;
    public Shader shader;
 
    private MotionBlur newMotionBlurScript;
    private bool startDestory= false;
    private Vector3 oldMousePos;
    private Vector3 newMousePos;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        newMousePos = Input.mousePosition;
        // This fade runs before the movement check, so it acts on the flag left by the previous
        // frame. With lagSpeed 1, the blur is gone about 0.8 s after the mouse stops.
        if (startDestory == true)
        {
            newMotionBlurScript = sceneCamera.GetComponent<MotionBlur>();
            
            if (null == newMotionBlurScript) 
            {
                startDestory = false;
                return;
            }
            
            float num = newMotionBlurScript.blurAmount;
            num = num - Time.deltaTime * lagSpeed;
            if ( num <= 0 )
            {
                num = 0;
            }
            newMotionBlurScript.blurAmount = num;
            if ( newMotionBlurScript.blurAmount == 0)
            {
                Destroy(sceneCamera.GetComponent<MotionBlur>());
                startDestory = false;
            }
        }
        
        if (newMousePos != oldMousePos)
        {
            if (null == sceneCamera.GetComponent<MotionBlur>())
            {
                newMotionBlurScript = sceneCamera.gameObject.AddComponent("MotionBlur") as MotionBlur;
            }
            else
            {
                newMotionBlurScript = sceneCamera.GetComponent<MotionBlur>();
            }
            newMotionBlurScript.blurAmount = 0.8f;
            newMotionBlurScript.shader = shader;
            startDestory = false;
        }
        else
        {
            startDestory = true; 
        } 
        oldMousePos = Input.mousePosition;
    }
}
