/*
 * Shows the dancers before the dance. It sorts them left to right, plays each one's scene pose
 * held on its last frame, starts the opening camera animation and runs a two-second wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DanceGame
{
    public class PresentSceneAction : global::App.Layout.GameState
    {
        public int Priority() { return 4; }
        public string Name() { return "StarGameCourse.State.PresentScene"; }

        public class PresentSceneContext : global::App.Layout.HostOptions
        {
            /// <summary>
            /// The start message field is declared for this context but is not read in these
            /// methods.
            /// </summary>
            public LANRAREL.DanceStart StartMessage;
        }

        public void OnLeave(global::App.Layout.HostOptions g) { }
        public void OnEnter(global::App.Layout.HostOptions g)
        {
            UnityEngine.Debug.Log("PresentSceneAction OnEnter");
            // The poses start before the camera animation, and the wait is started last.
            _lpfnStartShow();

            DanceProcessorBase processor = DanceProcessorBase.GetInstance();
            if (processor != null)
                processor.StartCameraAnimation(CameraAnimationType.Opening);

            Game.StartCoroutine(_lpfnWaitShowDone());
        }

        private void _lpfnStartShow()
        {
            // Reads the dancers from the director's current state. The array is then sorted in
            // place.
            global::Gameplay.Player[] dancingPlayers = DanceDirector.GetInstance().GetCurrentState().GetDancers();

            //屏幕上靠左的玩家，player.e().transform.position.x值小的先运算
            //因为scorestar是按照玩家所在的index来取分数的，所以要按照位置排序
            Array.Sort(dancingPlayers, compare);

            int playerLength = dancingPlayers.Length;

            for (int i = 0; i < playerLength; i++)
            {
                global::Gameplay.Player player = dancingPlayers[i];

                // A gender value of 0 takes the boy list. Index i is the dancer's position after
                // sorting, so a list needs an entry for every dancer.
                string scenePoseActionName = player.CurrentGender() == 0 ? global::Activities.CourseController.GetCourseConfig().scene_poseActionName_boy[i] : 
                                                                        global::Activities.CourseController.GetCourseConfig().scene_poseActionName_girl[i];

                UnityEngine.Debug.Log("PresentSceneAction : action = " + scenePoseActionName);

                // ClampForever holds the pose on its last frame after it ends.
                player.PlayClipAt(scenePoseActionName, 1f, UnityEngine.WrapMode.ClampForever);
            }
        }

        /// <summary>
        /// Polls once per frame until two seconds of game time have passed, then ends.
        /// </summary>
        IEnumerator _lpfnWaitShowDone()
        {
            float endTime = UnityEngine.Time.time + 2f;
            while (endTime - UnityEngine.Time.time >= 0f)
            {
                yield return null;
            }
        }

        static int compare(global::Gameplay.Player player1, global::Gameplay.Player player2)
        {
            UnityEngine.Vector3 b = player1.GetGameObject().transform.position;

            return b.x.CompareTo(player2.GetGameObject().transform.position.x);
        }
    }
}
