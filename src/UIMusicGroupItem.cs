/*
 * Shows one music category with a checkbox that is ticked when its category is the choose-music
 * controller's current source. Checkbox changes are reported to the list handler when that handler
 * is a MusicSelectionProxy. Components are found and the handler wired in Awake, before any
 * update.
 */
using UnityEngine;
using Gameplay;
using DanceGame;
using ActivityControllers;
using ListItems;

public class UIMusicGroupItem : UIListItemBase 
{
	private MusicGroupData _musicGroupItem;
	UICheckbox Checkbox_category;
	UILabel Label_rankCategory;

	public UIMusicGroupItem():base()
	{
	}

	void Awake()
	{
        _InitUIComponent();
        _RegisterEvent();
	}

	void onChecked(GameObject go, bool state)
	{
		// Rows without a proxy, or with another kind of handler, drop the change.
		if (Proxy != null && Proxy.GetHandler() is MusicSelectionProxy)
		{
			(Proxy.GetHandler() as MusicSelectionProxy).SelectionChanged(Proxy, state);
		}
	}

    private void _InitUIComponent()
    {
		var child = transform.Find("Checkbox_category");
		if(child != null)
		{
			Checkbox_category = child.GetComponent<UICheckbox>();
		}
        // The label is searched under the checkbox, so Checkbox_category must have been found
        // first.
        child = Checkbox_category.transform.Find("Label_rankCategory");
		if(child != null)
		{
			Label_rankCategory = child.GetComponent<UILabel>();
		}
	}

	private void _RegisterEvent()
	{
		UIEventListener.Get(Checkbox_category.gameObject).onChecked = onChecked;
	}

	protected override void OnUpdateItem(ListItemData data)
	{
        _musicGroupItem = data as MusicGroupData;
		
		if(_musicGroupItem != null)
		{ 
            var ctrl = UIControllerManager.GetUIController<ChooseMusicController>("UIChooseMusicController");
			Checkbox_category.isChecked = _musicGroupItem.Category == ctrl.musicSource;
            Label_rankCategory.text = _musicGroupItem.GroupName;
		}
	} 
}
