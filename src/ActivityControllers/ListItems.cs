/*
 * Connects mail events to the mailbox UI, loads list-item icons as items enter or leave a preload
 * range, and sends activity requests. MailController turns MailManager events into UI refreshes
 * and a mailbox-full prompt, loading UIMailRoot on demand before showing, writing or reading mail.
 * ConnectionTask owns a TextureLoader and a polling AsyncTask that notifies its list item once the
 * texture can be drawn. ConnectionRangeBehaviour starts and stops that work from range callbacks.
 * The activity handlers send reward-exchange, daily sign-in, make-up sign-in and gift-card
 * requests.
 */
using System;
using System.Text;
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
		/// <summary>
		/// The strings are read once, when the controller is built.
		/// </summary>
		private Metadata.MailString mailStrings = Metadata.Config.Item<Metadata.MailString> ();
		/// <summary>
		/// Eight MailManager events are subscribed here and removed one for one in Unsubscribe.
		/// List-wide events redraw the whole UI, while a single updated mail only redraws the mail
		/// content.
		/// </summary>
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
		/// <summary>
		/// Every new mail adds a chat line and a side icon. The full-box prompt appears only when a
		/// count equals its configured maximum exactly, as with the mail that brings user mail up
		/// to the maximum. OK opens the mailbox.
		/// </summary>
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
		/// <summary>
		/// Showing first asks MailManager to fetch mail, then loads UIMailRoot and shows it in the
		/// callback through the mailRoot field. Hiding does nothing before a root exists. The
		/// result is always true.
		/// </summary>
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
		/// <summary>
		/// Needs mailRoot to be attached already, since nothing is loaded here.
		/// </summary>
		public void SelectRecipient ( Action<string> act )
		{
			this.mailRoot.SelectFriend ( act );
		}
		public void OnMailPanelHidden ( GameObject clickGameObject )
		{
			this.SetMailVisible ( false );
		}
		/// <summary>
		/// Ready follows whether a root is attached.
		/// </summary>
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
		/// <summary>
		/// True only while a root exists and is visible.
		/// </summary>
		public bool IsReady ()
		{
			return this.mailRoot != null && this.mailRoot.Visible;
		}
		/// <summary>
		/// The arguments are copied into locals that the callback captures. The callback runs once
		/// UIMailRoot is available and writes through the mailRoot field.
		/// </summary>
		public void WriteMail ( string sendto = "" , string subject = "" )
		{
			string sendto2 = sendto;
			string subject2 = subject;
			DialogManager.Instance ().GetUI ( typeof ( UIMailRoot ) , delegate ( Component obj )
			{
				this.mailRoot.WriteMail ( sendto2 , subject2 );
			} );
		}
		/// <summary>
		/// Same pattern as WriteMail: the mail is opened through mailRoot once the UI is available.
		/// </summary>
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
	/// <summary>
	/// Options of kind Menu carry no icon, so starting and stopping return at once for them.
	/// </summary>
	public class ConnectionTask : ListItemData
	{
		public MainMenuController.ConnectionOptions Options;
		public TextureLoader Connection;
		private AsyncTask loadTask;
		public ConnectionTask ( )
		{
		}
		/// <summary>
		/// Keeps the loader while it is usable and otherwise builds a new one from the icon URL. If
		/// the texture cannot be drawn yet, CheckLoaded is polled through AsyncTask, and OnLoaded
		/// then tells the list item to redraw and drops the task reference.
		/// </summary>
		public void StartConnection ()
		{
			if ( this.Options.Kind == MainMenuController.MenuActionKind.Menu )
			{
				return;
			}
			if ( this.Connection == null || !TextureLoader.IsUsable ( this.Connection ) )
			{
				this.Connection = new TextureLoader ( this.Options.IconUrl );
			}
			if ( !this.Connection.IsRenderable () )
			{
				this.loadTask = AsyncTask.Enqueue ( this.loadTask , null , new AsyncTask.TaskPredicate ( this.CheckLoaded ) , new AsyncTask.TaskPredicate ( this.OnLoaded ) );
			}
		}
		/// <summary>
		/// Cancels the poll and releases the loader. Both fields are cleared, so the next
		/// StartConnection builds new ones.
		/// </summary>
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
	/// <summary>
	/// The range callbacks cast the item data to ConnectionTask. Entering the range starts loading,
	/// and leaving it stops loading and releases the texture.
	/// </summary>
	public class ConnectionRangeBehaviour : ListItemProxy
	{
		private const float PreloadExtent = 4f;
		public ConnectionRangeBehaviour ( )
		{
			this.AddPreloadRangeWithReady ( 1f , 4f , 1f , 1f , new ListItemProxy.PreloadRange.RangeArriveDelegate ( this.OnRangeEnter ) , new ListItemProxy.PreloadRange.RangeArriveDelegate ( this.OnRangeExit ) , new ListItemProxy.PreloadRange.RangeArriveDelegate ( this.IsConnectionReady ) );
		}
		/// <summary>
		/// Ready when there is no loader, or when the loader has finished without producing a
		/// drawable texture.
		/// </summary>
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
namespace ActivityControllers
{
    /// <summary>
    /// Forwards a chosen reward id to the current activity.
    /// </summary>
    public class ItemSelectActivity : ActivityHandler
    {
        public ItemSelectActivity() {}
        #region 特权兑换
        /// <summary>
        /// Assumes the current activity is an AccumulateValueActivity. Any other type leaves the cast null and fails on
        /// the call.
        /// </summary>
        public void ApplyItem(int id)
        {
            Activities.AccumulateValueActivity activity = this.GetCurrentActivity() as Activities.AccumulateValueActivity;
            activity.ObtainReward(id);           
        }
        #endregion
    }
}
namespace ActivityControllers
{
    public class DailySignActivity : ActivityHandler
    {
        public DailySignActivity() { }

        #region 补签
        /// <summary>
        /// Runs only when the current sign-in activity has a positive info id. It opens the
        /// hidden-shop purchase for the template's make-up item and count, passing 1 and the info
        /// id twice as given. A completed purchase calls OnResignPurchased.
        /// </summary>
        public new void OpenDetail()
        {
            Activities.DailySignActivity activity = this.GetCurrentActivity() as Activities.DailySignActivity;
            if (activity != null && activity.InfoId() > 0)
            {
                HiddenBuyController s = UIControllerManager.GetUIController<HiddenBuyController>("UIHiddenBuyController");
                s.OpenBuy((this.GetCurrentActivity().Template as Metadata.DailySignActivityTemplate).resign_item,
                    (this.GetCurrentActivity().Template as Metadata.DailySignActivityTemplate).resign_item_count,
                    1,
                    activity.InfoId(),activity.InfoId(),
                    OnResignPurchased,
                     Metadata.Config.Item<Metadata.HiddenShopBuyConfig>().resign);
            }
        }

        /// <summary>
        /// time is narrowed to a byte, so in an unchecked context values above 255 wrap; for
        /// example, 257 becomes 1.
        /// </summary>
        private void OnResignPurchased(int item, int count, int time)
        {
            ProtocolSender.SendCommand(new LANRAREL.SignUpDelay() { number = (byte)time, signup_itemid = item });
        }
        #endregion
        #region 今日签到
        /// <summary>
        /// Sends a sign-in only when the current day index lies inside the sign-day list and that
        /// day is not signed yet. A negative or too large index sends nothing.
        /// </summary>
        public new void RefreshDetail()
        {
            Activities.DailySignActivity g = this.GetCurrentActivity() as Activities.DailySignActivity;
            if (g != null && g.GetCurrentSignIndex() >= 0 && g.GetCurrentSignIndex() < g.GetSignDays().Count &&
                !g.GetSignDays()[g.GetCurrentSignIndex()].IsSigned)
            {
                LANRAREL.SignUp proto = new LANRAREL.SignUp();
                ProtocolSender.SendCommand(proto);
            }
        }
        #endregion
        #region 签到领奖
        /// <summary>
        /// The reward's sign_combo is sent as a byte day number.
        /// </summary>
        public void ObtainSignReward(Activities.DailySignActivity.DailySignRewardSlot reward)
        {
            LANRAREL.SignUpObtainReward protocol = new LANRAREL.SignUpObtainReward();
            protocol.day_number = (byte)reward.AccumulateAward.sign_combo;
            ProtocolSender.SendCommand(protocol);
        }
        #endregion

    }
}
namespace ActivityControllers
{
    public class GiftCardActivity : ActivityHandler
    {
        public GiftCardActivity()
        {
        }
        #region 输入了礼品卡
        /// <summary>
        /// The card text is sent as its UTF-8 bytes together with the local player's id.
        /// </summary>
        public void UseGiftCard(string g)
        {
            ProtocolSender.SendProtocol(new LANRAREL.UseGiftCard(){cardnumber=new LANRAREL.Common.Octets(Encoding.UTF8.GetBytes(g)),roleid=LocalPlayer.GetInstance().GetId()});
        }
        #endregion
    }
}
