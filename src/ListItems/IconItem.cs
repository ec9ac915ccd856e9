/*
 * Holds a MusicInfo together with an icon texture and a readiness flag for a list entry.
 */
namespace ListItems
{
	using DanceGame;
	using Gameplay;
	using UnityEngine;

	public class IconItem : ListItemData
	{
		public MusicInfo Model;
		
		public Texture Icon;
		public bool IsReady;

		public IconItem( MusicInfo model )
		{
			Model = model;
		}
	
	}
}
