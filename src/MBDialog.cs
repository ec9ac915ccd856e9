/*
 * Holds a dialog's settings for other code to read: a reusable name, mutex slots, tweeners for
 * showing and hiding, and the z-order zone; it has no behaviour itself.
 */
using UnityEngine;

[AddComponentMenu("NGUI/MobileTouch/MBDialog")]
[ExecuteInEditMode()]
public class MBDialog : MonoBehaviour
{
    public enum MutexSlot
    {
        NoMutex,
        Exclusive,
    }

    public enum DialogZone {   //!< 层级
        Back,
        Normal,
        Front,
        Top,
    }

    //!< 对话框名字，多个界面可以重用
    public string Name;

    //!< 互斥模式
    public MutexSlot[] Mutex;

    //!< 弹出动画
    public UITweener ShowTweener;   

    //!< 隐藏动画
    public UITweener HideTweener;

    //!< Z排序类型
    public DialogZone zorder = DialogZone.Normal; 


}
