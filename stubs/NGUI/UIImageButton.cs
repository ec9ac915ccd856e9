// Stand-in for the UI widget library's UIImageButton: sets its target sprite to the normal,
// hover, pressed or disabled sprite name as the pointer and isEnabled change.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	[SerializeField] bool mEnabled = true;

	/// <summary>A disabled button shows disabledSprite and its collider is turned off.</summary>
	public bool isEnabled
	{
		get { return mEnabled; }
		set
		{
			mEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			SetSprite(value ? normalSprite : disabledSprite);
		}
	}

	void Start()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
		SetSprite(mEnabled ? normalSprite : disabledSprite);
	}

	void OnHover(bool isOver) { if (mEnabled) SetSprite(isOver ? hoverSprite : normalSprite); }
	void OnPress(bool pressed) { if (mEnabled) SetSprite(pressed ? pressedSprite : normalSprite); }

	void SetSprite(string name)
	{
		if (target != null && !string.IsNullOrEmpty(name)) target.spriteName = name;
	}
}
