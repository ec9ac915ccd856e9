/*
 * Drives one custom quick-input row. Awake binds its label, checkbox and add button, and
 * OnUpdateItem copies QuickInputCustomItemData onto them, showing the add button only when the
 * data asks for it. A checkbox change is forwarded to the row's QuickInputItemMediator through
 * CheckedCallback.
 */
using DanceGame;
using ActivityControllers;
using ListItems;
using Metadata;
using UnityEngine;

public class UIQuickInputCustomItem : UIListItemBase
{
   #region 类字段

   private QuickInputCustomItemData item;

   private UICheckbox checkboxInput;
   private UILabel labelInput;
   private UIImageButton buttonAdd;

   #endregion

   #region 类方法

   void Awake()
   {
      this._InitUIComponent();
      this._RegisterEvent();
   }

   private void _InitUIComponent()
   {
      this.labelInput = this.transform.Find("Label").GetComponent<UILabel>();
      this.checkboxInput = this.transform.Find("checkbox").GetComponent<UICheckbox>();
      this.buttonAdd = this.transform.Find("Button_add").GetComponent<UIImageButton>();
   }

   private void _RegisterEvent()
   {
      UIEventListener.Get(this.checkboxInput.gameObject).onChecked = OnSelect;
      UIEventListener.Get(this.buttonAdd.gameObject).onClick = OnClick;
   }

   /// <summary>
   /// Forwards only when the handler is a QuickInputItemMediator; CheckedCallback is invoked
   /// without a null check, so it must be set first.
   /// </summary>
   private void OnSelect(GameObject go, bool ischecked)
   {
      if (this.Proxy != null && this.Proxy.GetHandler() is QuickInputItemMediator)
      {
         (this.Proxy.GetHandler() as QuickInputItemMediator).CheckedCallback(this.Proxy, ischecked);
      }
   }

   private void OnClick(GameObject go)
   {
      
   }

   /// <summary>
   /// Data of any other type is ignored, leaving the widgets as they were.
   /// </summary>
   protected override void OnUpdateItem(ListItemData data)
   {
      this.item = data as QuickInputCustomItemData;

      if (this.item != null)
      {
         // add button
         if (this.item.ShowAddButton)
         {
            NGUITools.SetActive(this.buttonAdd.gameObject, true);
         }
         else
         {
            NGUITools.SetActive(this.buttonAdd.gameObject, false);
         }

         this.labelInput.text = this.item.Text;
         this.checkboxInput.isChecked = this.item.IsChecked;
      }
   }

   #endregion
}

namespace ListItems
{
   public class QuickInputCustomItemData : global::DanceGame.ListItemData
   {
      public bool ShowAddButton;
      public string Text;
      public bool IsChecked;
   }
}
