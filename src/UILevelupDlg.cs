/*
 * Non-modal level-up popup that hides itself after a countdown. At init it parses Label's layout
 * text as "seconds$format" to set the display time and text format, then registers with
 * LevelUpHintController. Each show fills the labels from the controller, resets the countdown and
 * restarts the effect object. Update counts down while ready and hides the dialog once the
 * countdown drops below zero.
 */
using System;
using ActivityControllers;
using UnityEngine;

public class UILevelupDlg : MBDlgBase
{
    private UILabel Label;
    private UILabel Label_levelInfo;
    private LevelUpHintController _controller;
    private GameObject gfx;

    private string format = "{0}";
    private float sec = 3.0f;
    /// <summary>
    /// Reset to sec on every show, so the time is counted from the latest showing.
    /// </summary>
    private float countDown = 3.0f;

    protected override void OnPostInit()
    {
        DlgModalType = MBDlgBase.ModalType.None;

        Label = GetDlgItem<UILabel>("Label");
        Label_levelInfo = GetDlgItem<UILabel>("Label_levelInfo");
        gfx = transform.Find("subdialog_levelUp/P_ui_levelup").gameObject;

        ExtractString(Label.text);
        _controller = UIControllerManager.GetUIController<LevelUpHintController>("UILevelupHintController");
        _controller.SetLevelupDlg(this);
    }

    void Update()
    {
        if (IsReady == true)
        {
            countDown -= Time.deltaTime;
            if (countDown < 0)
            {
                Show(false);
            }
        }
    }

    protected override void OnShowDialog()
    {
        UpdateUI();
        countDown = sec;
        // Deactivating first forces a real re-enable even if the object is already active;
        // SetActive(true) alone would do nothing then.
        NGUITools.SetActive(gfx, false);
        NGUITools.SetActive(gfx, true);
    }

    private void ExtractString(string info)
    {
        // Example: "2.5${0}" sets sec to 2.5 and format to "{0}". A first part that isn't a number
        // is logged and leaves sec at its previous value.
        string[] str1 = info.Split('$');
        if (str1 != null)
        {
            if (str1.Length > 0)
            {
                try
                {
                    sec = float.Parse(str1[0]);
                }
                catch (Exception e)
                {
                    Debug.Log("UILevelupHintRoot: wrong second format "+str1[0]);
                }
            }
            if (str1.Length > 1)
            {
                format = str1[1];
            }
        }
    }

    private void UpdateUI()
    {
        Label.text = string.Format(format, _controller.IsReady());
        Label_levelInfo.text = _controller.Name(); 
    }
}
