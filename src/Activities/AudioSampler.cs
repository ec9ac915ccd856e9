/*
 * Reduces the source's 64-bin spectrum to one weighted sum, scales it against the largest sum seen
 * since ResetPeak into a 0..1 level, and sends that level to Conductor.Current on each Sample
 * call.
 */
namespace Activities
{
	using UnityEngine;

	public class AudioSampler
	{
		private float _peak;
		private float _level;
		private float _bias;
		private float[] _spectrum = new float[64];
		private float[] _history = new float[256];

		public void ResetPeak()
		{
			_peak = 0f;
		}

		public void Sample(AudioSource source)
		{
			source.GetSpectrumData(_spectrum, 0, FFTWindow.Blackman);

			float sum = 0f;
			for (int i = 0; i < _spectrum.Length; i++)
			{
				// Weighting by the square of the bin index favours higher bins: 0.5 in bin 2 adds
				// 2, in bin 8 adds 32.
				sum += _spectrum[i] * i * i;
			}

			_peak = Mathf.Max(sum, _peak);
			if (_peak != 0f)
			{
				Level = Mathf.Lerp(0f, 1f, sum / _peak);
			}
			else
			{
				Level = 0f;
			}

			Conductor.Current.SetAudioLevel(Level, Bias);
		}

		private float Level
		{
			get { return _level; }
			set { _level = value; }
		}

		private float Bias
		{
			get { return _bias; }
			set { _bias = value; }
		}
	}
}
