using UnityEngine;

namespace ZalveTec.Utils {
	/// <summary>
	/// Mouse and touch as one pointer: a held first touch is button 0 and sets the position.
	/// Update samples the input once a frame; GetButtonUp compares with the sample before.
	/// </summary>
	public static class CBInput {
		private static bool[] buttons = new bool[3];
		private static bool[] previousButtons = new bool[3];

		/// <summary>
		/// Screen position of the pointer: the first touch, else the mouse.
		/// </summary>
		public static Vector2 Position { get; private set; }

		public static void Update() {
			for( int i = 0; i < buttons.Length; i++ ) {
				previousButtons[i] = buttons[i];
				buttons[i] = Input.GetMouseButton( i );
			}

			Position = Input.mousePosition;
			if( Input.touchCount > 0 ) {
				// A touch still counts on the frame it ends, so its release is seen where it was.
				Touch touch = Input.GetTouch( 0 );
				buttons[0] |= touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
				Position = touch.position;
			}
		}

		public static bool GetButton( int button ) {
			return buttons[button];
		}

		public static bool GetButtonUp( int button ) {
			return previousButtons[button] && !buttons[button];
		}

		/// <summary>
		/// True on the frame one of the keys goes down.
		/// </summary>
		public static bool IsKeyPressed( KeyCode[] keys ) {
			foreach( KeyCode key in keys ) {
				if( Input.GetKeyDown( key ) ) {
					return true;
				}
			}
			return false;
		}
	}
}
