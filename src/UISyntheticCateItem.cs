/*
 * Renders one catalog row whose checkbox selects that catalog. Checking the box passes the parent
 * list and the row index to the handler's SelectCallback. Row 0 also selects itself once per list
 * and handler, so a freshly filled catalog list opens on its first entry.
 */
using UnityEngine;
using DanceGame;
using ListItems;
using App.Layout;

internal class UISyntheticCateItem : UIListItemBase
{
	private UILabel Label_catalog1Name = null;
	private UICheckbox Checkbox = null;
	private bool firstupdate = true;
	/// <summary>
	/// Maps each list view to the handler it last auto-selected for. Being static, it is shared by
	/// every row and kept across rebinds.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<UIListView, object> autoSelectedHandlers = new System.Collections.Generic.Dictionary<UIListView, object>();

	
	private void _InitUIComponent()
	{
		// Includes inactive children; each IAlphaTarget found gets StartOnce before the row is
		// first used.
		foreach (var item in this.transform.GetComponentsInChildren<MonoBehaviour>(true))
		{
			var comp = item as IAlphaTarget;
			if (comp != null)
			{
				comp.StartOnce();
			}
		}
		this.Checkbox = this.transform.GetChildByName("Checkbox").GetComponent<UICheckbox>();
		this.Label_catalog1Name = this.transform.GetChildByName("Label_catalogName").GetComponent<UILabel>();
	}
	protected override void OnUpdateItem(ListItemData data)
	{
		if(firstupdate)
		{
            _InitUIComponent();
			UIEventListener.Get(this.Checkbox.gameObject).onChecked = (GameObject go, bool state) => 
            {
            	// Unchecking does nothing. Only a check calls SelectCallback, and only when the
            	// handler is a ListSelectCallbackHolder with a callback set.
            	if(state)
            	{
	                ListSelectCallbackHolder divi = Proxy.GetHandler() as ListSelectCallbackHolder;
	                if(divi!=null)
	                    if (divi.SelectCallback != null)
	                        divi.SelectCallback(Parent, Proxy.GetItemIndex());
            	}
            };
			firstupdate = false;
		}
    	TextItemData2 item = data as TextItemData2;
    	if(item!=null)
    	{
    		// The first time a list binds row 0, it starts checked and fires the select callback
    		// itself, so the first catalog is chosen without a tap.
    		object selected;
    		// Handlers are compared by reference. A new handler on the same list, e.g. after a
    		// different catalog fills it, selects row 0 again.
    		bool autoSelect = Proxy.GetItemIndex() == 0 && !(autoSelectedHandlers.TryGetValue(Parent, out selected) && selected == Proxy.GetHandler());
    		if (autoSelect)
    			this.Checkbox.isChecked = true;
	        this.Label_catalog1Name.text = item.Text;
	        if (autoSelect)
            {
                autoSelectedHandlers[Parent] = Proxy.GetHandler();
                ListSelectCallbackHolder divi = Proxy.GetHandler() as ListSelectCallbackHolder;
                if (divi != null)
                    if (divi.SelectCallback != null)
                        divi.SelectCallback(Parent, Proxy.GetItemIndex());
            }
    	}
	}
}
