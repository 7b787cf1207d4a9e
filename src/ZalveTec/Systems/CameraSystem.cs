/*
 * Facade over a single CBCamera: each setter forwards to MainCamera and silently does nothing when
 * none is assigned or found. AtSceneSetup fills MainCamera from the scene if the inspector left it
 * empty. The billboard transform falls back to the camera's own transform, or to null when there
 * is no camera.
 */
using System;

using UnityEngine;

namespace ZalveTec.Systems
{
    public class CameraSystem: CBSystem
    {
        public CBCamera MainCamera;
        public Transform BillboardTransform;

        public override void AtSceneSetup()
        {
            // Searched only when unset, so an inspector assignment wins; with several cameras in
            // the scene, FindObjectOfType returns whichever Unity finds first.
            if (MainCamera == null)
            {
                MainCamera = FindObjectOfType<CBCamera>();
            }
        }

        public Transform GetBillboardTransform()
        {
            // Priority: explicit BillboardTransform, then the camera's transform, then null, which
            // callers must handle.
            if (BillboardTransform == null)
            {
                if (MainCamera != null)
                {
                    return MainCamera.gameObject.transform;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return BillboardTransform;
            }

        }

        public void SetTransform(Transform target)
        {
            if (MainCamera != null)
            {
                Debug.Log("Setting Transform for Camera: " + MainCamera.gameObject.name);
                // Copies world position and rotation once; the camera is not parented to target,
                // so later target motion is not followed. target must not be null.
                MainCamera.gameObject.transform.position = target.position;
                MainCamera.gameObject.transform.rotation = target.rotation;
            }
        }

        public void SetBrightness(float amount)
        {
            if (MainCamera != null)
            {
                MainCamera.SetBrightness(amount);
            }
        }

        public void SetSkyboxExposure(float exposure)
        {
            if (MainCamera != null)
            {
                MainCamera.SetSkyboxExposure(exposure);
            }
        }

        public void SetClearFlag(CameraClearFlags clearFlag, Color clearColor, Material customSkybox)
        {
            if (MainCamera != null)
            {
                MainCamera.SetClearFlag(clearFlag, clearColor, customSkybox);
            }
        }

        public void SetClippingPlanes(float near, float far)
        {
            if (MainCamera != null)
            {
                MainCamera.SetClippingPlanes(near, far);
            }
        }

        public void Shake(float intensity, float decay)
        {
            if (MainCamera != null)
            {
                MainCamera.Shake(intensity, decay);
            }
        }

        public void LerpMainCamera(Transform Target, float Duration, float Distance, Easing.Type EasingType)
        {
            if (MainCamera != null)
            {
                MainCamera.Lerp(Target, Duration, Distance, EasingType);
            }
        }

        public bool IsLerping()
        {
            // Reports false rather than throwing when there is no camera.
            return MainCamera != null && MainCamera.IsLerping();
        }
    }
}
