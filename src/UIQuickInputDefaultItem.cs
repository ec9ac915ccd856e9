/*
 * Drives one default quick-input row. Awake binds the label and checkbox, and OnUpdateItem copies
 * the phrase and IsChecked from QuickInputDefaultItemData. A checkbox change goes to the
 * mediator's CheckedCallback, which UIQuickInput uses to track the selected phrase.
 */
using DanceGame;
using ActivityControllers;
using ListItems;
using Metadata;
using UnityEngine;

public class UIQuickInputDefaultItem : UIListItemBase
{
   #region 类字段

   private QuickInputDefaultItemData item;

   private UICheckbox checkboxInput;
   private UILabel labelInput;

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
   }

   private void _RegisterEvent()
   {
      // Assigned with =, so OnSelect replaces any other onChecked handler on this checkbox.
      UIEventListener.Get(this.checkboxInput.gameObject).onChecked = OnSelect;
   }

   private void OnSelect(GameObject go, bool ischecked)
   {
      // CheckedCallback is called without a null check, so the mediator must have it set before
      // the checkbox can change.
      if (this.Proxy != null && this.Proxy.GetHandler() is QuickInputItemMediator)
      {
         (this.Proxy.GetHandler() as QuickInputItemMediator).CheckedCallback(this.Proxy, ischecked);
      }
   }

   protected override void OnUpdateItem(ListItemData data)
   {
      this.item = data as QuickInputDefaultItemData;

      if (this.item != null)
      {
         this.labelInput.text = this.item.Text;
         this.checkboxInput.isChecked = this.item.IsChecked;
      }
   }

   #endregion
}
