/*
 * Checks for a newer package and installs it, and owns the dialogs that check uses. Awake binds
 * three dialogs, their labels and the confirm buttons, and loads the tips strings. CheckUpdate
 * tests the network, fetches the server version, compares it with the local one and may download
 * and install a new package. Each prompt runs through a MessageBox coroutine that clears the
 * shared confirm flag and waits until a button sets it, and the outcome goes to the static
 * UpdateResult.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

partial class AutoUpdate : MonoBehaviour {

	/// <summary>
	/// Holds the non-empty lines of the sysMessage label's text as it stands when Awake runs.
	/// Messages are picked from it by index, so a blank line in that text takes no index.
	/// </summary>
	string[] tips;

	// enable MessageBox
	bool? confirm;
	MBDlgBase dialog_confirm;
	MBDlgBase dialog_sysMessage;
	MBDlgBase dialog_downloadSize;
	UIImageButton Button_cancel;
	UIImageButton Button_confirm;
	UILabel Label_sysMessage1;
	UILabel Label_sysMessage;
	UILabel Label_size;
	/// <summary>
	/// UpdatePackageTip compares this with ResourceUpdater's TotalSize, and only a larger total on
	/// a mobile network brings up the size prompt.
	/// </summary>
	const int InsufficientStorage = 5000000;
	bool bUpdate;
	
	void Awake() {
		dialog_confirm = transform.Find("dialog_confirm").GetComponent<MBDlgBase>();
		dialog_confirm.WillActivePlayerGuide = false;

		dialog_sysMessage = transform.Find("dialog_sysMessage").GetComponent<MBDlgBase>();
		dialog_sysMessage.WillActivePlayerGuide = false;

        dialog_downloadSize = transform.Find("dialog_downloadSize").GetComponent<MBDlgBase>();
        dialog_downloadSize.WillActivePlayerGuide = false;

		Button_cancel = ExtendedGameObject.GetChildByName(dialog_confirm.gameObject, "Button_cancel").GetComponent<UIImageButton>();
		Button_confirm = ExtendedGameObject.GetChildByName(dialog_confirm.gameObject, "Button_confirm").GetComponent<UIImageButton>();
        Label_sysMessage1 = ExtendedGameObject.GetChildByName(dialog_confirm.gameObject, "Label_sysMessage1").GetComponent<UILabel>();
		Label_sysMessage = ExtendedGameObject.GetChildByName(dialog_sysMessage.gameObject, "Label_sysMessage").GetComponent<UILabel>();
		Label_size = ExtendedGameObject.GetChildByName(dialog_downloadSize.gameObject, "Label_size").GetComponent<UILabel>();

		UIEventListener.Get(Button_cancel.gameObject).onClick += delegate(GameObject g){
			dialog_confirm.Show(false);
			confirm = false;
		};

		UIEventListener.Get(Button_confirm.gameObject).onClick += delegate(GameObject g){
			dialog_confirm.Show(false);
			confirm = true;
		};

		// Splitting on both '\r' and '\n' with RemoveEmptyEntries handles either line ending:
		// "a\r\nb" gives "a" and "b" with no empty entry between them.
		tips = Label_sysMessage.text.Split(new char[]{'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
		Instance = this;
	}

	void Update()
	{
		if(bUpdate)
		{
			// Both sizes are divided by 1,000,000 and shown with two decimals. For example,
			// 2500000 of 10000000 gives "2.50M/10.00M" in a culture that uses '.' as the decimal
			// point.
			string size = string.Format("{0:N2}M/{1:N2}M",App.Layout.ResourceUpdater.Instance().DownloadedSize() / 1000000.0f,App.Layout.ResourceUpdater.Instance().TotalSize() / 1000000.0f);
			Label_size.text = size;
		}
	}

	public static AutoUpdate Instance { get; private set; }

	/// <summary>
	/// This is static so it can be read without a reference to the component. The instance Result
	/// setter is its only writer and logs each change.
	/// </summary>
	public static bool UpdateResult { get; private set; }
	public bool Result {
		get{return AutoUpdate.UpdateResult;}
		set{
			AutoUpdate.UpdateResult = value;
			Debug.Log("SetUpdateResult:"+value);
		}
	}

	public enum VersionCompareResult {
		ServerNewer = 0,	// 服务器版本比本地新
		ServerOlder,
		Same,
		Unparseable,
	};

	/// <summary>
	/// ver1 is the server version and ver2 the local one. Any exception while splitting or parsing,
	/// such as a part "a" or a null string, returns Unparseable. Parts are compared as numbers from
	/// left to right, so "1.2.10" against "1.2.9" is ServerNewer. When the shared parts are equal
	/// the longer string wins, so "1.2" against "1.2.0" is ServerOlder.
	/// </summary>
	public AutoUpdate.VersionCompareResult CompareVersion(string ver1, string ver2) {
		int[] vv1 = null;
		int[] vv2 = null;
		try {
			vv1 = ver1.Split('.').MapTo(s => int.Parse(s)).ToArray();
			vv2 = ver2.Split('.').MapTo(s => int.Parse(s)).ToArray();
		} catch {
			return VersionCompareResult.Unparseable;
		}
		for (int i = 0; i < Math.Min(vv1.Length, vv2.Length); i++) {
			if (vv1[i] > vv2[i]) {
				return VersionCompareResult.ServerNewer;
			} else if (vv1[i] < vv2[i]) {
				return VersionCompareResult.ServerOlder;
			}
		}
		if (vv1.Length > vv2.Length) {
			return VersionCompareResult.ServerNewer;
		} else if (vv1.Length < vv2.Length) {
			return VersionCompareResult.ServerOlder;
		}
		return VersionCompareResult.Same;
	}
	
	public IEnumerator CheckUpdate() {

		Debug.Log("CheckUpdate "+App.Layout.PatchConfig.AndroidPatchRoot);

		// The network mode picks the download prompt: tips[6] on mobile and tips[7] on Wifi.
		// Unknow shows tips[5] and ends with Result false, and any other value leaves updatetips
		// null.
		DanceGame.NetworkMode mode = ApiManager.SystemApi.GetNetworkMode();
		string updatetips = null;
		switch(mode)
		{
		case DanceGame.NetworkMode.Unknow:
			yield return Game.StartCoroutine(MessageBox(tips[5]));
			Result = false;
			yield break;
		case DanceGame.NetworkMode.Mobile:
			updatetips = tips[6];
			break;
		case DanceGame.NetworkMode.Wifi:
			updatetips = tips[7];
			break;
		}

		dialog_confirm.Show (false);
		
		ShowTips(tips[0]);

		// time suffix
		string suffix = ("?version=" + System.DateTime.Now.Ticks.ToString());
		string url = App.Layout.PatchConfig.ApkVersionPath + suffix;
		
		using(WWW www = new WWW(url))
		{
			// Polls once per frame until the request finishes. A non-empty error shows tips[4] and
			// ends with Result false.
			while(!www.isDone)
			{
				yield return null;
			}
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.Log(www.error);
				yield return Game.StartCoroutine(MessageBox(tips[4]));
				Result = false;
				yield break;
			}
			
			string ver = www.text.Trim().Trim('\r', '\n');
			string currentVersion = App.Layout.PatchConfig.SystemId;
            VersionCompareResult result = CompareVersion(ver, currentVersion);
			Debug.Log("ServerVersion=" + ver + ", CurrentVersion=" + currentVersion + ", result=" + result);
            switch (result)
            {
                case VersionCompareResult.ServerNewer:
				    {  // 有新的版本
					    // With an empty WritableRoot there is nowhere to save the package, so
					    // tips[2] is shown and no download starts.
					    string savefile = App.Layout.PatchConfig.WritableRoot;
					    if(string.IsNullOrEmpty(savefile))
					    {
						    yield return Game.StartCoroutine(MessageBox (tips[2]));
						    Result = false;
					    }
					    else
					    {
						    yield return Game.StartCoroutine(MessageBox (updatetips));
						    // Only a cancel answer stops here. A confirm answer goes on to
						    // DownloadApk, which sets Result itself.
						    if(confirm == false)
						    {
							    Result = false;
							    yield break;
						    }
						    yield return Game.StartCoroutine(DownloadApk(ver));
					    }
				    }
                    break;
                case AutoUpdate.VersionCompareResult.ServerOlder:
                    {
                        // If UseAppReview is already set, an older server version counts as
                        // success. Otherwise the flag is turned on and Result keeps its current
                        // value.
                        if (App.Layout.PatchConfig.UseAppReview)
                        {
                            Result = true;
                        }
                        else {
                            App.Layout.PatchConfig.UseAppReview = true;
                        }
                    }
				    break;
                case AutoUpdate.VersionCompareResult.Same:
                    {
                        Result = true;
				    }
                    break;
                case AutoUpdate.VersionCompareResult.Unparseable:
                    yield return Game.StartCoroutine(MessageBox(tips[1]));
				    Result = false;
				    break;
            }
		}

	}
	
	/// <summary>
	/// Downloads the new package into the writable root as "Touch_&lt;ver&gt;.apk" and hands it to the
	/// system installer. A failed download shows tips[3] and sets Result false; after the hand-over
	/// Result stays false too, since the installed package replaces this one.
	/// </summary>
	IEnumerator DownloadApk(string ver) {
		// The name includes the server version string, so "2.1.0" is saved as Touch_2.1.0.apk
		// under WritableRoot.
		string savefile = App.Layout.PatchConfig.WritableRoot + "/Touch_" + ver + ".apk";
		using(WWW www = new WWW(App.Layout.PatchConfig.ApkPath))
		{
			while(!www.isDone)
			{
				yield return null;
			}
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.Log(www.error);
				yield return Game.StartCoroutine(MessageBox(tips[3]));
				Result = false;
				yield break;
			}
			System.IO.File.WriteAllBytes(savefile, www.bytes);
		}
		ApiManager.SystemApi.Install(savefile);
		Result = false;
	}

	public IEnumerator UpdatePackageTip() {
		confirm = null;
		// The prompt appears only when both conditions hold. With a TotalSize of 12000000,
		// tips[12] is formatted with 12 as its argument. Cancel tells the platform the game is
		// exiting and then quits, while confirm, or no prompt at all, just lets the coroutine end.
		if(App.Layout.ResourceUpdater.Instance().TotalSize() > InsufficientStorage && ApiManager.SystemApi.GetNetworkMode() == DanceGame.NetworkMode.Mobile)
		{
			string s = string.Format(tips[12],App.Layout.ResourceUpdater.Instance().TotalSize() / 1000000.0f);
            yield return Game.StartCoroutine(Instance.MessageBox(s));
            if(confirm == false){
				ApiManager.PlatformApi.NotifyExited();
				Application.Quit();
			}
		}
	}

    /// <summary>
    /// Shows tips[message] in the confirm dialog and yields each frame until a button sets confirm.
    /// An index outside tips throws before the dialog opens.
    /// </summary>
    public IEnumerator MessageBox(int message) {
		confirm = null;
		Label_sysMessage1.text = tips[message];
		dialog_confirm.Show (true);
		while (!confirm.HasValue) {
			yield return null;				
		}
	}

	/// <summary>
	/// Like the other MessageBox methods this one clears confirm and waits for a new answer.
	/// An index outside tips shows the number itself as the
	/// format string.
	/// </summary>
	public IEnumerator ShowTipAsMessageBox(int tip, params string[] param) {
        {
            string msg = tip.ToString();
            if (tip >= 0 && tips.Length > tip)
            {
                msg = tips[tip];
            }
            Label_sysMessage1.text = string.Format(msg, param);
        }
		confirm = null;
		dialog_confirm.Show(true);
		while (!confirm.HasValue) {
			yield return null;				
		}
	}

	IEnumerator MessageBox(string text) {
		confirm = null;
		Label_sysMessage1.text = text;
		dialog_confirm.Show (true);
		while (!confirm.HasValue) {			
			yield return null;
		}
	}

	public void HideTips() {
		dialog_sysMessage.Show(false);
	}

	public void ShowTips(string msg) {
		Label_sysMessage.text = msg;
		dialog_sysMessage.Show(true);
	}

	/// <summary>
	/// Unlike ShowTipAsMessageBox, an index outside tips throws here instead of showing the number.
	/// </summary>
	public void ShowTips(int index) {
		Label_sysMessage.text = tips[index];
		dialog_sysMessage.Show(true);
	}

	public void ShowDownloadSize(bool b)
	{
		if(b)
		{
			dialog_downloadSize.Show(true);
			bUpdate = true;
		}
		else
		{
			dialog_downloadSize.Show(false);
			bUpdate = false;
		}
	}
}
