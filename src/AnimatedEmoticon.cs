using UnityEngine;

/// <summary>
/// Plays an emoticon on its sprite: each frame's sprite shows for that frame's duration (in
/// milliseconds), and the frames loop. An emoticon of fewer than two frames stays still.
/// </summary>
public class AnimatedEmoticon : MonoBehaviour
{
	public UIRichText.EmoticonInfo Emoticon;

	private UISprite _sprite;
	private int _frame;
	private float _elapsed;

	void Update()
	{
		if (Emoticon.Sprites == null || Emoticon.FrameDurations == null || Emoticon.Sprites.Length < 2)
			return;
		if (_sprite == null)
			_sprite = GetComponent<UISprite>();
		if (_frame >= Emoticon.Sprites.Length)
			_frame = 0;
		_elapsed += Time.deltaTime * 1000f;
		int frame = _frame;
		// A zero duration would never let the time run out, so it counts as one millisecond.
		while (_elapsed >= Mathf.Max(1, Emoticon.FrameDurations[frame]))
		{
			_elapsed -= Mathf.Max(1, Emoticon.FrameDurations[frame]);
			frame = (frame + 1) % Emoticon.Sprites.Length;
		}
		if (frame != _frame || _sprite.spriteName != Emoticon.Sprites[frame])
		{
			_frame = frame;
			_sprite.spriteName = Emoticon.Sprites[frame];
			_sprite.MakePixelPerfect();
		}
	}
}
