/*
 * Shows one dance scene in the scene-selection list. The item looks up its scene by index in the
 * room state's play-room scenes and loads the scene preview into a texture on first use. The
 * texture stays invisible until an async task finds the loader renderable and refreshes the data.
 */
using UnityEngine;


namespace ListItems
{
	// UIListView用的一个类
	// ======== ======== ========
	public class SceneItemData : global::DanceGame.ListItemData
	{
		/// <summary>
		/// Index into the array from GetPlayRoomScenes; UICreateDanceSceneRoot fills one item per
		/// scene, from 0 to Length-1.
		/// </summary>
		public int SceneIndex;
		/// <summary>
		/// Preview loader kept on the data, so later updates of the same data reuse it while
		/// IsUsable holds.
		/// </summary>
		public global::App.Layout.TextureLoader Preview;
	}

}


public class UICreateDanceSceneItem : UIListItemBase
{
	private UITexture texture;
	private ListItems.SceneItemData _createDanceSceneItem;


	private void _InitUIComponent()
	{
		if ((texture == null))
		{
			texture = gameObject.transform.Find("Texture").GetComponent<UITexture>();
			// Each item gets its own material instance with this shader.
			texture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		}
	}


	protected override void OnUpdateItem(DanceGame.ListItemData data)
	{
		_InitUIComponent();

		_createDanceSceneItem = data as ListItems.SceneItemData;
		if (_createDanceSceneItem != null)
		{
			Metadata.Scene scene = Gameplay.RoomState.GetInstance().GetPlayRoomScenes()[_createDanceSceneItem.SceneIndex];

			if (texture != null)
			{

				if (_createDanceSceneItem.Preview == null || !App.Layout.TextureLoader.IsUsable(_createDanceSceneItem.Preview))
				{
					_createDanceSceneItem.Preview = new App.Layout.TextureLoader(scene.preview);

					App.Layout.AsyncTask.Enqueue(null, null, delegate (object context)
					{
						return _createDanceSceneItem.Preview.IsRenderable();
					}, delegate (object context)
					{
						_createDanceSceneItem.Refresh();
						return true;
					});

					texture.alpha = 0f;
				} else {
					_createDanceSceneItem.Preview.ApplyTexture(texture);
					texture.alpha = 1f;
				}
			}
		}		
	}
}
