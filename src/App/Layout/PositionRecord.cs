/*
 * Holds one slot number with a single Unity position and transform as plain data.
 */
using UnityEngine;


namespace App.Layout {
	public class PositionRecord {
		public	int	Slot;
		public	Vector3	Position;
		public	Transform	Target;
		public	PositionRecord() {
		}
		public static readonly string[] TypeNames = new string[] { "Vector3", "Transform" };
		/// <summary>
		/// Matches TypeNames order, so TypeNames[TransformTypeIndex] gives "Transform".
		/// </summary>
		public static readonly int VectorTypeIndex = 0;
		public static readonly int TransformTypeIndex = 1;
	}
}
