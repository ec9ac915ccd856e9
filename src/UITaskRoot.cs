/*
 * Shows the task dialog: a list of task names and, for the selected task, its description, goal,
 * progress, reward text, award items and one action button whose effect depends on the task's
 * status. A TaskController supplies the tasks. It is bound to this root after the first refresh
 * and unbound on release or destroy. UpdateTasks rebuilds the name list and OnTaskChanged redraws
 * the details of one task. Every change of selection goes through the CurrentItem setter, which
 * redraws the detail panel. The action button sends delete, accept or reward requests and fires
 * player-guide events built from the task id.
 */
using System.Collections.Generic;
using UnityEngine;
using Metadata;
using DanceGame;
using ListItems;
using Gameplay;

public class UITaskRoot : MBRootBase
{
    public const string DialogName = "dialog_task";

    /// <summary>
    /// Supplies the confirmation text for deletion and the button captions, which are indexed by
    /// status value.
    /// </summary>
    Metadata.TaskStringConfig _TaskStringConfig;

    ListItems.TaskController _controller;

    MBDlgBase _dlgTask;


    UIListView list_taskName;
    UIListView list_item;

    UIImageButton Button_function;
    UILabel Label_function;

    UILabel Label_description;
    UILabel Label_goal;

    UILabel Label_progressNumber;
    UILabel Label_reward;
    /// <summary>
    /// Backing field of CurrentItem; assign through the property when the detail panel must also be
    /// redrawn.
    /// </summary>
    DanceGame.ListItemProxy _currentItem;

    /// <summary>
    /// Unbinds here as OnRelease does, so destroying the object without a release still detaches it
    /// from the controller.
    /// </summary>
    private void OnDestroy()
    {
        _controller.BindTaskRoot(null);
    }

    #region 实现MBRootBase

    protected override void OnPreInit()
    {
        // The config and controller are fetched and the dialog created here, before OnPostInit
        // looks up the dialog's child widgets.
        _TaskStringConfig = Config.Item<TaskStringConfig>();
        _controller = UIControllerManager.GetUIController<ListItems.TaskController>("UITaskController");
        _CreateUIDialog();
    }

    protected override void OnPostInit()
    {
        _InitUIComponent();
        _RegisterEvent();

        // Runs before Instance is set and before binding, and returns early unless the dialog is
        // already showing.
        UpdateTasks(0);

        Instance = this;

        _controller.BindTaskRoot(this);

    }

    protected override void OnRelease()
    {
        Instance = null;
        _controller.BindTaskRoot(null);
    }


    #endregion

    /// <summary>
    /// Rebuilds the task-name list from the controller and chooses which entry is selected; an id
    /// of 0 means keep the previous selection. It does nothing while the dialog is hidden, which is
    /// why Show calls it after showing.
    /// </summary>
    public void UpdateTasks(int id = 0)
    {
        if (!_dlgTask.IsShow())
        {
            return;
        }

        var taskList = _controller.taskList;
        Debug.Log("-----> Refresh Tasks " + taskList.ToArray().Length);

        // Read before RemoveAll, because the old proxy belongs to the list that is about to be
        // cleared.
        TaskItemData previousData = CurrentItem == null ? null : CurrentItem.GetItemData() as ListItems.TaskItemData;
        TaskItemData selectedData = null;
        DanceGame.ListItemProxy selectedItem = null;

        list_taskName.RemoveAll();
        foreach (var item in taskList)
        {
            Debug.Log(item.GetTaskId());

            var newItem = list_taskName.AddItem(new ListItems.TaskItemData(item));
            TaskItemCallbacks callbacks = newItem.GetHandler() as TaskItemCallbacks;

            // Checking an entry makes it current, which redraws the detail panel through the
            // CurrentItem setter.
            callbacks.OnSelected = delegate (DanceGame.ListItemProxy go, bool ischecked)
            {

                if (ischecked)
                {
                    CurrentItem = newItem;
                }
            };
            callbacks.OnClicked = delegate (DanceGame.ListItemProxy go, bool ischecked)
            {
                PlayerGuideManager.Instance().TryTriggerEvent("SelectTask" + ((TaskItemData)CurrentItem.GetItemData()).Task.GetTaskId());
            };

            // && binds tighter than ||, so the first item is taken by default and then replaced by
            // the one matching id or, with id 0, the one matching the previous selection. Example:
            // ids 5, 7, 9 with id 7 pick 5 then 7. With id 0 and previous 9 they pick 5 then 9. An
            // id not in the list leaves 5.
            if (selectedData == null || id != 0 && item.GetTaskId() == id || id == 0 && previousData != null && item.GetTaskId() == previousData.Task.GetTaskId())
            {
                selectedData = newItem.GetItemData() as ListItems.TaskItemData;
                selectedItem = newItem;
            }
        }

        if (selectedData != null)
        {
            // Marks the chosen entry checked in its data; CurrentItem is then set directly below.
            selectedData.IsChecked = true;
        }
        ListItemBindingRegistry.Instance().ReleaseListView(list_taskName);
        // With an empty task list this is null, which blanks the detail panel and hides the
        // button.
        CurrentItem = selectedItem;
    }

