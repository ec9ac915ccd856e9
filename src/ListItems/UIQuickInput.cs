/*
 * Runs the chat quick-input dialog, which has two tabs: default phrases read from
 * ChatQuickInputConig and a custom list. The two checkboxes act as tabs, each hiding the other
 * list and toggling the modify and delete buttons. When a default row is checked, its mediator
 * records that proxy as the list's current selection. The use button then copies the selected text
 * into the play room's input when its chat dialog is open, or into the chat controller's input
 * otherwise. Each OnShowDialog returns to the default tab with its first phrase marked.
 */
using DanceGame;
using ActivityControllers;
using ListItems;
using Metadata;
using UnityEngine;

public class UIQuickInput : MBDlgBase
{
   public const string DialogName = "dialog_quickInput";

   #region 类字段

   private UIListView _listQuickInputDefault;
   private UIListView _listQuickInputCustom;

   private UICheckbox _checkboxDefault;
   private UICheckbox _checkboxCustom;

   private UIImageButton _buttonClose;
   private UIImageButton _buttonUse;
   private UIImageButton _buttonModify;
   private UIImageButton _buttonDelete;

   #endregion

   protected override void OnPostInit()
   {
      this._InitUIComponent();
      this._RegisterEvent();
   }

   #region 类方法

   private void _InitUIComponent()
   {
      // The dialog is this component itself, fetched as MBDlgBase; widgets are bound only when it
      // is found.
      var dlgBase = this.GetComponent<MBDlgBase>();
      if (dlgBase != null)
      {
         this._checkboxDefault = dlgBase.GetDlgItem<UICheckbox>("Checkbox_01");
         this._checkboxCustom = dlgBase.GetDlgItem<UICheckbox>("Checkbox_02");

         this._buttonClose = dlgBase.GetDlgItem<UIImageButton>("Button_close");
         this._buttonUse = dlgBase.GetDlgItem<UIImageButton>("Button_use");

         this._listQuickInputDefault = dlgBase.GetDlgItem<UIListView>("list_quickInput");
         this._listQuickInputDefault.DefaultItemType = "item_quickInput";
         this._listQuickInputDefault.SetPrefabType<UIQuickInputDefaultItem>("item_quickInput");
         this._listQuickInputDefault.SetMediator<QuickInputItemMediator>();
         ChatQuickInputConig config = Metadata.Config.Item<ChatQuickInputConig>();
         this._listQuickInputDefault.RemoveAll();
         // A null phrase array leaves the default list empty.
         string[] array = config.quickInputString;
         if (array != null)
         {
            for (int i = 0; i < array.Length; i++)
            {
               string text = array[i];
               var proxy = this._listQuickInputDefault.AddItem(new QuickInputDefaultItemData()
               {
                  Text = text
               });
               var med = proxy.GetHandler() as QuickInputItemMediator;
               // Each closure captures its own proxy, so checking a row makes exactly that row the
               // list's CurrentSelectedItem; unchecking leaves the selection as it was.
               med.CheckedCallback = delegate (ListItemProxy go, bool ischecked)
               {
                  if (ischecked)
                  {
                     this._listQuickInputDefault.CurrentSelectedItem = proxy;
                  }
               };
            }
         }

         this._buttonModify = dlgBase.GetDlgItem<UIImageButton>("Button_revise");
         this._buttonDelete = dlgBase.GetDlgItem<UIImageButton>("Button_delete");

         // The custom list is only configured here; this class adds no rows to it.
         this._listQuickInputCustom = dlgBase.GetDlgItem<UIListView>("list_custom");
         this._listQuickInputCustom.DefaultItemType = "item_custom";
         this._listQuickInputCustom.SetPrefabType<UIQuickInputCustomItem>("item_custom");
         this._listQuickInputCustom.SetMediator<QuickInputItemMediator>();
      }
   }

   /// <summary>
   /// Button clicks are assigned with =, replacing any other click handlers on those objects, while
   /// the tab checkboxes use +=.
   /// </summary>
   private void _RegisterEvent()
   {
      UIEventListener.Get(this._buttonClose.gameObject).onClick = OnClickClose;
      UIEventListener.Get(this._buttonUse.gameObject).onClick = OnClickUse;
      UIEventListener.Get(this._buttonModify.gameObject).onClick = OnClickModify;
      UIEventListener.Get(this._buttonDelete.gameObject).onClick = OnClickDelete;

      UIEventListener.Get(this._checkboxDefault.gameObject).onChecked += OnCheckedDefault;
      UIEventListener.Get(this._checkboxCustom.gameObject).onChecked += OnCheckedCustom;
   }

