using System;

/// <summary>
/// Which part of the screen has the input focus: the world (Default and its other names), a
/// dialog (Ui), the game camera, or a dance.
/// </summary>
public static class FocusHelper
{
	public enum FocusType2
	{
		Default,
		b = Default,
		Normal = Default,
		World = Default,
		MainPage = Default,
		enFocusOnBabyinfo_Close = Default,
		Ui,
		Dialog = Ui,
		GameCameraFocus,
		inGame,
		Dance = inGame,
		None,
	}

	static FocusType2 _focusType = FocusType2.Default;

	public static event Action onFocusTypeChanged;

	/// <summary>
	/// Set while a guide step blocks input; ForceSetFocusType still changes the focus.
	/// </summary>
	public static bool DisableFocusChange { get; set; }

	public static FocusType2 FocusType
	{
		get { return _focusType; }
	}

	/// <summary>
	/// Sets the focus and, when it changed, tells the listeners.
	/// </summary>
	public static void ForceSetFocusType(FocusType2 type)
	{
		if (_focusType == type)
			return;
		_focusType = type;
		if (null != onFocusTypeChanged)
			onFocusTypeChanged();
	}
}
