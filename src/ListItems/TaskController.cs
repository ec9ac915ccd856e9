/*
 * Keeps the task screen in step with TaskManager and opens or closes it. The constructor
 * subscribes to five TaskManager events: four redraw through RefreshTasks, and task removal goes
 * to OnTaskChanged with the task id; Unsubscribe removes the same five. Both paths also call
 * IsReady on the main menu controller when it is registered. The screen root arrives through
 * BindTaskRoot, which sets Ready, and screen updates are skipped while it is null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DanceGame;
using Gameplay;
using ActivityControllers;
using Metadata;

namespace ListItems
{
    internal class TaskController : ControllerBase
    {

        UITaskRoot _taskRoot = null;
        #region subscribe event


        public TaskController(string canshu)
            : base(canshu)
        {

            // Two overloads named OnTaskStateChanged exist, one with no arguments and one taking
            // the task id; the Action type chosen picks between them.
            TaskManager.Instance.AddStatusChangedListener(new System.Action(OnTaskStateChanged));
            TaskManager.Instance.AddChangedListener(new System.Action(OnTaskStateChanged));

            TaskManager.Instance.AddTaskStatusListener(new System.Action<int>(OnTaskStateChanged));
            TaskManager.Instance.AddTaskAddedListener(new System.Action<int>(OnTaskStateChanged));

            TaskManager.Instance.AddTaskRemovedListener(new System.Action<int>(OnTaskChanged));


        }

        void OnTaskChanged(int taskId)
        {
            if (_taskRoot != null)
            {
                _taskRoot.OnTaskChanged(taskId);
            }

            MainMenuController mainMenuCtrl = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
            if (mainMenuCtrl != null)
            {
                mainMenuCtrl.IsReady();
            }
        }

        void OnTaskStateChanged(int taskId)
        {
            RefreshTasks();
        }

        void OnTaskStateChanged()
        {
            RefreshTasks();
        }

        #endregion

        public override System.Collections.IEnumerator CreateRoutine()
        {
            return null;
        }

        /// <summary>
        /// Showing waits for the UI, then opens it on taskId and fires the OpenTask guide event;
        /// hiding acts at once and passes 0; the result is always true.
        /// </summary>
        public bool ShowTask(bool isShow, int taskId = 0)
        {
            int id = taskId;
            if (isShow)
            {
                DialogManager.Instance().GetUI(typeof(UITaskRoot), delegate(Component obj)
                {
                    if (_taskRoot != null)
                    {
                        _taskRoot.Show(true, id);
                        PlayerGuideManager.Instance().TryTriggerEvent("OpenTask");
                    }
                });
            }
            else
            {
                if (_taskRoot != null)
                {
                    _taskRoot.Show(false, 0);
                }
            }
            return true;
        }

        /// <summary>
        /// Button handler signature; the clicked object is not used.
        /// </summary>
        public void HandleCloseClicked(GameObject who)
        {
            this.ShowTask(false, 0);
        }

        public void BindTaskRoot(UITaskRoot taskRoot)
        {
            _taskRoot = taskRoot;

            if (_taskRoot == null)
            {
                Ready = false;
            }
            else
            {
                Ready = true;
            }
        }

        #region property
        public bool isVisible
        {
            get
            {
                return _taskRoot != null && _taskRoot.Visible;
            }
        }

        public IEnumerable<TaskEntry> taskList
        {
            get
            {
                // Each read asks TaskManager to refresh before returning the values of its active
                // tasks, so reading the property twice refreshes twice.
                TaskManager.Instance.RefreshTasks();
                return TaskManager.Instance.GetActiveTasks().Values;
            }
        }

        public void RefreshTasks()
        {
            if (_taskRoot != null)
            {
                // The task id from the event is not passed on; UpdateTasks always receives 0 here.
                _taskRoot.UpdateTasks(0);
            }

            MainMenuController mainMenuCtrl = UIControllerManager.GetUIController<MainMenuController>("UIMainMenuController");
            if (mainMenuCtrl != null)
            {
                mainMenuCtrl.IsReady();
            }
        }
        #endregion

        public override void Unsubscribe()
        {
            // Fresh delegates over the same instance and method compare equal in C#, so these
            // remove the handlers added in the constructor.
            TaskManager.Instance.RemoveStatusChangedListener(new System.Action(OnTaskStateChanged));
            TaskManager.Instance.RemoveChangedListener(new System.Action(OnTaskStateChanged));

            TaskManager.Instance.RemoveTaskStatusListener(new System.Action<int>(OnTaskStateChanged));
            TaskManager.Instance.RemoveTaskAddedListener(new System.Action<int>(OnTaskStateChanged));

            TaskManager.Instance.RemoveTaskRemovedListener(new System.Action<int>(OnTaskChanged));
        }
    }
}
