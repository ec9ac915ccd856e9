/*
 * Converts colours through an RGB-to-XYZ matrix into Lab space and back, and interpolates along a
 * straight line in Lab between two colours. The matrices and white point are static and filled by
 * the first constructor call. Init stores the endpoints, distance and unit direction, and
 * Interpolate walks that line.
 */
using UnityEngine;

namespace Activities
{
	public class LabInterpolator {

		private static Matrix4x4 rgb2xyz;
		private static Matrix4x4 xyz2rgb;
		private static Vector3 whitePoint;
		static float T1_polar = (float)System.Math.Pow(6.0f/29.0f, 3.0f);
		static float T1_xyz = (float)System.Math.Pow(6.0f/29.0f, 2.0f);
		static float TE_xyz = 1.0f/3.0f;
		static float TE_rgb = (float)System.Math.Pow(29.0f/6.0f, 2.0f);
		static float T0_xyz = 4.0f/29.0f;
		static float T2_xyz = 6.0f/29.0f;
		static float gamma = 5.6506753f;
		private static bool _setup = false;
		/// <summary>
		/// Declared after the constants, so they are set before this instance's constructor fills
		/// the static matrices.
		/// </summary>
		static LabInterpolator colourUtils = new LabInterpolator();

		public static Vector3 ColorToXyz(Color c){
			Vector3 c3 = new Vector3(c.r, c.g, c.b);
			Vector3 c2 = (Vector3)(rgb2xyz * c3);
			return c2;
		}
		
		public static Color XyzToColor(Vector3 c2){
			Vector3 c3 = (Vector3)(xyz2rgb * c2);
			return new Color(c3.x, c3.y, c3.z);
		}

		public static Vector3 XyzToLab(Vector3 c){
			Vector3 l_c = new Vector3();

			// Each channel is scaled by the white point's channel, so white maps to L of 100 and
			// zero a and b.
			float unew = fi(c.x, whitePoint.x),
			vnew = fi(c.y, whitePoint.y),
			wnew = fi(c.z, whitePoint.z);

			l_c.x = 116 * vnew - 16;
			l_c.y = 500 * (unew - vnew);
			l_c.z = 200 * (vnew - wnew);

			return l_c;
		}

		private static float fi(float il, float it)
		{
			float il_it = il / it;
			float ret_val;

			// Cube root above (6/29)^3, with a linear segment near black.
			if (il_it > T1_polar) {
				ret_val = (float)System.Math.Pow( il_it, TE_xyz);
			} else {
				ret_val = TE_xyz * TE_rgb * il_it + T0_xyz;
			}
			return ret_val;
		}
		
		public static Vector3 LabToXyz(Vector3 c){
			Vector3 l_c = new Vector3();
			float vval = (c.x + 16.0f) / 116.0f,
			unew = vval + c.y/500.0f,
			wnew = vval - c.z/200.0f;
			
			l_c.x = fir(unew, whitePoint.x);
			l_c.y = fir(vval, whitePoint.y);
			l_c.z = fir(wnew, whitePoint.z);
			
			return l_c;
		}

		private static float fir(float il, float it)
		{
			float ret_val;
			
			// Inverts fi: cubes above 6/29, linear below.
			if (il > T2_xyz) {
				ret_val = it * (float)System.Math.Pow(il, 3.0f);
			} else {
				ret_val = (il - T0_xyz) * 3.0f * T1_xyz * it;
			}
			return ret_val;
		}

		public static Vector3 ColorToLab(Color c) {
			return XyzToLab (ColorToXyz(c));
		}
		
		public static Color LabToColor(Vector3 c) {
			return XyzToColor (LabToXyz (c));
		}

		public void Init(Color src, Color dest){
			local_src = ColorToLab (src);
			local_dest = ColorToLab (dest);
			directionVector = local_dest -local_src;
			Distance = directionVector.magnitude;
			// If both colours match, Distance is 0 and Interpolate returns the source colour.
			directionVector.Normalize();
		}

		public Color Interpolate(float t){
			t = Mathf.Clamp(t, 0, 1);
			// For example, t of 0.5 gives the Lab midpoint, then converts back to RGB.
			Vector3 luv = local_src + Distance * t * directionVector;
			return LabToColor(luv);
		}

		private Vector3 local_src;
		private Vector3 local_dest;
		public float Distance;
		private Vector3 directionVector;

		public LabInterpolator()
		{
			if (!_setup) {
				_setup = true;

				rgb2xyz.m00 = 0.4900f * gamma;
				rgb2xyz.m10 = 0.17697f * gamma;
				rgb2xyz.m20 = 0.00000f * gamma;
				
				rgb2xyz.m01 = 0.31000f*gamma;
				rgb2xyz.m11 = 0.81240f*gamma;
				rgb2xyz.m21 = 0.01000f*gamma;
				
				rgb2xyz.m02 = 0.20000f*gamma;
				rgb2xyz.m12 = 0.01063f*gamma;
				rgb2xyz.m22 = 0.99000f*gamma;
				
				rgb2xyz.m33 = 1.0f;
				
				// The inverse converts XYZ back to RGB.
				xyz2rgb = rgb2xyz.inverse;
				
				whitePoint = ColorToXyz (Color.white);
			}
		}
	}
}
