/*
 * Item-use count dialog with no logic of its own. The add, minus and confirm buttons and input
 * changes are forwarded to public delegates that the caller assigns, and each is skipped while its
 * delegate is null. RefreshCount writes the count back into the input field.
 */
using UnityEngine;
using System;
using Metadata;

public class UIDlgItemUse : MBDlgBase
{
	private UIInput _inputCount;
	
	public Action onClickAdd;
	public Action onClickDec;
	public Action onClickConfirm;
	public Action<UIInput> onInput;
	
	protected override void OnPostInit()
	{
		_inputCount = GetDlgItem<UIInput>("Input");
		
		GetEventHandler("Button_add").onClick = delegate(GameObject go)
		{
			if (onClickAdd != null)
			{
				onClickAdd();
			}
		};
		
		GetEventHandler("Button_minus").onClick = delegate(GameObject go)
		{
			if (onClickDec != null)
			{
				onClickDec();
			}
		};
		
		GetEventHandler("Button_confirm").onClick = delegate(GameObject go)
		{
			if (onClickConfirm != null)
			{
				onClickConfirm();
			}
		};
		
		GetEventHandler("Input").onInputChanged = delegate(GameObject go, UIInput input)
		{
			if (onInput != null)
			{
				onInput(input);
			}
		};

        ClickModalPanelToClose = true;
	}
	
	/// <summary>
	/// Replaces whatever the user typed with the count, so 3 becomes "3".
	/// </summary>
	public void RefreshCount(int count)
	{
		_inputCount.text = count.ToString();
	}
}
