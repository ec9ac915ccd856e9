/*
 * Wraps a Unity Animation component with null-tolerant methods that add, remove, play, blend, stop
 * and inspect clips by name. Name-based methods first reject a null name or a missing Animation,
 * and most then confirm the clip through HasClip's linear scan. Most report failure with false, a
 * negative sentinel or a fallback enum instead of throwing. Playback and stop calls record the
 * clip name and Time.time, which CurrentClipName, LastPlayTime and CurrentClipTime read back as a
 * small state machine. The Animation can be supplied at construction or later through
 * SetAnimation, and enumerating the controller yields its AnimationStates.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using App.Layout;

namespace DanceGame
{
	public class AnimationController : IEnumerable , IEnumerable<AnimationState>
	{
		/// <summary>
		/// Name recorded by the last play, cross-fade, blend or stop call; null before any such
		/// call and after a stop.
		/// </summary>
		private string m_current_animState_name 		= null ;
		/// <summary>
		/// The wrapped component; it may be null, in which case most members return their failure
		/// value.
		/// </summary>
		private Animation m_pAnim		 				= null ;
		/// <summary>
		/// Time.time captured when the name above was last stamped, exposed as LastPlayTime.
		/// </summary>
		private float m_fAnimBeginTime 				= 0.0f ;
		#region IEnumerable<AnimationState>

		/// <summary>
		/// Iterates the AnimationStates of the wrapped Animation lazily; enumeration needs an
		/// attached Animation, since foreach over a null m_pAnim fails once the iterator starts.
		/// </summary>
		IEnumerator<AnimationState> IEnumerable<AnimationState>.GetEnumerator()
		{
			foreach (AnimationState state in m_pAnim) 
			{
				yield return state;// 要配合返回值类型为IEnumerator<AnimationState>才可 
			}
		}
		#endregion
		#region IEnumerable
		
		/// <summary>
		/// Non-generic twin of the enumerator above, needed so the class also satisfies
		/// IEnumerable.
		/// </summary>
		IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			foreach (AnimationState state in m_pAnim) 
			{
				yield return state;
			}
		}
		#endregion
		
		/// <summary>
		/// Accepts null; the controller then stays detached until SetAnimation supplies a
		/// component.
		/// </summary>
		public AnimationController(Animation p)
		{
			m_pAnim = p;
		}
		/// <summary>
		/// 检查是否存在指定名字的动作
		/// </summary>
		/// <param name="name">指定动作的名字</param>
		/// <returns>真表示存在，假表示不存在。</returns>
		public bool HasClip(string name)
		{
			// Each lookup is one pass over all states using string.CompareTo, which is
			// culture-sensitive; the other name-based methods call this before indexing
			// m_pAnim[name].
			if (null == name || null == m_pAnim)
			{
				return false;
			}
			
			foreach (AnimationState p in m_pAnim)
			{
				if (0 == p.name.CompareTo(name))
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// 根据指定的Clip动作，以指定的名字，添加到动画组中
		/// </summary>
		/// <param name="clip">指定的动画片段</param>
		/// <param name="name">指定的名字</param>
		/// <returns>返回true表示添加成功，返回false表示添加失败</returns>
		public bool AddClip(AnimationClip clip, string name)
		{
			if (null == m_pAnim)
			{
				return false;
			}
			
			// No name or duplicate check is made here, so the result is true whenever an Animation
			// is attached.
			m_pAnim.AddClip(clip, name);
			return true;
		}
		
		/// <summary>
		/// 根据指定的Clip动作，以指定的名字，添加到动画组中
		/// </summary>
		/// <param name="clip">指定的动画片段</param>
		/// <param name="name">指定的名字</param>
		/// <param name="firstFrame">动画片段的第一帧</param>
		/// <param name="lastFrame">动画片段的最后一帧</param>
		/// <param name="addLoopFrame">添加的动画片段是否添加一个循环帧</param>
		/// <returns>返回True表示添加成功，返回False表示添加失败</returns>
		public bool AddClipWithRange(AnimationClip clip, string name, int firstFrame, int lastFrame, bool addLoopFrame)
		{
			if (null == m_pAnim)
			{
				return false;
			}
			
			// Only frames firstFrame through lastFrame of the clip are added under name;
			// addLoopFrame is passed straight through.
			m_pAnim.AddClip(clip, name, firstFrame, lastFrame, addLoopFrame);
			return true;
		}
		
		/// <summary>
		/// 删除动画组中的一个动画
		/// </summary>
		/// <param name="clip">要删除的动画片段</param>
		public bool RemoveClipAsset(AnimationClip clip)
		{
			if (null == m_pAnim)
			{
				return false;
			}
			
			m_pAnim.RemoveClip(clip);
			return true;
		}
		
		/// <summary>
		/// 根据名字，删除动画组中的一个动画
		/// </summary>
		/// <param name="name">要删除的动画名字</param>
		/// <returns>返回true表示删除成功或指定的动画不存在，返回false表示删除失败</returns>
		public bool RemoveClip(string name) 
		{
			if (null == m_pAnim)
			{
				return false;
			}
			
			// A missing clip counts as already removed, so removing the same name twice still
			// returns true.
			if(false == HasClip(name))
			{
				return true;
			}
			
			m_pAnim.RemoveClip(name);
			return true;
		}
		/// <summary>
		/// 根据名字重置一个动画
		/// </summary>
		/// <param name="name">指定的动画名字</param>
		/// <returns>返回True表示成功，返回false表示失败</returns>
		public bool RewindClip(string name) 
		{
			if (null == name || null == m_pAnim)
			{
				return false;
			}
			
			
			if (false == HasClip(name))
			{
				return false;
			}
			
			// Returns the named state's time to its start without starting or stopping playback.
			m_pAnim.Rewind(name);
			return true;
		}
		/// <summary>
		/// 交叉淡入动画
		/// </summary>
		/// <param name="name">指定的动画名字</param>
		/// <returns>返回True表示成功，返回false表示失败</returns>
		public bool CrossFadeClip(string name) 
		{
			if (null == name || null == m_pAnim)
			{
				return false;
			}
			
			m_pAnim.CrossFade(name);
			// Stamps the name and Time.time so CurrentClipName and LastPlayTime reflect this
			// cross-fade.
			stampCurrentAnimState (name);
			return true;
		}
		/// <summary>
		/// 交叉淡入动画
		/// </summary>
		/// <param name="name">指定的动画名字</param>
		/// <param name="fadeLength">淡入时长</param>
		/// <param name="mode">播放模式</param>
		/// <param name="isQueueMode">是否采用队列方式</param>
		/// <param name="queueMode">队列方式</param>
		/// <returns>返回True表示成功，返回false表示失败</returns>
		public bool CrossFadeWithQueue(string name, float fadeLength, PlayMode mode, bool isQueueMode, QueueMode queueMode) 
		{
			if (null == name || null == m_pAnim)
			{
				return false;
			}
			
			if (false == HasClip(name))
			{
				return false;
			}
			
			// In queued mode the clip waits per queueMode, yet LastPlayTime still records the call
			// time rather than when the queued clip actually begins.
			if (isQueueMode)
			{
				m_pAnim.CrossFadeQueued(name, fadeLength, queueMode, mode);
			}
			else
			{
				m_pAnim.CrossFade(name, fadeLength, mode);
			}
			
			stampCurrentAnimState (name);
			return true;
		}
		
		
		/// <summary>
		/// 播放动画片段
		/// </summary>
		/// <param name="name">指定的动画片段名字</param>
		/// <returns>返回True表示成功，返回False表示失败。</returns>
		public bool PlayClip(string name) 
		{
			if (null == name || null == m_pAnim)
			{
				return false;
			}
			
			if (false == HasClip(name))
			{
				return false;
			}
			
			m_pAnim.Play(name);
			stampCurrentAnimState (name);
			return true;
		}
		
		/// <summary>
		/// 播放动画片断
		/// </summary>
		/// <param name="name">指定的动画片段名字</param>
		/// <param name="timeOffset">指定的动画片段偏移开始时间</param>
		/// <returns>返回True表示成功，返回False表示失败</returns>
		public bool PlayClipFromTime(string name, float timeOffset) 
		{
			if (null == name || null == m_pAnim)
			{
				return false;
			}
			
			if (false == HasClip(name))
			{
				return false;
			}
			
			m_pAnim.Play(name);
			// Setting time after Play makes playback begin timeOffset seconds in; for example 1.5
			// on a 4 s clip starts three-eighths of the way through.
			m_pAnim[name].time = timeOffset; 
			stampCurrentAnimState (name);
			return true;
		}
		
		/// <summary>
		/// 播放动画
		/// </summary>
		/// <param name="name">指定的动画片段名字</param>
		/// <param name="mode">指定的播放模式</param>
		/// <param name="isQueueMode">是否采用队列方式</param>
		/// <param name="queueMode">指定的队列方式</param>
		/// <returns>返回True表示成功，返回False表示失败。</returns>
		public bool PlayClipQueued(string name, PlayMode mode, bool isQueueMode, QueueMode queueMode) 
		{
			if (null == name || null == m_pAnim)
			{
				return false;
			}
			
			if (false == HasClip(name))
			{
				return false;
			}
			
			// With isQueueMode the clip waits according to queueMode; otherwise it plays at once,
			// and mode decides which other clips are stopped.
			if (isQueueMode)
			{
				m_pAnim.PlayQueued(name, queueMode, mode);
			}
			else
			{
				m_pAnim.Play(name, mode); 
			}
			stampCurrentAnimState (name);
			return true;
		}
		public bool BlendClip(string name, float targetWeight, float fadeLength) 
		{
			if (null == name || null == m_pAnim)
			{
				return false;
			}
			
			if (false == HasClip(name))
			{
				return false;
			}
			
			// Blend moves the state's weight toward targetWeight over fadeLength seconds without
			// stopping other clips, but the name still becomes the recorded current clip.
			m_pAnim.Blend(name, targetWeight, fadeLength); 
			stampCurrentAnimState (name);
			return true;
		}
		
		/// <summary>
		/// 停止正在播放的动画
		/// </summary>
		public bool StopAll() 
		{
			if (null == m_pAnim)
			{
				return false;
			}
			m_pAnim.Stop();
			// Clears the recorded name, so CurrentClipTime returns 0 until the next play call.
			stampCurrentAnimState (null);
			return true;
		}
		/// <summary>
		/// 以指定的名字停止动画组的一个动画
		/// </summary>
		/// <param name="name">指定的动画名字</param>
		/// <returns>返回True表示成功，返回False表示失败。</returns>
		public bool StopClip(string name) 
		{
			if (null == name || null == m_pAnim)
			{
				return false;
			}
			
			if (false == HasClip(name))
			{
				return false;
			}
			
			m_pAnim.Stop(name);
			// The recorded name is cleared even if a different clip was the recorded current one.
			stampCurrentAnimState (null);
			return true;
		}
		
		
		/// <summary>
		/// 获取指定的动画的长度
		/// </summary>
		/// <param name="name">指定的动画名字</param>
		/// <returns>返回指定动画名字的时间如果名字不存在或出错返回-1.f</returns>
		public float GetClipLength(string name) 
		{
			if (null == name || null == m_pAnim)
			{
				// Defaults.f_neg_one is the failure sentinel; a real clip length is never
				// negative, so callers can tell the cases apart.
				return Defaults.f_neg_one;
			}
			
			if (false == HasClip(name))
			{
				return Defaults.f_neg_one;
			}
			
			return m_pAnim[name].length;
		}
		/// <summary>
		/// 获得动画的播放模式
		/// </summary>
		/// <param name="name">指定的动画名字</param>
		/// <returns>返回指定动画的播放模式，如果名字不存在或者出错返回WrapMode.ClampForever</returns>
		public WrapMode GetWrapMode(string name) 
		{
			if (null == name || null == m_pAnim)
			{
				// ClampForever doubles as the failure value, so it cannot be told apart from a
				// clip that really uses ClampForever.
				return WrapMode.ClampForever;
			}
			
			if (false == HasClip(name))
			{
				return WrapMode.ClampForever;
			}
			
			return m_pAnim[name].wrapMode;
		}
		/// <summary>
		/// 设置指定动画的模式
		/// </summary>
		/// <param name="name">指定的动画名字</param>
		/// <param name="mode">动画的模式</param>
		/// <returns>返回True表示成功，返回False表示失败。</returns>
		public bool SetWrapMode(string name, WrapMode mode) 
		{
			if (null == name || null == m_pAnim)
			{
				return false;
			}
			
			if (false == HasClip(name))
			{
				return false;
			}
			
			m_pAnim[name].wrapMode = mode;
			return true;
		}
		public bool SetClipLayer(string name, int i) 
		{
			// HasClip already returns false for a null name or a detached controller, so this
			// single check guards the indexer below.
			if (false == HasClip(name))
			{
				return false;
			}
			
			m_pAnim[name].layer = i;
			return true;
		}
		/// <summary>
		/// 同步指定层上的动画
		/// </summary>
		/// <param name="layer">指定的层</param>
		/// <returns>返回True表示成功，返回False表示失败</returns>
		public bool SyncLayer(int layer) 
		{
			if (null == m_pAnim)
			{
				return false;
			}

			// Unity keeps the playback of all clips on this layer in step with each other.
			m_pAnim.SyncLayer(layer);
			return true;
		}
		/// <summary>
		/// 获取动画的层次
		/// </summary>
		/// <param name="name">指定的动画名字</param>
		/// <returns>返回动画的层次，失败返回-1</returns>
		public int GetClipLayer(string name) 
		{
			if (null == name || null == m_pAnim)
			{
				return Defaults.i_neg_one;
			}
			
			if (false == HasClip(name))
			{
				return Defaults.i_neg_one;
			}
			
			return m_pAnim[name].layer;
		}
		/// <summary>
		/// 获取指定动画的播放时间
		/// </summary>
		/// <param name="name">指定的动画名字</param>
		/// <param name="isNormalized">为true时返回归一化的时间</param>
		/// <returns>返回播放时间，失败返回-1</returns>
		public float GetClipTime(string name, bool isNormalized)
		{
			if (null == name || null == m_pAnim)
			{
				return Defaults.f_neg_one;
			}
			
			if (false == HasClip(name))
			{
				return Defaults.f_neg_one;
			}
			
			// normalizedTime is time divided by clip length: 1 s into a 4 s clip gives 0.25, while
			// the raw branch gives 1.
			if (isNormalized)
			{
				return m_pAnim[name].normalizedTime;
			}
			else
			{
				return m_pAnim[name].time;
			}
		}
		/// <summary>
		/// 设置指定动画的播放时间
		/// </summary>
		/// <param name="name">指定的动画名字</param>
		/// <param name="timeOffset">指定的时间</param>
		/// <param name="isNormalized">为true时按归一化的时间设置</param>
		/// <returns>返回True表示成功，返回False表示失败。</returns>
		public bool SetClipTime(string name, float timeOffset, bool isNormalized)
		{
			if (null == name || null == m_pAnim)
			{
				return false;
			}
			
			if (false == HasClip(name))
			{
				return false;
			}
			
			// A normalized value of 0.5 on a 4 s clip sets the time to 2 s.
			if (isNormalized)
			{
				m_pAnim[name].normalizedTime = timeOffset;
			}
			else
			{
				m_pAnim[name].time = timeOffset;
			}
			
			return true;
		}
		/// <summary>
		/// 获取指定动画的播放速度
		/// </summary>
		/// <param name="name">指定的动画名字</param>
		/// <returns>指定的动画的播放速度，如果指定的动画不存在就会返回-1.Of</returns>
		public float GetClipSpeed(string name)
		{
			if (null == name || null == m_pAnim)
			{
				return Defaults.f_neg_one;
			}
			
			if (false == HasClip(name))
			{
				return Defaults.f_neg_one;
			}
			return m_pAnim[name].speed;
		}
		/// <summary>
		/// 设置指定动画的播放速度
		/// </summary>
		/// <param name="name">指定的动画名字</param>
		/// <param name="speed">动画，将会以此值相对于原始值播放</param>
		/// <returns>返回True表示成功，返回False表示失败。</returns>
		public bool SetClipSpeed(string name, float speed)
		{
			if (null == name || null == m_pAnim)
			{
				return false;
			}
			
			if (false == HasClip(name))
			{
				return false;
			}
			
			// Speed is a multiplier: 2 plays twice as fast, 0.5 at half speed.
			m_pAnim[name].speed = speed;
			
			return true;
		}
		/// <summary>
		/// 获取指定动画的权重值
		/// </summary>
		/// <param name="name">指定的动画名字</param>
		/// <returns>如果名字存在，则返回指定动画的权重值，否则，返回-1.Of</returns>
		public float GetClipWeight(string name)
		{
			if (null == name || null == m_pAnim)
			{
				return Defaults.f_neg_one;
			}
			
			if (false == HasClip(name))
			{
				return Defaults.f_neg_one;
			}
			
			return m_pAnim[name].weight;
		}
		/// <summary>
		/// 设置指定动画的权重
		/// </summary>
		/// <param name="name">指定的动画名字</param>
		/// <param name="weight">指定的动画权重，范围【0.of,1.of】</param>
		/// <returns>返回ture表示成功，返回false表示失败</returns>
		public bool SetClipWeight(string name, float weight)
		{
			if (null == name || null == m_pAnim)
			{
				return false;
			}
			
			if (false == HasClip(name))
			{
				return false;
			}
			
			// The value is not clamped to the documented 0..1 range here; it goes straight to the
			// state.
			m_pAnim[name].weight = weight;
			return true;
		}
		/// <summary>
		/// 检查是否正在播放指定的动画
		/// </summary>
		/// <param name="name">指定的动画名字</param>
		/// <returns>返回True表示正在播放，返回false表示没有在播放。</returns>
		public bool IsClipPlaying(string name)
		{
			if (null == name || null == m_pAnim)
			{
				return false;
			}
			
			if (false == HasClip(name))
			{
				return false;
			}
			
			return m_pAnim.IsPlaying(name);
		}
		/// <summary>
		/// get property. 获取是否包含动画对象
		/// </summary>
		/// <value>包含返回false，一般是本来就不包含传进来的动作对象。</value>
		public bool IsDetached
		{
			get
			{
				// SetAnimation ignores null, so once a component is attached this never becomes
				// true again.
				return (null == m_pAnim);
			}
		}
		#region 属性
		/// <summary>
		/// get or set property.获取动画对象的动作模式
		/// </summary>
		/// <value>返回一个默认模式enum</value>
		public WrapMode WrapMode
		{
			get
			{
				return m_pAnim.wrapMode;
			}
			set
			{
				m_pAnim.wrapMode = value;
			}
		}
		
		/// <summary>
		/// get or set property. 获取或者设置动画的剔除性
		/// </summary>
		public AnimationCullingType CullingType
		{
			get
			{
				return m_pAnim.cullingType;
			}
			set
			{
				if ( null == m_pAnim)
				{
					return;
				}
				m_pAnim.cullingType = value;
			}
		}
		
		/// <summary>
		/// get or set property获取或者设置动画的是否自动播放属性
		/// </summary>
		public bool PlayAutomatically
		{
			get
			{
				if ( null == m_pAnim)
				{
					return false;
				}
				
				return m_pAnim.playAutomatically;
			}
			set
			{
				if ( null == m_pAnim)
				{
					return ;
				}
				
				m_pAnim.playAutomatically = value;
			}
		}
		
		/// <summary>
		/// 获取动画组中动画的数量
		/// </summary>
		/// <returns>返回动画的数量，否则返回0</returns>
		public int ClipCount
		{
			get
			{
				if ( null == m_pAnim)
				{
					return 0;
				}
				
				return m_pAnim.GetClipCount();
			}
		}
		
		/// <summary>
		/// 动画组是否正在播放动画
		/// </summary>
		public bool IsPlaying
		{
			get
			{
				if ( null == m_pAnim)
				{
					return false;
				}
				
				return m_pAnim.isPlaying;
			}
		}
		#endregion
		/// <summary>
		/// 设置动画的Animation成员
		/// </summary>
		/// <param name="p">Animation动画组对象</param>
		public void SetAnimation(Animation p) 
		{
			// A null argument is ignored, keeping the current component.
			if (null != p) 
			{
				m_pAnim = p;
			}
		}
		/// <summary>
		/// 获取指定名字的AnimationState
		/// </summary>
		/// <param name="name">动画名字</param>
		/// <returns>返回指定名字的AnimationState，可能为null</returns>
		public AnimationState this[string name]
		{
			get
			{
				if (null == m_pAnim)
					return null;
				
				// Unity yields null for an unknown name, so callers must check the result.
				return m_pAnim[name];
			}
		}
		#region 状态机
		public string 		CurrentClipName 				{
			get {//必须当场取完不然就冲刷掉了
				return m_current_animState_name ; 
			}
		}
		/// <summary>
		/// Called by every play, fade, blend and stop method; pairs the name with the current
		/// frame's Time.time so both always change together.
		/// </summary>
		private void stampCurrentAnimState (string n)
		{
			m_current_animState_name = n; 
			stampAnimBeginTime (Time.time);
		}
		public float 		LastPlayTime			{
			get {
				return m_fAnimBeginTime; 
			}
		}
		private void stampAnimBeginTime (float f)
		{
			m_fAnimBeginTime = f; 
		}
		
		public float CurrentClipTime 		{
			get 
			{
				// Returns 0 when detached, when ExtendedString.IsNullOrEmpty rejects the recorded
				// name, or when the name no longer resolves to a state, for example after
				// RemoveClip.
				if ( null == m_pAnim || ExtendedString.IsNullOrEmpty (CurrentClipName)) 
				{
					return 0f;
				}
				
				AnimationState s =  (null == m_pAnim) ? null : ( m_pAnim[CurrentClipName] ) ;
				
				if ( null == s) 
				{
					return 0f;
				}
				
				// This is the recorded clip's own time in seconds, not the time elapsed since
				// LastPlayTime.
				return s.time;
			}
		}
		#endregion

	}
}
