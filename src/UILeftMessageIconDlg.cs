/*
 * Shows the message-notice buttons on the left edge of the screen. Each slot bundles a label, an
 * icon and a button, keyed by button type; one slot, for Message, is registered here. Slot
 * positions are read from the layout at init and sorted left to right. DisplayButton matches the
 * controller's button list to slots by kind, moves each matched slot to the position at that
 * entry's index, and hides slots with no match. Clicks hand the slot's current button data back to
 * the controller.
 */
using UnityEngine;
using System.Collections.Generic;
using ListItems;

public class UILeftMessageIconDlg : MBDlgBase
{
    class SlotView
    {
        public UILabel SlotLabel;
        public UISprite SlotIcon;
        public Transform SlotRoot;
        public Notify Callback;
        public LeftMessageIconController.LeftMessageButton Data;

        public void Bind(Transform t, Notify lis)
        {
            this.SlotRoot = t;
            this.SlotLabel = t.Find("Label").GetComponent<UILabel>();
            this.SlotIcon = t.Find("icon").GetComponent<UISprite>();
            this.Callback = lis;

            UIEventListener.Get(t.Find("Button").gameObject).onClick = OnButtonCallBack;
        }

        private void OnButtonCallBack(GameObject button)
        {
            // Data is whatever DisplayButton last assigned, so a click before any match passes
            // null.
            if (this.Callback != null)
                this.Callback(Data);
        }

        public delegate void Notify(LeftMessageIconController.LeftMessageButton data);
    }

    private LeftMessageIconController _controller;
    private List<Vector3> _slotPos = new List<Vector3>();
    private Dictionary<LeftMessageIconController.LeftMessageButton.ButtonType, SlotView> _slots = new Dictionary<LeftMessageIconController.LeftMessageButton.ButtonType, SlotView>();

    protected override void OnPostInit()
    {
        SlotView s = new SlotView();
        s.Bind(GetDlgItem("ctrlgroup_sysMessageLeft").transform, OnClickButton);
        _slots.Add(LeftMessageIconController.LeftMessageButton.ButtonType.Message, s);

        // The layout position is captured before Clear hides the slot, and becomes a target
        // position for DisplayButton.
        _slotPos.Add(s.SlotRoot.localPosition);

        // Sorted by x ascending, so index 0 is the leftmost position and list entry i goes to the
        // i-th position from the left.
        _slotPos.Sort((x, y) =>
        {
            if (x.x < y.x)
                return -1;
            else if (x.x == y.x)
                return 0;
            else
                return 1;
        });

        Clear();

        _controller = UIControllerManager.GetUIController<LeftMessageIconController>("UILeftMessageIconController");
        _controller.BindDialog(this);
    }

    private void OnClickButton(LeftMessageIconController.LeftMessageButton data)
    {
        _controller.ProcessButtonEntry(data);
    }

    public void DisplayButton(List<LeftMessageIconController.LeftMessageButton> buttonList)
    {
        foreach (var item in _slots)
        {
            SlotView slot = item.Value;
            LeftMessageIconController.LeftMessageButton.ButtonType btnType = item.Key;
            // Only the first min(buttonList.Count, _slotPos.Count) entries are considered; with
            // the single position recorded here, only buttonList[0] can place a slot.
            for (int i = 0; i < buttonList.Count && i < _slotPos.Count; ++i)
            {
                if (btnType == buttonList[i].Kind)
                {
                    Refresh(slot, buttonList[i]);

                    slot.Data = buttonList[i];

                    // A hidden slot is placed directly at its target, so the tween does not slide
                    // it in from a stale spot; an already visible slot tweens there over 0.3
                    // seconds.
                    if (!slot.SlotRoot.gameObject.activeSelf)
                        slot.SlotRoot.localPosition = _slotPos[i];

                    slot.SlotRoot.gameObject.SetActiveDeeply(true);
                    TweenPosition.Begin(slot.SlotRoot.gameObject, 0.3f, _slotPos[i]);
                    // Clearing slot marks it as matched, so the hide step below leaves it visible.
                    slot = null;
                    break;
                }
            }

            if (slot != null) slot.SlotRoot.gameObject.SetActiveDeeply(false);
        }
    }

    private void Refresh(SlotView ui, LeftMessageIconController.LeftMessageButton data)
    {
        Metadata.LeftMessageButtonUIConfig config = Metadata.Config.Item<Metadata.LeftMessageButtonUIConfig>();
        // Text and sprite come from the first bucket's message type, using the first configured
        // name and sprite; a null array leaves that part unchanged.
        string[] names = config.GetNames(data.Buckets[0].MessageType);
        string[] sprites = config.GetSprites(data.Buckets[0].MessageType);
        if (names != null) ui.SlotLabel.text = names[0];
        if (sprites != null) ui.SlotIcon.spriteName = sprites[0];
    }

    private void Clear()
    {
        foreach (var item in _slots)
        {
            item.Value.SlotRoot.gameObject.SetActiveDeeply(false);
        }
    }
}
