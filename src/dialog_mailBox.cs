/*
 * Mailbox dialog that lists either system or player mail from MailManager, chosen by two tab
 * checkboxes, with an unread count on each tab. Refresh rebuilds the list newest first and is
 * rerun after every action that changes mail: a tab switch, claiming all attachments, and a
 * confirmed deletion. Each list item carries a mark flag that the select-all checkbox and the
 * delete button read, and unmarking any item clears select-all. OnPostInit fetches the controller
 * and widgets before registering events, and OnShowDialog picks the starting tab from the result
 * of Refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Metadata;
using UnityEngine;
using LANRAREL.Rpcdata;
using DanceGame;
using ActivityControllers;
using ListItems;

public class dialog_mailBox : MBDlgBase
{
    public const string DialogName = "dialog_mailBox";

    //mvc
    private MailController controller;

    #region 界面组件
    private UIImageButton                           Button_close;               //关闭按钮

    private UICheckbox                              Checkbox_sys;               //系统信件
    private UICheckbox                              Checkbox_player;            //玩家信件

    private UILabel                                 Label_Total;                //总数
    private UILabel                                 Label_sysUnread;            //系统未读数
    private UILabel                                 Label_playerUnread;         //玩家未读数

    private UIListView                              list_mail;                  //信件容器

    private UIImageButton                           Button_receiveAll;          //一键接收
    private UIImageButton                           Button_writeNew;            //写新信件
    private UICheckbox                              Checkbox_selectAll;         //全选
    private UIImageButton                           Button_delete;              //删除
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
    /// 刷新
    /// </summary>
    public bool Refresh()
    {
        // While the dialog is hidden, nothing is rebuilt and false is returned, which OnShowDialog
        // reads as "start on the player tab".
        if (IsShow())
        {
            list_mail.RemoveAll();

            Dictionary<int, Mail>.ValueCollection data;
            //刷新系统
            if (Checkbox_sys.isChecked)
            {
                data = MailManager.Instance().GetSystemMails().Values;
            }//刷新玩家
            else
            {
                data = MailManager.Instance().GetUserMails().Values;
            }

            List<LANRAREL.Rpcdata.Mail> mailList = new List<Mail>();
            foreach (var m in data)
            {
                mailList.Add(m);
            }
            //根据时间排序
            mailList.Sort((Mail x, Mail y) => { return y.head.sendtime.CompareTo(x.head.sendtime); });

            foreach (var m in mailList)
            {
                ListItemProxy item = list_mail.AddItem(new MailListItem(m));
                ((SelectableItem)item.GetHandler()).SelectHandler += ((sender, ischecked) => { if (!ischecked) { Checkbox_selectAll.isChecked = false; } });
            }

            // Total counts only the mails of the current tab, while the unread counts below always
            // cover both tabs.
            Label_Total.text = mailList.Count.ToString();

            int sysUnread = MailManager.Instance().GetSystemMails().Values.Count(m => !MailManager.IsRead(m));
            int playerUnread = MailManager.Instance().GetUserMails().Values.Count(m => !MailManager.IsRead(m));
            Label_sysUnread.text = sysUnread.ToString();
            Label_playerUnread.text = playerUnread.ToString();

            // The highlight sprite and the unread label of each tab show only when that tab has
            // unread mail.
            NGUITools.SetActive(Checkbox_sys.transform.Find("Sprite (common_waitingRoom_button_a10_pressed)").gameObject, sysUnread > 0);
            NGUITools.SetActive(Label_sysUnread.gameObject, sysUnread > 0);

            NGUITools.SetActive(Checkbox_player.transform.Find("Sprite (common_waitingRoom_button_a10_pressed)").gameObject, playerUnread > 0);
            NGUITools.SetActive(Label_playerUnread.gameObject, playerUnread > 0);

            // True only when all player mail is read but some system mail is unread; OnShowDialog
            // then opens on the system tab. Example: 0 player unread and 3 system unread gives
            // true, while 1 and 3 gives false.
            return playerUnread == 0 && sysUnread > 0;
        }

        return false;
    }

    #region 私有辅助方法
    /// <summary>
    /// The list gets its item type, prefab and SelectableItem mediator here, which Refresh relies
    /// on when it casts each item's handler to SelectableItem.
    /// </summary>
    private void _InitUIComponent()
    {
        list_mail = GetDlgItem<UIListView>("list_mail");
        list_mail.DefaultItemType = "item_mail";
        list_mail.SetPrefabType<UIMailListItem>("item_mail");
        list_mail.SetMediator<SelectableItem>();

        Button_close        = this.GetDlgItem<UIImageButton>("Button_close");
        Checkbox_sys        = this.GetDlgItem<UICheckbox>("Checkbox_sys");
        Checkbox_player     = this.GetDlgItem<UICheckbox>("Checkbox_player");
        Label_Total         = this.GetDlgItem<UILabel>("ctrlgroup_MailStatus/Label_Total");
        // The unread labels are children of the tab checkboxes, not dialog items.
        Label_sysUnread     = this.Checkbox_sys.transform.Find("Label_unread").GetComponent<UILabel>();
        Label_playerUnread  = this.Checkbox_player.transform.Find("Label_unread").GetComponent<UILabel>();
        Button_receiveAll   = this.GetDlgItem<UIImageButton>("Button_receiveAll");
        Button_writeNew     = this.GetDlgItem<UIImageButton>("Button_writeNew");
        Button_delete       = this.GetDlgItem<UIImageButton>("Button_delete");
        Checkbox_selectAll  = this.GetDlgItem<UICheckbox>("Checkbox_selectAll");
    }

    private void _RegisterEvent()
    {
        UIEventListener.Get(this.Button_close.gameObject).onClick += new UIEventListener.ClickHandler(delegate(GameObject g) 
        {
            Show(false);
        });

        UIEventListener.Get(this.Checkbox_sys.gameObject).onChecked += new UIEventListener.KK(delegate(GameObject go, bool ischecked) 
        {
            // Only the tab that becomes checked triggers Refresh, so unchecking a tab rebuilds
            // nothing.
            if (ischecked)
            {
                Refresh();
            }
        });

        UIEventListener.Get(this.Checkbox_player.gameObject).onChecked += new UIEventListener.KK(delegate(GameObject go, bool ischecked) 
        {
            if (ischecked)
            {
                Refresh();
            }
        });

        UIEventListener.Get(this.Button_receiveAll.gameObject).onClick += new UIEventListener.ClickHandler(delegate(GameObject g)
        {
            List<LANRAREL.Rpcdata.Mail> mailList = new List<Mail>();
            mailList.AddRange(MailManager.Instance().GetSystemMails().Values);
            mailList.AddRange(MailManager.Instance().GetUserMails().Values);
            foreach (var m in mailList)
            {
                if (m.body.attachobject.Count > 0)
                {
                    // Claims mail by mail, system mail first, and stops at the first mail whose
                    // attachments would not fit in the bag; claims made before that stay. Example:
                    // with 18 of 20 slots used and a mail carrying 3 attachments, 21 > 20, so the
                    // full-bag popup shows and the loop ends.
                    if ((GameSingleton.GetZeroTypeBagItems().GetOccupiedCount() + m.body.attachobject.Count) <= GameSingleton.GetZeroTypeBagItems().GetCapacity())
                    {
                        MailManager.Instance().ClaimAttachment(m.head.mailid, uint.MaxValue);
                    }
                    else
                    {
                        SysMessageController.Popup(mailString.mailBoxFull);
                        break;
                    }
                }
            }

            // Refresh runs whether or not the loop stopped early.
            Refresh();
        });

        UIEventListener.Get(this.Button_writeNew.gameObject).onClick += new UIEventListener.ClickHandler(delegate(GameObject g)
        {
            // Opens the compose dialog with no recipient and no subject.
            controller.WriteMail(string.Empty, string.Empty);
        });

        UIEventListener.Get(this.Button_delete.gameObject).onClick += new UIEventListener.ClickHandler(delegate(GameObject g)
        {
            // IsMarked marks an item as selected. With exactly one selected, the single-delete prompt
            // is used; otherwise the bulk prompt is used.
            int count = list_mail.Count(p => ((MailListItem)p.GetItemData()).IsMarked);
            if (count > 0)
            {
                SysMessageController.Popup(count == 1 ? mailString.deleteRemind : mailString.deleteAllRemind, PopupMessage.MessageBoxStyle.Confirm)
                .OnOk += new PopupMessage.MessageCallback(delegate(MessageContext i) 
                {
                    // Deletion waits for the confirm OK. Marks are read again at that point, and
                    // Refresh afterwards rebuilds the list from MailManager.
                    for (int j = 0; j < list_mail.Length; ++j)
                    {
                        ListItemProxy item = list_mail[j];
                        if (((MailListItem)item.GetItemData()).IsMarked)
                        {
                            MailManager.Instance().Delete(((MailListItem)item.GetItemData()).MailData);
                        }
                    }

                    Refresh();
                });
            }
        });

        // Checking marks every item and redraws it. Unchecking clears the marks only if all items
        // are still marked, which holds when the user unchecks select-all directly but not when an
        // item's unmark cleared it.
        UIEventListener.Get(this.Checkbox_selectAll.gameObject).onChecked += new UIEventListener.KK(delegate(GameObject go, bool ischecked) 
        {
            if (ischecked)
            {
                for (int j = 0; j < list_mail.Length; ++j)
                {
                    ListItemProxy item = list_mail[j];
                    ((MailListItem)item.GetItemData()).IsMarked = true;
                    ((MailListItem)item.GetItemData()).Refresh();
                }
            }
            else if(list_mail.All(p => ((MailListItem)p.GetItemData()).IsMarked))
            {
                for (int j = 0; j < list_mail.Length; ++j)
                {
                    ListItemProxy item = list_mail[j];
                    ((MailListItem)item.GetItemData()).IsMarked = false;
                    ((MailListItem)item.GetItemData()).Refresh();
                } 
            }
        });
    }
    #endregion

    #region Override
    /// <summary>
    /// Refresh runs before the tabs are set, so it lists the tab left checked from last time. Its
    /// result then picks the tab: system only when system alone has unread mail.
    /// </summary>
    protected override void OnShowDialog()
    {
        bool sysSelected = Refresh();
        
        Checkbox_player.isChecked = !sysSelected;
        Checkbox_sys.isChecked    =  sysSelected;
    }

    protected override void OnHideDialog()
    {
    }
    #endregion
}
