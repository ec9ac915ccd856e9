// Stand-in for the Unity engine's legacy Animation: keeps its clips and states, and advances the
// playing states' time each frame by their speed and wrap mode; nothing is posed.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default,
		Once,
		Loop,
		ClampForever
	}

	public enum PlayMode
	{
		StopSameLayer,
		StopAll
	}

	public enum QueueMode
	{
		CompleteOthers
	}

	public enum AnimationCullingType
	{
		AlwaysAnimate,
		BasedOnRenderers
	}

	public class AnimationClip : Object
	{
		public AnimationClip() { frameRate = 30f; }

		public float length { get; set; }
		public float frameRate { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState : TrackedReference
	{
		internal Animation owner;

		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; }
		public float weight { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		/// <summary>Advances time; a state that does not loop stops at its end (Once) or stays there (ClampForever).</summary>
		internal void Tick(float dt)
		{
			if (!enabled) return;
			time += dt * speed;
			WrapMode mode = wrapMode == WrapMode.Default ? owner.wrapMode : wrapMode;
			float len = length;
			if (mode == WrapMode.Loop || mode == WrapMode.ClampForever) return;
			if ((speed >= 0f && time >= len) || (speed < 0f && time <= 0f))
			{
				enabled = false;
				time = 0f;
				weight = 0f;
			}
		}
	}

	/// <summary>A reference to engine-side data; true when it exists.</summary>
	public class TrackedReference
	{
		public static implicit operator bool(TrackedReference exists) { return exists != null; }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> states = new List<AnimationState>();
		private List<AnimationState> pendingQueue = new List<AnimationState>();
		private List<AnimationState> queuedClones = new List<AnimationState>();
		private bool autoPlayed;

		public Animation() { playAutomatically = true; }

		internal override Component CloneFor(GameObject owner)
		{
			Animation copy = (Animation)base.CloneFor(owner);
			copy.states = new List<AnimationState>();
			copy.pendingQueue = new List<AnimationState>();
			copy.queuedClones = new List<AnimationState>();
			copy.autoPlayed = false;
			foreach (AnimationState s in states) copy.AddState(s.clip, s.name).wrapMode = s.wrapMode;
			return copy;
		}

		/// <summary>Internal: plays the default clip the first time it is active and enabled.</summary>
		internal override void Refresh()
		{
			if (autoPlayed || !playAutomatically || clip == null || !isActiveAndEnabled) return;
			autoPlayed = true;
			if (this[clip.name] == null) AddClip(clip, clip.name);
			Play();
		}

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; }
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }
		public AnimationCullingType cullingType { get; set; }

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		public int GetClipCount() { return states.Count; }

		public void AddClip(AnimationClip clip, string newName) { AddState(clip, newName); }

		/// <summary>Adds the frames firstFrame..lastFrame of the clip as a clip of its own.</summary>
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame)
		{
			AnimationClip part = new AnimationClip { name = newName, frameRate = clip.frameRate, wrapMode = clip.wrapMode };
			part.length = Mathf.Min(clip.length, (lastFrame - firstFrame + (addLoopFrame ? 1 : 0)) / clip.frameRate);
			AddState(part, newName);
		}

		private AnimationState AddState(AnimationClip clip, string newName)
		{
			AnimationState state = this[newName];
			if (state == null)
			{
				state = new AnimationState { owner = this, name = newName, speed = 1f, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default };
				states.Add(state);
			}
			state.clip = clip;
			return state;
		}

		public void RemoveClip(AnimationClip clip) { states.RemoveAll(s => s.clip == clip); }

		public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name, PlayMode.StopSameLayer); }

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			foreach (AnimationState s in states)
				if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) Halt(s);
			if (!state.enabled) state.time = 0f;
			state.enabled = true;
			state.weight = 1f;
			return true;
		}

		public void CrossFade(string animation) { Play(animation, PlayMode.StopSameLayer); }

		/// <summary>
		/// fadeLength is ignored here: the state starts at full weight and the others on its layer
		/// stop at once, where Unity fades them over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation, PlayMode.StopSameLayer); }

		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

		/// <summary>
		/// fadeLength is ignored here and the weight jumps straight to targetWeight, where Unity
		/// moves the weight towards it over fadeLength seconds.
		/// </summary>
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState state = this[animation];
			if (state == null) return;
			state.enabled = true;
			state.weight = targetWeight;
		}

		/// <summary>Plays a copy of the state: now if its layer is free, else once the others on its layer are done.</summary>
		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
		{
			AnimationState source = this[animation];
			if (source == null) return null;
			AnimationState copy = AddState(source.clip, animation + " queued " + states.Count);
			copy.wrapMode = source.wrapMode;
			copy.speed = source.speed;
			copy.layer = source.layer;
			queuedClones.Add(copy);
			if (!states.Exists(s => s.enabled && s.layer == copy.layer)) Play(copy.name, mode);
			else pendingQueue.Add(copy);
			return copy;
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return PlayQueued(animation, queue, mode); }

		/// <summary>Nothing is posed, so there are no layer times to line up.</summary>
		public void SyncLayer(int layer) { }

		public void Stop() { foreach (AnimationState s in states) Halt(s); pendingQueue.Clear(); }

		public void Stop(string name) { AnimationState s = this[name]; if (s != null) Halt(s); }

		private static void Halt(AnimationState s) { s.enabled = false; s.time = 0f; s.weight = 0f; }

		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }

		/// <summary>
		/// Does nothing in this stub, where Unity poses the object from the current state of every
		/// enabled animation.
		/// </summary>
		public void Sample() { }

		/// <summary>Internal: one frame of the playing states; queued copies that ended go, and the queued ones whose layer came free play.</summary>
		internal override void Tick(float dt)
		{
			foreach (AnimationState s in states.ToArray()) s.Tick(dt);
			foreach (AnimationState c in queuedClones.ToArray())
			{
				if (c.enabled || pendingQueue.Contains(c)) continue;
				queuedClones.Remove(c);
				states.Remove(c);
			}
			foreach (AnimationState q in pendingQueue.ToArray())
			{
				if (states.Exists(s => s.enabled && s.layer == q.layer)) continue;
				pendingQueue.Remove(q);
				Play(q.name, PlayMode.StopSameLayer);
			}
		}
	}

	public class Animator : Behaviour
	{
	}
}
