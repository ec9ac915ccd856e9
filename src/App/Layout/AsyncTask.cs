/*
 * Polls queued callbacks once per frame from a single shared coroutine that the first Enqueue
 * starts. Each pass calls a task's Step with its State. When Step returns true or is null,
 * Completed runs. The task leaves the static list once Completed returns true or is null, or once
 * either callback throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace App.Layout
{
    //需要异步执行又不想出现 GameObject，可以创建一个工作，这个工作将会在 game update 完成后执行。
    public class AsyncTask
    {
        public delegate bool TaskPredicate(object state);
        private AsyncTask()
        {
        }
        private static bool _isWorking = false;
        public TaskPredicate Step;
        public TaskPredicate Completed;
        public object State;

        private static List<AsyncTask> _taskList = new List<AsyncTask>();

        /// <summary>
        /// A non-null task gets its callbacks and state swapped in place and is never re-added, so
        /// a task that has already been removed stays out of the loop.
        /// </summary>
        public static AsyncTask Enqueue(AsyncTask task, object state, TaskPredicate keepOnFunc, TaskPredicate work)
        {
            if (task == null)
            {
                task = new AsyncTask();
                _taskList.Add(task);
            }
            task.Step = keepOnFunc;
            task.State = state;
            task.Completed = work;
            // DoWork loops forever, so this flag keeps later calls from starting a second loop.
            if (!_isWorking)
            {
                Game.StartCoroutine(DoWork());
                _isWorking = true;
            }
            return task;
        }

        public static void Cancel(AsyncTask task)
        {
            _taskList.Remove(task);
        }

        private static IEnumerator DoWork()
        {
            _isWorking = true;
            while (true)
            {
                for (int i = 0; i < _taskList.Count; i++) //查询可以继续做的工作
                {
                    AsyncTask task = _taskList[i];
                    try
                    {
                        if (task.Step == null || task.Step(task.State)) //继续
                        {
                            if (task.Completed == null || task.Completed(task.State))
                            {
                                // Stepping i back keeps the task that shifts into slot i from
                                // being skipped.
                                _taskList.RemoveAt(i);
                                i--;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.Log("Exception when execute AsyncTask:" + ex.Message + ",type is:" + ex.GetType().ToString() + ", aborting\r\n" + ex.StackTrace);
                        _taskList.RemoveAt(i);
                        i--;
                    }
                }

                yield return null;
            }
        }
    }
}
