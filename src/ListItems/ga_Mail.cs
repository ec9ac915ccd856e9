/*
 * Wraps a mail record with a marked flag for list display, and adds the mail UI root component
 * when its host object wakes.
 */
using ListItems;
using DanceGame;
using LANRAREL.Rpcdata;

namespace ListItems
{
    /// <summary>
    /// 邮件数据
    /// </summary>
    public class MailListItem : ListItemData
    {
        public LANRAREL.Rpcdata.Mail MailData;
        /// <summary>
        /// The constructor doesn't set this, so it starts false.
        /// </summary>
        public bool IsMarked;
        public MailListItem(LANRAREL.Rpcdata.Mail mail)
        {
            this.MailData = mail;
        }
    }
}

/// <summary>
/// 邮件挂载
/// </summary>
public class UIMailStartScript : UnityEngine.MonoBehaviour
{
    private void Awake()
    {
        gameObject.AddComponent<UIMailRoot>();
    }
}
