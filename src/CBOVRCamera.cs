/*
 * Camera for the Oculus rig that sends brightness to an overlay sprite and takes screenshots from
 * a separate mono camera. CaptureScreenshot hides the rig and copies the left eye's settings and
 * skybox material to a capture camera, which is made on first use and then kept. It then requests
 * the capture and starts restoreView, which waits five seconds, hides that camera and shows the
 * rig again.
 */
using UnityEngine;
using System.Collections;
using ZalveTec.Utils;


public class CBOVRCamera : StereoCam
{
    public OVRManager               OVRManagerRef;
    public OVRCameraRig             OVRCameraRigRef;
    public SetMaterialAlphaSprite   Overlay;

    GameObject                      captureCamObject;

    public override void SetBrightness( float targetBrightness )
    {
        // The overlay gets the inverse value, so a target of 0.8 passes 0.2.
        Overlay.SetBrightness( 1.0f - targetBrightness );
    }

    public override void CaptureScreenshot( string Filename, int superSize )
    {
        OVRCameraRigRef.gameObject.SetActive( false );

        Camera myCamera;
        Skybox mySkybox;
        if ( captureCamObject == null ) {
            captureCamObject = new GameObject();
            myCamera = captureCamObject.AddComponent<Camera>();
            mySkybox = captureCamObject.AddComponent<Skybox>();
        }
        else {
            myCamera = captureCamObject.GetComponent<Camera>();
            mySkybox = captureCamObject.GetComponent<Skybox>();
        }
        // This reads leftSkybox, which StereoCam sets in Start, so the left eye must carry a
        // Skybox component.
        mySkybox.material = leftSkybox.material;

        myCamera.clearFlags = LeftEye.clearFlags;
        myCamera.cullingMask = LeftEye.cullingMask;
        myCamera.farClipPlane = LeftEye.farClipPlane;
        myCamera.nearClipPlane = LeftEye.nearClipPlane;
        myCamera.transform.position = LeftEye.transform.position;
        myCamera.transform.rotation = LeftEye.transform.rotation;

        captureCamObject.SetActive( true );
        Application.CaptureScreenshot( Filename, superSize );

        // The coroutine is started by its name, so renaming restoreView would stop the view from
        // being restored.
        base.StartCoroutine( "restoreView" );
    }

    IEnumerator restoreView()
    {
        yield return new WaitForSeconds( 5.0f );
        captureCamObject.SetActive( false );
        OVRCameraRigRef.gameObject.SetActive( true );
    }
}
