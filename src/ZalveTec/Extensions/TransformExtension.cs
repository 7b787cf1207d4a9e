/*
 * Extension methods that set a Transform's position, either all three axes or one axis, leaving
 * the other axes unchanged.
 */
using UnityEngine;

namespace ZalveTec.Extensions {
	public static class TransformExtension {
		public static void SetPosition( this Transform transform, float x, float y, float z ) {
			transform.position = new Vector3( x, y, z );
		}

		public static void SetPositionX( this Transform transform, float x ) {
			// Position is returned as a struct copy, so the change takes hold only once it is
			// written back.
			Vector3 position = transform.position;
			position.x = x;
			transform.position = position;
		}

		public static void SetPositionY( this Transform transform, float y ) {
			Vector3 position = transform.position;
			position.y = y;
			transform.position = position;
		}

		/// <summary>
		/// Unlike the others, this works relative to the parent.
		/// </summary>
		public static void SetLocalPositionZ( this Transform transform, float z ) {
			Vector3 position = transform.localPosition;
			position.z = z;
			transform.localPosition = position;
		}
	}
}
