/*
 * Applies operations set in the Inspector for each state to animations and objects. ChangeState
 * runs the ops of every entry in state whose StateType matches, so duplicate entries all run, in
 * array order. _Handle picks the male or female string of each op. By op type, it then enables an
 * Animator or Animation, switches a legacy animation clip, or shows or hides the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 指定状态下播放不同的动画或者显隐不同的模型
/// </summary>
public class tp_GFXStateController : MonoBehaviour
{
    /// <summary>
    /// 状态类型
    /// </summary>
    [Serializable]
    public enum StateType
    {
        /// <summary>
        /// 站立
        /// </summary>
        Stand,
        /// <summary>
        /// 移动
        /// </summary>
        Move,
        /// <summary>
        /// 开始演奏
        /// </summary>
        PlayMusicBegin,
        /// <summary>
        /// 正在演奏
        /// </summary>
        PlayMusic,
        /// <summary>
        /// 结束演奏
        /// </summary>
        PlayMusicEnd,
        /// <summary>
        /// 相机演出1
        /// </summary>
        Show1,
        /// <summary>
        /// 相机演出2
        /// </summary>
        Show2
    };

    /// <summary>
    /// 状态内容类型
    /// </summary>
    [Serializable]
    public enum OperatorType
    {
        /// <summary>
        /// 动画启用状态
        /// </summary>
        AnimationEnableState,
        /// <summary>
        /// 动画切换剪辑
        /// </summary>
        AnimationChangeClip,
        /// <summary>
        /// 物件启用状态
        /// </summary>
        GameObjectEnableState
    };

    /// <summary>
    /// 操作数据
    /// </summary>
    [Serializable]
    public class OpData
    {
        /// <summary>
        /// 操作对象
        /// </summary>
        public GameObject obj;

        /// <summary>
        /// 类型
        /// </summary>
        public OperatorType op;

        /// <summary>
        /// The per-gender argument of the op: a clip name for AnimationChangeClip, or an on/off
        /// flag for the enable types, where "0" or empty means off.
        /// </summary>
        public string maleData;
        public string femaleData;
    }


    [Serializable]
    public class StateDatas
    {
        /// <summary>
        /// 状态类型
        /// </summary>
        public StateType state;
        /// <summary>
        /// 状态所包含的操作
        /// </summary>
        public OpData[] ops;
    }

    public StateDatas[] state;

    public Dictionary<StateType, OpData[]> OperatorList = new Dictionary<StateType, OpData[]>();


    /// <summary>
    /// 切换状态
    /// </summary>
    /// <param name="targetState"></param>
    /// <param name="isMale"></param>
    public void ChangeState(StateType targetState, bool isMale)
    {
        for (int i = 0; i < state.Length; ++i)
        {
            var stateData = state[i];
            if (stateData.state != targetState)
            {
                continue;
            }

            stateData.ops.ForEach(obj => _Handle(obj, isMale));
        }
    }

    /// <summary>
    /// 按类型处理操作内容
    /// </summary>
    /// <param name="data"></param>
    /// <param name="isMale"></param>
    void _Handle(OpData data, bool isMale)
    {
        var obj = data.obj;
        var aniMsg = isMale ? data.maleData : data.femaleData;
        // An empty female string falls back to the male one. For example, maleData "Dance" with an
        // empty femaleData plays "Dance" for both.
        if (!isMale && data.femaleData.IsNullOrEmpty())
        {
            aniMsg = data.maleData;
        }

        switch (data.op)
        {
            case OperatorType.AnimationEnableState:
                // Any other non-empty text, such as "1", enables.
                bool isEnabled = !(aniMsg == "0" || aniMsg.IsNullOrEmpty());
                // An Animator takes precedence; the legacy Animation component is toggled only
                // when there is none.
                if (null != obj.GetComponent<Animator>())
                {
                    obj.GetComponent<Animator>().enabled = isEnabled;
                }
                else
                {
                    obj.animation.enabled = isEnabled;
                }
                break;
            case OperatorType.AnimationChangeClip:
                // When the current default clip is named Take 001, it is cleared, the requested
                // clip is started, and Take 001 is removed from the component.
                if (obj.animation.clip != null && obj.animation.clip.name == "Take 001")
                {
                    obj.animation.clip = null;
                    obj.animation.Play(aniMsg, PlayMode.StopAll);
                    obj.animation.RemoveClip("Take 001");
                }
                // Every state except the requested one is disabled, and that one is set to loop
                // before the 0.3 s cross-fade below.
                foreach (AnimationState child in obj.animation)
                {
                    child.enabled = false;
                    if (child.name == aniMsg)
                    {
                        child.wrapMode = WrapMode.Loop;
                        child.enabled = true;
                    }
                }
                obj.animation.CrossFade(aniMsg, 0.3f, PlayMode.StopAll);
			    break;
		    case OperatorType.GameObjectEnableState:
                    bool active = !(aniMsg == "0" || aniMsg.IsNullOrEmpty());
                    NGUITools.SetActive(obj, active);
			    break;
		}
	}
}
