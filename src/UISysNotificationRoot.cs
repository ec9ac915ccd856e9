/*
 * Runs a one-line notification banner for SysNotificationController. ShowNotification sets the
 * text, measures its printed width against the clip width, and places the label at a start
 * position. Each frame, Update either scrolls long text or pins short text to the left. Long text
 * moves one unit left per frame and wraps until DisplayCount reaches 0. Short text is done after
 * 30 seconds from DisplayTime. A finished message is replaced by the next pending message or the
 * banner is hidden.
 */
using UnityEngine;
using Metadata;
using ListItems;

public class UISysNotificationRoot : MBRootBase {
    private SysNotificationController _controller;

    private MBDlgBase _dlgNotification;

	UIPanel ctrlgroup_label;
	UILabel Label_notification;

	public const string DialogSysNotificationName="dialog_sysNotification";

    /// <summary>
    /// Set in OnPostInit and cleared in OnRelease.
    /// </summary>
    public static UISysNotificationRoot Instance { get; private set; }

	/// <summary>
	/// The label color is taken from this config in _InitUIComponent.
	/// </summary>
	private SysNotifitionConfig _config = Config.Item<SysNotifitionConfig>();

	private float maxwidth,width;

	private void OnDestroy()
	{
        _controller.BindNotificationRoot(null);
	}

    protected override void OnPreInit() {
        _controller = UIControllerManager.GetUIController<SysNotificationController>("UISysNotificationController");
        _dlgNotification = this.CreateDialog<MBDlgBase>(DialogSysNotificationName).GetComponent<MBDlgBase>();
    }

    protected override void OnPostInit() {
		_InitUIComponent();
        Instance = this;
        _controller.BindNotificationRoot(this);
    }

    protected override void OnRelease() {
        Instance = null;
        _controller.BindNotificationRoot(null);
    }

    public bool ShowNotification(string msg) {
        if (_dlgNotification != null) {
			Label_notification.text = msg;

			// Width is the printed text width times the label's x scale; maxwidth is the clip
			// range's width (its z component).
			width = Label_notification.transform.localScale.x * Label_notification.font.CalculatePrintedSize(Label_notification.text, false, UIFont.SymbolStyle.Colored).x;
			maxwidth = ctrlgroup_label.clipRange.z;
			// Start x is (maxwidth + width) / 2; for a clip of 400 and text of 600 that is 500.
			Label_notification.transform.localPosition = new Vector3((maxwidth +  width)/2, Label_notification.transform.localPosition.y, Label_notification.transform.localPosition.z);
			
            _dlgNotification.Show(true);
            return true;
        }
        return false;
    }

    private void Update() {
		if(_controller.IsReady() != null && _dlgNotification != null && Label_notification != null){
			if(!_dlgNotification.IsShow()) _dlgNotification.Show(true);

			// && binds tighter than ||: the message is done when long text has used up its
			// DisplayCount, or when short text has been up more than 30 seconds.
			if( width > maxwidth && _controller.DisplayCount == 0
			   || width <= maxwidth && Time.time - _controller.DisplayTime > 30 ){
				if(_controller.pendingMessages.Count > 0){
					_controller.ShowMessage(_controller.pendingMessages.Dequeue());
				}
				else{
					_dlgNotification.Show(false);	
					_controller.CurrentMessage = null;
				}
			}else{
				Transform t=Label_notification.transform;
				if(width > maxwidth){
					// Scrolling moves one unit per frame, so speed follows frame rate; with 400
					// and 600, x runs from 500 down to -500 and then wraps, about 1000 frames per
					// pass, each wrap lowering DisplayCount.
					float x=t.localPosition.x-1;
					if(x<-(width+maxwidth)/2){
						x=(maxwidth+width)/2;
						_controller.DisplayCount = _controller.DisplayCount-1;
					}
					t.localPosition = new Vector3(x,t.localPosition.y, t.localPosition.z);
					Label_notification.MarkAsChanged();
					Label_notification.ProcessText();
				}else{
					// Short text is pinned at x = -(maxwidth - width) / 2; for a clip of 400 and
					// text of 100 that is -150.
					t.localPosition=new Vector3(-(maxwidth-width)/2,t.localPosition.y,t.localPosition.z);
				}
			}
		}
    }

	private void _InitUIComponent()
	{
		ctrlgroup_label=_dlgNotification.GetDlgItem<UIPanel>("ctrlgroup_label");
		Label_notification=_dlgNotification.GetChildComponent<UILabel>("Label");

		Label_notification.color=_config.color.ToColor3();
	}
}
