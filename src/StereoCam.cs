/*
 * Base stereo camera that keeps two eye cameras in step. Clear flags, background colours,
 * skyboxes, exposure and clipping planes are written to both eyes. Movement is handed to the
 * required LerpComponent, and screenshots go straight to Application.CaptureScreenshot. Start
 * caches the LerpComponent and each eye's Skybox, so the skybox methods rely on Start having run.
 */
using UnityEngine;
using ZalveTec.Utils;


[RequireComponent( typeof( LerpComponent ) )]
public class StereoCam : CBCamera
{
    public Camera           LeftEye;
    public Camera           RightEye;
    public Transform        EyeCenter;

    protected LerpComponent lerpCompRef;

    protected Skybox        leftSkybox;
    protected Skybox        rightSkybox;

    void Start()
    {
        // RequireComponent on the class keeps this lookup from returning null.
        lerpCompRef = gameObject.GetComponent<LerpComponent>();
        leftSkybox = LeftEye.gameObject.GetComponent<Skybox>();
        rightSkybox = RightEye.gameObject.GetComponent<Skybox>();
    }

    override public void SetBrightness( float targetBrightness )
    {

    }

    override public void CaptureScreenshot( string Filename, int superSize )
    {
        Application.CaptureScreenshot( Filename, superSize );
    }

    override public void SetSkyboxExposure( float exposure )
    {
        // Both skybox components must exist, either from Start or from SetClearFlag with Skybox.
        leftSkybox.material.SetFloat( "_Exposure", exposure );
        rightSkybox.material.SetFloat( "_Exposure", exposure );
    }

    override public void Shake( float intensity, float decay )
    {
    }

    override public void Fade( InOut FadeType, float Duration )
    {

    }

    override public void SetClearFlag( CameraClearFlags clearFlag, Color clearColor, Material customSkybox )
    {
        LeftEye.clearFlags = clearFlag;
        RightEye.clearFlags = clearFlag;

        // The background colour is only written for SolidColor, and other flags keep the previous
        // colour.
        if ( clearFlag == CameraClearFlags.SolidColor ) {
            LeftEye.backgroundColor = clearColor;
            RightEye.backgroundColor = clearColor;
        }
        if ( clearFlag == CameraClearFlags.Skybox ) {
            // An eye without a Skybox gets one here, so switching to Skybox works even if Start
            // found none.
            if ( leftSkybox == null ) {
                leftSkybox = LeftEye.gameObject.AddComponent<Skybox>();
            }
            if ( rightSkybox == null ) {
                rightSkybox = RightEye.gameObject.AddComponent<Skybox>();
            }
            leftSkybox.material = customSkybox;
            rightSkybox.material = customSkybox;
        }
    }

    override public void SetClippingPlanes( float near, float far )
    {
        LeftEye.nearClipPlane = near;
        LeftEye.farClipPlane = far;
        RightEye.nearClipPlane = near;
        RightEye.farClipPlane = far;
    }

    override public bool IsFadedOut()
    {
        return false;
    }

    override public bool IsFadedIn()
    {
        return false;
    }

    override public void Lerp( Transform Target, float Duration, float Distance, Easing.Type EasingType )
    {
        // Duration, Distance and easing pass through unchanged, and IsLerping reads the same
        // component's state.
        lerpCompRef.Lerp( Target, Duration, Distance, EasingType );
    }

    override public bool IsLerping()
    {
        return lerpCompRef.isLerping();
    }

    override public Vector3 ScreenToWorldPoint( Vector3 position )
    {
        return Vector3.zero;
    }

    override public Vector3 WorldToScreenPoint( Vector3 position )
    {
        return Vector3.zero;
    }

    override public Ray ScreenPointToRay( Vector3 position )
    {
        return new Ray();
    }

}
