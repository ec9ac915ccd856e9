/*
 * One row of the mail list. Awake gets the mail controller, finds the child widgets and wires
 * their events. A click reads the row's mail through the controller. The checkbox stores the mark
 * on the MailListItem and forwards it to a SelectableItem handler when one is attached.
 * OnUpdateItem copies sender, title, send date and time, the attachment marker, the read state and
 * the mark from the current data into the widgets.
 */
using UnityEngine;


using System;

using ActivityControllers;

using ListItems;

public class UIMailListItem : UIListItemBase
{
	
	UIImageButton Button_mail;
	UICheckbox Checkbox_select;
	UILabel Label_attached;
	UILabel Label_mailFrom;
	UILabel Label_mailTime;
	UILabel Label_mailTitle;
	UILabel Label_mailDate;
	UILabel Label_none;
	UILabel Label_read;
	UILabel Label_unread;
	
	MailController controller;
	/// <summary>
	/// The epoch is set eight hours past midnight, so sendtime seconds are shown at a fixed +8h.
	/// For example, sendtime 3600 displays as 1970-01-01 09:00.
	/// </summary>
	private static readonly DateTime UtcDate = new DateTime (1970, 1, 1, 8, 0 ,0 );

	void Awake() 
	{
	
		controller = UIControllerManager.GetUIController< MailController >("UIMailController");
		_InitUIComponent();
		_RegisterEvent();
	}

	MailListItem _mailItem;
	
	void OnSelect  (GameObject go, bool ischecked)
	{
		if (_mailItem != null)
		{
			_mailItem.IsMarked = ischecked;
		}	

		if (Proxy != null && Proxy.GetHandler() is SelectableItem)
		{
			(Proxy.GetHandler() as SelectableItem).SelectHandler(Proxy, ischecked);
		}
	}
	
	void _InitUIComponent()
	{
		
		
		Transform comp;
		
		comp = transform.Find("Button_mail");
		// A missing child leaves its field null; each lookup is independent of the others.
		if(comp!= null) Button_mail =comp.GetComponent<UIImageButton>();
		
		comp = transform.Find("Checkbox_select");
		if(comp!= null) Checkbox_select =comp.GetComponent<UICheckbox>();
		
		
		comp = transform.Find("Label_attached");
		if(comp!= null) Label_attached =comp.GetComponent<UILabel>();
		
		comp = transform.Find("Label_mailFrom");
		if(comp!= null) Label_mailFrom =comp.GetComponent<UILabel>();
		
		comp = transform.Find("Label_mailTime");
		if(comp!= null) Label_mailTime =comp.GetComponent<UILabel>();
		
		comp = transform.Find("Label_mailTitle");
		if(comp!= null) Label_mailTitle =comp.GetComponent<UILabel>();
		
		comp = transform.Find("Label_mailDate");
		if(comp!= null) Label_mailDate =comp.GetComponent<UILabel>();
		
		comp = transform.Find("Label_none");
		if(comp!= null) Label_none =comp.GetComponent<UILabel>();
		
		comp = transform.Find("Label_read");
		if(comp!= null) Label_read =comp.GetComponent<UILabel>();
		
		comp = transform.Find("Label_unread");
		if(comp!= null) Label_unread =comp.GetComponent<UILabel>();
		
	}
	
	void _RegisterEvent()
	{
		// _mailItem is reassigned by OnUpdateItem, so a click always acts on the mail the row
		// currently shows.
		UIEventListener.Get(Button_mail.gameObject).onClick = delegate(GameObject g) {
			if (_mailItem != null)
			{
				controller.ReadMail(_mailItem.MailData);
			}			
		};
		
		UIEventListener.Get(Checkbox_select.gameObject).onChecked = OnSelect;
		
	}
	
	protected override void OnUpdateItem (global::DanceGame.ListItemData data)
	{
		// Data of another type leaves _mailItem null, so clicks and checkbox changes stop touching
		// any mail.
		_mailItem = data as MailListItem;
		
		if(_mailItem != null )
		{
			Label_mailFrom.text = _mailItem.MailData.head.sendername.getString();
			Label_mailTitle.text = _mailItem.MailData.head.title.getString();
			
			System.DateTime dd= UtcDate + System.TimeSpan.FromSeconds ( _mailItem.MailData.head.sendtime );
			
			Label_mailDate.text = dd.ToShortDateString();
			Label_mailTime.text = dd.ToShortTimeString(); 
			
			
			// Exactly one of the "none" and "attached" labels is active, based on whether the body
			// has attachments.
			NGUITools.SetActive(Label_none.gameObject, _mailItem.MailData.body.attachobject.Count == 0);
			NGUITools.SetActive(Label_attached.gameObject, !(_mailItem.MailData.body.attachobject.Count == 0));
			
			// b is true when the Read bit is set in the head's attribute flags.
			bool b = 	 !( (_mailItem.MailData.head.attribute & MailManager.MailAttributeFlags.Read)== 0 );
			NGUITools.SetActive(Label_read.gameObject, b);
			NGUITools.SetActive(Label_unread.gameObject, !b);
			Checkbox_select.isChecked = _mailItem.IsMarked;
			
		}
	}
}
