using UnityEngine;

/// <summary>
/// The common part of the activity detail dialog: description, award list and claim button,
/// looked up once from the dialog.
/// </summary>
public class ActivityDetailView
{
	const string Common = "ctrlgroup_activityDetailCommon/";
	const string Reward = Common + "ctrlgroup_activityReward/";

	public GameObject m_objLabelRoot;
	public UILabel m_labelDetail;
	public GameObject m_objListRoot;
	public UIListView m_listAwards;
	public GameObject m_buttonGetAward;
	public GameObject m_btnGetAward;
	public GameObject m_objFinished;

	public void Init(MBDlgBase dlg)
	{
		m_objLabelRoot = dlg.GetDlgItem(Common + "ctrlgroup_activityDesc");
		m_labelDetail = dlg.GetDlgItem<UILabel>(Common + "ctrlgroup_activityDesc/Label_detail");
		m_objListRoot = dlg.GetDlgItem(Common + "ctrlgroup_activityReward");
		m_listAwards = dlg.GetDlgItem<UIListView>(Reward + "list_award");
		m_buttonGetAward = dlg.GetDlgItem(Reward + "ctrlgroup_getreward/Button_getAward");
		m_btnGetAward = dlg.GetDlgItem(Reward + "ctrlgroup_getreward/Button_goto");
		m_objFinished = dlg.GetDlgItem(Reward + "ctrlgroup_getreward/Sprite_finished");
	}
}
