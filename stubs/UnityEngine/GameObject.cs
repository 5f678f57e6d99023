// Unity engine stand-in: GameObject (name, tag, active flag, components, Find over active objects, SendMessage).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_Destroying;
		internal bool m_IsAsset;
		internal bool m_KeepOnLoad;
		internal string m_Tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			EngineLoop.s_Objects.Add(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public string tag
		{
			get { return m_Tag; }
			// Any string is stored as a tag here, while Unity throws when the tag is not defined
			// in its tag list.
			set { m_Tag = value; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform t = m_Transform;
				for (; t.m_Parent != null; t = t.m_Parent)
				{
					if (!t.gameObject.m_ActiveSelf)
					{
						return false;
					}
				}
				return t.gameObject.m_ActiveSelf && !t.gameObject.m_IsAsset;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			m_ActiveSelf = value;
			SyncTree(this);
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			Sync(this);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
			{
				if (c.GetType().Name == type && !c.m_Destroyed)
				{
					return c;
				}
			}
			return null;
		}

		internal T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed)
				{
					result.Add((T)(object)c);
				}
			}
			return result.ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> result = new List<T>();
			CollectInChildren(this, result);
			return result.ToArray();
		}

		private static void CollectInChildren<T>(GameObject go, List<T> result)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			result.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.m_Transform.m_Children)
			{
				CollectInChildren(child.gameObject, result);
			}
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			string rest = string.Join("/", parts, 1, parts.Length - 1);
			foreach (GameObject go in EngineLoop.s_Objects.ToArray())
			{
				if (go.name != parts[0] || !go.activeInHierarchy || go.m_Destroyed)
				{
					continue;
				}
				if (name.StartsWith("/") && go.m_Transform.m_Parent != null)
				{
					continue;
				}
				if (parts.Length == 1)
				{
					return go;
				}
				Transform t = go.m_Transform.Find(rest);
				if (t != null && t.gameObject.activeInHierarchy)
				{
					return t.gameObject;
				}
			}
			return null;
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Send(this, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Send(this, methodName, value, true, options);
		}

		// Calls the method of that name on every MonoBehaviour of an active object, as Unity's SendMessage does;
		// an exception in the receiver is logged, not thrown to the sender.
		internal static bool Send(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy && !go.m_Destroyed)
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.m_Destroyed)
					{
						continue;
					}
					MethodInfo method = FindMethod(c.GetType(), methodName, value, hasValue);
					if (method == null)
					{
						continue;
					}
					received = true;
					object[] args = null;
					if (method.GetParameters().Length == 1)
					{
						Type p = method.GetParameters()[0].ParameterType;
						args = new object[] { value ?? (p.IsValueType ? Activator.CreateInstance(p) : null) };
					}
					EngineLoop.Invoke(c, method, args);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
			return received;
		}

		internal static MethodInfo FindMethod(Type type, string methodName, object value, bool hasValue)
		{
			MethodInfo none = null;
			MethodInfo one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != methodName)
					{
						continue;
					}
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 && none == null)
					{
						none = m;
					}
					else if (ps.Length == 1 && one == null && (value == null ? !hasValue || !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
					{
						one = m;
					}
				}
			}
			if (hasValue)
			{
				return one ?? none;
			}
			return none ?? one;
		}

		// Life cycle: brings every component of the object in line with whether it runs (active, in the scene, not
		// being destroyed): Awake once, then OnEnable / OnDisable as the component is enabled and the object runs.
		internal static void Sync(GameObject go)
		{
			if (EngineLoop.s_Loading)
			{
				return;
			}
			bool running = go.IsRunning();
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c.m_Destroyed)
				{
					continue;
				}
				MonoBehaviour mb = c as MonoBehaviour;
				if (running && !c.m_Awoken && !c.m_Destroying)
				{
					c.m_Awoken = true;
					if (mb != null)
					{
						EngineLoop.CallMessage(mb, "Awake");
					}
				}
				Behaviour b = c as Behaviour;
				bool want = running && !c.m_Destroying && c.m_Awoken && (b == null || b.m_Enabled);
				if (want && !c.m_OnEnabled)
				{
					c.m_OnEnabled = true;
					if (mb != null)
					{
						EngineLoop.CallMessage(mb, "OnEnable");
					}
				}
				else if (!want && c.m_OnEnabled)
				{
					c.m_OnEnabled = false;
					if (mb != null)
					{
						EngineLoop.CallMessage(mb, "OnDisable");
					}
				}
				if ((!running || c.m_Destroying) && mb != null)
				{
					mb.StopAllCoroutines();
				}
			}
		}

		internal static void SyncTree(GameObject go)
		{
			Sync(go);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				SyncTree(child.gameObject);
			}
		}

		internal bool IsRunning()
		{
			Transform t = m_Transform;
			for (; t != null; t = t.m_Parent)
			{
				GameObject go = t.gameObject;
				if (!go.m_ActiveSelf || go.m_Destroying || go.m_Destroyed)
				{
					return false;
				}
				if (t.m_Parent == null && go.m_IsAsset)
				{
					return false;
				}
			}
			return true;
		}

		// End-of-frame destruction of the object and its children: OnDisable, OnDestroy, then the objects equal null.
		internal void DestroyNow()
		{
			if (m_Destroyed)
			{
				return;
			}
			m_Destroying = true;
			SyncTree(this);
			CallOnDestroy(this);
			if (m_Transform.m_Parent != null)
			{
				m_Transform.m_Parent.m_Children.Remove(m_Transform);
				m_Transform.m_Parent = null;
			}
			MarkDestroyed(this);
		}

		private static void CallOnDestroy(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour && c.m_Awoken)
				{
					EngineLoop.CallMessage((MonoBehaviour)c, "OnDestroy");
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				CallOnDestroy(child.gameObject);
			}
		}

		private static void MarkDestroyed(GameObject go)
		{
			EngineLoop.s_Objects.Remove(go);
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components)
			{
				c.m_Destroyed = true;
			}
			foreach (Transform child in go.m_Transform.m_Children)
			{
				MarkDestroyed(child.gameObject);
			}
		}
	}
}
