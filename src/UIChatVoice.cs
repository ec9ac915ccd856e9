/*
 * Runs a voice chat dialog that switches between a cancel subpanel and a send subpanel and, while
 * the send subpanel is active, animates a four-sprite level bar every 150 ms.
 */
using System;
using System.Collections;
using UnityEngine;

internal class UIChatVoice: MBDlgBase
{
	public const string DialogName = "dialog_voice";
	private const int tick = 150;

	private GameObject subdialog_voiceCancel;
	private GameObject subdialog_voiceSend;
	private GameObject[] sprites;

	private UILabel Label1;
	private UILabel Label2;
	private DateTime time;
	private string label2Text;
	
	private float timeout = 0f;
	private int index = -1;
	
	public void ShowPanel(bool issending)
	{
		Debug.Log("ShowPanel " + issending);
		
		if(!IsShow()) {
			Show(true);
		}
		
		// Restores the label text captured in OnPostInit, which replaces any countdown that
		// Timeout wrote.
		Label2.text = label2Text;
				
		NGUITools.SetActive(subdialog_voiceCancel, !issending);
		NGUITools.SetActive(subdialog_voiceSend, issending);
		
	}
	
	IEnumerator _hide(int time)
	{
		// Converts the millisecond argument to seconds, waits that long, then hides the dialog.
		yield return new WaitForSeconds(time / 1000.0f);
        Show(false);
	}
	
	protected override	void	OnPostInit()
	{
		subdialog_voiceCancel = transform.Find("subdialog_voiceCancel").gameObject;
		subdialog_voiceSend = transform.Find("subdialog_voiceSend").gameObject;
		
		sprites = new GameObject[4];
		for (int i = 0; i < 4; ++i)
		{
			sprites[i] = GetDlgItem("ctrlgroup_voiceBar/Sprite (common_sprite_a146)" + (i + 1));
		}
		
		Label1 = subdialog_voiceSend.GetChildByName("Label1").GetComponent<UILabel>();
		Label2 = subdialog_voiceSend.GetChildByName("Label2").GetComponent<UILabel>();
		label2Text = Label2.text;
	}


	public float Timeout
	{
		get
		{
			return timeout;
		}

		set
		{
			// Ignores values that are zero, negative or unchanged; a timeout of 5500 is shown as
			// "5".
			if(value > 0f && timeout != value) {
                timeout = value;
				
				Label2.text = ((int)(timeout / 1000)).ToString();
            }
		}
	}


	private void Update()
	{
		if(NGUITools.GetActive(subdialog_voiceSend) && DateTime.Now > time.AddMilliseconds(tick))
		{
			// The index cycles from 0 to 4 and lights the sprites below it, so index 3 shows three
			// bars and index 0 shows none.
			index++;
			if(index > 4)
			{
				index = 0;
			}
 	
			for(int i = 0; i < 4;++ i)
			{
				NGUITools.SetActive(sprites[i], i < index);
			}

			time = DateTime.Now;
		}
	}
}
