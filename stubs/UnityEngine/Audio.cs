// Stand-in for the Unity engine's audio: silent. A source keeps its clip and settings, and while
// playing its time runs with game time up to the clip's length (looping if set).
namespace UnityEngine
{
	public enum AudioType
	{
		UNKNOWN
	}

	public enum FFTWindow
	{
		Blackman
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		private bool playing;
		private float startTime;
		private float pausedAt;

		public AudioSource() { volume = 1f; }

		public AudioClip clip { get; set; }
		public float volume { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }

		/// <summary>Seconds into the clip: game time since Play, wrapped when looping, stopping at the end otherwise.</summary>
		public float time
		{
			get
			{
				if (!playing) return pausedAt;
				float t = Time.time - startTime;
				float len = clip != null ? clip.length : 0f;
				if (len <= 0f) return 0f;
				return loop ? t % len : Mathf.Min(t, len);
			}
			set
			{
				pausedAt = value;
				startTime = Time.time - value;
			}
		}

		public bool isPlaying
		{
			get
			{
				if (!playing || clip == null) return false;
				if (!loop && Time.time - startTime >= clip.length) playing = false;
				return playing;
			}
		}

		public void Play()
		{
			playing = clip != null;
			startTime = Time.time;
			pausedAt = 0f;
		}

		public void Stop() { playing = false; pausedAt = 0f; }

		public void Pause()
		{
			if (!playing) return;
			pausedAt = time;
			playing = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		/// <summary>Silent: the spectrum is all zero.</summary>
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window) { System.Array.Clear(samples, 0, samples.Length); }
	}
}
