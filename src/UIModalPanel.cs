/*
 * Forwards clicks on the panel, and on any direct child with a collider, to
 * Parent.OnClickModalPanel. Awake wires up the child click handlers.
 */
using UnityEngine;

/// <summary>
/// 对话框模式面板类
/// </summary>
public class UIModalPanel : MonoBehaviour 
{
	public MBDlgBase Parent;
	public MBDlgBase.ModalType Type;

	void OnClick()
    {
		if(Parent != null)
        {
			Parent.OnClickModalPanel();
        }
    }

    private void Awake()
    {
		foreach( Transform collider in transform )
		{
			if( collider.gameObject.collider != null )
			{
                UIEventListener.Get(collider.gameObject).onClick = 
				delegate(GameObject obj) {
					OnClick();
				};
			}
		}
    }
}
