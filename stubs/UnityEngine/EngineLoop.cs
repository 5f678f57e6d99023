// Unity engine stand-in: the player loop (frames of 1/30 s: Start, Update, coroutines, animation, LateUpdate, destroys, scene loads).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public static Action<int> SceneLoader;

		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		internal static int s_PendingLevel = -1;
		internal static AsyncOperation s_PendingOperation;
		internal static bool s_Loading;

		private static Dictionary<Type, Dictionary<string, MethodInfo>> s_Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		public static IEnumerable<GameObject> AllObjects
		{
			get
			{
				List<GameObject> result = new List<GameObject>();
				foreach (GameObject go in s_Objects)
				{
					if (!go.transform.root.gameObject.m_IsAsset)
					{
						result.Add(go);
					}
				}
				return result;
			}
		}

		public static void Run(float seconds)
		{
			int frames = Mathf.RoundToInt(seconds / Time.deltaTime);
			for (int i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		/// <summary>
		/// A frame here calls only Start, Update, coroutine steps, Animation and LateUpdate, then
		/// the end-of-frame destroys and scene loads; Frame calls no FixedUpdate, OnGUI or physics
		/// step, unlike Unity's player loop, which runs them.
		/// </summary>
		public static void Frame()
		{
			Time.s_FrameCount++;
			Time.s_Time += Time.deltaTime;
			Input.BeginFrame();

			bool started = true;
			while (started)
			{
				started = false;
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (!mb.m_Started && mb.m_OnEnabled && !mb.m_Destroyed)
					{
						mb.m_Started = true;
						started = true;
						CallMessage(mb, "Start");
					}
				}
			}
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.m_Started && mb.m_OnEnabled && !mb.m_Destroyed)
				{
					CallMessage(mb, "Update");
				}
			}
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (!co.m_Done && co.m_LastFrame != Time.frameCount && co.IsReady())
				{
					co.Step();
				}
			}
			s_Coroutines.RemoveAll(co => co.m_Done);
			foreach (GameObject go in s_Objects.ToArray())
			{
				Animation anim = go.GetComponent<Animation>();
				if (anim != null && anim.m_OnEnabled)
				{
					anim.Advance(Time.deltaTime);
				}
			}
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.m_Started && mb.m_OnEnabled && !mb.m_Destroyed)
				{
					CallMessage(mb, "LateUpdate");
				}
			}
			EndOfFrame();
		}

		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.transform.m_Parent == null)
				{
					go.DestroyNow();
				}
			}
			s_Objects.Clear();
			s_Coroutines.Clear();
			s_Destroys.Clear();
			s_PendingLevel = -1;
			s_PendingOperation = null;
			s_Loading = false;
			SceneLoader = null;
			Time.s_Time = 0.0f;
			Time.s_FrameCount = 0;
			Time.s_Clock.Restart();
			Input.Reset();
			Resources.s_Assets.Clear();
			// Reset reseeds s_Random with the fixed seed 0, so the sequence it gives repeats after
			// every Reset; Unity seeds its Random differently on each start.
			Random.s_Random = new System.Random(0);
			Application.HasQuit = false;
		}

		private static void EndOfFrame()
		{
			List<KeyValuePair<Object, float>> destroys = s_Destroys;
			s_Destroys = new List<KeyValuePair<Object, float>>();
			foreach (KeyValuePair<Object, float> pair in destroys)
			{
				if (pair.Value > Time.time + 0.0001f)
				{
					s_Destroys.Add(pair);
				}
				else
				{
					if (pair.Key is GameObject)
					{
						((GameObject)pair.Key).DestroyNow();
					}
					else if (pair.Key is Component)
					{
						((Component)pair.Key).DestroyNow();
					}
					else
					{
						pair.Key.m_Destroyed = true;
					}
				}
			}
			if (s_PendingLevel >= 0)
			{
				int level = s_PendingLevel;
				AsyncOperation operation = s_PendingOperation;
				s_PendingLevel = -1;
				s_PendingOperation = null;
				foreach (GameObject go in s_Objects.ToArray())
				{
					if (go.transform.m_Parent == null && !go.m_KeepOnLoad && !go.m_IsAsset)
					{
						go.DestroyNow();
					}
				}
				LoadScene(level);
				if (operation != null)
				{
					operation.m_IsDone = true;
				}
			}
		}

		// The player builds the scene; the objects it builds get Awake / OnEnable once the whole scene is there.
		private static void LoadScene(int level)
		{
			if (SceneLoader == null)
			{
				return;
			}
			s_Loading = true;
			try
			{
				SceneLoader(level);
			}
			finally
			{
				s_Loading = false;
			}
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.transform.m_Parent == null)
				{
					GameObject.SyncTree(go);
				}
			}
		}

		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> result = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects.ToArray())
			{
				foreach (Component c in go.m_Components)
				{
					if (c is MonoBehaviour)
					{
						result.Add((MonoBehaviour)c);
					}
				}
			}
			return result;
		}

		// Calls a life-cycle message (Awake, Start, Update, ...) when the script has it; Start may be a coroutine.
		internal static void CallMessage(MonoBehaviour mb, string message)
		{
			Dictionary<string, MethodInfo> methods;
			Type type = mb.GetType();
			if (!s_Messages.TryGetValue(type, out methods))
			{
				methods = new Dictionary<string, MethodInfo>();
				s_Messages[type] = methods;
			}
			MethodInfo method;
			if (!methods.TryGetValue(message, out method))
			{
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
				{
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[message] = method;
			}
			if (method == null)
			{
				return;
			}
			object result = Invoke(mb, method, null);
			if (result is System.Collections.IEnumerator)
			{
				mb.StartCoroutine((System.Collections.IEnumerator)result);
			}
		}

		// Like Unity, an exception thrown by a script called from the engine is logged and the frame goes on.
		internal static object Invoke(object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}
	}
}
