/*
 * Shared sentinel values that mark a value as unset or invalid: numeric maxima, a vector,
 * quaternion and matrix filled with the float maximum, a color with every channel at -1, and a
 * marker string. The fields are static and writable, so reassigning one changes it for every
 * reader.
 */
using UnityEngine;

namespace App.Layout
{
    public class Defaults
    {
        public static int MaxInt  = 2147483647;
        public static long MaxLong = 9223372036854775807L;
        public static float MaxFloat = 3.40282347E+38f;
        public static string InvalidString = "T,h|Isa错误*d.ezif;us;t/ring";
        public static Vector3 MaxVector = new Vector3(Defaults.MaxFloat, Defaults.MaxFloat, Defaults.MaxFloat);
        public static Color InvalidColor = new Color(-1f, -1f, -1f, -1f);
        public static float f_neg_one = -1f;
        public static int i_neg_one = -1;
        /// <summary>
        /// Static fields initialize in declaration order, so this copies InvalidString only because
        /// InvalidString is declared above it.
        /// </summary>
        public static string DefaultGfxName = Defaults.InvalidString;
        public static Quaternion InvalidQuaternion = new Quaternion(Defaults.MaxFloat, Defaults.MaxFloat, Defaults.MaxFloat, Defaults.MaxFloat);
        
        public static Matrix4x4	CreateInvalidMatrix()
		{
			var	num	= Matrix4x4.zero;
			// Writes all 16 elements through the single-index indexer, starting from the zero
			// matrix.
			for (int i = 0; i < 16; i++)
			{
				num[i]	= Defaults.MaxFloat;
			}
			return	num;
		}
    }
}
