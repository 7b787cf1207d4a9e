/*
 * Names the small option sets the utilities pass around: in or out, enable or disable, mouse
 * buttons, body parts, sides, volume channels, UI actions and Unity message names.
 */
namespace ZalveTec.Utils {
	public enum InOut { In, Out }

	public enum EnableState { Enable, Disable }

	/// <summary>
	/// Mouse button numbers, as Input.GetMouseButton takes them.
	/// </summary>
	public enum InputButtons { Left = 0, Right = 1, Middle = 2 }

	public enum HumanBodyParts { All, Head, LeftHand, RightHand, BothHands }

	public enum LeftRight { Left, Right, Both }

	public enum VolumeType { Music, Sound }

	public enum UIActions { Confirm, GoBack, Select }

	/// <summary>
	/// The engine messages OnMonoMessage forwards.
	/// </summary>
	public enum MonoMessages {
		/// <summary>
		/// Entries take the numbers 0, 1, 2 and on in the order written. Inserting or moving one
		/// renumbers all that follow it, so any value kept as its number then names another
		/// message.
		/// </summary>
		Awake, Start, Update, FixedUpdate, LateUpdate, OnAnimatorIK, OnApplicationFocus, OnApplicationPause,
		OnApplicationQuit, OnAudioFilterRead, OnBecameInvisible, OnBecameVisible,
		OnCollisionEnter, OnCollisionEnter2D, OnCollisionExit, OnCollisionExit2D, OnCollisionStay, OnCollisionStay2D,
		OnConnectedToServer, OnControllerColliderHit, OnDestroy, OnDisable, OnDisconnectedFromServer,
		OnDrawGizmos, OnDrawGizmosSelected, OnEnable, OnFailedToConnect, OnFailedToConnectToMasterServer, OnGUI,
		OnJointBreak, OnLevelWasLoaded, OnMasterServerEvent, OnMouseDown, OnMouseDrag, OnMouseEnter, OnMouseExit,
		OnMouseOver, OnMouseUp, OnMouseUpAsButton, OnNetworkInstantiate, OnParticleCollision, OnPlayerConnected,
		OnPlayerDisconnected, OnPostRender, OnPreCull, OnPreRender, OnRenderImage, OnRenderObject,
		OnSerializeNetworkView, OnServerInitialized, OnTransformChildrenChanged, OnTransformParentChanged,
		OnTriggerEnter, OnTriggerEnter2D, OnTriggerExit, OnTriggerExit2D, OnTriggerStay, OnTriggerStay2D,
		OnValidate, OnWillRenderObject, Reset
	}
}
