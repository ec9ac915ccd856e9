/*
 * Renders one task row and forwards its checkbox events to the list's handler. Awake looks up the
 * widgets and hooks the events. Each update fills name, status and type from the task's template
 * and a shared string config. The status and type entries are indexed by task status and show
 * style.
 */
using UnityEngine;
using Metadata;
using DanceGame;
using ListItems;

public class UITaskItem : UIListItemBase
{

    
	/// <summary>
	/// The UICheckbox
	/// 
	/// Label_taskName		::: Label
	/// Label_taskStatus    ::: Label
	/// Label_taskType      ::: Label
	/// </summary>

	private UICheckbox Checkbox_taskName;
	private UILabel Label_taskName;
	private UILabel Label_taskStatus;
	private UILabel Label_taskType;

	private TaskStringConfig _TaskStringConfig;

    void Awake()
    {
		_InitUIComponent ();
		_RegisterEvent ();
        _TaskStringConfig = Config.Item<TaskStringConfig>();
    }

	/// <summary>
	/// OnSelected is called directly, so it needs to be assigned whenever the handler is a
	/// TaskItemCallbacks.
	/// </summary>
	void OnSelect(GameObject go, bool ischecked)
    {
		if (Proxy != null && Proxy.GetHandler() is TaskItemCallbacks)
        {
			(Proxy.GetHandler() as TaskItemCallbacks).OnSelected(Proxy, ischecked);
        }
    }

	void OnClick(GameObject go)
	{
		if (Proxy != null && Proxy.GetHandler() is TaskItemCallbacks)
		{
			(Proxy.GetHandler() as TaskItemCallbacks).OnClicked(Proxy, true);
		}
	}
    

    /// <summary>
    /// 返回界面组件
    /// </summary>
    private void _InitUIComponent()
    {
		Transform trans = transform.Find ("Checkbox_taskName");
		if (trans != null) {
			Checkbox_taskName = trans.GetComponent<UICheckbox>();
		}

		// Labels are looked up under the checkbox's transform, so they must be its children.
		trans = Checkbox_taskName.transform.Find ("Label_taskName");
		if (trans != null) {
			Label_taskName = trans.GetComponent<UILabel>();
		}

		trans = Checkbox_taskName.transform.Find ("Label_taskStatus");
		if (trans != null) {
			Label_taskStatus = trans.GetComponent<UILabel>();
		}

		trans = Checkbox_taskName.transform.Find ("Label_taskType");
		if (trans != null) {
			Label_taskType = trans.GetComponent<UILabel>();
		}
    }

	/// <summary>
	/// 注册按钮消息
	/// </summary>
    private void _RegisterEvent()
    {
		// Assigning with = replaces any listener already set on this object instead of adding to
		// it.
		UIEventListener.Get(Checkbox_taskName.gameObject).onChecked = OnSelect;
		UIEventListener.Get(Checkbox_taskName.gameObject).onClick = OnClick;
    }

    protected override void OnUpdateItem(ListItemData data)
    {
        var _detailData = data as TaskItemData;
		// Rows without a template keep whatever they last showed.
		if (_detailData != null && _detailData.Template != null)
        {
            Checkbox_taskName.isChecked = _detailData.IsChecked;
            Label_taskName.text = _detailData.Template.name;
            // Status and show style are cast to int and used as indices. For example, status 2
            // reads task_status_string[2] and status_effect_color[2], so each array needs an entry
            // for every value.
            Label_taskStatus.text = _TaskStringConfig.task_status_string[(int)_detailData.Task.GetStatus()];
            Label_taskStatus.color = _TaskStringConfig.status_effect_color[(int)_detailData.Task.GetStatus()].ToColor4();
            Label_taskType.text = "[" + _TaskStringConfig.task_type_string[(int)_detailData.Template.showStyle] + "]";
            Label_taskType.color = _TaskStringConfig.type_effect_color[(int)_detailData.Template.showStyle].ToColor4();
        }
    }
	
}
