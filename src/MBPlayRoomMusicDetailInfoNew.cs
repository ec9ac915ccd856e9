/*
 * Shows the selected track's name, singer, BPM and difficulty stars, revealing them one after
 * another once the object is enabled. Awake caches the child objects by path. Each OnEnable hides
 * the three labels, fills them and the stars from the catalog entry for the room's selected scene
 * index, and records a start time. Update then turns on one background piece and label per
 * threshold from that time, and stops checking once the last threshold has passed.
 */
using Metadata;
using UnityEngine;
using ActivityControllers;
using Gameplay;

internal class MBPlayRoomMusicDetailInfoNew : MonoBehaviour
{
    /// <summary>
    /// Upper bound on shown difficulty; it sizes the star array and the star loop in
    /// _InitMusicInfo.
    /// </summary>
    const int DIFFICULTY_STAR_MAX_NUM = 6;

    const float _labelSongShowTime = 0.5f;
    const float _labelSingerShowTime = 0.75f;
    const float _labelBPMShowTime = 1.0f;
    const float _starShowTime = 1.25f;

    UILabel _labelSong;
    UILabel _labelSinger;
    UILabel _labelBPM;
    GameObject _panelBack;
    GameObject _star;

    GameObject[] _difficultyStars = new GameObject[DIFFICULTY_STAR_MAX_NUM];
    /// <summary>
    /// Background pieces in reveal order: index 0 goes with the song label, 1 with the singer, 2
    /// with BPM, and 3 appears alone at the star time.
    /// </summary>
    GameObject[] _panelBacks = new GameObject[4];

    float _startTime;

    /// <summary>
    /// Set once the final reveal step has run, so Update becomes a no-op until the next OnEnable
    /// resets it.
    /// </summary>
    bool _isHaveShow = false;

    private void _FindGameObjects()
    {
        GameObject go = transform.Find("label_songName").gameObject;
        if (null == go) 
        {
            Debug.Log("go is null!");
        }

        _labelSong = transform.Find("label_songName").gameObject.GetComponent<UILabel>();
        _labelSinger = transform.Find("label_singerName").gameObject.GetComponent<UILabel>();
		_labelBPM = transform.Find("label_BPMNum").gameObject.GetComponent<UILabel>();
        _panelBack = transform.Find("P_gequxianshi_new").gameObject;
        _star = transform.Find("P_gequxianshi_new/star").gameObject;

        for (int i = 0; i < 4; i++)
        {
            // Child names are numbered from 1, so "zu1" to "zu4" fill indexes 0 to 3.
            _panelBacks[i] = transform.Find("P_gequxianshi_new/gequxianshi_new_zu" + (i + 1)).gameObject;
        }

        for (int i = 0; i < DIFFICULTY_STAR_MAX_NUM; i++)
        {
            _difficultyStars[i] = transform.Find("P_gequxianshi_new/star/gequxianshi_new_star_obj" + (i + 1)).gameObject;
        }
    }

    private void Awake()
    {
        _FindGameObjects();
    }

    private void OnEnable()
    {
        NGUITools.SetActive(_panelBack, true);
        NGUITools.SetActive(_star.gameObject, true);

        // Resetting here makes the staged reveal replay every time the object is re-enabled.
        _isHaveShow = false;
        NGUITools.SetActive(_labelBPM.gameObject, false);
        NGUITools.SetActive(_labelSinger.gameObject, false);
        NGUITools.SetActive(_labelSong.gameObject, false);
        _InitMusicInfo();
        // Taken after the labels are filled, so the reveal delays count from the moment the
        // content is ready.
        _startTime = Time.time;
    }

    private void Update()
    {
        if (_isHaveShow)
        {
            return;
        }

        // Every reached step runs in each frame, so a single frame that jumps past several
        // thresholds still shows all earlier backs and labels. For example, a first frame at
        // 1.3 s shows all four backs and the three labels.
        if (Time.time - _startTime >= _starShowTime)
        {
            // The star group is already active from OnEnable; this step only adds the last
            // background piece and ends the sequence.
            NGUITools.SetActive(_panelBacks[3].gameObject, true);
            _isHaveShow = true;
        }
        if (Time.time - _startTime >= _labelBPMShowTime)
        {
            NGUITools.SetActive(_panelBacks[2].gameObject, true);
            NGUITools.SetActive(_labelBPM.gameObject, true);
        }
        if (Time.time - _startTime >= _labelSingerShowTime)
        {
            NGUITools.SetActive(_panelBacks[1].gameObject, true);
            NGUITools.SetActive(_labelSinger.gameObject, true);
        }
        if (Time.time - _startTime >= _labelSongShowTime)
        {
            NGUITools.SetActive(_panelBacks[0].gameObject, true);
            NGUITools.SetActive(_labelSong.gameObject, true);
        }
    }

    /// <summary>
    /// Stars from the left are switched on up to DiffLevel. For example, level 3 shows stars 0 to 2
    /// and hides 3 to 5. A level of 0 or below hides all six, and one above 6 shows all six.
    /// </summary>
    void _InitMusicInfo()
    {
        MusicInfo config = MusicCatalog.Instance().FindTrack(RoomState.GetInstance().GetSelectedSceneIndex());
        UIHelper.SetLabelString(_labelSong, config.SongName);
        UIHelper.SetLabelString(_labelSinger, config.singer_name);
        UIHelper.SetLabelString(_labelBPM, config.bpm.ToString());
        int level = config.DiffLevel;

        for (int i = 0; i < DIFFICULTY_STAR_MAX_NUM; i++)
        {
            if (i <= level - 1)
            {
                NGUITools.SetActive(_difficultyStars[i], true);
            }
            else
            {
                NGUITools.SetActive(_difficultyStars[i], false);
            }
        }
    }
}
