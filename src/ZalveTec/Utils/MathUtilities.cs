using UnityEngine;

namespace ZalveTec.Utils {
	/// <summary>
	/// Float compares with a small tolerance, so values that only differ by rounding count as equal.
	/// </summary>
	public static class Float {
		private const float Tolerance = 0.00001f;

		public static bool Equal( this float a, float b ) {
			return Mathf.Abs( a - b ) < Tolerance;
		}

		public static bool UnEqual( this float a, float b ) {
			return !Equal( a, b );
		}

		public static bool SmallerEqual( this float a, float b ) {
			return a < b || Equal( a, b );
		}
	}

	public static class Math {
		/// <summary>
		/// Moves current toward target by step at most, without passing it.
		/// </summary>
		public static float IncrementTowards( float current, float target, float step ) {
			return Mathf.Clamp( target, current - step, current + step );
		}
	}
}
