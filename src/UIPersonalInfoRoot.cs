/*
 * Owns the personal-info dialogs and passes calls between PersonalInfoController and them.
 * OnPreInit fetches the controller and creates the dialogs; OnPostInit publishes the static
 * Instance and registers with the controller, and OnRelease and OnDestroy unregister it. Show
 * stores the viewed player's state and opens the self or the other dialog, depending on whether
 * the role id is the local player's. Photo and position replies are later checked against that
 * stored state. The static ExternalCall methods do nothing while no instance is live.
 */
using System;
using DanceGame;
using ActivityControllers;
using ListItems;
using Gameplay;
using LANRAREL;
using UnityEngine;

public class UIPersonalInfoRoot : MBRootBase
{
	public UIPersonalInfoRoot()
	{
	}

	public static UIPersonalInfoRoot Instance { get; private set; }

	public bool SelfInfoVisible
	{
		get
		{
			return this._dlgSelf.IsShow();
		}
	}

	public bool OtherInfoVisible
	{
		get
		{
			return this._dlgOther.IsShow();
		}
	}

	/// <summary>
	/// Clears the controller's reference so it is not left pointing at this destroyed root.
	/// </summary>
	private void OnDestroy()
	{
		if (this._controller != null)
		{
			this._controller.SetPersonalInfoRoot(null);
		}
	}

	/// <summary>
	/// The controller is fetched here because OnPostInit, OnDestroy and OnRelease all use it. Each
	/// dialog is created by its prefab name and its component taken from the result.
	/// </summary>
	protected override void OnPreInit()
	{
		this._controller = UIControllerManager.GetUIController<PersonalInfoController>("UIPersonalInfoController");
		this._dlgSelf = this.CreateDialog<UIPersonalInfoSelf>("dialog_personalInfo").GetComponent<UIPersonalInfoSelf>();
		this._dlgOther = this.CreateDialog<UIPersonalInfoOther>(UIPersonalInfoOther.DialogName).GetComponent<UIPersonalInfoOther>();
		this._montifyDlg = this.CreateDialog<UIPersonalInfoMontify>("dialog_inputInfo").GetComponent<UIPersonalInfoMontify>();
		this._uploadDlg = this.CreateDialog<UISelectUploadMethod>("dialog_selectUploadMethod").GetComponent<UISelectUploadMethod>();
		this._dlgViewerSelf = this.CreateDialog<UIImageViewerSelf>("dialog_checkMyHDHeadImage").GetComponent<UIImageViewerSelf>();
		this._dlgViewerOther = this.CreateDialog<UIImageViewerOther>("dialog_checkOthersHDHeadImage").GetComponent<UIImageViewerOther>();
		this._dlgModifyName = this.CreateDialog<UIModifyName>("dialog_editName").GetComponent<UIModifyName>();
		this._dlgFormerName = this.CreateDialog<UIFormerName>("dialog_usedNames").GetComponent<UIFormerName>();
	}

	protected override void OnPostInit()
	{
		UIPersonalInfoRoot.Instance = this;
		this._controller.SetPersonalInfoRoot(this);
	}

	/// <summary>
	/// Adds the panel component only when it is absent, so repeated calls leave a single one.
	/// </summary>
	public void SetBabyInfoParam()
	{
		MBBabyInfoParamBabyAllInfoPanel mbbabyInfoParamBabyAllInfoPanel = base.gameObject.GetComponent<MBBabyInfoParamBabyAllInfoPanel>();
		if (mbbabyInfoParamBabyAllInfoPanel == null)
		{
			base.gameObject.AddComponent<MBBabyInfoParamBabyAllInfoPanel>();
		}
	}

	/// <summary>
	/// Photos for any role other than the one last passed to Show are ignored. Small photos go to
	/// the matching head image. Large ones open a viewer: the self viewer falls back to a default
	/// chosen by CurrentGender (0 gives boyPhotoTexture), and the other viewer opens only for a
	/// non-null texture.
	/// </summary>
	public void OnGetPhoto(long roleID, bool issamll, Texture2D texture)
	{
		if (this.state.RoleId == roleID)
		{
			if (issamll)
			{
				if (roleID == LocalPlayer.GetInstance().GetId())
				{
					this._dlgSelf.SetHeadImage(texture);
				}
				else
				{
					this._dlgOther.SetHeadImage(texture);
				}
			}
			else if (roleID == LocalPlayer.GetInstance().GetId())
			{
				this._dlgViewerSelf.ShowDialog(texture ?? ((LocalPlayer.GetInstance().CurrentGender() != 0) ? PhotoCache.Instance.girlTexture : PhotoCache.Instance.boyPhotoTexture));
			}
			else if (texture != null)
			{
				this._dlgViewerOther.ShowDialog(texture);
			}
		}
	}

	protected override void OnRelease()
	{
		UIPersonalInfoRoot.Instance = null;
		this._controller.SetPersonalInfoRoot(null);
	}

