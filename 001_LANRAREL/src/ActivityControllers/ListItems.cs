using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DanceGame;
using ListItems;
using App.Layout;
using Gameplay;

namespace ActivityControllers
{
	internal class MailController : ControllerBase
	{
		private UIMailRoot mailRoot;
		private Metadata.MailString mailStrings = Metadata.Config.Item<Metadata.MailString> ();
		public MailController ( string s ) : base ( s )
		{
			MailManager.Instance ().OnMailListLoaded += new MailManager.SimpleNotifier ( this.RefreshUI );
			MailManager.Instance ().OnMailListChanged += new MailManager.SimpleNotifier ( this.RefreshUI );
			MailManager.Instance ().OnMailRead += new MailManager.MailNotifier ( this.HandleMailChanged );
			MailManager.Instance ().OnNewMail += new MailManager.MailNotifier ( this.HandleNewMail );
			MailManager.Instance ().OnMailsRemoved += new MailManager.SimpleNotifier ( this.RefreshUI );
			MailManager.Instance ().OnMailSent += new MailManager.MailNotifier ( this.HandleMailChanged );
			MailManager.Instance ().OnAttachmentTaken += new MailManager.MailNotifier ( this.HandleMailChanged );
			MailManager.Instance ().OnMailUpdated += new MailManager.MailUpdateNotifier ( this.HandleMailUpdated );
		}
		private void HandleNewMail ( LANRAREL.Rpcdata.Mail mail )
		{
			ChatMessenger.AddSystemMessage ( this.mailStrings.notifyNewItem );
			LeftMessageIconController.AddMessage ( new LeftMessage.MailMessage ( ) );
			if ( MailManager.Instance ().GetSystemMails ().Count == this.mailStrings.numSystemMailCountMax || MailManager.Instance ().GetUserMails ().Count == this.mailStrings.numUserMailCountMax )
			{
				SysMessageController.Popup ( this.mailStrings.notifySelfMailBoxFull , PopupMessage.MessageBoxStyle.Confirm ).OnOk = new PopupMessage.MessageCallback ( this.OnMailBoxFullConfirmed );
			}
		}
		private void HandleMailChanged ( LANRAREL.Rpcdata.Mail mail )
		{
			this.RefreshUI ();
		}
		private void HandleMailUpdated ( LANRAREL.Rpcdata.Mail mail , int i )
		{
			if ( this.mailRoot != null )
			{
				this.mailRoot.UpdateUIMail ();
			}
		}
		private void RefreshUI ()
		{
			if ( this.mailRoot != null )
			{
				this.mailRoot.UpdateUI ();
			}
		}
		public override IEnumerator CreateRoutine ()
		{
			return null;
		}
		public void Name ()
		{
			if ( this.mailRoot != null )
			{
				this.mailRoot.UpdateUI ();
			}
		}
		public bool SetMailVisible ( bool cond )
		{
			bool isShow = cond;
			if ( isShow )
			{
				MailManager.Instance ().FetchMails ();
				DialogManager.Instance ().GetUI ( typeof ( UIMailRoot ) , delegate ( Component obj )
				{
					this.mailRoot.Show ( isShow );
				} );
			}
			else if ( this.mailRoot != null )
			{
				this.mailRoot.Show ( false );
			}
			return true;
		}
		public void SelectRecipient ( Action<string> act )
		{
			this.mailRoot.SelectFriend ( act );
		}
		public void OnMailPanelHidden ( GameObject clickGameObject )
		{
			this.SetMailVisible ( false );
		}
		public void SetMailRoot ( UIMailRoot value )
		{
			this.mailRoot = value;
			if ( this.mailRoot == null )
			{
				this.Ready = false;
			}
			else
			{
				this.Ready = true;
			}
		}
		public bool IsReady ()
		{
			return this.mailRoot != null && this.mailRoot.Visible;
		}
		public void WriteMail ( string sendto = "" , string subject = "" )
		{
			string sendto2 = sendto;
			string subject2 = subject;
			DialogManager.Instance ().GetUI ( typeof ( UIMailRoot ) , delegate ( Component obj )
			{
				this.mailRoot.WriteMail ( sendto2 , subject2 );
			} );
		}
		public void ReadMail ( LANRAREL.Rpcdata.Mail mail )
		{
			LANRAREL.Rpcdata.Mail mail2 = mail;
			DialogManager.Instance ().GetUI ( typeof ( UIMailRoot ) , delegate ( Component obj )
			{
				this.mailRoot.ReadMail ( mail2 );
			} );
		}
		public override void Unsubscribe ()
		{
			MailManager.Instance ().OnMailListLoaded -= new MailManager.SimpleNotifier ( this.RefreshUI );
			MailManager.Instance ().OnMailListChanged -= new MailManager.SimpleNotifier ( this.RefreshUI );
			MailManager.Instance ().OnMailRead -= new MailManager.MailNotifier ( this.HandleMailChanged );
			MailManager.Instance ().OnNewMail -= new MailManager.MailNotifier ( this.HandleNewMail );
			MailManager.Instance ().OnMailsRemoved -= new MailManager.SimpleNotifier ( this.RefreshUI );
			MailManager.Instance ().OnMailSent -= new MailManager.MailNotifier ( this.HandleMailChanged );
			MailManager.Instance ().OnAttachmentTaken -= new MailManager.MailNotifier ( this.HandleMailChanged );
			MailManager.Instance ().OnMailUpdated -= new MailManager.MailUpdateNotifier ( this.HandleMailUpdated );
		}
		private void OnMailBoxFullConfirmed ( MessageContext context )
		{
			this.SetMailVisible ( true );
		}
	}
	public class ConnectionTask : ListItemData
	{
		public MainMenuController.ConnectionOptions Options;
		public TextureLoader Connection;
		private AsyncTask loadTask;
		public ConnectionTask ( )
		{
		}
		public void StartConnection ()
		{
			if ( this.Options.Kind == MainMenuController.MenuActionKind.Menu )
			{
				return;
			}
			if ( this.Connection == null || !TextureLoader.NeedsReload ( this.Connection ) )
			{
				this.Connection = new TextureLoader ( this.Options.IconUrl );
			}
			if ( !this.Connection.IsRenderable () )
			{
				this.loadTask = AsyncTask.Enqueue ( this.loadTask , null , new AsyncTask.TaskPredicate ( this.CheckLoaded ) , new AsyncTask.TaskPredicate ( this.OnLoaded ) );
			}
		}
		public void StopConnection ()
		{
			if ( this.Options.Kind == MainMenuController.MenuActionKind.Menu )
			{
				return;
			}
			if ( this.loadTask != null )
			{
				AsyncTask.Cancel ( this.loadTask );
				this.loadTask = null;
			}
			if ( this.Connection != null )
			{
				this.Connection.Release ();
				this.Connection = null;
			}
		}
		private bool CheckLoaded ( object o )
		{
			return this.Connection.IsRenderable ();
		}
		private bool OnLoaded ( object o )
		{
			base.NotifyChanged ();
			this.loadTask = null;
			return true;
		}
	}
	public class ConnectionRangeBehaviour : ListItemProxy
	{
		private const float PreloadExtent = 4f;
		public ConnectionRangeBehaviour ( )
		{
			this.AddPreloadRangeWithReady ( 1f , 4f , 1f , 1f , new ListItemProxy.PreloadRange.RangeArriveDelegate ( this.OnRangeEnter ) , new ListItemProxy.PreloadRange.RangeArriveDelegate ( this.OnRangeExit ) , new ListItemProxy.PreloadRange.RangeArriveDelegate ( this.IsConnectionReady ) );
		}
		private bool IsConnectionReady ( ListItemProxy proxy )
		{
			ConnectionTask task = this.GetItemData () as ConnectionTask;
			return task.Connection == null || ( task.Connection.HasLoaded () && !task.Connection.IsRenderable () );
		}
		private bool OnRangeEnter ( ListItemProxy proxy )
		{
			ConnectionTask task = this.GetItemData () as ConnectionTask;
			if ( task != null )
			{
				task.StartConnection ();
			}
			return true;
		}
		private bool OnRangeExit ( ListItemProxy proxy )
		{
			ConnectionTask task = this.GetItemData () as ConnectionTask;
			if ( task != null )
			{
				task.StopConnection ();
			}
			return true;
		}
	}
}
