/*
 * Dialog that shows the outcome of one round of the question mode and then hides itself. Showing
 * it reads the current mode handler as a StarQuestionMode and picks the question from the bank. It
 * then shows either the shared answer with a two-digit score or each player's own answer.
 * Afterwards it resets the handler's result fields, and a coroutine closes this dialog and the
 * bonus dialog 2.5 seconds later. Instance is set in OnPreInit and cleared in OnDestroy, so other
 * code finds it only while it exists.
 */
using UnityEngine;
using System.Collections;
using DanceGame;
using Gameplay;
using ActivityControllers;

/// <summary>
/// 对比结果
/// </summary>
public class UIPlayRoomTestResults : MBDlgBase
{
    /// <summary>
    /// Sprite-name base passed to UIHelper.SetDigitSprites for the score digits.
    /// </summary>
    private const string spriteName = "playRoom_sprite_numA";
    private GameObject subdialog_identical;
    private GameObject subdialog_playerA;
    private GameObject subdialog_playerB;
    private UILabel subdialog_identical_Label;
    private UILabel subdialog_identical_LabelA;
    private UILabel subdialog_identical_LabelB;
    /// <summary>
    /// The two digit objects under the shared-answer panel, filled right-aligned by
    /// SetDigitSprites.
    /// </summary>
    private GameObject[] SpriteNum;

    /// <summary>
    /// Loaded once when the dialog object is created; questionBank is indexed first by the
    /// handler's answerCount, then by its score.
    /// </summary>
    private Metadata.StarDateQuestionBankConfig _starDateQuestionBankConfig = Metadata.Config.Item<Metadata.StarDateQuestionBankConfig>();
    #region Singleton
    public static UIPlayRoomTestResults Instance { get; private set; }
    #endregion

    public UIPlayRoomTestResults()
    {
    }

    protected override void OnPreInit()
    {
        Instance = this;
    }

    /// <summary>
    /// Panels and labels are looked up by child path under each sub-dialog, so renaming a child in
    /// the prefab breaks these lookups.
    /// </summary>
    protected override void OnPostInit()
    {
        subdialog_identical = transform.Find("subdialog_identical").gameObject;
        subdialog_playerA = transform.Find("subdialog_playerA").gameObject;
        subdialog_playerB = transform.Find("subdialog_playerB").gameObject;
        subdialog_identical_Label = subdialog_identical.transform.GetComponentNull<UILabel>("identical/Labe");
        SpriteNum = new GameObject[2] { subdialog_identical.GetChildByName("SpriteNum1"), subdialog_identical.GetChildByName("SpriteNum2") };
        subdialog_identical_LabelA = subdialog_playerA.transform.GetComponentNull<UILabel>("playerA/Labe");
        subdialog_identical_LabelB = subdialog_playerB.transform.GetComponentNull<UILabel>("playerB/Labe");     
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// The content is filled before the hide timer starts, so every showing gets the full 2.5
    /// seconds.
    /// </summary>
    protected override void OnShowDialog()
    {
        _RefreshContent();

        StartCoroutine(_CoHide());
    }

    /// <summary>
    /// Hides the bonus dialog together with this one, because the shared-answer branch of
    /// _RefreshContent opens it.
    /// </summary>
    IEnumerator _CoHide()
    {
        yield return new WaitForSeconds(2.5f);
        Show(false);

        if (UIPlayRoomBonus.Instance != null)
        {
            UIPlayRoomBonus.Instance.Hide();
        }
    }
    /// <summary>
    /// 更新
    /// </summary>
    private void _RefreshContent()
    {
        ModeRuleRegistry modeRuleRegistry = ModeRuleRegistry.GetInstance();

        // The cast gives null when the current mode has another handler type; in that case nothing
        // on the dialog changes and the result fields are not reset.
        StarQuestionMode topic = modeRuleRegistry.GetHandler(StarPlayer.Instance().GetGameMode()) as StarQuestionMode;
        if (topic != null)
        {
            UnityEngine.Debug.Log(">>>>>> Question=" + topic.answerCount + ", " + topic.score);
            // Both indices come from the handler, so the bank must have entries for every
            // answerCount and score value the mode can reach.
            Metadata.StarDateQuestionBankConfig.Question question = _starDateQuestionBankConfig.questionBank[topic.answerCount][topic.score];
            string log = ">>>>>> Result=";
            log += topic.selectedIndex + ", ";
            log += "my_option=" + topic.pendingIndex + ", ";
            log += "option=" + topic.comboCount;
            UnityEngine.Debug.Log(log);
            // Here pendingIndex and comboCount each pick one player's answer. The value -2 hides
            // that player's panel instead of indexing answers.
            if (topic.selectedIndex == 0) // 不同
            {
                NGUITools.SetActive(subdialog_identical, false);

                if (topic.pendingIndex != -2)
                {
                    subdialog_identical_LabelA.text = question.answers[topic.pendingIndex];
                    NGUITools.SetActive(subdialog_playerA, true);
                }
                else
                {
                    NGUITools.SetActive(subdialog_playerA, false);
                }

                if (topic.comboCount != -2)
                {
                    subdialog_identical_LabelB.text = question.answers[topic.comboCount];
                    NGUITools.SetActive(subdialog_playerB, true);
                }
                else
                {
                    NGUITools.SetActive(subdialog_playerB, false);
                }
            }
            else if (topic.selectedIndex == 1) // 相同
            {
                // In this branch comboCount is taken as the index of the shared answer.
                subdialog_identical_Label.text = question.answers[topic.comboCount];

                #region spriteNum
                // Stays 0 when the local player has no entry in the player list or no key in
                // answerByQuestion.
                int score = 0;

                // Matches the entry whose roleId is the local player's id, then reads the score
                // through that entry's pid.
                RankPlayer sRoleResult = NoteRegistry.GetInstance().GetPlayers().Find((player) => player.roleId == LocalPlayer.GetInstance().GetId());
                if (sRoleResult != null && topic.answerByQuestion.ContainsKey((int)sRoleResult.pid))
                {
                    score = topic.answerByQuestion[(int)sRoleResult.pid];
                }

                UIHelper.SetDigitSprites(score, SpriteNum, spriteName, UIHelper.AlignMode.AlignRight);
                #endregion

                NGUITools.SetActive(subdialog_identical, true);
                NGUITools.SetActive(subdialog_playerA, false);
                NGUITools.SetActive(subdialog_playerB, false);

                /// 星星奖励
                if (UIPlayRoomBonus.Instance != null)
                {
                    // timeLimit is cast to int and passed to the bonus dialog.
                    UIPlayRoomBonus.Instance.Show((int)topic.timeLimit);
                }
            }

            
            // Resets the fields to the values that select neither branch and hide both player
            // panels, so a later refresh without new results shows no stale answers.
            topic.selectedIndex = -1;
            topic.pendingIndex = -2;
            topic.comboCount = -2;
        }
    }
}
