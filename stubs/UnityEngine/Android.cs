// Unity engine stand-in: Android JNI classes answering as a phone with no billing plug-in installed.
using System;

namespace UnityEngine
{
	public static class AndroidJNI
	{
		public static int AttachCurrentThread()
		{
			return 0;
		}
	}

	public class AndroidJavaException : Exception
	{
		internal AndroidJavaException(string message) : base(message)
		{
		}
	}

	// The player's activity exists, but it has none of the billing plug-in's methods: every call fails as a missing
	// Java method does, so no purchase is ever made or reported.
	public class AndroidJavaObject : IDisposable
	{
		internal string m_ClassName;

		internal AndroidJavaObject(string className)
		{
			m_ClassName = className;
		}

		public void Call(string methodName, params object[] args)
		{
			throw new AndroidJavaException("java.lang.NoSuchMethodError: no method with name='" + methodName + "' in class L" + m_ClassName.Replace('.', '/') + ";");
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			throw new AndroidJavaException("java.lang.NoSuchMethodError: no method with name='" + methodName + "' in class L" + m_ClassName.Replace('.', '/') + ";");
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (m_ClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(FieldType) == typeof(AndroidJavaObject))
			{
				return (FieldType)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
			}
			throw new AndroidJavaException("java.lang.NoSuchFieldError: no static field with name='" + fieldName + "' in class L" + m_ClassName.Replace('.', '/') + ";");
		}
	}
}
