/*
 * Builds a VR scene around the stereo camera and runs an SCL action of VR commands at its start.
 * It then checks the SDK manager's settings, the camera, the cockpit, the world map and the
 * warning sign. Start is the shared setup. Each test's commands run in one action that ends with a
 * "done" mark, and two frames are stepped before the checks. The other tests cover the body
 * tracking system's per-part reset and how the stereo camera copies clear flag, skybox and
 * clipping changes to both eyes.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZalveTec.Systems;
using ZalveTec.uSCL;
using ZalveTec.Utils;

/// <summary>
/// A VR scene: the VR SDK's manager, the stereo camera with its brightness overlay, a head tracker,
/// the cockpit, the VR world map and the PC VR warning sign.
/// </summary>
public class VRTests
{
	CBOVRCamera cam;
	CBOVRTracker head;
	Cockpit cockpit;
	WorldMapControllerVR map;
	GalaxyVR galaxy;
	PCVR pcvr;
	GameObject target;

	/// <summary>
	/// The scene with an action of the given commands run at start, logging "done" at its end.
	/// </summary>
	void Start(params System.Action<GameObject>[] steps)
	{
		Scl.Scene(() =>
		{
			new GameObject("OVR").With<OVRManager>();
			cam = new GameObject("Stereo camera").With<CBOVRCamera>(c =>
			{
				c.OVRCameraRigRef = new GameObject("Rig").With<OVRCameraRig>();
				// Each eye is a Camera under the rig with its own Skybox and material, so a shared
				// skybox can be seen replacing both.
				c.LeftEye = Eye("Left eye", c.OVRCameraRigRef.transform);
				c.RightEye = Eye("Right eye", c.OVRCameraRigRef.transform);
				c.Overlay = new GameObject("Overlay").With<SetMaterialAlphaSprite>();
			});
			head = new GameObject("Head").With<CBOVRTracker>();
			cockpit = new GameObject("Cockpit").With<Cockpit>(c => c.MainScreenCaption = new GameObject("Caption").With<Text>());
			target = new GameObject("Target");
			target.transform.position = new Vector3(10, 0, 0);
			map = new GameObject("World map").With<WorldMapControllerVR>();
			galaxy = new GameObject("Galaxy 2").With<GalaxyVR>();
			pcvr = new GameObject("PCVR").With<PCVR>(p => p.WarningSign = new GameObject("Warning sign"));
			// The "done" mark comes last, so it is logged only after every step has finished,
			// including any step that waits.
			Scl.Act("Start", steps.Append(Scl.Mark("done")).ToArray()).ExecuteOnStart = true;
		});
		EngineHost.Frames(2);
	}

	static Camera Eye(string name, Transform rig)
	{
		Camera eye = new GameObject(name).With<Camera>();
		eye.transform.SetParent(rig, false);
		eye.gameObject.With<Skybox>(s => s.material = new Material());
		return eye;
	}

	[Fact]
	public void Job14_VR()
	{
		Start(Scl.Do<EnablePositionTracking>(c => c.State = EnableState.Disable), Scl.Do<EnableTimeWarp>(c => c.State = EnableState.Disable),
			Scl.Do<SetChromaticAberration>(c => c.State = EnableState.Disable),
			Scl.Do<SetBodyTracker>(c => { c.Type = HumanBodyParts.Head; c.Target = head; }), Scl.Do<ResetBodyTracker>(c => c.Type = HumanBodyParts.Head),
			Scl.Do<SetCameraBrightness>(c => c.Brightness = 0.25f), Scl.Do<CockpitSetScreenCaption>(c => c.Text = "Galaxy 2"),
			Scl.Do<SetCockpitLookAtTarget>(c => c.Target = target), Scl.Do<VRWorldmapSelectGalaxy>(c => c.TargetGalaxy = galaxy),
			Scl.Do<VRWorldmapSetZoomTarget>(c => c.Target = target), Scl.Do<PCVRHideWarningSign>(), Scl.Do<WaitForHSWDismiss>());
		Assert.False(OVRManager.instance.usePositionTracking || OVRManager.instance.timeWarp);
		Assert.Equal(0u, OVRManager.display.distortionCaps & 1u);
		// The head reset in the action recenters once because SetBodyTracker gave the head a
		// tracker first.
		Assert.Equal(1, OVRManager.display.recenterCount);
		// A brightness of 0.25 leaves the overlay at alpha 1 − 0.25 = 0.75.
		Assert.Equal(0.75f, cam.Overlay.GetComponent<SpriteRenderer>().color.a, 3);
		Assert.Equal("Galaxy 2", cockpit.MainScreenCaption.text);
		// The target sits at (10, 0, 0) and the cockpit at the origin, so looking at the target
		// turns the cockpit's forward to +x.
		Assert.Equal(1f, cockpit.transform.forward.x, 3);
		Assert.Same(galaxy, map.SelectedGalaxy);
		Assert.Same(target, map.ZoomTarget);
		Assert.True(pcvr.IsWarningSignHidden());

		// The health and safety warning holds the action until dismissed.
		Assert.Empty(Scl.Log);
		// "done" is logged one frame after the dismissal, not at the moment of it.
		OVRManager.DismissHSWDisplay();
		EngineHost.Frame();
		Assert.Equal("done", Scl.Logged);

		// A screenshot is taken by a camera copied from the left eye while the rig is off.
		string file = Path.GetTempFileName();
		cam.CaptureScreenshot(file, 1);
		Assert.False(cam.OVRCameraRigRef.gameObject.activeSelf);
		Assert.Equal(137, File.ReadAllBytes(file)[0]);
		// The rig stays off for a while after the capture, and 310 frames are enough here to see
		// it back on.
		EngineHost.Frames(310);
		Assert.True(cam.OVRCameraRigRef.gameObject.activeSelf);
	}

	[Fact]
	public void BodyTrackersResetOnlyTheirPart()
	{
		Start();
		BodyTrackingSystem trackers = Scl.Get<BodyTrackingSystem>();
		trackers.SetTracker(HumanBodyParts.LeftHand, head);
		trackers.ResetTracker(HumanBodyParts.Head);
		// Neither the head, which has no tracker in this test, nor All recenters. Only the left
		// hand's own reset does.
		trackers.ResetTracker(HumanBodyParts.All);
		Assert.Equal(0, OVRManager.display.recenterCount);
		trackers.ResetTracker(HumanBodyParts.LeftHand);
		Assert.Equal(1, OVRManager.display.recenterCount);
		// Clearing the tracker with null makes the next left-hand reset do nothing.
		trackers.SetTracker(HumanBodyParts.LeftHand, null);
		trackers.ResetTracker(HumanBodyParts.LeftHand);
		Assert.Equal(1, OVRManager.display.recenterCount);
	}

	[Fact]
	public void StereoCamKeepsBothEyesInStep()
	{
		Material sky = new Material();
		Start(Scl.Do<SetClearFlag>(c => { c.ClearFlag = CameraClearFlags.Skybox; c.CustomSkybox = sky; }), Scl.Do<SetSkyboxExposure>(c => c.Exposure = 0.4f),
			Scl.Do<SetClippingPlanes>(c => { c.Near = 0.5f; c.Far = 50f; }));
		foreach (Camera eye in new[] { cam.LeftEye, cam.RightEye })
		{
			Assert.Same(sky, eye.GetComponent<Skybox>().material);
			// Both eyes hold this one material, so the exposure set once is read back for each
			// eye.
			Assert.Equal(0.4f, sky.GetFloat("_Exposure"));
			Assert.Equal((0.5f, 50f), (eye.nearClipPlane, eye.farClipPlane));
		}
		Color red = new Color(1, 0, 0, 1);
		// A null skybox changes the flags and the colour on both eyes but keeps the skybox
		// material set earlier.
		cam.SetClearFlag(CameraClearFlags.SolidColor, red, null);
		Assert.Equal((CameraClearFlags.SolidColor, red), (cam.RightEye.clearFlags, cam.LeftEye.backgroundColor));
		Assert.Same(sky, cam.RightEye.GetComponent<Skybox>().material);
	}
}
