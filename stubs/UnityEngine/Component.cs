// Unity engine stand-in: Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken;
		internal bool m_OnEnabled;
		internal bool m_Destroying;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.m_Transform; }
		}

		public override string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public Collider collider
		{
			get { return m_GameObject.collider; }
		}

		public Camera camera
		{
			get { return m_GameObject.camera; }
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return m_GameObject.GetComponent(type);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>();
		}

		// Instantiate: the engine's own components copy all their state; references into the copy are remapped.
		internal virtual void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(source);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped))
					{
						value = mapped;
					}
					f.SetValue(this, value);
				}
			}
		}

		internal void DestroyNow()
		{
			if (m_Destroyed)
			{
				return;
			}
			m_Destroying = true;
			GameObject.Sync(m_GameObject);
			if (this is MonoBehaviour && m_Awoken)
			{
				EngineLoop.CallMessage((MonoBehaviour)this, "OnDestroy");
			}
			m_GameObject.m_Components.Remove(this);
			m_Destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				GameObject.Sync(m_GameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!m_GameObject.IsRunning())
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = this;
			co.m_Stack.Push(routine);
			EngineLoop.s_Coroutines.Add(co);
			co.Step();
			return co;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in EngineLoop.s_Coroutines)
			{
				if (co.m_Owner == (object)this)
				{
					co.m_Done = true;
				}
			}
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			m_Enabled = ((Behaviour)source).m_Enabled;
			CopySerializedFields(source, this, typeof(MonoBehaviour), map, 0);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal float m_WaitUntil;
		internal int m_LastFrame = -1;
		internal bool m_Done;

		internal Coroutine()
		{
		}

		// Whether what the coroutine last yielded lets it go on this frame.
		internal bool IsReady()
		{
			if (m_Wait is WaitForSeconds)
			{
				return Time.time >= m_WaitUntil - 0.0001f;
			}
			// Here a yielded WWW is always ready once WaitDone has run, so the coroutine goes on
			// at its next check; Unity keeps the coroutine paused for as many frames as the
			// download takes.
			if (m_Wait is WWW)
			{
				((WWW)m_Wait).WaitDone();
				return true;
			}
			if (m_Wait is AsyncOperation)
			{
				return ((AsyncOperation)m_Wait).m_IsDone;
			}
			if (m_Wait is Coroutine)
			{
				return ((Coroutine)m_Wait).m_Done;
			}
			return true;
		}

		// Runs the routine up to its next yield; a yielded IEnumerator runs nested, as a coroutine of its own would.
		internal void Step()
		{
			m_LastFrame = Time.frameCount;
			while (!m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					m_Done = true;
					return;
				}
				if (!moved)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0)
					{
						m_Done = true;
					}
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					m_Stack.Push((IEnumerator)current);
					continue;
				}
				m_Wait = current;
				if (current is WaitForSeconds)
				{
					m_WaitUntil = Time.time + ((WaitForSeconds)current).m_Seconds;
				}
				return;
			}
		}
	}
}
