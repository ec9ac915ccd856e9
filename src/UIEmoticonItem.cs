/*
 * One emoticon cell. It shows the first sprite of the EmoticonConfig entry whose name equals the
 * row's text, and on a click it hands that text to the row's CallbackItemData handler.
 */
using DanceGame;
using ListItems;
using UnityEngine;

public class UIEmoticonItem : UIListItemBase
{
   private UIImageButton Button_emoticon;

   private UISprite Sprite;

   TextItemData2 item;

   Metadata.EmoticonConfig emoticonConfig = Metadata.Config.Item<Metadata.EmoticonConfig>();

   void Awake()
   {
      this._InitUIComponent();
   }

   void _InitUIComponent()
   {
      this.Button_emoticon = this.transform.Find("Button_emoticon").GetComponent<UIImageButton>();
      this.Sprite = this.Button_emoticon.transform.Find("Sprite (emoticon01)").GetComponent<UISprite>();

      UIEventListener.Get(this.Button_emoticon.gameObject).onClick = delegate(GameObject g)
      {
         // The cast relies on UISelectEmoticon registering CallbackItemData as this list's
         // mediator.
         if(this.Proxy != null && this.Proxy.GetHandler() != null && item != null)
         {
            (this.Proxy.GetHandler() as CallbackItemData).Callback(item.Text);
         }
      };
   }

   protected override void OnUpdateItem(ListItemData data)
   {
      this.item = data as TextItemData2;

      if (item != null)
      {
         // set data

         var name= string.Empty;
         // The last entry with a matching name wins; with no match the sprite name stays empty.
         for (int i = 0; i < emoticonConfig.emoticons.Length; ++i)
         {
            if(emoticonConfig.emoticons[i].name == item.Text)
            {
               name = emoticonConfig.emoticons[i].sprites[0];
            }
         }

         Sprite.spriteName = name;
      }
   }
}
