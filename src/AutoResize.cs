/*
 * Rescales this object's transform each LateUpdate to match the screen against a design
 * resolution. The first scale seen is kept as the base, and the chosen style multiplies it by
 * screen-to-design ratios; nothing changes while an attached animation plays or the style is None.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class AutoResize : MonoBehaviour
{
    public enum ResizeStyle
    {
        None,
        ScaleWidth,
        ScaleHeight,
        ScaleBoth,
        FitHeight,
        FitWidth,
    };

    public UnityEngine.Camera uiCamera;
    public ResizeStyle style = ResizeStyle.ScaleBoth;
    public UnityEngine.Vector2 designSize = new UnityEngine.Vector2(960, 640);

    Transform mTrans;
    UIRoot    mRoot;
    Animation mAnim;
    Vector3   mBaseScale;

    void Awake()
    {
        mAnim = animation;
    }

    void Start()
    {
        if (uiCamera == null)
        {
            uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        }

        mRoot = NGUITools.FindInParents<UIRoot>(gameObject);
    }

    void LateUpdate()
    {
        // Skipping while an animation plays leaves the animated scale untouched.
        if (mAnim != null && mAnim.isPlaying)
            return;

        if (style == ResizeStyle.None)
        {
            return;
        }

        if (mTrans == null)
        {
            // Captured only on the first active frame, so later frames scale from the original
            // scale instead of compounding.
            mTrans = transform;
            mBaseScale = mTrans.localScale;
        }

        float width = Screen.width;
        float height = Screen.height;

        float activeHeight = mRoot != null ? mRoot.pixelSizeAdjustment : 1.0f;

        if (activeHeight != 1.0f)
        {
            // When the root adjusts pixel size, the screen is mapped to the root's active height
            // and width keeps its ratio.
            float ratio = mRoot.activeHeight / height;
            width *= ratio;
            height *= ratio;
        }

        Vector3 scale = mBaseScale;

        // Fit styles apply one ratio to both axes to keep the aspect; e.g. FitHeight on a
        // 1280-high screen with design height 640 doubles x and y.
        if (style == ResizeStyle.FitHeight)
        {
            scale.x *= height / designSize.y;
            scale.y *= height / designSize.y;
        }
        else if (style == ResizeStyle.FitWidth)
        {
            scale.x *= width / designSize.x;
            scale.y *= width / designSize.x;
        }
        else
        {
            if (style == ResizeStyle.ScaleBoth || style == ResizeStyle.ScaleWidth)
                scale.x *= width / designSize.x;
            if (style == ResizeStyle.ScaleBoth || style == ResizeStyle.ScaleHeight)
                scale.y *= height / designSize.y;
        }

        if (mTrans.localScale != scale)
            mTrans.localScale = scale;
    }
}
