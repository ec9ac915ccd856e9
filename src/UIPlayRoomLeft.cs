/*
 * Shows the local player's score as a whole number in label_left. Instance is set in Awake,
 * OnEnable refreshes the label, and UpdateSelfScore can be called again whenever the score
 * changes. In spectator rooms the label is left as it is.
 */
using UnityEngine;
using DanceGame;
using Gameplay;
using M = ActivityControllers.UIHelper;

public class UIPlayRoomLeft : MonoBehaviour
{
    // 分数
    private UILabel _labelScore;

    private void _FindGameObjects()
    {
        _labelScore = transform.Find("label_left").gameObject.GetComponent<UILabel>();       
    }

    private void Awake()
    {
        _FindGameObjects();
        Instance = this;
    }

    private void OnEnable()
    {
        NGUITools.SetActive(gameObject, true);
        UpdateSelfScore();
    }

    private void OnDisable()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void UpdateSelfScore()
    {
        if (RoomState.GetInstance().GetRoomKind() == PlayerRole.Spectator)
            return;
        ActorRegistry d = ActorRegistry.GetInstance();
        DanceRole cc = d.Get(LocalPlayer.GetInstance().GetId());
        // The score is cast to int before display, so 12.9 shows as 12. The local player must be
        // in ActorRegistry, because cc is not checked for null.
        M.SetLabelString(_labelScore, ((int)cc.Score).ToString());
    }

    public static UIPlayRoomLeft Instance
    {
        get;
        set;
    }
}
