/*
 * Shows one stored mail as a modal view: subject, content, sender name, the attachments not yet in
 * state a, and buttons to delete, reply or claim. OnPostInit fetches the mail controller, caches
 * the widgets and wires the handlers once. Show stores the mail, UpdateUI fills every widget from
 * it, and DoModal opens the view. Every handler reads the stored mail field, so each acts on the
 * mail most recently passed to Show. The claim handler does not redraw the view itself; UpdateUI
 * must run again before claimed attachments drop out of the list.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using Metadata;
using UnityEngine;
using ActivityControllers;
using ListItems;

public class dialog_receiveMailAttatchment : MBDlgBase
{
    public const string DialogName = "dialog_receiveMailAttatchment";

    /// <summary>
    /// Null until Show runs, and UpdateUI and all handlers dereference it, so Show must come before
    /// any of them.
    /// </summary>
    Mail mail;

    //mvc
    private MailController controller;

    #region 界面组件
    private UIImageButton Button_back;              //返回
    private UIImageButton Button_delete;            //删除
    private UIImageButton Button_reply;             //回复
    private UIImageButton Button_getAttachment;     //领取附件
    private UILabel Label_content;                  //内容
    private UILabel Label_nameBoy;                  //发件人为男
    private UILabel Label_nameGirl;                 //发件人为女
    private UILabel Label_subject;                  //标题内容
    private UIListView list_attachment;             //附件容器
    #endregion

    MailString mailString = Config.Item<MailString>();

    //初始化
    protected override void OnPostInit()
    {
        // Fetched by name; only the reply handler uses it, to open the write view with the sender
        // and a prefixed title.
        controller = UIControllerManager.GetUIController<MailController>("UIMailController");
        _InitUIComponent();
        _RegisterEvent();
    }

    /// <summary>
    /// Opens the view for a mail with attachments. UpdateUI can be called again after a claim to
    /// redraw the same mail.
    /// </summary>
    public void Show(Mail mail)
    {
        // Stored first because UpdateUI takes the mail only from this field.
        this.mail = mail;
        UpdateUI();
        DoModal();
    }

    public void UpdateUI()
    {
        Label_subject.text = mail.head.title.getString();
        Label_content.text = mail.body.content.getString();
        // Both labels get the name up front, so whichever label the gender lookup later shows
        // already has the right text.
        Label_nameBoy.text = Label_nameGirl.text = mail.head.sendername.getString();
        NGUITools.SetActive(Label_nameBoy.gameObject, false);
        // Unlike dialog_receiveMail, the female label is shown until the gender lookup answers.
        NGUITools.SetActive(Label_nameGirl.gameObject, true);

        // A clear FromSystem bit starts a two-step lookup, name to id and then id to gender. The
        // labels switch only when the second callback answers.
        if ((mail.head.attribute & MailManager.MailAttributeFlags.FromSystem) == 0)
        {
            PlayerQueries.GetIdByName(mail.head.sendername.getString(), (long roleID, string name) =>
            {
                PlayerQueries.GetNameById(roleID, (long id, string n, Gender gender) =>
                {
                    NGUITools.SetActive(Label_nameBoy.gameObject, gender == Gender.Male);
                    NGUITools.SetActive(Label_nameGirl.gameObject, gender != Gender.Male);
                });
            });
        }
        else
        {
            NGUITools.SetActive(Label_nameBoy.gameObject, true);
            NGUITools.SetActive(Label_nameGirl.gameObject, false);
            Label_nameBoy.text = mail.head.sendername.getString();
        }

        // Stays true when there are no attachments, or when every one is already in state a. In
        // both cases the claim button is disabled.
        bool bAllReceived = true;

        // Clearing first lets UpdateUI run any number of times without duplicate rows. For
        // example, with 3 attachments and 1 in state a, 2 slots are listed and the button is
        // enabled.
        list_attachment.RemoveAll();
        foreach (var i in mail.body.attachobject)
        {
            // Only attachments not yet in state a are listed.
            if (i.state != (int)MailManager.AttachmentState.a)
            {
                list_attachment.AddItem<ItemSlotLoader>(new ListItems.ItemSlot(i.itemid, i.itemnum));
                bAllReceived = false;
            }
        }
        Button_getAttachment.isEnabled = !bAllReceived;
        // The label comes from config: attach_obtained when nothing is left to claim, obtaine
        // otherwise, matching the enabled state set just above.
        Button_getAttachment.transform.GetChildComponent<UILabel>("Label").text = bAllReceived ? Config.Item<MailString>().attach_obtained : Config.Item<MailString>().obtaine;

        // Same bit test as the reply handler, which checks it again on click.
        NGUITools.SetActive(Button_reply.gameObject, (mail.head.attribute & MailManager.MailAttributeFlags.FromSystem) == 0);
    }

    #region 私有辅助方法
    private void _InitUIComponent()
    {
        Button_back = this.GetDlgItem<UIImageButton>("Button_back");
        Button_delete = this.GetDlgItem<UIImageButton>("Button_delete");
        Button_reply = this.GetDlgItem<UIImageButton>("Button_reply");
        Button_getAttachment = this.GetDlgItem<UIImageButton>("Button_getAttachment");
        Label_content = this.GetDlgItem<UILabel>("Label_content");
        Label_nameBoy = this.GetDlgItem<UILabel>("Label_nameBoy");
        Label_nameGirl = this.GetDlgItem<UILabel>("Label_nameGirl");
        Label_subject = this.GetDlgItem<UILabel>("Label_subject");
        list_attachment = this.GetDlgItem<UIListView>("list_attachment");

        // Item type and prefab are set once here, before UpdateUI adds any slots.
        list_attachment.DefaultItemType = "item_item";
        list_attachment.SetPrefabType<UIAttachItem>("item_item");
    }

    private void _RegisterEvent()
    {
        UIEventListener.Get(this.Button_back.gameObject).onClick += new UIEventListener.ClickHandler(delegate(UnityEngine.GameObject g) { Show(false); });
        UIEventListener.Get(this.Button_delete.gameObject).onClick += new UIEventListener.ClickHandler(delegate(UnityEngine.GameObject g) 
        {
            SysMessageController.Popup(mailString.deleteRemind, PopupMessage.MessageBoxStyle.Confirm)
                .OnOk += new PopupMessage.MessageCallback(delegate(MessageContext i) 
                {
                    // If any attachment is still unclaimed, a second confirmation is required
                    // before the mail is deleted.
                    if (mail.body.attachobject.Count > 0 && mail.body.attachobject.Any(o => o.state != (int)MailManager.AttachmentState.a))
                    {
                        SysMessageController.Popup(mailString.deleteRemindAttach, PopupMessage.MessageBoxStyle.Confirm)
                            .OnOk += new PopupMessage.MessageCallback(delegate(MessageContext h) 
                        {
                            // Only reached after both confirmations; the mail is deleted and the
                            // view hidden.
                            MailManager.Instance().Delete(mail);
                            Show(false);
                        });
                    }
                    else
                    {
                        // Taken when the mail has no attachments or all are in state a, so one
                        // confirmation is enough.
                        MailManager.Instance().Delete(mail);
                        Show(false);
                    }
                });
        });
        // For example, 17 occupied slots plus 3 entries against a capacity of 20 gives 20, which
        // passes; with 18 occupied it gives 21 and the claim is refused.
        UIEventListener.Get(this.Button_getAttachment.gameObject).onClick += new UIEventListener.ClickHandler(delegate(GameObject g) 
        {
            // Counts every attachment entry, including ones already claimed, so the room check can
            // be stricter than needed.
            if ((GameSingleton.GetZeroTypeBagItems().GetOccupiedCount() + mail.body.attachobject.Count) <= GameSingleton.GetZeroTypeBagItems().GetCapacity())
            {
                // uint.MaxValue is passed as the second argument here and in the mailbox's
                // claim-all handler.
                MailManager.Instance().ClaimAttachment(mail.head.mailid, uint.MaxValue);
            }
            else
            {
                // Nothing is claimed in this branch; the popup is the only feedback and the view
                // stays open.
                SysMessageController.Popup(mailString.mailBoxFull);
            }
        });
        UIEventListener.Get(this.Button_reply.gameObject).onClick += new UIEventListener.ClickHandler(delegate(UnityEngine.GameObject g)
        {
            if ((mail.head.attribute & MailManager.MailAttributeFlags.FromSystem) == 0)
            {
                controller.WriteMail(mail.head.sendername.getString(), "Re:" + mail.head.title.getString());
            }
            else
            {
                SysMessageController.Popup(mailString.sendMailFaild);
            }
        });
    }
    #endregion
}
