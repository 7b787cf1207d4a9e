/*
 * Cycles which listed camera is active in response to key presses. Start deactivates every camera
 * and finds the default camera's index; Update shifts that index with wraparound and swaps the
 * active objects when the selection changes.
 */
using UnityEngine;

namespace ZalveTec.Utils {
	public class CameraSwitch : MonoBehaviour {
		public Camera[] Cameras;
		public Camera DefaultCamera;
		public bool ActivateOnStart;

		public KeyCode[] NextCamera;
		public KeyCode[] PreviousCamera;

		private int cameraId;
		private Camera currentCamera;

		private void Start() {
			currentCamera = DefaultCamera;
			for( int c = 0; c < Cameras.Length; c++ ) {
				Camera cam = Cameras[c];
				cam.gameObject.SetActive( false );
				if( DefaultCamera == cam ) {
					cameraId = c;
					currentCamera = cam;

					// Without this flag every camera stays inactive until a key press first
					// changes the index.
					if( ActivateOnStart ) {
						currentCamera.gameObject.SetActive( true );
					}
				}
			}
		}

		private void Update() {

			if( CBInput.IsKeyPressed( NextCamera ) ) {
				cameraId++;
				// With three cameras, index 2 steps forward to 0, and index 0 steps back to 2.
				if( cameraId >= Cameras.Length ) cameraId = 0;
			}

			if( CBInput.IsKeyPressed( PreviousCamera ) ) {
				cameraId--;
				if( cameraId < 0 ) cameraId = Cameras.Length-1;
			}

			Camera newCamera = Cameras[cameraId];
			if( currentCamera != newCamera ) {
				currentCamera.gameObject.SetActive( false );
				newCamera.gameObject.SetActive( true );
				currentCamera = newCamera;
			}
		}
	}
}
