using UnityEngine;
using ZalveTec.Utils;

/// <summary>
/// The camera that CameraSystem and the camera commands drive: BasicCamera for one view,
/// StereoCam for the two eyes of a VR headset.
/// </summary>
public abstract class CBCamera : MonoBehaviour
{
    /// <summary>
    /// 0 is black, 1 the full picture.
    /// </summary>
    public abstract void SetBrightness(float targetBrightness);

    public abstract void SetSkyboxExposure(float exposure);

    public abstract void Shake(float intensity, float decay);

    public abstract void Fade(InOut FadeType, float Duration);

    public abstract bool IsFadedOut();

    public abstract bool IsFadedIn();

    public abstract void CaptureScreenshot(string Filename, int superSize);

    public abstract void SetClearFlag(CameraClearFlags clearFlag, Color clearColor, Material customSkybox);

    public abstract void SetClippingPlanes(float near, float far);

    public abstract void Lerp(Transform Target, float Duration, float Distance, Easing.Type EasingType);

    public abstract bool IsLerping();

    public abstract Vector3 ScreenToWorldPoint(Vector3 position);

    public abstract Vector3 WorldToScreenPoint(Vector3 position);

    public abstract Ray ScreenPointToRay(Vector3 position);
}
