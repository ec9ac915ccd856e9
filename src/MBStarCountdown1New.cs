/*
 * Shows a four-step countdown image and a "current/total" round label during play. OnEnable resets
 * the count and shows the highest image. From then on, Update compares the current beat with a
 * reference beat, and each time the gap passes another 96-unit step it shows the next lower image.
 * After the last image it deactivates the whole object. The reference is the player's CoolCharges
 * value in CountFromFirst mode or the note processor's ProgressValue in CountFromEnd mode. Round
 * counts come from the note processor's section list and chain count.
 */
using Metadata;
using Activities;
using ActivityControllers;
using DanceGame;
using ListItems;

using UnityEngine;

internal class MBStarCountdown1New : MonoBehaviour
{
	private const int COUNTDOWN_NUM_LENGTH = 4;
	private int _countNum;
	/// <summary>
	/// Index 0 to 3 holds images "countdown1_1" to "countdown1_4"; index c is shown for count c +
	/// 1.
	/// </summary>
	private GameObject[] _countdownNums = new GameObject[COUNTDOWN_NUM_LENGTH];

    public static MBStarCountdown1New Instance { get; private set; }
    private StarNumericalValueConfig _starNumbericalValueConfig;
    private UILabel _labelRound;
    private int _maxRound;

    private CountdownKind _CountDownType1;
    public CountdownKind CountDownType
    {
        get { return _CountDownType1; }
        set { _CountDownType1 = value; }
    }

    private void _FindGameObjects()
	{
		for (int i = 0; i < COUNTDOWN_NUM_LENGTH; i++)
		{
			_countdownNums[i] = transform.Find("panel_countdownNote/countdown1_" + (i + 1)).gameObject;
		}
        _labelRound = transform.Find("Label_part").gameObject.GetComponent<UILabel>();
	}

	private void Awake()
	{
		_FindGameObjects();
        _starNumbericalValueConfig = Metadata.Config.Item<Metadata.StarNumericalValueConfig>();
        // Default mode; other code can switch it through CountDownType.
        CountDownType = CountdownKind.CountFromEnd;
        Instance = this;
	}

	private void OnEnable()
	{
		NGUITools.SetActive(gameObject,true);
		// _UpdateCountdownNum(4) shows the last image and leaves _countNum at 3, so the first step
		// in Update comes one 96-unit gap later.
		_countNum = COUNTDOWN_NUM_LENGTH;
		_UpdateCountdownNum(_countNum);
	}

	private void OnDisable()
	{
		NGUITools.SetActive(gameObject,false);
	}

	private void Update()
	{
        switch (CountDownType)
        {
            case CountdownKind.CountFromFirst:
                // A value of -1 means there is no reference beat, so the countdown holds still.
                if (StarPlayer.Instance().CoolCharges() != -1)
                {
                    // Here the steps are offset by missPunishPhase. For example, with a phase of 6
                    // and _countNum 3, the next image appears once the gap exceeds (6 − 3) × 96 =
                    // 288.
                    if (MusicPlayback.GetCurrent().GetCurrentBeat() - StarPlayer.Instance().CoolCharges() >
                        (_starNumbericalValueConfig.missPunishPhase - _countNum) * 96)
                    {
                        _UpdateCountdownNum(_countNum);
                    }
                }
                break;
            case CountdownKind.CountFromEnd:
                NoteProcessor processor = NoteProcessor.GetInstance();
                if (processor == null)
                {
                    return;
                }
                // Trace: the gap must exceed 96 to show image 3, 192 for image 2 and 288 for image
                // 1. At 384, with _countNum 0, the object is deactivated and the loop hides every
                // image.
                if (MusicPlayback.GetCurrent().GetCurrentBeat() - processor.ProgressValue() >
                    (4 - _countNum) * 96)
                {
                    _UpdateCountdownNum(_countNum);
                }
                break;
            default:
                break;
        }
	}
    private void OnDestroy()
    {
        Instance = null;
    }

	private void _UpdateCountdownNum(int num)
	{   
		// Only true on the call after image 1 has been shown. Deactivating the object also stops
		// Update from calling again.
		if (_countNum < 1)
		{
			ExtendedGameObject.SetActiveDeeply(gameObject,false);
		}
		for (int c = 0; c < COUNTDOWN_NUM_LENGTH; c++)
		{
			if (c == num - 1)
			{
				ExtendedGameObject.SetActiveDeeply(_countdownNums[c],true);
			}
			else
			{
				ExtendedGameObject.SetActiveDeeply(_countdownNums[c],false);
			}
		}

		// Counts down after each display, so _countNum always names the next image to show.
		--_countNum;
	}

    private void _updateCurRound(int curRound)
    {
        // Clamps the shown round so that chains past the last section never read as, say, "5/4".
        if (curRound > _maxRound)
        {
            curRound = _maxRound;
        }
        string round = string.Format("{0}/{1}", curRound, _maxRound);
        UIHelper.SetLabelString(_labelRound, round);
    }
    /// <summary>
    /// The total is the number of sections. Without a processor, _maxRound keeps its previous value
    /// (0 at first).
    /// </summary>
    public void InitMaxRound()
    {
        NoteProcessor processor = NoteProcessor.GetInstance();
        if (processor != null)
        {
            NoteProcessor.MarkPair[] phases = processor.Sections();
            _maxRound = phases.Length;
        }
        _updateCurRound(1);
    }
    public void UpdateCurRound()
    {
        NoteProcessor processor = NoteProcessor.GetInstance();
        if (processor != null)
        {
            // ChainCount is zero-based here, so 0 completed chains displays as round 1.
            _updateCurRound(processor.ChainCount() + 1);
        }
    }
}
