/*
 * Creates the lottery dialog named dialog_lottery during pre-initialisation.
 */
using UnityEngine;


public class UITigerLotteryRoot : MBRootBase {
	
	
	protected override void OnPreInit()
	{
		CreateDialog<UITigerLotteryDlg>("dialog_lottery");
	}
}
