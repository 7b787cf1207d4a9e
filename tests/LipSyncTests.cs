using System.Linq;
using UnityEngine;
using Xunit;
using ZalveTec.LipSync;

public class LipSyncTests
{
	/// <summary>
	/// A face whose mesh has the blend shapes AI, O and MBP; the phonemes AI and E share AI.
	/// </summary>
	static RuntimeLipSyncAnimator Face()
	{
		RuntimeLipSyncAnimator animator = null;
		Scl.Scene(() =>
		{
			GameObject face = new GameObject("Face");
			Mesh mesh = new Mesh();
			mesh.AddBlendShape("AI");
			mesh.AddBlendShape("O");
			mesh.AddBlendShape("MBP");
			LipSyncModel model = face.AddComponent<LipSyncModel>();
			model.blendShapeMesh = face.AddComponent<SkinnedMeshRenderer>();
			model.blendShapeMesh.sharedMesh = mesh;
			model.Phonemes = new[] { Blend("AI", 0), Blend("E", 0), Blend("O", 1), Blend("MBP", 2) };
			animator = face.AddComponent<RuntimeLipSyncAnimator>();
			animator.Animator = face.AddComponent<Animation>();
			animator.LipSyncModel = model;
			animator.AnimationStrength = 80f;
		});
		return animator;
	}

	static LipSyncModel.PhonemeBlend Blend(string phoneme, int shape) => new LipSyncModel.PhonemeBlend { Phoneme = phoneme, BlendShape = shape };

	[Fact]
	public void Job19_LipSync()
	{
		RuntimeLipSyncAnimator animator = Face();
		SkinnedMeshRenderer mouth = animator.GetComponent<SkinnedMeshRenderer>();
		string Weights() => string.Join(",", Enumerable.Range(0, 3).Select(i => mouth.GetBlendShapeWeight(i)));

		// Timings are read with a dot under a culture that writes decimals with a comma too.
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try
		{
			animator.Play(new TextAsset("Type,Phoneme,Time\nW,hello,0.4\nP,AI,0.5\nP,O,1.0\nP,rest,1.5\n"));
		}
		finally
		{
			System.Globalization.CultureInfo.CurrentCulture = culture;
		}
		EngineHost.Frames(36);
		Assert.Equal("80,0,0", Weights());
		EngineHost.Frames(36);
		Assert.Equal("0,80,0", Weights());
		EngineHost.Frames(30);
		Assert.Equal("0,0,0", Weights());
		Assert.False(animator.Animator.isPlaying);
	}

	/// <summary>
	/// A sound at 0 starts at full strength; a sound closer than the ramp to the one before rises
	/// from that one's time; a rest closes the sound; after it only the fade-in is keyed.
	/// </summary>
	[Fact]
	public void CreateAnimation_Keys()
	{
		RuntimeLipSyncAnimator animator = Face();
		AnimationClip clip = animator.CreateAnimation(new TextAsset("Type,Phoneme,Time\nP,AI,0\nP,O,0.05\nP,rest,0.5\nP,E,0.8\n"));
		string Keys(string shape) => string.Join(" ", clip.GetCurve("", typeof(SkinnedMeshRenderer), "blendShape." + shape).keys.Select(k => k.time + ":" + k.value));

		Assert.Equal("0:80 0.05:0 0.7:0 0.8:80", Keys("AI"));
		Assert.Equal("0:0 0.05:80 0.4:80 0.5:0", Keys("O"));
		Assert.Equal("", Keys("MBP"));
		Assert.Equal(WrapMode.Once, clip.wrapMode);
	}
}
