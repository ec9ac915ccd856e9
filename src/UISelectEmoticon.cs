/*
 * Emoticon picker dialog. On init it fills list_emoticonList with one cell per EmoticonConfig
 * entry, and each cell routes its click to OnSelect, which hands the emoticon name to the callback
 * given by the latest ShowDialog. It subscribes to FocusHelper focus changes in OnPostInit and
 * unsubscribes in OnRelease, hiding itself when focus moves into the game.
 */
using DanceGame;
using Metadata;
using ListItems;
using UnityEngine;
using System;

public class UISelectEmoticon : MBDlgBase
{
   public const string DialogName = "dialog_emoticon";

   private UIListView list_emoticonList;

   /// <summary>
   /// Replaced on each ShowDialog and not cleared on hide, so a later pick reaches the latest
   /// caller.
   /// </summary>
   private System.Action<string> callback;

   EmoticonConfig emoticonConfig = Config.Item<EmoticonConfig>();

   protected override void OnPostInit()
   {
      this._InitUIComponent();
      this._RegisterEvent();
      FocusHelper.onFocusTypeChanged += OnFocusChanged;
   }

   protected override void OnRelease()
   {
      FocusHelper.onFocusTypeChanged -= OnFocusChanged;
   }

   private void OnFocusChanged()
   {
      if (FocusHelper.FocusType == FocusHelper.FocusType2.inGame)
      {
         this.Show(false);
      }
   }

   #region 类方法

   public void ShowDialog(Action<string> callback)
   {
      this.callback = callback;
      Show(true);
   }

   public void HideDialog()
   {
      Show(false);
   }

   private void _InitUIComponent()
   {
      MBDlgBase dlgBase = this.GetComponent<MBDlgBase>();
      if (dlgBase != null)
      {
         list_emoticonList = dlgBase.GetDlgItem<UIListView>("list_emoticonList");
         list_emoticonList.DefaultItemType = "item_emoticon";
         list_emoticonList.SetPrefabType<UIEmoticonItem>("item_emoticon");
         list_emoticonList.SetMediator<CallbackItemData>();
         
         for (int i = 0; i < this.emoticonConfig.emoticons.Length; ++i)
         {
            var proxy = list_emoticonList.AddItem(new TextItemData2(emoticonConfig.emoticons[i].name));
            (proxy.GetHandler() as CallbackItemData).Callback = OnSelect;
         }
      }
   }

   /// <summary>
   /// A pick made with no callback set is dropped; the dialog stays open after a pick.
   /// </summary>
   void OnSelect(string s)
   {
      if(callback != null)
      {
         callback(s);
      }
   }

   void _RegisterEvent()
   {

   }

   #endregion
}
