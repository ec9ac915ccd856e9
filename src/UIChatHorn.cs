/*
 * Shows a horn broadcast message in one of two sub-panels, scrolls it sideways, then hides the
 * dialog. Show stops any running scroll, writes the text into the cross or normal label, opens the
 * dialog if needed, activates only the matching sub-panel, and starts Roll on that label.
 * OnPostInit must run first: it finds both panels and labels, gives them the emoticon map and
 * forwards their link clicks through LinkCilck.
 */
using System;
using UnityEngine;
using System.Collections;
using ActivityControllers;

class UIChatHorn : MBDlgBase
{
    public const string DialogName = "dialog_voice";
    private Coroutine coroutine;

    private GameObject subdialog_horn;
    private GameObject subdialog_hornCross;

    /// <summary>
    /// 点击消息中的链接
    /// </summary>
    public event Action<GameObject, string> LinkCilck;

    private UIRichText Horn_label;
    private UIRichText Horn_labelCross;

    public void Show(bool cross, string msg)
    {
        // Stops the previous Roll so an older scroll cannot hide this new message.
        StopAllCoroutines();
        if (cross)
        {
            Horn_labelCross.text = msg;
        }
        else
        {
            Horn_label.text = msg;
        }
        if (!IsShow())
        {
            Show(true);
        }

        NGUITools.SetActive(subdialog_horn, cross == false);
        NGUITools.SetActive(subdialog_hornCross, cross);

        if (cross)
            StartCoroutine(Roll(Horn_labelCross));
        else
            StartCoroutine(Roll(Horn_label));
    }

    private void OnLinkCilck(GameObject go, string data)
    {
        if(LinkCilck != null)
        {
            LinkCilck(go, data);
        }
    }

    protected override void OnPostInit()
    {
        subdialog_horn = transform.Find("subdialog_horn").gameObject;
        subdialog_hornCross = transform.Find("subdialog_hornCross").gameObject;

        Horn_label = subdialog_horn.GetChildByName("Label").GetComponent<UIRichText>();
        Horn_labelCross = subdialog_hornCross.GetChildByName("Label").GetComponent<UIRichText>();
        Horn_label.EmoticonMap = ChatMessenger.GetEmoticonMap();
        Horn_labelCross.EmoticonMap = ChatMessenger.GetEmoticonMap();

        Horn_label.LinkCilck += OnLinkCilck;
        Horn_labelCross.LinkCilck += OnLinkCilck;
    }

    IEnumerator Roll(UIRichText richtext)
    {
        float updatetime = Time.time;
        richtext.Scroll = new Vector2(0, float.NaN);
        while (true)
        {
            if (richtext.Size.x <= richtext.Width)  //没滚动内容比richtext显示的小
            {
                richtext.Scroll = new Vector2(0, float.NaN);
                // Text that fits stays still and is hidden about 6 seconds after Roll began.
                if (Time.time - updatetime > 6) break;
                yield return null;
            }
            else  //没滚动内容比richtext显示的大
            {
                Vector2 pos = richtext.Scroll;
                pos.x--;
                pos.y = float.NaN;
                richtext.Scroll = pos;
                // Scrolls one unit left per frame; once the label stops accepting the new offset,
                // the end is reached.
                if (richtext.Scroll.x != pos.x) break;      //已经到头
                yield return null;
            }
        }
        Show(false);
    }
}