    /// <summary>
    /// Returns false only when the dialog was never created; when hiding, the UpdateTasks call
    /// returns at once.
    /// </summary>
    public bool Show(bool isShow, int id = 0)
    {
        if (_dlgTask != null)
        {
            _dlgTask.Show(isShow);
            UpdateTasks(id);
            return true;
        }
        return false;
    }

    private void _CreateUIDialog()
    {
        GameObject gameObject = CreateDialog<MBDlgBase>(UITaskRoot.DialogName);
        if (gameObject != null)
        {
            _dlgTask = gameObject.GetComponent<MBDlgBase>();
        }
    }

    private void _InitUIComponent()
    {
        _InitDlg();
    }

    private void _InitDlg()
    {
        if (_dlgTask != null)
        {
            _dlgTask.RecieveBackButtonMessage = true;
            list_taskName = _dlgTask.GetDlgItem<UIListView>("list_taskName");
            list_taskName.DefaultItemType = "item_taskName";
            list_taskName.SetPrefabType<UITaskItem>("item_taskName");
            list_taskName.SetMediator<TaskItemCallbacks>();
            // Lets the player guide find a task entry. By default the entry's item index is
            // compared, and for SeachType.Id its task id is compared, with true returned when the
            // value equals intcontext. The index is read from the first proxy in every case, so
            // each item needs at least one proxy.
            ListItemBindingRegistry.Instance().RegisterBinding("TaskList", list_taskName, delegate (DanceGame.ListItemData lst, PlayerGuideStep.ListItemGlitter.SeachType searchType, int intcontext)
            {
                int result = lst.GetProxies()[0].GetItemIndex();
                if (searchType == PlayerGuideStep.ListItemGlitter.SeachType.Id)
                {
                    result = (lst as TaskItemData).Task.GetTaskId();
                }
                return result == intcontext;
            }, null, null);
            list_item = _dlgTask.GetDlgItem<UIListView>("list_item");
            list_item.DefaultItemType = "item_itemInfo";
            list_item.SetPrefabType<UIAwardItem>("item_itemInfo");
            Label_description = _dlgTask.GetDlgItem<UILabel>("Label_description");
            Label_goal = _dlgTask.GetDlgItem<UILabel>("Label_goal");
            Label_progressNumber = _dlgTask.GetDlgItem<UILabel>("Label_progressNumber");
            Label_reward = _dlgTask.GetDlgItem<UILabel>("Label_reward");
            Button_function = _dlgTask.GetDlgItem<UIImageButton>("Button_function");
            // Label_function is a child of the button, so Button_function must be found first.
            Label_function = Button_function.GetChildComponent<UILabel>("Label_function");
        }
    }

    /// <summary>
    /// Reads _currentItem at click time, so the action follows the latest selection.
    /// </summary>
    private void _RegisterEvent()
    {
        if (Button_function != null)
        {
            UIEventListener.Get(Button_function.gameObject).onClick += delegate (GameObject g)
            {
                if (_currentItem != null)
                {
                    TaskItemData taskData = _currentItem.GetItemData() as ListItems.TaskItemData;
                    if (taskData != null)
                    {
                        // Each status maps to one action. In c the button asks for confirmation,
                        // then sends a delete. In b it sends an accept only if TaskManager allows
                        // it. In d it requests the reward. In a it does nothing, and UpdateTask
                        // hides the button for that status.
                        switch (taskData.Task.GetStatus())
                        {
                            case TaskState2.c:
                                PopupMessage message = SysMessageController.Popup(_TaskStringConfig.delete_task_hint, ListItems.PopupMessage.MessageBoxStyle.Confirm);
                                message.OnOk = delegate (MessageContext confirmResult)
                                {
                                    // Uses the captured taskData, so the delete targets the task
                                    // that was selected when the button was pressed.
                                    RequestSender.SendDeleteTask(taskData.Task.GetTaskId());
                                };
                                break;
                            case TaskState2.b:
                                if (TaskManager.GetInstance().CanAcceptTask(taskData.Task.GetTaskId()))
                                {
                                    PlayerGuideManager.Instance().TryTriggerEvent("AcceptTask" + taskData.Task.GetTaskId());
                                    RequestSender.SendObtainTask(taskData.Task.GetTaskId());
                                }
                                break;
                            case TaskState2.a:
                                break;
                            case TaskState2.d:
                                PlayerGuideManager.Instance().TryTriggerEvent("FetchTaskAward" + taskData.Task.GetTaskId());
                                RequestSender.SendObtainTaskReward(taskData.Task.GetTaskId());
                                break;
                        }
                    }
                }
            };
        }

        // Closing the dialog fires the CloseTask guide event.
        _dlgTask.EventDialogHide = delegate (MBDlgBase dlg)
        {
            PlayerGuideManager.Instance().TryTriggerEvent("CloseTask");
        };
    }

