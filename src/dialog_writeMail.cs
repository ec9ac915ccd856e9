/*
 * Compose dialog for a new mail or a reply. Show fills the three inputs and enables the friend
 * picker button only when the player has friends. Send checks the subject, content and recipient
 * in that order and looks the recipient up by name. It then asks for confirmation, and on OK sends
 * a mail whose title and content pass through WordFilter.Censor.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;
using Metadata;
using UnityEngine;
using ActivityControllers;
using ListItems;

public class dialog_writeMail : MBDlgBase
{
    public const string DialogName = "dialog_writeMail";

    //mvc
    private MailController controller;

    #region 界面组件
    private UIImageButton Button_back;              //返回
    private UIImageButton Button_delete;            //从好友中选择
    private UIImageButton Button_send;              //发送
    private UIInput Input_sendTo;                   //邮件接受者
    private UIInput Input_subject;                  //标题
    private UIInput Input_content;                  //内容
    #endregion

    MailString mailString = Config.Item<MailString>();
    //初始化
    protected override void OnPostInit()
    {
        controller = UIControllerManager.GetUIController<MailController>("UIMailController");
        _InitUIComponent();
        _RegisterEvent();
    }

    /// <summary>
    /// 显示写信界面
    /// </summary>
    public void Show(string sendto, string subject, string content)
    {
        Input_sendTo.text = sendto;
        Input_subject.text = subject;
        Input_content.text = content;

        // With an empty friend list, the picker button is disabled and its label and background
        // are grayed; otherwise both are white.
        Button_delete.isEnabled = FriendActionHelper.GetFriendList().Count > 0;
        Button_delete.transform.Find("Label").GetComponent<UILabel>().color = Button_delete.isEnabled ? Color.white : Color.gray;
        Button_delete.transform.Find("Background").GetComponent<UISprite>().color = Button_delete.isEnabled ? Color.white : Color.gray;

        DoModal();
    }

    #region 私有辅助方法
    private void _InitUIComponent()
    {
        Button_back         = this.GetDlgItem<UIImageButton>("Button_back");
        Button_delete       = this.GetDlgItem<UIImageButton>("Button_delete");
        Button_send         = this.GetDlgItem<UIImageButton>("Button_send");
        Input_sendTo        = this.GetDlgItem<UIInput>("Input_sendTo");
        Input_subject       = this.GetDlgItem<UIInput>("Input_subject");
        Input_content       = this.GetDlgItem<UIInput>("Input_content");
    }

    private void _RegisterEvent()
    {
        UIEventListener.Get(this.Button_back.gameObject).onClick += new UIEventListener.ClickHandler(delegate(UnityEngine.GameObject g) { Show(false); });
        UIEventListener.Get(this.Button_delete.gameObject).onClick += new UIEventListener.ClickHandler(delegate(UnityEngine.GameObject g)
        {
            // The picked name overwrites the recipient field.
            controller.SelectRecipient((string name) =>
            {
                Input_sendTo.text = name;
            });
        });
        UIEventListener.Get(this.Button_send.gameObject).onClick += new UIEventListener.ClickHandler(delegate(UnityEngine.GameObject g) 
        {
            //检查是否合法
            string recevier =  Input_sendTo.text;

            // Only the first failing check shows a popup, so an empty subject is reported even if
            // the content and recipient are also empty.
            if (string.IsNullOrEmpty(Input_subject.text))
            {
                SysMessageController.Popup(mailString.blankTitle, PopupMessage.MessageBoxStyle.Default);
            }
            else if (string.IsNullOrEmpty(Input_content.text))
            {
                SysMessageController.Popup(mailString.blankContent, PopupMessage.MessageBoxStyle.Default);
            }
            else if (string.IsNullOrEmpty(recevier))
            {
                SysMessageController.Popup(mailString.notExistRecevier, PopupMessage.MessageBoxStyle.Default);
            }
            else
            {
                // The confirm popup appears only inside the name lookup's callback.
                PlayerQueries.GetIdByName(recevier, (long roleID, string name) =>
                {
                    SysMessageController.Popup(mailString.sendRemind, PopupMessage.MessageBoxStyle.Confirm)
                    .OnOk += new PopupMessage.MessageCallback(delegate(MessageContext i) 
                    {
                        // Title and content are read and censored when OK is pressed, and the
                        // recipient name is read from its field at that moment too.
                        Mail mail = new Mail();
                        mail.head.title = new Octets(WordFilter.Censor(Input_subject.text));
                        mail.body.content = new Octets(WordFilter.Censor(Input_content.text));
                        MailManager.Instance().Send(mail, Input_sendTo.text);
                        // The dialog closes right after Send is called.
                        Show(false);
                    });
                });
            }
        });
    }
    #endregion
}
