using ListItems;

/// <summary>
/// Root of the waiting hint ("connecting") screen: shows the hint text while the hint controller
/// has one showing, and hides it otherwise.
/// </summary>
public class UIWaitingHintRoot : MBRootBase
{
	MBDlgBase _dlgHint;
	UILabel _labelHint;
	WaitingHintPage _controller;

	protected override void OnPreInit()
	{
		_dlgHint = CreateDialog<MBDlgBase>("dialog_connecting").GetComponent<MBDlgBase>();
	}

	protected override void OnPostInit()
	{
		_labelHint = _dlgHint.GetDlgItem<UILabel>("Label_hint");
		_controller = WaitingHintPage.GetInstance();
		_controller.SetWaitingHintRoot(this);
	}

	public void RefreshUI()
	{
		if (_controller.IsReady())
		{
			if (_labelHint != null)
				_labelHint.text = _controller.Name();
			_dlgHint.DoModal();
		}
		else
		{
			_dlgHint.Show(false);
		}
	}
}
