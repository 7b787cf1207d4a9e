// Stand-in for the Unity engine (not the real engine): cameras, skyboxes, materials, meshes, sprites and renderers.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	/// <summary>
	/// Looks along its forward axis; the screen is Screen.width x Screen.height pixels around the
	/// view's centre. A screen point's z is the distance in front of the camera.
	/// </summary>
	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public int cullingMask = -1;

		/// <summary>The first enabled camera tagged MainCamera, else the first enabled camera.</summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera camera in FindObjectsOfType<Camera>())
				{
					if (!camera.enabled)
						continue;
					if (camera.CompareTag("MainCamera"))
						return camera;
					first = first ?? camera;
				}
				return first;
			}
		}

		/// <summary>World units per screen pixel at that distance in front of the camera.</summary>
		float UnitsPerPixel(float distance)
		{
			float halfHeight = orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return 2f * halfHeight / Screen.height;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float scale = UnitsPerPixel(position.z);
			Vector3 local = new Vector3((position.x - Screen.width * 0.5f) * scale, (position.y - Screen.height * 0.5f) * scale, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float scale = UnitsPerPixel(local.z);
			return new Vector3(local.x / scale + Screen.width * 0.5f, local.y / scale + Screen.height * 0.5f, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		public float GetFloat(string name)
		{
			float value;
			floats.TryGetValue(name, out value);
			return value;
		}
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class RenderTexture : Object
	{
	}

	public class Mesh : Object
	{
		readonly List<string> blendShapes = new List<string>();

		/// <summary>Stand-in only: adds a blend shape of that name.</summary>
		public void AddBlendShape(string name)
		{
			blendShapes.Add(name);
		}

		public string GetBlendShapeName(int shapeIndex)
		{
			return blendShapes[shapeIndex];
		}

		public int GetBlendShapeIndex(string blendShapeName)
		{
			return blendShapes.IndexOf(blendShapeName);
		}
	}

	public class SkinnedMeshRenderer : Component
	{
		public Mesh sharedMesh;

		readonly Dictionary<int, float> weights = new Dictionary<int, float>();

		public float GetBlendShapeWeight(int index)
		{
			float weight;
			weights.TryGetValue(index, out weight);
			return weight;
		}

		public void SetBlendShapeWeight(int index, float value)
		{
			weights[index] = value;
		}
	}
}