   /// <summary>
   /// Selecting the default tab unchecks the custom one and hides its list and its modify and
   /// delete buttons; an uncheck event does nothing.
   /// </summary>
   private void OnCheckedDefault(GameObject go, bool ischecked)
   {
      if (ischecked)
      {
         this._checkboxCustom.isChecked = false;
         NGUITools.SetActive(this._listQuickInputDefault.gameObject, true);
         NGUITools.SetActive(this._listQuickInputCustom.gameObject, false);
         NGUITools.SetActive(this._buttonModify.gameObject, false);
         NGUITools.SetActive(this._buttonDelete.gameObject, false);
      }
   }
   /// <summary>
   /// Counterpart of OnCheckedDefault for the custom tab, showing modify and delete.
   /// </summary>
   private void OnCheckedCustom(GameObject go, bool ischecked)
   {
      if (ischecked)
      {
         this._checkboxDefault.isChecked = false;
         NGUITools.SetActive(this._listQuickInputDefault.gameObject, false);
         NGUITools.SetActive(this._listQuickInputCustom.gameObject, true);
         NGUITools.SetActive(this._buttonModify.gameObject, true);
         NGUITools.SetActive(this._buttonDelete.gameObject, true);
      }
   }

   private void OnClickClose(GameObject go)
   {
      this.Show(false);
   }

   /// <summary>
   /// Default text goes to the play room's input when its chat dialog is shown, otherwise to the
   /// chat controller; custom text always goes to the chat controller. Nothing happens without a
   /// chat controller or without data on the selected item.
   /// </summary>
   private void OnClickUse(GameObject go)
   {
      var chatcontroller = UIControllerManager.GetUIController<ChatRoomController>("UIChatController");
      var roomcontroller = UIControllerManager.GetUIController<PlayRoomController>("UIPlayRoomController");

      if (this._checkboxDefault.isChecked)
      {
         if (chatcontroller != null && this._listQuickInputDefault.CurrentSelectedItem.GetItemData() != null)
         {
            if (roomcontroller != null && roomcontroller.IsChatDialogShown())
            {
               roomcontroller.SetInputText((this._listQuickInputDefault.CurrentSelectedItem.GetItemData() as QuickInputDefaultItemData).Text);
            }
            else
            {
               chatcontroller.SetChatInputText((this._listQuickInputDefault.CurrentSelectedItem.GetItemData() as QuickInputDefaultItemData).Text);
            }
         }
      }
      else
      {
         if (chatcontroller != null && this._listQuickInputCustom.CurrentSelectedItem.GetItemData() != null)
         {
            chatcontroller.SetChatInputText((this._listQuickInputCustom.CurrentSelectedItem.GetItemData() as QuickInputCustomItemData).Text);
         }
      }
   }

   private void OnClickModify(GameObject go)
   {

   }

   private void OnClickDelete(GameObject go)
   {

   }

   /// <summary>
   /// Marks the first phrase's data as checked; UIQuickInputDefaultItem.OnUpdateItem copies that
   /// flag onto the row's checkbox.
   /// </summary>
   protected override void OnShowDialog()
   {
      this._checkboxDefault.isChecked = true;
      if (_listQuickInputDefault.Length > 0 && _listQuickInputDefault[0].GetItemData() != null)
      {
         (_listQuickInputDefault[0].GetItemData() as QuickInputDefaultItemData).IsChecked = true;
      }
   }

   #endregion
}

namespace ListItems
{
   /// <summary>
   /// Row data for the default list: the phrase and the checked state shown by its row.
   /// </summary>
   public class QuickInputDefaultItemData : global::DanceGame.ListItemData
   {
      public string Text;
      public bool IsChecked;
   }

   /// <summary>
   /// Mediator shared by both quick-input lists; rows call CheckedCallback when their checkbox
   /// changes.
   /// </summary>
   public class QuickInputItemMediator : global::DanceGame.ItemMediator
   {
      public QuickInputItemMediator.ItemCheckedHandler CheckedCallback;
      public QuickInputItemMediator.ItemCheckedHandler SecondaryCallback;

      public delegate void ItemCheckedHandler(global::DanceGame.ListItemProxy proxy, bool isChecked);
   }
}