    public static UITaskRoot Instance
    {
        get;
        private set;
    }

    public DanceGame.ListItemProxy CurrentItem
    {
        get
        {
            return _currentItem;
        }
        private set
        {
            _currentItem = value;
            this.UpdateTask(_currentItem);
        }
    }


    /// <summary>
    /// Fills the detail panel from the given proxy; the parameter hides the field of the same name.
    /// Null blanks every label, hides the button and empties the award list.
    /// </summary>
    private void UpdateTask(DanceGame.ListItemProxy _currentItem)
    {
        if (_currentItem == null)
        {
            NGUITools.SetActive(Button_function.gameObject, false);
            Label_function.text = string.Empty;
            Label_description.text = string.Empty;
            Label_goal.text = string.Empty;
            Label_progressNumber.text = string.Empty;
            Label_reward.text = string.Empty;
            list_item.RemoveAll();
        }
        else
        {
            TaskItemData taskData = _currentItem.GetItemData() as ListItems.TaskItemData;

            NGUITools.SetActive(Button_function.gameObject, taskData.Task.GetStatus() != TaskState2.a);
            // The status's integer value indexes the caption array, so the array needs an entry
            // for every status value.
            this.Label_function.text = this._TaskStringConfig.task_oper_string[(int)taskData.Task.GetStatus()];
            switch (taskData.Task.GetStatus())
            {
                case TaskState2.c:
                    this.Label_description.text = taskData.Template.desc;
                    break;
                case TaskState2.b:
                    this.Label_description.text = taskData.Template.desc;
                    break;
                case TaskState2.a:
                    this.Label_description.text = taskData.Template.acceptDesc;
                    break;
                case TaskState2.d:
                    this.Label_description.text = taskData.Template.completeDesc;
                    break;
            }
            Label_goal.text = taskData.Template.targetDesc;
            // A repeat_count of 0 is shown as a single step: "1/1" in status d and "0/1"
            // otherwise. With repeat_count 3, status d shows "3/3" and any other status shows the
            // task's own count, e.g. "1/3".
            if (taskData.Template.repeat_count == 0)
            {
                Label_progressNumber.text = ((taskData.Task.GetStatus() == TaskState2.d) ? "1/1" : "0/1");
            }
            else if (taskData.Task.GetStatus() == TaskState2.d)
            {
                Label_progressNumber.text = taskData.Template.repeat_count + "/" + taskData.Template.repeat_count;
            }
            else
            {
                Label_progressNumber.text = taskData.Task.GetRepeatCount1() + "/" + taskData.Template.repeat_count;
            }
            Label_reward.text = taskData.Template.awardDesc;
            // Cleared before refilling so the awards of the previously shown task do not remain.
            list_item.RemoveAll();
            foreach (TaskAwardInfo taskAwardInfo in taskData.Template.awards)
            {
                if (taskAwardInfo != null)
                {
                    IEnumerable<AwardItem> array = null;
                    // Only the item list matching the local player's gender is shown. For any
                    // other gender value, array stays null and that award adds nothing.
                    switch (LocalPlayer.GetInstance().CurrentGender())
                    {
                        case Gender.Male:
                            array = taskAwardInfo.awardMaleItems;
                            break;
                        case Gender.Female:
                            array = taskAwardInfo.awardFemaleItems;
                            break;
                    }
                    if (array != null)
                    {
                        foreach (AwardItem awardConfig in array)
                        {
                            list_item.AddItem<ListItems.AwardItemRangeTrigger>(new AwardItemData2(awardConfig));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// False when the dialog was never created, as well as when it is hidden.
    /// </summary>
    public bool Visible
    {
        get
        {
            return this._dlgTask != null && this._dlgTask.IsShow();
        }
    }

    /// <summary>
    /// Redraws the details only if the changed task is the selected one; the name list is not
    /// rebuilt here.
    /// </summary>
    public void OnTaskChanged(int id)
    {
        if (CurrentItem != null && ((TaskItemData)CurrentItem.GetItemData()).Task.GetTaskId() == id)
        {
            this.UpdateTask(CurrentItem);
        }
    }


}
