/*
 * Dialog listing the couple's sweet events. Each show rebuilds the list from CoupleManager's pairs
 * of event id and count, matching every id to the love-event config for its title, maximum and
 * love value. The list is also rebuilt whenever the manager raises SweetEventsUpdated, which is
 * subscribed in OnPostInit and removed in OnRelease.
 */
using UnityEngine;
using System.Collections.Generic;
using Metadata;

public class UICoupleSweetEvents : MBDlgBase
{
	public const string DialogName = "dialog_sweetEvents";
	private UIImageButton Button_back;
	private UIListView list_sweetEvents;
	/// <summary>
	/// Read once, when the class is first used, and shared by all instances.
	/// </summary>
	static PersonalInfoString config = Config.Item<PersonalInfoString>();

	protected override void OnPostInit()
	{
		_InitUIComponent();
		_RegisterEvent();
        ActivityControllers.CoupleManager.GetInstance().SweetEventsUpdated += OnShowDialog;
	}

    protected override void OnRelease()
    {
        ActivityControllers.CoupleManager.GetInstance().SweetEventsUpdated -= OnShowDialog;
    }

	protected override void OnShowDialog()
	{
		// Clears old rows first, so repeated shows or updates do not duplicate entries.
		list_sweetEvents.RemoveAll();
        foreach (KeyValuePair<int, int> pair in ActivityControllers.CoupleManager.GetInstance().SweetEvents)
		{
            Metadata.LoveEventConfig.LoveEvent cfg = null;
			// Linear search by id; ids with no config entry are skipped, so the list can be
			// shorter than the event map.
			for (int i=0; i<config.loveEventConfig.events.Length; i++)
			{
                if (pair.Key == config.loveEventConfig.events[i].id)
                {
					cfg = config.loveEventConfig.events[i];
					break;
                }
			}
			if (cfg == null)
				continue;
			list_sweetEvents.AddItem(new ListItems.SweetEventItemData(){Title=cfg.title, CurrentCount=pair.Value, MaxCount=cfg.max_count, LoveValue=cfg.love_value});
		}
	}
	
	void _InitUIComponent()
	{
		// Looks up an MBDlgBase on this object; if none is found, the button and list fields stay
		// null.
		MBDlgBase comp = this.GetComponent<MBDlgBase>();
		if (comp != null)
    	{
    		Button_back = comp.GetDlgItem<UIImageButton>("Button_back");
			list_sweetEvents = comp.GetDlgItem<UIListView>("list_sweetEvents");
			// Rows use the item_sweetEvent prefab driven by UISweetEventItem.
			list_sweetEvents.DefaultItemType = "item_sweetEvent";
    		list_sweetEvents.SetPrefabType<UISweetEventItem>("item_sweetEvent");
    	}
	}
	
	void _RegisterEvent()
	{
    	// The back button only hides the dialog; the list stays as built.
    	UIEventListener.Get(Button_back.gameObject).onClick += 
        		delegate(UnityEngine.GameObject g)
        		{
        			Show(false);
        		};

	}
}
