/*
 * Runs camera commands through an Scl action in a scene that Start builds, then checks the cameras
 * frame by frame. Start fills the cams and place fields that the tests read afterwards, gives each
 * camera's Skybox its own material so Exposure can read _Exposure, and ends the action with a
 * "done" mark, so Scl.Logged shows when every command has finished. Brightness reads the
 * StandardCameraEffects value that fades change. Mid-fade values are checked with ranges and final
 * values exactly.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using ZalveTec.Systems;
using ZalveTec.uSCL;
using ZalveTec.Utils;

/// <summary>
/// A scene with the systems, the given basic cameras (the first is the camera system's), places to
/// look at or go to, and an action of camera commands run at start that logs "done" at its end.
/// </summary>
public class CameraTests
{
	/// <summary>
	/// Start fills these inside the scene builder, and the test bodies and helpers read them after
	/// the scene is built.
	/// </summary>
	BasicCamera[] cams;
	Transform lookAt, spot, billboard;

	void Start(int cameras, params System.Action<GameObject>[] steps)
	{
		Scl.Scene(() =>
		{
			lookAt = Place("Look at", 0, 0, 10);
			spot = Place("Spot", 3, 2, 1);
			billboard = Place("Billboard", 0, 5, 0);
			// Camera i is named "Camera i", counting from 1; the first is the one the camera
			// system uses.
			cams = Enumerable.Range(1, cameras).Select(i => new GameObject("Camera " + i).With<BasicCamera>()).ToArray();
			foreach (BasicCamera cam in cams)
			{
				// Exposure reads _Exposure from this material, so each camera needs a material of
				// its own.
				cam.GetComponent<Skybox>().material = new Material();
			}
			// The mark is appended after the given steps, so "done" is logged only once the last
			// command has finished.
			Scl.Act("Camera work", steps.Append(Scl.Mark("done")).ToArray()).ExecuteOnStart = true;
		});
	}

	/// <summary>
	/// Creates an empty object at the given world position and returns its transform.
	/// </summary>
	static Transform Place(string name, float x, float y, float z) => new GameObject(name) { transform = { position = new Vector3(x, y, z) } }.transform;

	float Brightness(int cam = 0) => cams[cam].GetComponent<StandardCameraEffects>().brightness;

	/// <summary>
	/// Only the first camera's skybox is read.
	/// </summary>
	float Exposure => cams[0].GetComponent<Skybox>().material.GetFloat("_Exposure");

	[Fact]
	public void Job15_Camera()
	{
		Color grey = new Color(0.5f, 0.5f, 0.5f, 1);
		// The steps are a fade-out, a skybox fade-in and a move toward lookAt that stops 4 units
		// short, each of duration 0.5, followed by clear flag, clipping planes, billboard, placing
		// the camera on spot and a shake.
		Start(1, Scl.Do<FadeCamera>(c => { c.FadeType = InOut.Out; c.Duration = 0.5f; }), Scl.Do<FadeSkybox>(c => { c.FadeType = InOut.In; c.Duration = 0.5f; }),
			Scl.Do<LerpCamera>(c => { c.Target = lookAt; c.Duration = 0.5f; c.Distance = 4; }),
			Scl.Do<SetClearFlag>(c => { c.ClearFlag = CameraClearFlags.SolidColor; c.SolidColor = grey; }),
			Scl.Do<SetClippingPlanes>(c => { c.Near = 0.2f; c.Far = 100; }), Scl.Do<SetBillboardTransform>(c => c.BillboardTransform = billboard),
			Scl.Do<SetCameraTransform>(c => c.Target = spot), Scl.Do<ShakeCamera>(c => { c.Intensity = 0.3f; c.Decay = 0.03f; }));
		Camera camera = cams[0].GetComponent<Camera>();
		// At 15 frames the fade-out is partway, so brightness lies between 0.3 and 0.7; at 45
		// frames it is 0 and the skybox fade is under way.
		EngineHost.Frames(15);
		Assert.InRange(Brightness(), 0.3f, 0.7f);
		EngineHost.Frames(30);
		Assert.Equal(0f, Brightness());
		Assert.InRange(Exposure, 0.1f, 0.4f);
		EngineHost.Frames(30);
		// The skybox fade ends at exposure 0.5.
		Assert.Equal(0.5f, Exposure);
		// The camera starts at z 0 and stops at 10 − 4 = 6, so while it is still moving z lies
		// strictly between the two.
		Assert.InRange(camera.transform.position.z, 0.1f, 5.9f);
		// An empty log means the action has not reached its mark yet.
		Assert.Empty(Scl.Log);

		EngineHost.Frames(20);
		Assert.Equal("done", Scl.Logged);
		Assert.Equal((CameraClearFlags.SolidColor, grey), (camera.clearFlags, camera.backgroundColor));
		Assert.Equal((0.2f, 100f), (camera.nearClipPlane, camera.farClipPlane));
		Assert.Same(billboard, Scl.Get<CameraSystem>().GetBillboardTransform());
		// The shake that follows SetCameraTransform still moves the camera off spot; 10 frames
		// later it has died out, and the camera sits exactly on spot.
		Assert.True(spot.position != camera.transform.position);
		EngineHost.Frames(10);
		Assert.True(spot.position == camera.transform.position);
	}

	[Fact]
	public void LerpStopsAtDistanceFromTarget()
	{
		Start(1, Scl.Do<LerpCamera>(c => { c.Target = lookAt; c.Duration = 0.5f; c.Distance = 4; c.EasingType = Easing.Type.EaseInOut; }));
		EngineHost.Frames(40);
		Assert.Equal("done", Scl.Logged);
		// lookAt is at z 10 and Distance is 4, so the camera ends at z 6, eased or not.
		Assert.Equal(6f, cams[0].transform.position.z, 3);
	}

	[Fact]
	public void CommandsOnAGivenCameraLeaveTheSystemsCamera()
	{
		Start(2, Scl.Do<FadeCamera>(c => { c.Cam = cams[1]; c.FadeType = InOut.Out; c.Duration = 0.1f; }),
			Scl.Do<SetCameraTransform>(c => { c.Cam = cams[1]; c.Target = spot; }), Scl.Do<SetClippingPlanes>(c => { c.Cam = cams[1]; c.Far = 50; }));
		EngineHost.Frames(10);
		Assert.Equal("done", Scl.Logged);
		// Only the second camera fades and moves; the first keeps brightness 1 and stays at the
		// origin.
		Assert.Equal((1f, 0f), (Brightness(0), Brightness(1)));
		Assert.Equal((Vector3.zero, spot.position), (cams[0].transform.position, cams[1].transform.position));
		// The near plane is kept at 0.01 at least.
		Assert.Equal((0.3f, 0.01f, 50f), (cams[0].GetComponent<Camera>().nearClipPlane, cams[1].GetComponent<Camera>().nearClipPlane, cams[1].GetComponent<Camera>().farClipPlane));
	}

	[Fact]
	public void CommandsWithoutACameraPassAtOnce()
	{
		// With no camera in the scene, each command finishes at once, so a single frame reaches
		// the mark.
		Start(0, Scl.Do<LerpCamera>(c => c.Target = lookAt), Scl.Do<ShakeCamera>(), Scl.Do<SetClippingPlanes>(), Scl.Do<SetCameraBrightness>());
		EngineHost.Frame();
		Assert.Equal("done", Scl.Logged);
	}

	[Fact]
	public void CameraSwitchByKeys()
	{
		Start(0);
		// CameraSwitch toggles these plain cameras, not the BasicCamera of the scene.
		Camera[] cameras = Enumerable.Range(1, 3).Select(i => new GameObject("View " + i).With<Camera>()).ToArray();
		new GameObject("Switch").With<CameraSwitch>(s =>
		{
			s.Cameras = cameras;
			s.DefaultCamera = cameras[1];
			// With ActivateOnStart set, only the default camera, index 1, is active after the
			// first frame.
			s.ActivateOnStart = true;
			s.NextCamera = new[] { KeyCode.N, KeyCode.RightArrow };
			s.PreviousCamera = new[] { KeyCode.P };
		});
		EngineHost.Frame();
		// The index expected after each key: None leaves 1, RightArrow moves to 2, N wraps to 0
		// and P wraps back from 0 to 2.
		int[] shown = { 1, 2, 0, 2 };
		foreach ((KeyCode key, int i) in new[] { KeyCode.None, KeyCode.RightArrow, KeyCode.N, KeyCode.P }.Select((k, i) => (k, i)))
		{
			// Each key is held for one frame and released for one, so every step counts as a
			// single press.
			Input.SetKey(key, true);
			EngineHost.Frame();
			Input.SetKey(key, false);
			EngineHost.Frame();
			// Exactly one camera, the expected one, is active.
			Assert.Equal(new[] { 0, 1, 2 }.Select(c => c == shown[i]), cameras.Select(c => c.gameObject.activeSelf));
		}
	}
}
