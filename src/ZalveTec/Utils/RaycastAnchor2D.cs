using UnityEngine;

/// <summary>
/// Casts up from this object, Length far, or without limit when Infinite.
/// </summary>
public class RaycastAnchor2D : MonoBehaviour {
	public float Length;
	public bool Infinite;

	/// <summary>
	/// The T on the nearest collider on layers above the anchor; null when there is none.
	/// </summary>
	public T GetNearestHit<T>( LayerMask layers ) where T : Component {
		float distance = Infinite ? float.PositiveInfinity : Length;
		RaycastHit2D hit = Physics2D.Raycast( transform.position, Vector2.up, distance, layers );
		return hit.collider != null ? hit.collider.GetComponent<T>() : null;
	}
}
