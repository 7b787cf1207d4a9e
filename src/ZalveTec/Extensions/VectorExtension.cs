using UnityEngine;

public static class VectorExtension {
	/// <summary>
	/// A copy of v (a value type, so returning it copies it).
	/// </summary>
	public static Vector2 Clone( this Vector2 v ) {
		return v;
	}

	public static Vector2 ToVector2( this Vector3 v ) {
		return new Vector2( v.x, v.y );
	}
}

public static class LayerMaskExtension {
	/// <summary>
	/// Whether the layer (a layer number, as GameObject.layer) is in the mask.
	/// </summary>
	public static bool Contains( this LayerMask mask, int layer ) {
		return ( mask.value & ( 1 << layer ) ) != 0;
	}
}
