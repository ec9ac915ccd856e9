/*
 * Collects level-up hint text and shows the level-up dialog. The constructor maps each configured
 * level to its hint. OnLevelUp records the level and appends that level's hint, so several
 * level-ups before the dialog closes stack their hints, and closing the dialog clears the text
 * through StartRoutine.
 */
using UnityEngine;
using Metadata;
using System.Collections.Generic;
namespace ActivityControllers
{
	public class LevelUpHintController : global::ListItems.ControllerBase
	{
		UILevelupDlg levelupDlg;
		Dictionary<int, string> levelHints = new Dictionary<int, string> ();
		public string Name ()
		{
			return hintText;

		}
		void SetHint (string x)
		{
			hintText = x;

		}
		string hintText;

		public int IsReady ()
		{
			return curLevel;

		}
		void SetCurLvl (int y)
		{
			curLevel = y;

		}
		int curLevel;
		public LevelUpHintController (string rootName)
			: base (rootName)
		{
			LevelHintConfig levelHintConfig = Config.Item<LevelHintConfig> ();
			foreach (LevelHintConfig.LevelHint levelHint in levelHintConfig.hints) {
				// When a level appears more than once in the config, the last hint is kept.
				levelHints [levelHint.level] = levelHint.hint;
			}

		}

		public void SetLevelupDlg (UILevelupDlg dlg)
		{
			levelupDlg = dlg;
			levelupDlg.EventDialogHide = this.OnDialogHide;
		}

		public void OnLevelUp (int curLvl)
		{
			SetCurLvl (curLvl);
			if (levelHints.ContainsKey (IsReady ())) {
				if (string.IsNullOrEmpty (Name ())) {
					SetHint (levelHints [IsReady ()]);
				} else {
					// Example: reaching levels 10 and 11 before closing gives the hint for 10, a
					// newline, then the hint for 11.
					SetHint (Name () + "\n" + levelHints [IsReady ()]);
				}
			}
			DanceGame.DialogManager.Instance().GetUI (typeof (UILevelupDlg), (Component go) => {
				levelupDlg.DoModal ();
			});

		}

		public void StartRoutine ()
		{
			SetHint (string.Empty);

		}

		void OnDialogHide (MBDlgBase mdb)
		{
			StartRoutine ();
		}
	}
}
