/*
 * Root of the mail UI. OnPreInit gets the mail controller and creates the five mail dialogs.
 * OnPostInit publishes this root as Instance and registers it with the controller, and OnRelease
 * clears both. The public methods are entry points that route controller requests to the matching
 * dialog.
 */
using UnityEngine;

public class UIMailRoot : MBRootBase {
	
	/// <summary>
	/// Non-null only from OnPostInit until OnRelease.
	/// </summary>
	public static UIMailRoot Instance { get; private set; }
	private ActivityControllers.MailController _controller;
	
	private dialog_mailBox dialog_mailBox;
	private dialog_receiveMail dialog_receiveMail;
	private dialog_receiveMailAttatchment dialog_receiveMailAttatchment;
	private dialog_selectFriend dialog_selectFriend;
	private dialog_writeMail dialog_writeMail;
	
	protected override void OnPreInit()
	{
		_controller = UIControllerManager.GetUIController< ActivityControllers.MailController >("UIMailController");

		dialog_mailBox = CreateDialog<dialog_mailBox>("dialog_mailBox").GetComponent<dialog_mailBox>();
		dialog_receiveMail = CreateDialog<dialog_receiveMail>("dialog_receiveMail").GetComponent<dialog_receiveMail>();
		dialog_receiveMailAttatchment = CreateDialog<dialog_receiveMailAttatchment>("dialog_receiveMailAttatchment").GetComponent<dialog_receiveMailAttatchment>();
		dialog_selectFriend = CreateDialog<dialog_selectFriend>("dialog_selectFriend").GetComponent<dialog_selectFriend>();
		dialog_writeMail = CreateDialog<dialog_writeMail>("dialog_writeMail").GetComponent<dialog_writeMail>();
		
	}
	
	protected override void OnPostInit()
	{
		Instance =this;
		_controller.SetMailRoot( this );
	}
	
	protected override void OnRelease()
	{
		Instance = null;
	_controller.SetMailRoot( null );
	}
	
	void OnDestroy()
	{
		_controller.SetMailRoot( null );
	}
	
	public void UpdateUI()
	{
		dialog_mailBox.Refresh();
	}
	
	public void UpdateUIMail()
	{
		
		dialog_receiveMailAttatchment.UpdateUI();
	}
	
	public void Show( bool isShow )
	{
		 dialog_mailBox.Show(true);
	}
	
	public bool Visible{
		get { return dialog_mailBox.IsShow();}
	}
	
	public void SelectFriend( System.Action<string> callback )
	{
		dialog_selectFriend.Show(callback);
	}
	
	public void WriteMail ( string sendto, string subject)
	{
		dialog_writeMail.Show(sendto, subject, string.Empty);
	}

	public void ReadMail ( LANRAREL.Rpcdata.Mail mail )
	{
		// Mails with any attachment open the attachment dialog; all others open the plain reader.
		if (mail.body.attachobject.Count > 0)
		{
			dialog_receiveMailAttatchment.Show( mail);
		}
		else
		{
			dialog_receiveMail.Show( mail);
		}
		// The mail manager is told the mail was read after either dialog is shown.
		ActivityControllers.MailManager.Instance().OnMailRead( mail ) ;
	}
}
