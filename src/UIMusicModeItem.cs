/*
 * Shows a game mode's name in a list row. The label is looked up in Awake, and its text is set
 * from MusicModeData on each update, leaving rows with other data unchanged.
 */
using UnityEngine;
using DanceGame;
using ListItems;

public class UIMusicModeItem : UIListItemBase 
{
	private MusicModeData _musicListItem;
	UILabel Label_mode;
	public UIMusicModeItem():base()
	{
	}
	void Awake()
	{
		_InitUIComponent();
	}
	#region private method
	private void _InitUIComponent()
	{
		var child = transform.Find("Label_mode");
		if(child != null)
		{
			Label_mode = child.GetComponent<UILabel>();
		}
	}
	#endregion
	protected override void OnUpdateItem(ListItemData data)
	{
		_musicListItem = data as MusicModeData;
		
		if(_musicListItem != null)
		{ 
			Label_mode.text = _musicListItem.ModeName;
		}
	}
}
