/*
 * Shows star-arena results: a success or fail medal with the star set name and grade, a total
 * score line, and a list of every player's score ordered by arena score. The data is read from
 * ArenaManager's progress and RoomState's dance scores each time the dialog is shown. Players in
 * the Play role get a countdown of about eleven seconds that hides the dialog, and other players
 * get a continue hint instead. Hiding the dialog starts the bound StarArenaScoreListController's
 * routine.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LANRAREL;
using LANRAREL.Rpcdata;
using Activities;
using Gameplay;
using ListItems;
public class UIScoreListStarArena : MBDlgBase
{
	public const string DialogName = "dialog_starArenaScoreMulti";
	
	protected override void OnPostInit()
	{
        _labelCountDown = GetDlgItem<UILabel>("Label_returnTime");
        _labelScore = GetDlgItem<UILabel>("Label_scoreAll");

        if (GetDlgItem<UILabel>("Label_scoreDesc") != null)
        {
            _scoreDescConf = GetDlgItem<UILabel>("Label_scoreDesc").text.Split('\n');
            GetDlgItem<UILabel>("Label_scoreDesc").gameObject.SetActive(false);
        }
        
        _goClickHint = GetDlgItem("Label_continue");
        _goCountDownHint = _labelCountDown.transform.parent.gameObject;

		_goSuccessGfx = GetDlgItem ("medals_success");
		_goFailGfx = GetDlgItem ("medals_fail");
		_labelSuccessStarName = GetDlgItem<UILabel> ("medals_success/Label_starName");
		_labelFailStarName = GetDlgItem<UILabel> ("medals_fail/Label_starName");
		_labelSuccessLev = GetDlgItem<UILabel> ("medals_success/Label_starLv");

        _listScore = GetDlgItem<UIListView>("list_playerScore");
        _listScore.DefaultItemType = "item_playerScore";
		_listScore.SetPrefabType<UIStarArenaScoreItem>("item_playerScore");
        _listScore.Controller = this;
        ClickModalPanelToClose = true;

        _controller = UIControllerManager.GetUIController<StarArenaScoreListController>("UIStarArenaScoreListController");
        _controller.Bind(this);
	}


	/// <summary>
	/// Chooses which medal's star-name label OnShowDialog writes, so it has to run before that
	/// label is used.
	/// </summary>
	void RefreshWinOrLose()
	{
		ArenaManager.ArenaProgress res = ArenaManager.GetInstance ().Progress;
		if (res.HasEarnedStars ())
		{
			_labelName = _labelSuccessStarName;
		}
		else
		{
			_labelName = _labelFailStarName;
		}
	}

    protected override void OnShowDialog()
    {
		RefreshWinOrLose ();
        Next = null;

		
		ArenaManager.ArenaProgress gameRes = ArenaManager.GetInstance ().Progress;
		ArenaManager.GetInstance () ;

		// A missing star set template leaves a placeholder name.
		Metadata.StarSetTemplate t = ArenaManager.GetInstance ().GetStarSetTemplate (gameRes.ArenaId);
		if (t != null)
			_labelName.text = t.name;
		else
			_labelName.text = "----";

		_goFailGfx.SetActive (false);
		_goSuccessGfx.SetActive (false);
		if (gameRes.HasEarnedStars ())
		{
			_goSuccessGfx.SetActive (true);
		}
		else
		{
			_goFailGfx.SetActive(true);
		}

		if (GetDlgItem("medals_success/Label_starLv") != null)
			NGUITools.SetActive(GetDlgItem("medals_success/Label_starLv"), true);
		// The level label is written even when the fail medal is shown.
		_labelSuccessLev.text = "LV" + gameRes.ResultGrade.ToString();

		// With per-type scores the formatted list replaces the plain total and the score title is
		// hidden; otherwise the plain Score is shown with its title.
		if (gameRes.GameScores.Count > 0)
		{
			
			if (GetDlgItem("medals_success/Label_scoreTitle") != null)
				NGUITools.SetActive(GetDlgItem("medals_success/Label_scoreTitle"), false);

			_labelScore.text = FormatScoreResult(gameRes.GameScores);
		}
		else
		{
			if (GetDlgItem("medals_success/Label_scoreTitle") != null)
				NGUITools.SetActive(GetDlgItem("medals_success/Label_scoreTitle"), true);
			

			_labelScore.text = gameRes.Score.ToString();
		}


        _listScore.RemoveAll();

        // Only the Play role gets the countdown; other roles see the click hint and close the
        // dialog through the modal panel.
        _goClickHint.SetActive(RoomState.GetInstance().GetRoomKind() != PlayerRole.Play);
        _goCountDownHint.SetActive(RoomState.GetInstance().GetRoomKind() == PlayerRole.Play);
		
		// Orders the returned list highest arena_score first: Math.Sign(s2 - s1) is positive when
		// s2 is higher, which places s2 earlier.
		RoomState.GetInstance().GetDanceScores().Sort(delegate(PlayerDanceScore s1, PlayerDanceScore s2) { return Math.Sign(s2.arena_score - s1.arena_score); });
        foreach (var score in RoomState.GetInstance().GetDanceScores())
        {
    		// HasAcBonus is true only when the miss, good and cool counts are all zero; IsMine
    		// marks the local player's row.
    		_listScore.AddItem(new StarArenaScoreData
            { 
				PerfectCount = score.perfect_number,
				CoolCount = score.cool_number,
				GoodCount = score.good_number,
				MissCount = score.miss_number,
				Score = (int)score.score,
				Accuracy = score.accuracy,
				JudgeResult = score.evaluatelevel,
				RoleId = score.roleid,
				Combo = (int)score.combo,
				PlayerName = NoteRegistry.Instance().GetNoException(score.roleid).name,
				IsMine = score.roleid == LocalPlayer.GetInstance().GetId(),

				FinalScore = (int)score.arena_score,
				BuffBonus = score.arena_buff_addition,
				AcBonus = score.arena_acp_addition,
            
			    HasAcBonus = score.miss_number == 0 && score.good_number == 0 && score.cool_number == 0
            });
			
        }
         
        // Ceil makes the label start at 11 and drop by one each second; the dialog hides once the
        // value falls below 0, about 10.9 seconds after showing.
        countDown = 10.9f;
    }

    protected override void OnHideDialog()
    {
        _controller.StartRoutine(); 
    }

    /// <summary>
    /// Returns line type+2 of the config, or empty when type is negative or the config is too
    /// short; empty makes FormatScoreResult print the bare value.
    /// </summary>
    string GetTotalScoreDescString(int type)
    {
        if (type < 0 || _scoreDescConf == null || _scoreDescConf.Length <= type + 2)
            return string.Empty;

        return _scoreDescConf[type + 2];
    }

    string GetTotalScoreSeparetor()
    {
        if (_scoreDescConf == null || _scoreDescConf.Length < 1)
            return ",";

        return _scoreDescConf[0];
    }

    string GetColorString(bool passed)
    {
        int indx = passed ? 1 : 2;
        if (_scoreDescConf == null || _scoreDescConf.Length <= indx)
            return string.Empty;

        return _scoreDescConf[indx];
    }

    string FormatScoreResult(System.Collections.Generic.Dictionary<int, ArenaManager.ArenaProgress.GameScore> score)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (var s in score)
        {
            string descStr = GetTotalScoreDescString(s.Key);
            double value = TransformScoreResult(s.Key, s.Value.score);
            sb.Append(GetColorString(s.Value.is_passed));
            if (string.IsNullOrEmpty(descStr))
                sb.Append(value.ToString());
            else
                sb.AppendFormat(descStr, value);

            sb.Append("[-]");

            sb.Append(GetTotalScoreSeparetor());
        }

        if (sb.Length > GetTotalScoreSeparetor().Length)
        {
            sb.Remove(sb.Length - GetTotalScoreSeparetor().Length, GetTotalScoreSeparetor().Length);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Only type 7 is scaled; every other type returns its value unchanged.
    /// </summary>
    double TransformScoreResult(int type, double value)
    {
        Debug.Log("Type:" + type + ", valuepre=" + value);
        //精准度乘后再乘以100
        if (type == 7)
        {
            value *= 100;
        }

        Debug.Log("Type:" + type + ", valueafter=" + value);
        return value;
    }

    /// <summary>
    /// The countdown runs only once the dialog reports IsReady and only in the Play role.
    /// </summary>
    void Update()  
    {
        if (IsReady && RoomState.GetInstance().GetRoomKind() == PlayerRole.Play)
        {
            countDown -= Time.deltaTime;
            _labelCountDown.text = Mathf.Ceil(countDown).ToString();

            if (countDown < 0)
            {
                Show(false);
            }
        } 
    }

    UILabel _labelCountDown;
    UILabel _labelScore;
    UILabel _labelName;
    UIListView _listScore;
    
    /// <summary>
    /// Reset to null each time the dialog is shown.
    /// </summary>
    public MBDlgBase Next;

    GameObject _goClickHint;
    GameObject _goCountDownHint;

    string[] _scoreDescConf;
    float countDown = 0;

	GameObject _goSuccessGfx;
	GameObject _goFailGfx;
	UILabel _labelSuccessStarName;
	UILabel _labelFailStarName;
	UILabel _labelSuccessLev;

    private StarArenaScoreListController _controller;
}

/// <summary>
/// Creates the results dialog during pre-init under the same name as DialogName.
/// </summary>
public class UIScoreListStarArenaRoot : MBRootBase
{
    protected override void OnPreInit()
    {
        CreateDialog<UIScoreListStarArena>("dialog_starArenaScoreMulti");
    }
}
