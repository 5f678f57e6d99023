// Unity engine stand-in: the legacy Animation system (clips by name with length and events, states, play modes).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		ClampForever = 8
	}

	public enum PlayMode
	{
		StopSameLayer = 0
	}

	public enum AnimationPlayMode
	{
		Stop = 0
	}

	public sealed class AnimationEvent
	{
		public string functionName = "";
		public float time;
		public float floatParameter;
		public int intParameter;
		public string stringParameter = "";
	}

	public sealed class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		public AnimationEvent[] events = new AnimationEvent[0];
	}

	public sealed class AnimationState
	{
		internal AnimationClip m_Clip;
		internal bool m_Enabled;
		internal float m_Time;
		internal WrapMode m_WrapMode;

		public float speed = 1.0f;
		public int layer;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public float time
		{
			get { return m_Time; }
			set { m_Time = value; }
		}

		public float normalizedTime
		{
			get { return m_Clip.length > 0.0f ? m_Time / m_Clip.length : 0.0f; }
			set { m_Time = value * m_Clip.length; }
		}
	}

	// Plays clips by state time; an event calls the method of its name on the object's scripts when play passes its time.
	public sealed class Animation : Behaviour
	{
		internal Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		internal AnimationClip m_Clip;

		public AnimationClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				m_States.TryGetValue(name, out state);
				return state;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState state = new AnimationState();
			state.m_Clip = clip;
			state.m_WrapMode = clip.wrapMode;
			m_States[newName] = state;
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState other in m_States.Values)
			{
				if (other != state && other.m_Enabled && other.layer == state.layer)
				{
					other.m_Enabled = false;
					other.m_Time = 0.0f;
				}
			}
			state.m_Enabled = true;
			return true;
		}

		public bool Play(string animation, AnimationPlayMode mode)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.m_Enabled;
		}

		public void Stop()
		{
			foreach (AnimationState state in m_States.Values)
			{
				state.m_Enabled = false;
				state.m_Time = 0.0f;
			}
		}

		public void Stop(string name)
		{
			AnimationState state = this[name];
			if (state != null)
			{
				state.m_Enabled = false;
				state.m_Time = 0.0f;
			}
		}

		// One frame of play for every playing state: events between the old and new time fire, a clip that does not
		// loop stops at its end (ClampForever holds its last frame).
		internal void Advance(float deltaTime)
		{
			foreach (AnimationState state in new List<AnimationState>(m_States.Values))
			{
				if (!state.m_Enabled || m_Destroyed || !m_OnEnabled)
				{
					continue;
				}
				float length = state.m_Clip.length;
				float from = state.m_Time;
				float to = from + deltaTime * state.speed;
				if (state.m_WrapMode == WrapMode.Loop)
				{
					state.m_Time = length > 0.0f ? to % length : to;
					while (length > 0.0f && from < to && state.m_Enabled)
					{
						float cycleStart = (float)Math.Floor(from / length) * length;
						float end = Math.Min(to, cycleStart + length);
						FireEvents(state, from - cycleStart, end - cycleStart, false);
						from = end;
					}
					continue;
				}
				bool ended = to >= length;
				state.m_Time = ended ? length : to;
				FireEvents(state, from, state.m_Time, ended && from < length);
				if (ended && state.m_WrapMode != WrapMode.ClampForever && state.m_Time >= length)
				{
					state.m_Enabled = false;
					state.m_Time = 0.0f;
				}
			}
		}

		private void FireEvents(AnimationState state, float from, float to, bool includeEnd)
		{
			foreach (AnimationEvent e in state.m_Clip.events)
			{
				if (e.time >= from && (e.time < to || (includeEnd && e.time <= to)))
				{
					SendEvent(e);
				}
			}
		}

		private void SendEvent(AnimationEvent e)
		{
			bool received = false;
			foreach (Component c in gameObject.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed)
				{
					continue;
				}
				MethodInfo method = GameObject.FindMethod(c.GetType(), e.functionName, null, false);
				if (method == null)
				{
					continue;
				}
				received = true;
				object[] args = null;
				if (method.GetParameters().Length == 1)
				{
					Type p = method.GetParameters()[0].ParameterType;
					if (p == typeof(float))
					{
						args = new object[] { e.floatParameter };
					}
					else if (p == typeof(int))
					{
						args = new object[] { e.intParameter };
					}
					else if (p == typeof(string))
					{
						args = new object[] { e.stringParameter };
					}
					else if (p == typeof(AnimationEvent))
					{
						args = new object[] { e };
					}
					else
					{
						// Unity passes the event's objectReferenceParameter to an Object
						// parameter; this stub has no such field and passes null, or a zeroed
						// value for a value type.
						args = new object[] { p.IsValueType ? Activator.CreateInstance(p) : null };
					}
				}
				EngineLoop.Invoke(c, method, args);
			}
			if (!received)
			{
				Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver! Are you missing a component?");
			}
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			Animation from = (Animation)source;
			m_Enabled = from.m_Enabled;
			m_Clip = from.m_Clip;
			foreach (KeyValuePair<string, AnimationState> pair in from.m_States)
			{
				AddClip(pair.Value.m_Clip, pair.Key);
				m_States[pair.Key].m_WrapMode = pair.Value.m_WrapMode;
				m_States[pair.Key].speed = pair.Value.speed;
				m_States[pair.Key].layer = pair.Value.layer;
			}
		}
	}
}
