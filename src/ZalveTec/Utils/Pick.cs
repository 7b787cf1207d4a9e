using UnityEngine;

namespace ZalveTec.Utils {
	public enum PickingMode { Pointer, Gaze }

	/// <summary>
	/// How Pick.ByMode picks: at the pointer or at the centre of the view (Gaze), among the
	/// colliders on Layers, through Camera (the main camera when none is set).
	/// </summary>
	[System.Serializable]
	public class PickingConfig {
		public PickingMode Mode;
		public LayerMask Layers;
		public Camera Camera;
	}

	/// <summary>
	/// Picks the component on the 2D collider at a point; null when there is none.
	/// </summary>
	public static class Pick {
		public static T ByMode<T>( PickingConfig config ) where T : Component {
			Camera camera = config.Camera != null ? config.Camera : Camera.main;
			Vector2 screenPoint = CBInput.Position;
			if( config.Mode == PickingMode.Gaze ) {
				screenPoint = new Vector2( Screen.width / 2f, Screen.height / 2f );
			}

			// The depth reaches the plane z = 0 the game lies in.
			Vector3 point = camera.ScreenToWorldPoint( new Vector3( screenPoint.x, screenPoint.y, -camera.transform.position.z ) );
			return ByOverlap<T>( config.Layers, point );
		}

		public static T ByOverlap<T>( LayerMask layers, Vector2 point ) where T : Component {
			Collider2D collider = Physics2D.OverlapPoint( point, layers );
			return collider != null ? collider.GetComponent<T>() : null;
		}
	}
}
