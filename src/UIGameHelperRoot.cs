/*
 * Creates the game helper dialog from "dialog_help" before initialization.
 */
using UnityEngine;
using Metadata;

public class UIGameHelperRoot : MBRootBase
{
	protected override void OnPreInit()
	{
		CreateDialog<UIGameHelperDlg>("dialog_help");
	}
}
