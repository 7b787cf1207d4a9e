public static class Easing {
	public enum Type { Linear, EaseIn, EaseOut, EaseInOut }

	/// <summary>
	/// Eased progress for t from 0 to 1 (quadratic curves); t is not clamped.
	/// </summary>
	public static float EvalEasing( Type type, float t ) {
		switch( type ) {
			case Type.EaseIn: return t * t;
			case Type.EaseOut: return t * ( 2 - t );
			case Type.EaseInOut: return t < 0.5f ? 2 * t * t : -1 + ( 4 - 2 * t ) * t;
			default: return t;
		}
	}
}
