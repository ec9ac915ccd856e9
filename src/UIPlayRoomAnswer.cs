/*
 * Shows a timed multiple-choice question during play and reports the player's pick to the server.
 * OnShowDialog uses the current music playback to set how long the question stays up, and fills
 * the question and up to three shuffled answers through _RefreshContent. It then starts _CoHide,
 * which waits that long, sends the option behind the first checked row (or -2 when none is
 * checked) and closes the dialog. _answerIndexs links each on-screen row to a server option index,
 * and ShowResult uses it in reverse to check the row for a given option. The static Instance is
 * set in OnPreInit and cleared in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using LANRAREL;
using LANRAREL.Common;
using DanceGame;
using Activities;
using Gameplay;
using App.Layout;

public class UIPlayRoomAnswer : MBDlgBase
{
    private const int QUESTION_SHOW_BEATS = 7;
    private const int ANSWERS_ITEM_NUM = 3;

    private Animation[] animations;
    private UILabel label_question;
    private UILabel[] selectedAnswers;
    private GameObject[] selectedMarks;

    private float _duration;
    /// <summary>
    /// Stays -1 until _RefreshContent loads a question. _CoHide only reads checkboxes when this is
    /// above -1, but it still sends a response, so with no question the packet carries id -1 and
    /// option -2.
    /// </summary>
    private int _questionId = -1;
    /// <summary>
    /// Row i on screen shows the answer whose option index is _answerIndexs[i]. _Shuffle rebuilds
    /// it on every refresh that finds a question.
    /// </summary>
    private List<int> _answerIndexs = new List<int>();

    private Metadata.StarDateQuestionBankConfig _starDateQuestionBankConfig = Metadata.Config.Item<Metadata.StarDateQuestionBankConfig>();

    public UIPlayRoomAnswer()
    {
    }

    protected override void OnPreInit()
    {
        Instance = this;
    }

    protected override void OnPostInit()
    {
        // Slot 0 is the whole panel and slots 1 to 3 are the answer rows, hence 1 +
        // ANSWERS_ITEM_NUM.
        animations = new Animation[(1 + ANSWERS_ITEM_NUM)]{
            transform.Find("P_levelRequirement").animation,
            transform.Find("P_levelRequirement/gequxianshi_new_zu2/gequxianshi_new_01").animation,
            transform.Find("P_levelRequirement/gequxianshi_new_zu3/gequxianshi_new_01").animation,
            transform.Find("P_levelRequirement/gequxianshi_new_zu4/gequxianshi_new_01").animation,
        };
        label_question = GetDlgItem<UILabel>("P_levelRequirement/gequxianshi_new_zu1/gequxianshi_new_01_obj/label_question");
        selectedMarks = new GameObject[ANSWERS_ITEM_NUM] {
            transform.Find("P_levelRequirement/gequxianshi_new_zu2/gequxianshi_new_02_obj").gameObject,
            transform.Find("P_levelRequirement/gequxianshi_new_zu3/gequxianshi_new_02_obj").gameObject,
            transform.Find("P_levelRequirement/gequxianshi_new_zu4/gequxianshi_new_02_obj").gameObject,
        };
        selectedAnswers = new UILabel[ANSWERS_ITEM_NUM] {
            null,
            null,
            null,
        };

        // Each answer label is the child named Label under its row's mark object, so
        // selectedAnswers[i] and selectedMarks[i] always belong to the same row.
        for (int i = 0; i < selectedMarks.Length; ++i)
        {
            selectedAnswers[i] = selectedMarks[i].transform.GetChildComponent<UILabel>("Label");
        }
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    protected override void OnShowDialog()
    {
        MusicPlayback playback = MusicPlayback.GetCurrent();
        // The question stays up for 672 ticks at the current song's tempo, and _CoHide waits
        // exactly this long.
        _duration = playback.GetSecondsForTicks(672);

        // All four groups are switched on each time the dialog shows: the question group zu1 and
        // the three answer groups.
        NGUITools.SetActive(transform.Find("P_levelRequirement/gequxianshi_new_zu1").gameObject, true);
        NGUITools.SetActive(transform.Find("P_levelRequirement/gequxianshi_new_zu2").gameObject, true);
        NGUITools.SetActive(transform.Find("P_levelRequirement/gequxianshi_new_zu3").gameObject, true);
        NGUITools.SetActive(transform.Find("P_levelRequirement/gequxianshi_new_zu4").gameObject, true);
        _RefreshContent();

        // Started after _RefreshContent so the response uses the question id and shuffled indexes
        // just filled in.
        StartCoroutine(_CoHide());
    }

    private IEnumerator _CoHide()
    {
        yield return new WaitForSeconds(_duration);
        bool selected = false;
        if (_questionId > -1)
        {
            // Min keeps the loop inside both lists when fewer than three options exist. The first
            // checked row wins and the loop stops.
            for (int i = 0; i < Mathf.Min(_answerIndexs.Count, selectedAnswers.Length); ++i)
            {
                if (selectedMarks[i].GetComponent<UICheckbox>().isChecked) 
                {
                    selected = true;
                    Debug.Log("Question=" + _questionId + " Answer=" + _answerIndexs[i]);
                    ProtocolSender.SendCommand(new ModeQuestionPlayerResponse() {
                        id = _questionId,
                        option = _answerIndexs[i]
                    });
                    break;
                }
            }
        }

        // A response is sent even when no row is checked or no question was loaded, using option
        // -2.
        if (!selected)
        {
            Debug.Log("Question=" + _questionId + " Answer=-2");
            ProtocolSender.SendCommand(new ModeQuestionPlayerResponse() {
                id = _questionId,
                option = -2
            });
        }

        Show(false);
    }

    private void _RefreshContent()
    {
        ModeRuleRegistry registry = ModeRuleRegistry.GetInstance();
        // Does nothing unless the handler for the current game mode is a StarQuestionMode.
        StarQuestionMode block = registry.GetHandler(RoomState.GetInstance().GetGameMode()) as StarQuestionMode;
        if (block != null)
        {
            // The chain count serves as a 1-based question number, so a count of 3 picks
            // questionList[2]. A count of zero leaves the previous content on screen.
            int _beat = NoteProcessor.GetInstance().ChainCount();
            if (_beat > 0)
            {
                // Chooses between two wordings of the question: index 0 when the local player's id
                // equals lastQuestionId, otherwise index 1.
                bool isMan = LocalPlayer.GetInstance().GetId() == block.lastQuestionId;
                var question = block.questionList [_beat - 1];
                _questionId = question.id;
                DebugLog.LogFormat("_questionId = {0}", new object[] { _questionId });
                block.score = _questionId;
                // The text comes from the config bank, indexed first by the mode's answerCount and
                // then by the question id.
                Metadata.StarDateQuestionBankConfig.Question q = _starDateQuestionBankConfig.questionBank [block.answerCount] [_questionId];
                label_question.text = q.question [isMan ? 0 : 1];
                _answerIndexs = _Shuffle(question.options);
                for (int i = 0; i < Mathf.Min(_answerIndexs.Count, selectedAnswers.Length); ++i)
                {
                    selectedAnswers [i].text = q.answers [_answerIndexs [i]];
                    selectedMarks [i].GetComponent<UICheckbox>().Reset();
                }
            }
        }
    }

    private List<int> _Shuffle(IntVector answers)
    {
        var exIndexs = new List<int>();

        // Seeded from the local player id plus the tick count, cast to int, so the order differs
        // between players and between calls.
        var random = new System.Random((int)(LocalPlayer.GetInstance().GetId() + Environment.TickCount));
        // The value inserted at index 0 is the first one placed into exIndexs.
        answers.Insert(0, -923);
        foreach (int it in answers)
        {
            // Random.Next(n) returns a value below n (0 when the list is empty), so every later
            // insert lands before the first value placed, which therefore stays last.
            var index = random.Next(exIndexs.Count);
            exIndexs.Insert(index, it);
        }

        // Drops the value inserted at index 0 of answers, which always ends up last. With options
        // [4,7,9], the list grows to four entries and three are returned in random order.
        exIndexs.RemoveAt(exIndexs.Count - 1);

        return exIndexs;
    }

    public void ShowResult(int option)
    {
        // option must be one of the shuffled indexes; otherwise IndexOf returns -1 and the array
        // access throws. Checking the row also makes _CoHide send this option if it has not fired
        // yet.
        selectedMarks[_answerIndexs.IndexOf(option)].GetComponent<UICheckbox>().isChecked = true;
    }

    public static UIPlayRoomAnswer Instance
    {
        get;
        private set;
    }
}
