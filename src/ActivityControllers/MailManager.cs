using System.Collections.Generic;
using Gameplay;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Rpcdata;
using ListItems;

namespace ActivityControllers
{
	/// <summary>
	/// The local player's mailbox: system and player mails by mail id, kept up to date from the
	/// mail protocols, with the requests that read, delete, send and claim mails.
	/// </summary>
	public class MailManager
	{
		public delegate void SimpleNotifier();
		public delegate void MailNotifier(Mail mail);
		public delegate void MailUpdateNotifier(Mail mail, int index);

		/// <summary>
		/// Bits of MailHeader.attribute: Read once opened, FromSystem when the sender is the system,
		/// which takes no reply.
		/// </summary>
		public static class MailAttributeFlags
		{
			public const int Read = 0x1;
			public const int FromSystem = 0x2;
		}

		/// <summary>
		/// MailAttachObject.state: a once the attachment is claimed.
		/// </summary>
		public enum AttachmentState
		{
			Unclaimed,
			a
		}

		private static readonly MailManager instance = new MailManager();

		private readonly Dictionary<int, Mail> systemMails = new Dictionary<int, Mail>();
		private readonly Dictionary<int, Mail> userMails = new Dictionary<int, Mail>();

		public event SimpleNotifier OnMailListLoaded;
		public event SimpleNotifier OnMailListChanged;
		public event SimpleNotifier OnMailsRemoved;
		public event MailNotifier OnNewMail;
		public event MailNotifier OnMailSent;
		public event MailNotifier OnAttachmentTaken;
		public event MailUpdateNotifier OnMailUpdated;

		/// <summary>
		/// Called when a mail is opened; the manager marks it read on the server.
		/// </summary>
		public MailNotifier OnMailRead;

		private MailManager()
		{
			OnMailRead += MarkRead;
		}

		public static MailManager Instance()
		{
			return instance;
		}

		public static bool IsRead(Mail mail)
		{
			return (mail.head.attribute & MailAttributeFlags.Read) != 0;
		}

		public Dictionary<int, Mail> GetSystemMails()
		{
			return systemMails;
		}

		public Dictionary<int, Mail> GetUserMails()
		{
			return userMails;
		}

		private static long RoleId()
		{
			return LocalPlayer.GetInstance().GetId();
		}

		/// <summary>The mail a reply is about; null when the reply refuses or the mail is unknown.</summary>
		private Mail Find(int retcode, int mailId)
		{
			Mail mail;
			if (retcode == 0 && (systemMails.TryGetValue(mailId, out mail) || userMails.TryGetValue(mailId, out mail)))
			{
				return mail;
			}
			return null;
		}

		private void Store(Mail mail)
		{
			(mail.head.type == 1 ? systemMails : userMails)[mail.head.mailid] = mail;
		}

		public void FetchMails()
		{
			ProtocolSender.SendProtocol(new FetchMail { roleid = RoleId() });
		}

		private void MarkRead(Mail mail)
		{
			if (mail != null && !IsRead(mail))
			{
				ProtocolSender.SendProtocol(new MarkReadMail { roleid = RoleId(), mailid = mail.head.mailid });
			}
		}

		/// <summary>Deletes the mail on the server.</summary>
		public void Delete(Mail mail)
		{
			ProtocolSender.SendProtocol(new DeleteMail { roleid = RoleId(), mailid = mail.head.mailid });
		}

		/// <summary>Claims attachment index of the mail; uint.MaxValue claims them all.</summary>
		public void ClaimAttachment(int mailId, uint index)
		{
			ProtocolSender.SendProtocol(new ObtainMailAttach { roleid = RoleId(), mailid = mailId, index = index });
		}

		/// <summary>Sends the mail's title and content to the named player.</summary>
		public void Send(Mail mail, string receiver)
		{
			ProtocolSender.SendProtocol(new PostMail
			{
				senderid = RoleId(),
				receivername = new Octets(receiver),
				title = mail.head.title,
				content = mail.body.content,
				attachs = new RpcDataVector<MailItem>()
			});
		}

		/// <summary>DeleteMail_Re</summary>
		public HandleResult OnDeleteMailRe(Protocol p)
		{
			DeleteMail_Re re = p as DeleteMail_Re;
			if (re.retcode != 0)
			{
				return HandleResult.FAILED;
			}
			if ((systemMails.Remove(re.mailid) | userMails.Remove(re.mailid)) && OnMailsRemoved != null)
			{
				OnMailsRemoved();
			}
			return HandleResult.OK;
		}

		/// <summary>FetchMail_Re: the whole mailbox.</summary>
		public HandleResult OnFetchMailRe(Protocol p)
		{
			FetchMail_Re re = p as FetchMail_Re;
			if (re.retcode != 0)
			{
				return HandleResult.FAILED;
			}
			systemMails.Clear();
			userMails.Clear();
			foreach (Mail mail in re.mailbox.sysmails)
			{
				systemMails[mail.head.mailid] = mail;
			}
			foreach (Mail mail in re.mailbox.usermails)
			{
				userMails[mail.head.mailid] = mail;
			}
			if (OnMailListLoaded != null)
			{
				OnMailListLoaded();
			}
			return HandleResult.OK;
		}

		/// <summary>MarkReadMail_Re</summary>
		public HandleResult OnMarkReadMailRe(Protocol p)
		{
			MarkReadMail_Re re = p as MarkReadMail_Re;
			Mail mail = Find(re.retcode, re.mailid);
			if (mail == null)
			{
				return HandleResult.FAILED;
			}
			mail.head.attribute |= MailAttributeFlags.Read;
			if (OnMailListChanged != null)
			{
				OnMailListChanged();
			}
			return HandleResult.OK;
		}

		/// <summary>ObtainMailAttach_Re: the claimed attachments are marked taken.</summary>
		public HandleResult OnObtainMailAttachRe(Protocol p)
		{
			ObtainMailAttach_Re re = p as ObtainMailAttach_Re;
			Mail mail = Find(re.retcode, re.mailid);
			if (mail == null)
			{
				return HandleResult.FAILED;
			}
			for (int i = 0; i < mail.body.attachobject.Count; i++)
			{
				if (re.index == uint.MaxValue || re.index == i)
				{
					mail.body.attachobject[i].state = (byte)AttachmentState.a;
					if (OnMailUpdated != null)
					{
						OnMailUpdated(mail, i);
					}
				}
			}
			if (OnAttachmentTaken != null)
			{
				OnAttachmentTaken(mail);
			}
			return HandleResult.OK;
		}

		/// <summary>NewMailNotify</summary>
		public HandleResult OnNewMailNotify(Protocol p)
		{
			NewMailNotify notify = p as NewMailNotify;
			Store(notify.mail);
			if (OnNewMail != null)
			{
				OnNewMail(notify.mail);
			}
			return HandleResult.OK;
		}

		/// <summary>PostMail_Re</summary>
		public HandleResult OnPostMailRe(Protocol p)
		{
			PostMail_Re re = p as PostMail_Re;
			if (re.retcode != 0)
			{
				SysMessageController.Popup(ErrorMessages.Instance().GetErrorMessage(re.retcode), PopupMessage.MessageBoxStyle.Default, true);
				return HandleResult.FAILED;
			}
			if (OnMailSent != null)
			{
				OnMailSent(null);
			}
			return HandleResult.OK;
		}
	}
}
