/*
 * Holds an index, Unity position and transform arrays, and a file path as plain data.
 */
using UnityEngine;


namespace App.Layout {
	public class PathTransformBatch {
		public	int	Index;
		public	Vector3[]	Positions;
		public	Transform[]	Targets;
		public	string	FilePath;
		public	PathTransformBatch() {
		}
		public static readonly string[] TypeNames = new string[] { "Vector3", "Transform", "Path" };
		/// <summary>
		/// Index constants point into TypeNames, so TypeNames[PathTypeIndex] gives "Path".
		/// </summary>
		public static readonly int VectorTypeIndex = 0;
		public static readonly int TransformTypeIndex = 1;
		public static readonly int PathTypeIndex = 2;
	}
}
