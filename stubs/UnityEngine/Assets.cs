// Unity engine stand-in: Resources, blank assets (textures, materials, sounds), renderers, lights, cameras and audio sources.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Prefabs and assets the player registers; a registered GameObject becomes a prefab: it leaves the scene (no life
	// cycle, not found, not in EngineLoop.AllObjects), so components added to it after registering never wake.
	public static class Resources
	{
		internal static Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset)
		{
			s_Assets[path] = asset;
			GameObject go = asset as GameObject;
			if (go != null)
			{
				go.m_IsAsset = true;
				GameObject.SyncTree(go);
			}
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		// Unregistered art and sound are blank placeholder assets named after the path; an unregistered prefab is null.
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (s_Assets.TryGetValue(path, out asset))
			{
				return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
			}
			if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				return null;
			}
			Type type = systemTypeInstance == typeof(Texture) ? typeof(Texture2D) : systemTypeInstance;
			asset = (Object)Activator.CreateInstance(type, true);
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			s_Assets[path] = asset;
			return asset;
		}
	}

	public class Texture : Object
	{
		internal int m_Width = 8;
		internal int m_Height = 8;

		public int width
		{
			get { return m_Width; }
		}

		public int height
		{
			get { return m_Height; }
		}
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		internal bool m_Enabled = true;
		internal Material m_Material;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public Material material
		{
			get
			{
				if (m_Material == null)
				{
					m_Material = new Material();
					m_Material.name = name;
				}
				return m_Material;
			}
			set { m_Material = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class Light : Behaviour
	{
	}

	public sealed class Skybox : Behaviour
	{
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2
	}

	// A perspective camera on the 720x1280 portrait screen, looking along its transform's forward.
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60.0f;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineLoop.s_Objects.ToArray())
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.m_OnEnabled && go.tag == "MainCamera")
					{
						return camera;
					}
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(new Vector3(position.x / Screen.width, position.y / Screen.height, 0.0f));
		}

		// The screen point (in pixels, from the bottom left) whose ray passes through that world point; z is its depth.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 local = Quaternion.Rotate(Quaternion.Inverse(transform.rotation), position - transform.position);
			return new Vector3((local.x / local.z / (tan * aspect) + 1.0f) * 0.5f * Screen.width, (local.y / local.z / tan + 1.0f) * 0.5f * Screen.height, local.z);
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x * 2.0f - 1.0f) * tan * aspect, (position.y * 2.0f - 1.0f) * tan, 1.0f);
			return new Ray(transform.position, Quaternion.Rotate(transform.rotation, local));
		}
	}

	public sealed class AudioClip : Object
	{
	}

	// Plays nothing: a blank clip ends at once, so only a looping source counts as playing (until stopped).
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1.0f;
		public bool loop;
		internal bool m_Playing;

		public bool isPlaying
		{
			get { return m_Playing && loop; }
		}

		public void Play()
		{
			m_Playing = true;
		}

		public void Stop()
		{
			m_Playing = false;
		}
	}
}
