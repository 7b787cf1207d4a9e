/*
 * Visible aiming marker for the gamepad; its Transform is cached in Awake and its Rigidbody2D is
 * assigned in the inspector.
 */
using UnityEngine;

[RequireComponent(typeof(Transform))]
public class GamePadMarker : MonoBehaviour {
	public Rigidbody2D Rigidbody;
	[ReadOnly]
	public Transform CachedTransform;

	void Awake() {
		this.CachedTransform = this.gameObject.GetComponent<Transform>();
	}
}
