/*
 * A modal chat channel picker. ShowDialog stores the caller's callback, rebuilds the button rows
 * from configured strings, points each row's CallbackItemData at OnSelect, and opens modally.
 * OnSelect maps the clicked text back to a channel type, reports it and closes. OnPostInit must
 * have set up list_button first.
 */
using Metadata;
using ActivityControllers;
using ChannelType = ActivityControllers.ChannelType;
using DanceGame;
using ListItems;
using Gameplay;

internal class UIChannelSelect : MBDlgBase
{
    public const string DialogName = "dialog_channelSelect";
    private System.Action<ChannelType> callback;
    private UIListView list_button;
    
    ChatSendChannelConfig chatString = Config.Item<ChatSendChannelConfig>();
    PlayerMenu _PlayerMenuConfig = Config.Item<PlayerMenu>();

    public void ShowDialog(System.Action<ChannelType> callback)
    {
        this.callback = callback;
        list_button.RemoveAll();
        // The current channel row is added only in the wait room, and the club row only for a
        // nonzero club id; the rest are always listed, ending with close.
        if (WorldBase.Current().WorldType() == Metadata.WorldType.WaitRoom)
            ((CallbackItemData)list_button.AddItem(new TextItemData2(chatString.current)).GetHandler()).Callback = OnSelect;
        ((CallbackItemData)list_button.AddItem(new TextItemData2(chatString.whisper)).GetHandler()).Callback = OnSelect;
        if(LocalPlayer.GetInstance().ClubId() != 0L)
            ((CallbackItemData)list_button.AddItem(new TextItemData2(chatString.club)).GetHandler()).Callback = OnSelect;
        ((CallbackItemData)list_button.AddItem(new TextItemData2(chatString.smallhorn)).GetHandler()).Callback = OnSelect;
        ((CallbackItemData)list_button.AddItem(new TextItemData2(chatString.bighorn)).GetHandler()).Callback = OnSelect;
        ((CallbackItemData)list_button.AddItem(new TextItemData2(chatString.luxuryhorn)).GetHandler()).Callback = OnSelect;
        ((CallbackItemData)list_button.AddItem(new TextItemData2(_PlayerMenuConfig.Close)).GetHandler()).Callback = OnSelect;
        DoModal();
    }

    protected override void OnPostInit()
    {
        list_button = this.GetDlgItem<UIListView>("list_button");
        list_button.DefaultItemType = "item_button";
        list_button.SetPrefabType<UIChannelItem>("item_button");
        // Makes each row's handler a CallbackItemData, which ShowDialog casts when it sets
        // Callback.
        list_button.SetMediator<CallbackItemData>();
    }

    /// <summary>
    /// Matches on display text, so if two configured strings are equal the first branch wins. The
    /// close text matches none and only hides the dialog, without calling the callback.
    /// </summary>
    void OnSelect(string s)
    {
        if (s == chatString.current)
        {
            callback(ChannelType.All);
        }
        else if (s == chatString.whisper)
        {
            callback(ChannelType.Whisper);
        }
        else if (s == chatString.club)
        {
            callback(ChannelType.Club);
        }
        else if (s == chatString.smallhorn)
        {
            callback(ChannelType.WorldSmall);
        }
        else if (s == chatString.bighorn)
        {
            callback(ChannelType.WorldBig);
        }
        else if (s == chatString.luxuryhorn)
        {
            callback(ChannelType.WorldBig2);
        }
        Show(false);
    }
}
