/*
 * List row for a room choice, showing a preview texture and up to three labels from
 * RoomListItemData. When the data has no loader, one is made from the wait-room scene's preview.
 * Until the loader is renderable, the texture stays transparent and an async task waits, then
 * refreshes the data.
 */
using UnityEngine;
using Metadata;
using Gameplay;

public class UIWaitingRoomListItem : UIListItemBase
{
	private UITexture texture;
	
	private void FindCtrls()
	{
		if (texture == null)
		{
			texture = transform.Find("Texture").GetComponent<UITexture>();
			// Each row gets its own material instance with this shader.
			texture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		}
	}
	
	protected override void OnUpdateItem(DanceGame.ListItemData d)
	{
		FindCtrls();
        ListItems.RoomListItemData data = d as ListItems.RoomListItemData;
		if (data != null)
		{
			// Looked up on every update, but its preview is used only when Settings is null.
			Metadata.Scene scene = RoomState.GetInstance().GetWaitRoomScene(data.Index);
			
			if (texture != null)
			{
				if (data.Settings == null)
				{
					data.Settings = new App.Layout.TextureLoader(scene.preview);
				}
				
				if (!data.Settings.IsRenderable())
				{
					// The task checks IsRenderable and refreshes the data once it holds; until
					// then the texture stays hidden.
					App.Layout.AsyncTask.Enqueue(null, null, 
						      delegate(object context) { return data.Settings.IsRenderable(); },
						      delegate(object context) 
						      { 
						          data.Refresh(); 
						          return true; 
						      });

					texture.alpha = 0f;
				}
				else
				{
					data.Settings.ApplyTexture(texture);
					texture.alpha = 1f;
				}
			}
			
			// Each label is optional; a missing child is skipped.
			Transform tran = transform.Find("Label0");
			if ((null != tran))
			{
				tran.gameObject.GetComponent<UILabel>().text = data.RoomName;
			}
			
			tran = transform.Find("Label1");
			if ((null != tran))
			{
				tran.gameObject.GetComponent<UILabel>().text = data.Password;
			}
			
			tran = transform.Find("Label2");
			if ((null != tran))
			{
				tran.gameObject.GetComponent<UILabel>().text = data.Description;
			}
		}	
	}
}
