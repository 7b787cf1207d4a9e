/*
 * Wraps a Unity Camera and its sibling components behind the CBCamera overrides, so callers
 * control brightness, skybox exposure, shake, clip planes, clear flags, lerped movement and
 * screen/world conversions through one object. RegisterSystem stores the owning CameraSystem, and
 * Start looks up each required component once. Overrides called before Start runs would therefore
 * find those references unset. Each override forwards to a single component and keeps no state of
 * its own.
 */
using System;
using UnityEngine;
using ZalveTec.Systems; 

namespace ZalveTec.Utils{
#pragma warning disable 0108
	/// <summary>
	/// RequireComponent makes Unity add these components alongside BasicCamera, so the lookups in
	/// Start find them.
	/// </summary>
	[RequireComponent(typeof(LerpComponent))]
	[RequireComponent(typeof(Skybox))]
	[RequireComponent(typeof(CameraShake))]
	[RequireComponent(typeof(Camera))]
    [RequireComponent(typeof(StandardCameraEffects))]
	public class BasicCamera : CBCamera, CBComponent<CameraSystem>
	{

        CameraSystem cameraSystem; 

		CameraShake shaker;
        StandardCameraEffects effects; 
		Camera cameraref;

		LerpComponent lerpCompRef;
        Skybox skyboxRef; 

		public void RegisterSystem(CameraSystem System){
			cameraSystem=System; 
		}
		
        void Start()
        {
            shaker = this.gameObject.GetComponent<CameraShake>();
            effects = this.gameObject.GetComponent<StandardCameraEffects>();
            cameraref = this.gameObject.GetComponent<Camera>();
            lerpCompRef = this.gameObject.GetComponent<LerpComponent>();
            skyboxRef = this.gameObject.GetComponent<Skybox>(); 
        }
#pragma warning restore 0108

        public override void SetBrightness(float targetBrightness)
        {
            effects.brightness = targetBrightness;
        }

        public override void SetSkyboxExposure(float exposure)
        {
            // The value goes to the "_Exposure" property of the Skybox component's material and
            // only affects the sky if that material defines the property.
            skyboxRef.material.SetFloat("_Exposure", exposure);
        }

        public override void Shake(float intensity, float decay)
        {
            shaker.Shake(intensity, decay);
        }

        public override void Fade(InOut FadeType, float Duration)
        {
        }

        public override void CaptureScreenshot(string Filename, int superSize)
        {
            // superSize multiplies the output resolution: a value of 2 on a 1920x1080 screen
            // writes a 3840x2160 image.
            Application.CaptureScreenshot(Filename, superSize);
        }


        public override void SetClearFlag(CameraClearFlags clearFlag, Color clearColor, Material customSkybox)
        {
            cameraref.clearFlags = clearFlag;

            //Apply values if the parameter conditions are met. 
            if (clearFlag == CameraClearFlags.SolidColor)
                cameraref.backgroundColor = clearColor;
            // For SolidColor, only backgroundColor is set and the skybox material stays unchanged;
            // for Depth or Nothing, both clearColor and customSkybox are ignored.
            if (clearFlag == CameraClearFlags.Skybox)
                skyboxRef.material = customSkybox;
        }

        public override void SetClippingPlanes(float near, float far)
        {
            cameraref.nearClipPlane = near;
            cameraref.farClipPlane = far;
        }

        public override void Lerp(Transform Target, float Duration, float Distance, Easing.Type EasingType)
        {
            // Callers can poll IsLerping to learn when this movement toward Target has finished.
            lerpCompRef.Lerp(Target, Duration, Distance, EasingType);
        }

        public override bool IsLerping()
        {
           return lerpCompRef.isLerping(); 
        }

        public override Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return cameraref.ScreenToWorldPoint(position);
        }

        public override Vector3 WorldToScreenPoint(Vector3 position)
        {
            return cameraref.WorldToScreenPoint(position);
        }

        public override Ray ScreenPointToRay(Vector3 position)
        {
            return cameraref.ScreenPointToRay(position);
        }

        public override bool IsFadedOut()
        {
            return false;
        }

        public override bool IsFadedIn()
        {
            return false;
        }
        
    }
}
