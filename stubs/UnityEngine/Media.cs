// Stand-in for the Unity engine (not the real engine): audio and animation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>Stand-in only: a clip of that name and length in seconds.</summary>
		public static AudioClip Create(string name, float length)
		{
			return new AudioClip { name = name, length = length };
		}
	}

	/// <summary>Plays its clip for the clip's length (scaled by pitch); loop wraps the time.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool loop;
		public float time;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
			time = 0f;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0f;
		}

		internal override void EngineFrame(float dt)
		{
			if (!isPlaying)
				return;
			time += dt * pitch;
			if (time < clip.length)
				return;
			if (loop)
				time %= clip.length;
			else
				Stop();
		}
	}

	public struct AnimatorStateInfo
	{
		public int shortNameHash;
		public int fullPathHash;
		public float normalizedTime;

		public bool IsName(string name)
		{
			int hash = Animator.StringToHash(name);
			return hash == shortNameHash || hash == fullPathHash;
		}
	}

	/// <summary>
	/// One layer of states that the host adds; the first is the entry state. A played state runs
	/// for its length (scaled by speed), then the animator goes back to the entry state. The entry
	/// state keeps running, its normalized time growing past 1.
	/// </summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;

		List<string> names = new List<string>();
		List<float> lengths = new List<float>();
		List<GameObject> shows = new List<GameObject>();
		[NonSerialized] int current;
		[NonSerialized] float time;

		/// <summary>Seconds spent in the current state.</summary>
		public float playbackTime
		{
			get { return time; }
		}

		/// <summary>A stable hash of the name (FNV-1a).</summary>
		public static int StringToHash(string name)
		{
			uint hash = 2166136261;
			foreach (char c in name)
				hash = (hash ^ c) * 16777619;
			return (int)hash;
		}

		/// <summary>
		/// Stand-in only: adds a state of that length in seconds; an object it shows is active while the
		/// state plays, as a clip that keys the object's active flag would have it.
		/// </summary>
		public void AddState(string name, float length, GameObject show = null)
		{
			names.Add(name);
			lengths.Add(length);
			shows.Add(show);
		}

		void Enter(int state)
		{
			shows[current]?.SetActive(false);
			current = state;
			shows[current]?.SetActive(true);
		}

		/// <summary>
		/// Without a normalized time a new state starts from 0 and the current one keeps its time.
		/// </summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			int state = names.IndexOf(stateName);
			if (state < 0)
			{
				Debug.LogWarning("Animator.Play: state " + stateName + " could not be found on " + name);
				return;
			}
			if (!float.IsNegativeInfinity(normalizedTime))
				time = normalizedTime * lengths[state];
			else if (state != current)
				time = 0f;
			Enter(state);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			if (names.Count == 0)
				return new AnimatorStateInfo();
			return new AnimatorStateInfo
			{
				shortNameHash = StringToHash(names[current]),
				fullPathHash = StringToHash("Base Layer." + names[current]),
				normalizedTime = time / lengths[current]
			};
		}

		internal override void EngineFrame(float dt)
		{
			time += dt * speed;
			if (current > 0 && time >= lengths[current])
			{
				Enter(0);
				time = 0f;
			}
		}
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2
	}

	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;
		public int tangentMode;

		public Keyframe(float time, float value, float inTangent = 0f, float outTangent = 0f)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
			this.tangentMode = 0;
		}
	}

	/// <summary>Keys sorted by time; evaluates linearly between them and holds the end values outside.</summary>
	public class AnimationCurve
	{
		readonly List<Keyframe> list = new List<Keyframe>();

		public AnimationCurve(params Keyframe[] keys)
		{
			foreach (Keyframe key in keys)
				AddKey(key);
		}

		public Keyframe[] keys
		{
			get { return list.ToArray(); }
		}

		/// <summary>Returns the key's index, or -1 when a key at that time exists already.</summary>
		public int AddKey(Keyframe key)
		{
			if (list.Exists(k => k.time == key.time))
				return -1;
			int index = list.FindIndex(k => k.time > key.time);
			if (index < 0)
				index = list.Count;
			list.Insert(index, key);
			return index;
		}

		public float Evaluate(float time)
		{
			if (list.Count == 0)
				return 0f;
			int next = list.FindIndex(k => k.time > time);
			if (next == 0)
				return list[0].value;
			if (next < 0)
				return list[list.Count - 1].value;
			Keyframe a = list[next - 1], b = list[next];
			return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
		}
	}

	public class AnimationClip : Object
	{
		internal class Binding
		{
			public string path;
			public Type type;
			public string property;
			public AnimationCurve curve;
		}

		internal readonly List<Binding> bindings = new List<Binding>();

		public bool legacy;
		public WrapMode wrapMode;

		/// <summary>The time of the last key of all curves.</summary>
		public float length
		{
			get
			{
				float end = 0f;
				foreach (Binding binding in bindings)
					foreach (Keyframe key in binding.curve.keys)
						end = Math.Max(end, key.time);
				return end;
			}
		}

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			bindings.RemoveAll(b => b.path == relativePath && b.type == type && b.property == propertyName);
			bindings.Add(new Binding { path = relativePath, type = type, property = propertyName, curve = curve });
		}

		/// <summary>Stand-in only: the curve set for that binding, or null.</summary>
		public AnimationCurve GetCurve(string relativePath, Type type, string propertyName)
		{
			Binding found = bindings.Find(b => b.path == relativePath && b.type == type && b.property == propertyName);
			return found == null ? null : found.curve;
		}

		public void EnsureQuaternionContinuity()
		{
		}
	}

	/// <summary>
	/// Legacy animation: plays a named clip, driving the blend-shape weights of SkinnedMeshRenderers
	/// ("blendShape.&lt;name&gt;" curves); a clip stops at its end unless it loops.
	/// </summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip playing;
		float time;

		public bool isPlaying
		{
			get { return playing != null; }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			clips[newName] = clip;
		}

		public void RemoveClip(string clipName)
		{
			clips.Remove(clipName);
		}

		public bool Play(string animation)
		{
			if (!clips.TryGetValue(animation, out playing))
				return false;
			time = 0f;
			Sample();
			return true;
		}

		public void Stop()
		{
			playing = null;
		}

		internal override void EngineFrame(float dt)
		{
			if (playing == null)
				return;
			time += dt;
			float length = playing.length;
			bool ended = time >= length && (playing.wrapMode != WrapMode.Loop || length <= 0f);
			if (time >= length)
				time = ended ? length : time % length;
			Sample();
			if (ended)
				playing = null;
		}

		void Sample()
		{
			foreach (AnimationClip.Binding binding in playing.bindings)
			{
				if (binding.type != typeof(SkinnedMeshRenderer) || !binding.property.StartsWith("blendShape."))
					continue;
				Transform target = binding.path.Length == 0 ? transform : transform.Find(binding.path);
				SkinnedMeshRenderer renderer = target == null ? null : target.GetComponent<SkinnedMeshRenderer>();
				if (renderer == null || renderer.sharedMesh == null)
					continue;
				int index = renderer.sharedMesh.GetBlendShapeIndex(binding.property.Substring("blendShape.".Length));
				if (index >= 0)
					renderer.SetBlendShapeWeight(index, binding.curve.Evaluate(time));
			}
		}
	}
}
