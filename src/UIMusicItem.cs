/*
 * Renders one song entry, or a shuffle entry when the song id is zero or less, and reports
 * selection and favourite changes to a MusicItemMediator handler. Controls are found and events
 * wired on the first OnUpdateItem rather than in Awake, guarded by isfirst. The cover texture
 * comes from the item's SongCover, which MusicCoverLoader fills and clears. The choice state is
 * kept on the item itself, so recycled rows restore it on update.
 */
using UnityEngine;
using DanceGame;
using ActivityControllers;
using ListItems;
using Gameplay;
using App.Layout;

public class UIMusicItem : UIListItemBase 
{
	MusicItem _musicListItem;

	GameObject goMarkNew;
	GameObject goMarkRecommend;
	UICheckbox Checkbox_shuffle;
	UICheckbox Checkbox_songs;
	UILabel Label_songName;
	UILabel Label_bPM;
	UILabel Label_songSinger;
	UICheckbox Checkbox_favorite;
	UITexture Texture_songCover;
	private bool isfirst = true;

	public UIMusicItem():base()
	{
	}

    /// <summary>
    /// Stores the new state on the data item first, so a later update of this row shows it again,
    /// then passes the song and state to the mediator.
    /// </summary>
    private void OnSelectMusic(GameObject go, bool ischecked)
	{
		if(_musicListItem != null)
		{
			_musicListItem.isChoose = ischecked;
		if(Proxy != null && Proxy.GetHandler() is MusicItemMediator)
		{
			(Proxy.GetHandler() as MusicItemMediator).ItemSelectedCallback(_musicListItem.song, ischecked);
		}
		}
	}
	
	private void OnCollectionMusic(GameObject go, bool ischecked)
	{
		if(Proxy != null && Proxy.GetHandler() is MusicItemMediator)
		{
			(Proxy.GetHandler() as MusicItemMediator).CollectionCallback(_musicListItem, ischecked);
		}
	}
	
	private void _InitUIComponent()
	{
		var child = transform.Find("Checkbox_shuffle");
		if(child != null)
		{
			Checkbox_shuffle = child.GetComponent<UICheckbox>();
		}
		child = transform.Find("Checkbox_songs");
		if(child != null)
		{
			Checkbox_songs = child.GetComponent<UICheckbox>();
			Checkbox_songs.isChecked = true;
			Checkbox_songs.isChecked = false;
		}
		child = Checkbox_songs.transform.Find("Label_bPM");
		if(child != null)
		{
			Label_bPM = child.GetComponent<UILabel>();
		}
        child = Checkbox_songs.transform.Find("Label_songName");
		if(child != null)
		{
			Label_songName = child.GetComponent<UILabel>();
		}
		child = Checkbox_songs.transform.Find("Label_songSinger");
		if(child != null)
		{
			Label_songSinger = child.GetComponent<UILabel>();
		}
		child = Checkbox_songs.transform.Find("Texture_songCover");
		if(child != null)
		{
			Texture_songCover = child.GetComponent<UITexture>();
			// Gives each row its own material using the Unlit/Transparent Colored shader.
			Texture_songCover.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		}
		child = Checkbox_songs.transform.Find("Checkbox_favorite");
		if(child != null)
		{
			Checkbox_favorite = child.GetComponent<UICheckbox>();
		}
		child = Checkbox_songs.transform.Find("mark_hot");
		if(child != null)
		{
			goMarkRecommend = child.gameObject;
		}
		child = Checkbox_songs.transform.Find("mark_new");
		if(child != null)
		{
			goMarkNew = child.gameObject;
		}
	}
	
	private void _RegisterEvent()
	{
		// A click on the shuffle checkbox always reports it as chosen, in addition to whatever its
		// onChecked handler reports.
		UIEventListener.Get(Checkbox_shuffle.gameObject).onClick = delegate (GameObject go) 
		{ 
			OnSelectMusic(go, true);
		};
		UIEventListener.Get(Checkbox_shuffle.gameObject).onChecked = OnSelectMusic;
		UIEventListener.Get(Checkbox_songs.gameObject).onChecked = OnSelectMusic;
		UIEventListener.Get(Checkbox_favorite.gameObject).onChecked = OnCollectionMusic;
	}
	
	protected override void OnUpdateItem(ListItemData data)
	{
		if(isfirst)
		{
			this._InitUIComponent();
			this._RegisterEvent();
			isfirst = false;
		}
		
		this._musicListItem = data as MusicItem;
		
		if(this._musicListItem != null)
		{
			// Song ids above zero are real songs. Other ids show the shuffle checkbox and hide the
			// new and hot marks.
			if(_musicListItem.song.songid > 0)
			{
				NGUITools.SetActive(Checkbox_songs.gameObject, true);
				NGUITools.SetActive(Checkbox_shuffle.gameObject, false);

				var sng = SongLookup.GetSong(_musicListItem.song.songid);
				
                // While no cover is loaded, the texture is drawn with zero alpha. Once SongCover
                // is set, the next update shows it.
                if (this._musicListItem.SongCover == null)
                {
                    Texture_songCover.alpha = 0;
                }
                else
                {
                    Texture_songCover.alpha = 1;
                    Texture_songCover.mainTexture = _musicListItem.SongCover;
                    Texture_songCover.MarkAsChanged();
                }
				
				Label_songName.text = sng.song_name;
				Label_songSinger.text = sng.singer_name;
				// BPM is rounded up; for example, 127.3 shows as 128.
				Label_bPM.text = Mathf.Ceil(sng.bpm).ToString();

				Checkbox_favorite.isChecked = SongLookup.IsFavorite(_musicListItem.song.songid);

				NGUITools.SetActive(goMarkNew, sng.isnewsong);
				// The new mark takes precedence: a song flagged both new and recommended shows
				// only the new mark.
				NGUITools.SetActive(goMarkRecommend, sng.isrecommendsong && !sng.isnewsong);
				
				// An unchosen item resets the checkbox instead of just unticking it.
				if (!this._musicListItem.isChoose)
				{
					Checkbox_songs.Reset();
				}
				else
				{
					Checkbox_songs.isChecked = true;
				}
			}
			else
			{
				NGUITools.SetActive(Checkbox_songs.gameObject, false);
				NGUITools.SetActive(Checkbox_shuffle.gameObject, true);
				NGUITools.SetActive(goMarkNew, false);
				NGUITools.SetActive(goMarkRecommend, false);

				if(!this._musicListItem.isChoose)
				{
					Checkbox_shuffle.Reset();
				}
				else
				{
					Checkbox_shuffle.isChecked = true;
				}
			}
		}
	} 
}
