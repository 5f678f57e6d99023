// Unity engine stand-in: Time, Debug, Screen, Application, Input, Random, Handheld, attributes and enums.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time;
		internal static int s_FrameCount;
		internal static Stopwatch s_Clock = Stopwatch.StartNew();

		public static float deltaTime
		{
			get { return 1.0f / 30.0f; }
		}

		public static float smoothDeltaTime
		{
			get { return 1.0f / 30.0f; }
		}

		public static float time
		{
			get { return s_Time; }
		}

		internal static int frameCount
		{
			get { return s_FrameCount; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)s_Clock.Elapsed.TotalSeconds; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Out.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Out.WriteLine(message);
		}

		internal static void LogException(Exception exception)
		{
			string where = exception.StackTrace == null ? "" : exception.StackTrace.Split('\n')[0].Trim();
			Console.Out.WriteLine(exception.GetType().Name + ": " + exception.Message + " " + where);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 720; }
		}

		public static int height
		{
			get { return 1280; }
		}
	}

	public enum RuntimePlatform
	{
		WindowsEditor = 7,
		Android = 11
	}

	public static class Application
	{
		private static string s_PersistentDataPath = System.IO.Path.GetTempPath();

		public static bool HasQuit;

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static string persistentDataPath
		{
			get { return s_PersistentDataPath; }
			set { s_PersistentDataPath = value; }
		}

		public static void Quit()
		{
			HasQuit = true;
		}

		public static void OpenURL(string url)
		{
			Console.Out.WriteLine("OpenURL " + url);
		}

		public static void LoadLevel(int index)
		{
			EngineLoop.s_PendingLevel = index;
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation operation = new AsyncOperation();
			EngineLoop.s_PendingLevel = index;
			EngineLoop.s_PendingOperation = operation;
			return operation;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;

		internal AsyncOperation()
		{
		}
	}

	public enum KeyCode
	{
		Escape = 27,
		P = 112,
		RightArrow = 275,
		LeftArrow = 276
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public struct Touch
	{
		internal Vector2 m_Position;
		internal Vector2 m_DeltaPosition;
		internal TouchPhase m_Phase;

		public Vector2 position
		{
			get { return m_Position; }
		}

		public Vector2 deltaPosition
		{
			get { return m_DeltaPosition; }
		}

		public TouchPhase phase
		{
			get { return m_Phase; }
		}
	}

	// Input: keys pressed with PressKey and one finger set with SetTouch, which also drives the mouse as on a phone.
	public static class Input
	{
		private static List<KeyCode> s_PendingKeys = new List<KeyCode>();
		private static List<KeyCode> s_KeysDown = new List<KeyCode>();
		private static List<KeyCode> s_KeysUp = new List<KeyCode>();
		private static bool s_TouchPending;
		private static Vector2 s_PendingPosition;
		private static bool s_PendingDown;
		private static bool s_Down;
		private static bool s_HasTouch;
		private static Touch s_Touch;
		private static Vector2 s_Position;

		public static void PressKey(KeyCode k)
		{
			s_PendingKeys.Add(k);
		}

		public static void SetTouch(float x, float y, bool down)
		{
			s_TouchPending = true;
			s_PendingPosition = new Vector2(x, y);
			s_PendingDown = down;
		}

		internal static void BeginFrame()
		{
			s_KeysUp = s_KeysDown;
			s_KeysDown = s_PendingKeys;
			s_PendingKeys = new List<KeyCode>();

			Vector2 previous = s_Position;
			bool wasDown = s_Down;
			if (s_TouchPending)
			{
				s_Position = s_PendingPosition;
				s_Down = s_PendingDown;
				s_TouchPending = false;
			}
			s_HasTouch = s_Down || wasDown;
			s_Touch.m_Position = s_Position;
			s_Touch.m_DeltaPosition = wasDown ? s_Position - previous : Vector2.zero;
			if (s_Down && !wasDown)
			{
				s_Touch.m_Phase = TouchPhase.Began;
			}
			else if (s_Down)
			{
				s_Touch.m_Phase = s_Touch.m_DeltaPosition.x == 0.0f && s_Touch.m_DeltaPosition.y == 0.0f ? TouchPhase.Stationary : TouchPhase.Moved;
			}
			else
			{
				s_Touch.m_Phase = TouchPhase.Ended;
			}
		}

		internal static void Reset()
		{
			s_PendingKeys.Clear();
			s_KeysDown.Clear();
			s_KeysUp.Clear();
			s_TouchPending = false;
			s_Down = false;
			s_HasTouch = false;
			s_Position = Vector2.zero;
		}

		internal static bool GetKey(KeyCode key)
		{
			return s_KeysDown.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_KeysDown.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return s_KeysUp.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			if (axisName == "Horizontal")
			{
				return (GetKey(KeyCode.RightArrow) ? 1.0f : 0.0f) - (GetKey(KeyCode.LeftArrow) ? 1.0f : 0.0f);
			}
			return 0.0f;
		}

		public static bool GetButton(string buttonName)
		{
			return buttonName == "Fire1" && (GetMouseButton(0));
		}

		public static bool GetButtonDown(string buttonName)
		{
			return buttonName == "Fire1" && ((s_HasTouch && s_Touch.m_Phase == TouchPhase.Began));
		}

		public static bool GetButtonUp(string buttonName)
		{
			return buttonName == "Fire1" && ((s_HasTouch && s_Touch.m_Phase == TouchPhase.Ended));
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && s_Down;
		}

		public static Vector3 mousePosition
		{
			get { return new Vector3(s_Position.x, s_Position.y, 0.0f); }
		}

		public static int touchCount
		{
			get { return s_HasTouch ? 1 : 0; }
		}

		public static Touch GetTouch(int index)
		{
			if (!s_HasTouch || index != 0)
			{
				throw new ArgumentException("Index out of bounds.");
			}
			return s_Touch;
		}
	}

	public static class Random
	{
		internal static System.Random s_Random = new System.Random(0);

		public static int Range(int min, int max)
		{
			return max <= min ? min : s_Random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)s_Random.NextDouble() * (max - min);
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
		}
	}

	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
