/*
 * Item tooltip dialog. At init it reads its labels' layout text as '|'-separated specs
 * (ExtractInfo), which replace the default titles, formats and lookup tables, and then registers
 * itself with ItemHintController. On show, Refresh looks up the item template named by the
 * controller and fills in name, price, gender icon, description, quality and equip position. It
 * then places the panel on the horizontal half of the screen opposite the collider returned by
 * StartRoutine. Update hides the dialog once no touch and no left mouse button is held.
 */
using System;
using System.Collections.Generic;
using ActivityControllers;
using App.Layout;
using DanceGame;
using UnityEngine;

public class UIItemHintDlg : MBDlgBase
{
    private UILabel Label_can_sell;
    private UILabel Label_gender;
    private UILabel Label_message;
    private UILabel Label_name;
    private UILabel Label_name_color;
    private UILabel Label_equip_location;
    private UISprite Sprite1;
    private UISprite sprite_background;
    private Transform mainTransform;
    private ItemHintController _controller;

    /// <summary>
    /// These defaults apply only where the layout text in ExtractInfo gives no replacement.
    /// </summary>
    private string qualityTitle = "Quality:";
    private string qualityContent = "{0}";
    /// <summary>
    /// Keyed by "0x" plus the name colour as six uppercase hex digits, matching the lookup in
    /// Refresh.
    /// </summary>
    private Dictionary<string, string> qualityString = new Dictionary<string, string>();

    private string equipPosTitle = "EquipPos:";
    private string equipPosContent = "{0}";
    private string cannotEquip = "Cannot Equip!";
    /// <summary>
    /// Keyed by the template's equip_location. A key of -1 in the layout sets cannotEquip instead
    /// of adding an entry.
    /// </summary>
    private Dictionary<int, string> equipPosString = new Dictionary<int, string>();

    private string priceTitle = "Price:";
    private string priceContent = "{0}GameCoin";
    private string cannotSell = "Cannot sell!";

    private string hintTitle = "Describe:";
    private string noHintString = "Nop";

    protected override void OnPostInit()
    {
        Label_can_sell = GetDlgItem<UILabel>("Label_can_sell");
        Label_gender = GetDlgItem<UILabel>("Label_gender");
        Label_message = GetDlgItem<UILabel>("Label_message");
        Label_name = GetDlgItem<UILabel>("Label_name");
        Label_name_color = GetDlgItem<UILabel>("Label_name_color");
        Label_equip_location = GetDlgItem<UILabel>("Label_equip_location");
        Sprite1 = GetDlgItem<UISprite>("Sprite1");
        sprite_background = GetDlgItem<UISprite>("sprite_background");
        mainTransform = sprite_background.transform.parent;

        // The labels' initial layout text is parsed once here, because Refresh overwrites those
        // same labels.
        ExtractInfo(Label_message.text, Label_equip_location.text, Label_name_color.text, Label_can_sell.text);
        _controller = UIControllerManager.GetUIController<ItemHintController>("UIItemHintController");
        _controller.SetHintDlg(this);
    }

    protected override void OnShowDialog()
    {
        Refresh();
    }

    void Update()
    {
        // This block only logs. The hiding is done by the check below.
        if (IsReady == true)
        {
            if (gameObject.activeSelf || IsShow())
            {
                if (UnityEngine.Input.touchCount == 0 && !UnityEngine.Input.GetMouseButton(0))
                {
                    Debug.Log("Hide UItips:");
                }
            }
        }

        // The tooltip lasts only while a touch or the left mouse button is held; on release it
        // hides.
        if (IsReady == true && IsShow() && UnityEngine.Input.touchCount == 0 && !UnityEngine.Input.GetMouseButton(0))
        {
            DebugLog.Log("touchCount:{0}, GetMouseButton{1}", UnityEngine.Input.touchCount == 0, !UnityEngine.Input.GetMouseButton(0));
            Show(false);
        }
    }

