using UnityEngine;

namespace App.Layout
{
	/// <summary>
	/// Float checks for positions and distances: near zero, not a number, and a step that moves a
	/// value towards a target.
	/// </summary>
	public static class FloatUtil
	{
		private const float Step = 0.01f;

		public static bool IsZero(float value)
		{
			return value.IsZero();
		}

		public static bool IsZero(long id)
		{
			return id == 0L;
		}

		/// <summary>
		/// A position that is not set yet: all zero, holding a NaN, or Defaults.MaxVector.
		/// </summary>
		public static bool IsUnset(Vector3 v)
		{
			return (IsZero(v.x) && IsZero(v.y) && IsZero(v.z)) || IsInvalid(v);
		}

		public static bool IsInvalid(Vector3 v)
		{
			return IsNaNOrInfinity(v.x) || IsNaNOrInfinity(v.y) || IsNaNOrInfinity(v.z) || v == Defaults.MaxVector;
		}

		public static bool IsNaNOrInfinity(float value)
		{
			return float.IsNaN(value) || float.IsInfinity(value);
		}

		/// <summary>
		/// True when a difference is too small to follow.
		/// </summary>
		public static bool IsNegligible(float value)
		{
			return Mathf.Abs(value) < Step;
		}

		/// <summary>
		/// Moves value half way to target.
		/// </summary>
		public static void MoveHalfway(ref float value, float target)
		{
			value += (target - value) * 0.5f;
		}
	}
}
