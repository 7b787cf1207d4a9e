/*
 * Routes Unity's message callbacks into one abstract Execute method, passing a MonoMessages value
 * that names which callback fired. Each handler discards the arguments Unity supplies, such as
 * collision data, colliders, the audio buffer or render textures, so a subclass that needs them
 * must get them another way. Because Unity calls these methods by name, a subclass receives
 * Execute calls for every message listed here, including per-frame, physics and rendering ones,
 * whether or not it handles them.
 */
using UnityEngine;

namespace ZalveTec.Utils {
	abstract public class OnMonoMessage : MonoBehaviour {

		/// <summary>
		/// Awake is the first message a component receives, before OnEnable and Start, and Unity
		/// calls it even when the component itself starts disabled.
		/// </summary>
		private void Awake() {
			Execute( MonoMessages.Awake );
		}

		/// <summary>
		/// Called from every handler below, many of them every frame or physics step, so work done
		/// here adds up; a message the subclass ignores still costs this call.
		/// </summary>
		abstract protected void Execute( MonoMessages message );

	#region UnityMessages
		private void FixedUpdate () {
			Execute( MonoMessages.FixedUpdate );
		}
		private void LateUpdate () {
			Execute( MonoMessages.LateUpdate );
		}
		/// <summary>
		/// Unity calls this once per layer with IK Pass enabled; because layerIndex is dropped,
		/// each of those calls looks the same to Execute.
		/// </summary>
		private void OnAnimatorIK( int layerIndex ) {
			Execute( MonoMessages.OnAnimatorIK );
		}
		/// <summary>
		/// Fires both on gaining and on losing focus, and OnApplicationPause fires both on pausing
		/// and on resuming; the status flags are dropped, so Execute cannot tell the two directions
		/// apart.
		/// </summary>
		private void OnApplicationFocus( bool focusStatus ) {
			Execute( MonoMessages.OnApplicationFocus );
		}
		private void OnApplicationPause(  bool pauseStatus ) {
			Execute( MonoMessages.OnApplicationPause );
		}
		private void OnApplicationQuit () {
			Execute( MonoMessages.OnApplicationQuit );
		}
		/// <summary>
		/// Unity calls this on the audio thread, not the main thread, so Execute runs there for
		/// this message and must not touch most Unity APIs.
		/// </summary>
		private void OnAudioFilterRead( float[] data, int channels ) {
			Execute( MonoMessages.OnAudioFilterRead );
		}
		private void OnBecameInvisible() {
			Execute( MonoMessages.OnBecameInvisible );
		}
		private void OnBecameVisible() {
			Execute( MonoMessages.OnBecameVisible );
		}
		private void OnCollisionEnter( Collision collisionInfo ) {
			Execute( MonoMessages.OnCollisionEnter );
		}
		private void OnCollisionEnter2D( Collision2D collisionInfo ) {
			Execute( MonoMessages.OnCollisionEnter2D );
		}
		private void OnCollisionExit( Collision collisionInfo ) {
			Execute( MonoMessages.OnCollisionExit );
		}
		private void OnCollisionExit2D( Collision2D collisionInfo ) {
			Execute( MonoMessages.OnCollisionExit2D );
		}
		private void OnCollisionStay( Collision collisionInfo ) {
			Execute( MonoMessages.OnCollisionStay );
		}
		private void OnCollisionStay2D( Collision2D collisionInfo ) {
			Execute( MonoMessages.OnCollisionStay2D );
		}
		private void OnConnectedToServer() {
			Execute( MonoMessages.OnConnectedToServer );
		}
		private void OnControllerColliderHit( ControllerColliderHit hit ) {
			Execute( MonoMessages.OnControllerColliderHit );
		}
		private void OnDestroy() {
			Execute( MonoMessages.OnDestroy );
		}
		private void OnDisable() {
			Execute( MonoMessages.OnDisable );
		}
		private void OnDisconnectedFromServer(  NetworkDisconnection info ) {
			Execute( MonoMessages.OnDisconnectedFromServer );
		}
		/// <summary>
		/// OnDrawGizmos, OnDrawGizmosSelected, OnValidate and Reset are called by the editor, so
		/// these messages do not arrive in a built player.
		/// </summary>
		private void OnDrawGizmos () {
			Execute( MonoMessages.OnDrawGizmos );
		}
		private void OnDrawGizmosSelected() {
			Execute( MonoMessages.OnDrawGizmosSelected );
		}
		private void OnEnable() {
			Execute( MonoMessages.OnEnable );
		}
		private void OnFailedToConnect( NetworkConnectionError error ) {
			Execute( MonoMessages.OnFailedToConnect );
		}
		private void OnFailedToConnectToMasterServer( NetworkConnectionError info ) {
			Execute( MonoMessages.OnFailedToConnectToMasterServer );
		}
		/// <summary>
		/// OnGUI can run several times per frame, once for each GUI event, so Execute may see this
		/// message repeatedly within one frame.
		/// </summary>
		private void OnGUI () {
			Execute( MonoMessages.OnGUI );
		}
		private void OnJointBreak( float breakForce ) {
			Execute( MonoMessages.OnJointBreak );
		}
		private void OnLevelWasLoaded( int level ) {
			Execute( MonoMessages.OnLevelWasLoaded );
		}
		private void OnMasterServerEvent( MasterServerEvent msEvent ) {
			Execute( MonoMessages.OnMasterServerEvent );
		}
		private void OnMouseDown () {
			Execute( MonoMessages.OnMouseDown );
		}
		private void OnMouseDrag () {
			Execute( MonoMessages.OnMouseDrag );
		}
		private void OnMouseEnter () {
			Execute( MonoMessages.OnMouseEnter );
		}
		private void OnMouseExit () {
			Execute( MonoMessages.OnMouseExit );
		}
		private void OnMouseOver() {
			Execute( MonoMessages.OnMouseOver );
		}
		private void OnMouseUp() {
			Execute( MonoMessages.OnMouseUp );
		}
		private void OnMouseUpAsButton() {
			Execute( MonoMessages.OnMouseUpAsButton );
		}
		private void OnNetworkInstantiate( NetworkMessageInfo info ) {
			Execute( MonoMessages.OnNetworkInstantiate );
		}
		private void OnParticleCollision( GameObject other ) {
			Execute( MonoMessages.OnParticleCollision );
		}
		private void OnPlayerConnected( NetworkPlayer player ) {
			Execute( MonoMessages.OnPlayerConnected );
		}
		private void OnPlayerDisconnected( NetworkPlayer player ) {
			Execute( MonoMessages.OnPlayerDisconnected );
		}
		/// <summary>
		/// OnPostRender, OnPreCull and OnPreRender arrive only when this component sits on an
		/// object that has a Camera.
		/// </summary>
		private void OnPostRender() {
			Execute( MonoMessages.OnPostRender );
		}
		private void OnPreCull () {
			Execute( MonoMessages.OnPreCull );
		}
		private void OnPreRender() {
			Execute( MonoMessages.OnPreRender );
		}
		private void OnRenderImage( RenderTexture src, RenderTexture dest ) {
			Execute( MonoMessages.OnRenderImage );
		}
		private void OnRenderObject() {
			Execute( MonoMessages.OnRenderObject );
		}
		private void OnSerializeNetworkView( BitStream stream, NetworkMessageInfo info ) {
			Execute( MonoMessages.OnSerializeNetworkView );
		}
		private void OnServerInitialized() {
			Execute( MonoMessages.OnServerInitialized );
		}
		private void OnTransformChildrenChanged() {
			Execute( MonoMessages.OnTransformChildrenChanged );
		}
		private void OnTransformParentChanged() {
			Execute( MonoMessages.OnTransformParentChanged );
		}
		private void OnTriggerEnter( Collider other ) {
			Execute( MonoMessages.OnTriggerEnter );
		}private void OnTriggerEnter2D( Collider2D other ) {
			Execute( MonoMessages.OnTriggerEnter2D );
		}
		private void OnTriggerExit( Collider other ) {
			Execute( MonoMessages.OnTriggerExit );
		}
		private void OnTriggerExit2D( Collider2D other ) {
			Execute( MonoMessages.OnTriggerExit2D );
		}
		private void OnTriggerStay( Collider other ) {
			Execute( MonoMessages.OnTriggerStay );
		}
		private void OnTriggerStay2D( Collider2D other ) {
			Execute( MonoMessages.OnTriggerStay2D );
		}
		private void OnValidate() {
			Execute( MonoMessages.OnValidate );
		}
		private void OnWillRenderObject() {
			Execute( MonoMessages.OnWillRenderObject );
		}
		private void Reset () {
			Execute( MonoMessages.Reset );
		}
		/// <summary>
		/// Start arrives before the first Update, and only while the component is enabled.
		/// </summary>
		private void Start () {
			Execute( MonoMessages.Start );
		}
		private void Update () {
			Execute( MonoMessages.Update );
		}
	#endregion
	}
}
