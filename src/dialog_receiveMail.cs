/*
 * Read-only view of one mail. It is opened modally by Show, which fills the subject, body and
 * sender and keeps the mail for the delete and reply buttons. The sender's gender picks which of
 * two name labels shows, and for player mail it is resolved through two chained asynchronous
 * player lookups. Reply opens the compose dialog through MailController, and delete removes the
 * mail after a confirm and closes the view.
 */
using LANRAREL.Rpcdata;
using Metadata;
using ActivityControllers;
using ListItems;

public class dialog_receiveMail : MBDlgBase
{
    public const string DialogName = "dialog_receiveMail";

    /// <summary>
    /// Set by Show; the delete and reply handlers act on whichever mail was shown last.
    /// </summary>
    Mail mail;

    //mvc
    private MailController controller;

    #region 界面组件
    private UIImageButton Button_back;              //返回
    private UIImageButton Button_delete;            //删除
    private UIImageButton Button_reply;             //回复
    private UILabel Label_content;                  //内容
    private UILabel Label_nameBoy;                  //发件人为男
    private UILabel Label_nameGirl;                 //发件人为女
    private UILabel Label_subject;                  //标题内容
    #endregion

    MailString mailString = Config.Item<MailString>();

    //初始化
    protected override void OnPostInit()
    {
        controller = UIControllerManager.GetUIController<MailController>("UIMailController");
        _InitUIComponent();
        _RegisterEvent();
    }

    public void Show(LANRAREL.Rpcdata.Mail mail)
    {
        this.mail = mail;
        Label_subject.text = mail.head.title.getString();
        Label_content.text = mail.body.content.getString();
        // Both labels get the name and both start hidden, so for player mail neither shows until
        // the gender lookup answers.
        Label_nameBoy.text = Label_nameGirl.text = mail.head.sendername.getString();
        NGUITools.SetActive(Label_nameBoy.gameObject, false);
        NGUITools.SetActive(Label_nameGirl.gameObject, false);

        // Player mail has the FromSystem bit clear. Its sender name is mapped to a role id and
        // then to a gender, and any gender other than Male shows the girl label.
        if((mail.head.attribute & MailManager.MailAttributeFlags.FromSystem) == 0)
        {
            PlayerQueries.GetIdByName(mail.head.sendername.getString(), (long roleID, string name) =>
            {
                PlayerQueries.GetNameById(roleID, (long id, string n, Gender gender) =>
                {
                    NGUITools.SetActive(Label_nameBoy.gameObject, gender==Gender.Male);
                    NGUITools.SetActive(Label_nameGirl.gameObject, gender != Gender.Male);
                });
            });
        }
        else
        {
            // System mail always uses the boy label.
            NGUITools.SetActive(Label_nameBoy.gameObject, true);
            NGUITools.SetActive(Label_nameGirl.gameObject, false);
            Label_nameBoy.text = mail.head.sendername.getString();
        }

        // Reply is visible only for player mail.
        NGUITools.SetActive(Button_reply.gameObject, (mail.head.attribute & MailManager.MailAttributeFlags.FromSystem) == 0);

        DoModal();
    }

    #region 私有辅助方法
    private void _InitUIComponent()
    {
        Button_back = this.GetDlgItem<UIImageButton>("Button_back");
        Button_delete = this.GetDlgItem<UIImageButton>("Button_delete");
        Button_reply = this.GetDlgItem<UIImageButton>("Button_reply");
        Label_content = this.GetDlgItem<UILabel>("Label_content");
        Label_nameBoy = this.GetDlgItem<UILabel>("Label_nameBoy");
        Label_nameGirl = this.GetDlgItem<UILabel>("Label_nameGirl");
        Label_subject = this.GetDlgItem<UILabel>("Label_subject");
    }

    private void _RegisterEvent()
    {
        UIEventListener.Get(this.Button_back.gameObject).onClick += new UIEventListener.ClickHandler(delegate(UnityEngine.GameObject g) { Show(false); });
        UIEventListener.Get(this.Button_delete.gameObject).onClick += new UIEventListener.ClickHandler(delegate(UnityEngine.GameObject g)
        {
            // Deletion waits for the confirm OK, then the view closes.
            SysMessageController.Popup(mailString.deleteRemind, PopupMessage.MessageBoxStyle.Confirm)
                .OnOk += new PopupMessage.MessageCallback(delegate(MessageContext i) 
                {
                    MailManager.Instance().Delete(mail);
                    Show(false);
                });
        });
        UIEventListener.Get(this.Button_reply.gameObject).onClick += new UIEventListener.ClickHandler(delegate(UnityEngine.GameObject g) 
        {
            // The flag is checked again on click; system mail gets the send-failed popup instead
            // of a reply.
            if ((mail.head.attribute & MailManager.MailAttributeFlags.FromSystem) == 0)
            {
                // Replies go to the sender with the title prefixed, so "Hello" becomes "Re:Hello".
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
