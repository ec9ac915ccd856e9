using UnityEngine;
using App.Layout;

/// <summary>
/// One award cell: the item's icon, shown once its picture has downloaded, and the count.
/// </summary>
public class RankingAward : MonoBehaviour
{
	UITexture _icon;
	UILabel _number;
	ItemDisplay _display;
	AsyncTask _task;

	public void SetItem(int itemId, int count)
	{
		if (_icon == null)
		{
			_icon = transform.GetChildComponent<UITexture>("Texture_itemIcon");
			_number = transform.GetChildComponent<UILabel>("Label_Number");
		}
		if (_number != null)
			_number.text = count.ToString();
		if (_display == null || _display.ID != itemId)
		{
			if (_display != null)
				_display.DestroyObject();
			_display = new PictureItem(itemId);
		}
		if (!_display.IsDone)
			_display.StartDownload();
		if (_icon != null)
			_icon.alpha = 0f;
		_task = AsyncTask.Enqueue(_task, _display, IsDone, Render);
	}

	static bool IsDone(object display)
	{
		return (display as ItemDisplay).IsDone;
	}

	bool Render(object display)
	{
		// A cell moved on to another item meanwhile leaves the old picture unshown.
		if (display == _display && _icon != null)
			_display.Render(_icon.gameObject);
		// The finished task leaves the queue, so the next item needs a new one.
		_task = null;
		return true;
	}

	void OnDestroy()
	{
		AsyncTask.Cancel(_task);
		if (_display != null)
			_display.DestroyObject();
	}
}