	/// <summary>
	/// state is stored first so OnGetPhoto and SetPlayerPosition can match the replies that SetInfo
	/// triggers. Zone dialogs at index 1 and at MaxZoneIndex are closed before the matching dialog
	/// is shown.
	/// </summary>
	public void Show(SocialPlayerState state)
	{
		this.state = state;
		DialogManager.Instance().CloseZoneDialogs(1);
		DialogManager.Instance().CloseZoneDialogs(DialogManager.Instance().MaxZoneIndex);
		if (state.RoleId == LocalPlayer.GetInstance().GetId())
		{
			this._dlgSelf.Show(true);
			this._dlgSelf.SetInfo(state);
		}
		else
		{
			this._dlgOther.Show(true);
			this._dlgOther.SetInfo(state);
		}
	}

	public void RefreshBabyBriefInfo(bool IsSelf)
	{
		// The controller writes the names into the _babyNames field through out. The returned bool
		// decides whether the chosen dialog shows the names or its empty state.
		bool hasBaby = this._controller.TryGetBabyInfo(IsSelf, out this._babyNames);
		if (IsSelf)
		{
			this._dlgSelf.RefreshBabyState(hasBaby, this._babyNames);
		}
		else
		{
			this._dlgOther.RefreshBabyState(hasBaby, this._babyNames);
		}
	}

	public void Hide()
	{
		this._dlgSelf.Show(false);
		this._dlgOther.Show(false);
	}

	public void Montify(string title, int selected, string[] items, Action<int, string> callback)
	{
		this._montifyDlg.UpdateUI(title, selected, items, callback);
		this._montifyDlg.DoModal();
	}

	public void UpdateSelfInfoUIRingButton()
	{
		if (null != this._dlgSelf)
		{
			this._dlgSelf.RingStateRefresh();
		}
	}

	public static void ExternalCallToUpdateRing(int ringLevel)
	{
		// Returns silently when no root is live, so outside callers need no check of their own.
		if (null == UIPersonalInfoRoot.Instance)
		{
			return;
		}
		UIPersonalInfoRoot.Instance._dlgSelf.OnRingLevelChanged(ringLevel);
	}

	public static void ExternalCallToKeepLevel()
	{
		if (null == UIPersonalInfoRoot.Instance)
		{
			return;
		}
		UIPersonalInfoRoot.Instance._dlgSelf.ExternalCall2KeepRingLevel();
	}

	public void TakePhoto()
	{
		this._uploadDlg.ShowDialog(delegate(PhotoSource? mode)
		{
			// A null mode means no upload method was chosen, and nothing happens.
			if (mode != null)
			{
				this._dlgSelf.TakePhoto(mode.Value);
			}
		});
	}

	public void OnGetLoverName()
	{
		if (this._dlgOther != null)
		{
			this._dlgOther.OnLoverChanged();
		}
	}

	public void OnLoverChanged()
	{
		if (this._dlgSelf != null)
		{
			this._dlgSelf.OnLoverChanged();
		}
	}

	public void OnUpdateFormerNameList()
	{
		if (this._dlgFormerName != null)
		{
			this._dlgFormerName.UpdateFormerNameList();
		}
	}

	public void OnOpenModifyNameDlg(string curName, Action<string> callback)
	{
		if (this._dlgModifyName != null)
		{
			this._dlgModifyName.UpdateUI(curName, callback);
			this._dlgModifyName.DoModal();
		}
	}

	public void OnModifyNameNotify(string newName)
	{
		// A null or empty name is ignored; otherwise the edit dialog closes and the self dialog
		// shows the new name.
		if (!ExtendedString.IsNullOrEmpty(newName))
		{
			if (this._dlgModifyName != null)
			{
				this._dlgModifyName.Show(false);
			}
			if (this._dlgSelf != null)
			{
				this._dlgSelf.UpdateNameStr(newName);
			}
		}
	}

	public void OnOpenFormerNameDlg()
	{
		if (this._dlgFormerName != null)
		{
			this._dlgFormerName.DoModal();
		}
	}

	public void OnUpdateFormerNameButton(bool isActive)
	{
		if (this._dlgSelf != null)
		{
			this._dlgSelf.UpdateFormerNameButton(isActive);
		}
	}

	public void SetPlayerPosition(GetPlayerPosition_Re msg)
	{
		// Replies for a role other than the stored state are dropped, so a late reply does not
		// overwrite the status of another player.
		if (this._dlgOther != null && this.state.RoleId == msg.dstroleid)
		{
			this._dlgOther.SetPlayerPosition(msg);
		}
	}

	public void SetSelfHeadImage(Texture image)
	{
		if (this._dlgSelf != null)
		{
			this._dlgSelf.SetHeadImage(image);
		}
	}

	public void ClickButtonLover()
	{
		if (this._dlgSelf != null)
		{
			this._dlgSelf.onButtonLoverClick(null);
		}
	}

	private string _babyNames;

	private PersonalInfoController _controller;

	private SocialPlayerState state;

	private UIPersonalInfoSelf _dlgSelf;

	private UIPersonalInfoOther _dlgOther;

	private UIPersonalInfoMontify _montifyDlg;

	private UISelectUploadMethod _uploadDlg;

	private UIImageViewerSelf _dlgViewerSelf;

	private UIImageViewerOther _dlgViewerOther;

	private UIModifyName _dlgModifyName;

	private UIFormerName _dlgFormerName;
}
