/*
 * Fills one row of the sweet-event list. The data type carries an event's title, progress and love
 * value, and the item writes them into three labels found once in Awake.
 */
using UnityEngine;

namespace ListItems
{
    // UIListView用的一个类
    public class SweetEventItemData : global::DanceGame.ListItemData
    {
        public string Title;
        public int CurrentCount;
        public int MaxCount;
        public int LoveValue;
    }
}
public class UISweetEventItem : UIListItemBase 
{
	private UILabel Label_eventName;
	private UILabel Label_eventNumber;
	private UILabel Label_sweetValue;
	
	void Awake()
	{
		_InitUIComponent();
	}
	
	void _InitUIComponent()
	{
		Label_eventName = transform.Find("Label_eventName").GetComponent<UILabel>();
		Label_eventNumber = transform.Find("Label_eventNumber").GetComponent<UILabel>();
		Label_sweetValue = transform.Find("Label_sweetValue").GetComponent<UILabel>();
	}
	
	protected override void OnUpdateItem(DanceGame.ListItemData data)
	{
        ListItems.SweetEventItemData item = data as ListItems.SweetEventItemData;
		if (item != null)
		{
			Label_eventName.text = item.Title;
			// Shows progress as current/max; for example, 3 and 5 give "3/5".
			Label_eventNumber.text = item.CurrentCount + "/" + item.MaxCount;
			Label_sweetValue.text = item.LoveValue.ToString();
		}
	}
}