    void Refresh()
    {
        Metadata.IvtrItemTemplate item = Metadata.Template.GetValue(_controller.Name()) as Metadata.IvtrItemTemplate;
        if (item == null)
        {
            DebugLog.LogError("temp:{0} null", _controller.Name());
            return;
        }

        // name
        Label_name.color = ColorHelper.ToColor(item.name_color);
        Label_name.text = item.name;

        // price
        if (item.can_sell != 0)
        {
            // Example: title "Price:", content "{0}GameCoin" and price 150 give
            // "Price:150GameCoin".
            Label_can_sell.text = string.Format(priceTitle + priceContent, item.price);
        }
        else
        {
            Label_can_sell.text = cannotSell;
        }

        // gender
        NGUITools.SetActive(Label_gender.gameObject, item.gender != Metadata.Gender.Both);
        NGUITools.SetActive(Sprite1.gameObject, item.gender != Metadata.Gender.Both);
        if (item.gender != Metadata.Gender.Both)
        {
            // Male gets one sprite; every other non-Both gender gets the other.
            Sprite1.spriteName = item.gender == Metadata.Gender.Male ? "common_checkbox_a05_background" : "common_checkbox_a06_background";
        }

        // hint
        string hintInfo = noHintString;
        if (item != null && !string.IsNullOrEmpty(item.description))
        {
            hintInfo = item.description;
        }
        Label_message.text = hintTitle + hintInfo;

        // quality
        string format = qualityTitle + qualityContent;
        string message = string.Empty;
        // Example: a name colour of 255 builds the key "0x0000FF". If the key is missing or its
        // text is empty, the quality label is hidden.
        if (!qualityString.TryGetValue("0x" + item.name_color.ToString("X6"), out message) || string.IsNullOrEmpty(message))
        {
            NGUITools.SetActive(Label_name_color.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(Label_name_color.gameObject, true);
            Label_name_color.text = string.Format(format, message);
        }

        // equip position
        format = equipPosTitle + equipPosContent;
        message = string.Empty;
        // An equip location with no entry or empty text shows cannotEquip.
        if (!equipPosString.TryGetValue(item.equip_location, out message) || string.IsNullOrEmpty(message))
        {
            Label_equip_location.text = cannotEquip;
        }
        else
        {
            Label_equip_location.text = string.Format(format, message);
        }

        // The panel goes to 0.75 of the viewport width when the collider's centre is on the left
        // half (x ≤ 0.5), and to 0.25 otherwise, so it doesn't cover the item. z is kept from the
        // current position so depth is unchanged.
        BoxCollider collider = _controller.StartRoutine();
        Vector3 viewPoint = DialogManager.Instance().UiCamera.WorldToViewportPoint(collider.bounds.center);
        if (viewPoint.x <= 0.5f)
        {
            Vector3 pos = DialogManager.Instance().UiCamera.ViewportToWorldPoint(new Vector3(0.75f, 0.5f, 0));
            pos.z = mainTransform.position.z;
            mainTransform.position = pos;
        }
        else
        {
            Vector3 pos = DialogManager.Instance().UiCamera.ViewportToWorldPoint(new Vector3(0.25f, 0.5f, 0));
            pos.z = mainTransform.position.z;
            mainTransform.position = pos;
        }
    }

    /// <summary>
    /// Quality and equip specs read as "title|content|key:value,key:value". Example:
    /// "Q:|{0}|0x123456:A" sets the title to "Q:", the content to "{0}" and maps "0x123456" to "A".
    /// A later duplicate key overwrites an earlier one. Fields whose parts are missing keep their
    /// previous values.
    /// </summary>
    void ExtractInfo(string hint, string quipPos, string quality, string price)
    {
        string[] str1 = quality.Split('|');
        if (str1.Length > 0)
        {
            qualityTitle = str1[0];
            if (str1.Length > 1)
            {
                qualityContent = str1[1];
                if (str1.Length > 2)
                {
                    string[] str2 = str1[2].Split(',');
                    foreach (string i in str2)
                    {
                        string[] str3 = i.Split(':');
                        qualityString[str3[0]] = str3[1];
                    }
                }
            }
        }

        string[] str4 = quipPos.Split('|');
        if (str4.Length > 0)
        {
            equipPosTitle = str4[0];
            if (str4.Length > 1)
            {
                equipPosContent = str4[1];
                if (str4.Length > 2)
                {
                    string[] str5 = str4[2].Split(',');
                    foreach (string i in str5)
                    {
                        string[] str6 = i.Split(':');
                        // A non-integer key or a missing ':' is logged, and that pair is skipped
                        // while the rest are still read.
                        try
                        {
                            if (int.Parse(str6[0]) == -1)
                            {
                                cannotEquip = str6[1];
                            }
                            else
                            {
                                equipPosString[int.Parse(str6[0])] = str6[1];
                            }
                        }
                        catch (Exception e)
                        {
                            Debug.Log("format error in equipString:" + i);
                        }
                    }
                }
            }
        }

        // Price spec is "title|content|cannot-sell text".
        string[] str7 = price.Split('|');
        if (str7 != null && str7.Length > 0)
        {
            priceTitle = str7[0];
            if (str7.Length > 1)
            {
                priceContent = str7[1];
                if (str7.Length > 2)
                {
                    cannotSell = str7[2];
                }
            }
        }

        // Hint spec is "title|text shown when the item has no description".
        string[] str8 = hint.Split('|');
        if (str8 != null && str8.Length > 0)
        {
            hintTitle = str8[0];
            if (str8.Length > 1)
            {
                noHintString = str8[1];
            }
        }
    }
}
