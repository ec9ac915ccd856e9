using UnityEngine;
using DanceGame;
using Activities;
using ActivityControllers;
using App.Layout;

/// <summary>
/// One award of the activity detail: its title in the item's colour, its count and its icon,
/// drawn once the icon has loaded.
/// </summary>
public class UIActivityAwardListItem : UIListItemBase
{
	UILabel _labelName;
	UILabel _labelNumber;
	UITexture _textureIcon;
	TextureLoader _iconLoader;
	bool _firstUpdate = true;

	protected override void OnUpdateItem(ListItemData data)
	{
		if (_firstUpdate)
		{
			_labelName = transform.GetChildComponent<UILabel>("Label_rewardName");
			_labelNumber = transform.GetChildComponent<UILabel>("Label_itemNumber");
			_textureIcon = transform.GetChildComponent<UITexture>("Texture_reward");
			_firstUpdate = false;
		}
		ActivityEntryAlt entry = data as ActivityEntryAlt;
		if (entry == null || entry.activityAlt == null)
			return;
		AwardEntry award = entry.activityAlt;
		if (_labelName != null)
		{
			_labelName.text = AwardEntry.GetTitle(award.Config);
			_labelName.color = award.GetColor();
		}
		if (_labelNumber != null)
			_labelNumber.text = award.GetTotalCount().ToString();
		if (_textureIcon != null)
		{
			TextureLoader loader = new TextureLoader(AwardEntry.GetIconPath(award.Config));
			if (_iconLoader != null)
				_iconLoader.Release();
			_iconLoader = loader;
			// A reused row draws only the icon of the award it shows now.
			loader.ApplyWhenReady(_textureIcon, delegate() { return _iconLoader == loader && Proxy != null; });
		}
	}
}
