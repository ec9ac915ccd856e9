/*
 * Switches among groups of game objects: setting Status activates, with their children, the
 * objects of the chosen group and deactivates objects of other groups that the chosen group does
 * not also hold. Start applies CurrentState.
 */
using UnityEngine;
using System.Collections.Generic;
public class tp_ObjActiveList : MonoBehaviour
{
	[System.Serializable]
	public class ActiveItem
	{
		public GameObject[] Items;
	}

	private int _status;

	public int CurrentState;

	public int Status
	{
		get { return _status;}
		set	
		{
			// Out-of-range values are clamped, so 5 with three states selects state 2, and setting
			// the current value again does nothing.
			int status = Mathf.Clamp(value,0, States.Length-1);
			if(_status == status)
				return;
			_status = status;
			
			GameObject[] currGos = States[_status].Items;
			for(int i = 0; i < States.Length; ++i)
			{
				// The state being shown is skipped when collecting items to hide.
				if(i != _status)
				{
					foreach(GameObject go in States[i].Items)
					{
						if(null != go)
						{
							//如果currGos中不包含go,则说明当前要显示的item组中不包含此go
							if(System.Array.FindIndex(currGos,(item)=> {
								return item == go;
							}) == -1)
							{
								//取出不需要显示的go
								_inactiveItems.Add(go);
							}
						}
					}
				}
			}
			//设置需要显示的go全部显示出来
			foreach(GameObject go in currGos)
			{
				if(null != go)
				{
					ExtendedGameObject.SetActiveDeeply(go, true);
				}
			}
			//隐藏需要隐藏的go群体
			foreach(GameObject go in _inactiveItems)
			{
				if(null != go)
				{
					ExtendedGameObject.SetActiveDeeply(go, false);
				}
			}
			//全部本次需要隐藏或显示的go包括其子物体都隐藏或显示后,清空临时队列,处理下一轮操作
			_inactiveItems.Clear();
		}
	}
	
	public ActiveItem[] States = new ActiveItem[0];
	
	List<GameObject> _inactiveItems = new List<GameObject>();
	
	void Start()
	{
		// -1 differs from index 0, so the first assignment is not skipped as unchanged when
		// CurrentState is 0.
		_status = -1;
		Status = CurrentState;
	}
}
