/*
 * Deactivates its game object at registration when the platform configuration is VR.
 */
using UnityEngine;
using ZalveTec.Systems;

public class DisableOnVRPlatforms : MonoBehaviour, CBComponent<PlatformSystem>
{
		public void RegisterSystem (PlatformSystem System)
		{
				if (System.Configuration.IsVRPlatform) {
						gameObject.SetActive (false);
				}
		}
}
