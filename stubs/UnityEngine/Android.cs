// Unity engine stand-in: Android JNI classes, and the billing plug-in's stand-in, which never makes a purchase paid.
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

	// The player's activity takes the Google billing plug-in's two calls: InAppInit does nothing, and InAppBuyItem
	// answers, as the plug-in does through UnitySendMessage, to the "Google" object's ConsumeComplete with an unsigned
	// purchase record, which the billing server refuses, so no purchase is ever paid. Every other call fails as a
	// missing Java method does.
	public class AndroidJavaObject : IDisposable
	{
		internal string m_ClassName;

		internal AndroidJavaObject(string className)
		{
			m_ClassName = className;
		}

		public void Call(string methodName, params object[] args)
		{
			if (m_ClassName == "com.unity3d.player.UnityPlayerActivity" && methodName == "InAppInit")
			{
				return;
			}
			GameObject receiver = GameObject.Find("Google");
			if (m_ClassName == "com.unity3d.player.UnityPlayerActivity" && methodName == "InAppBuyItem" && receiver != null)
			{
				string purchase = "{\"productID\":\"" + args[0] + "\",\"purchaseState\":\"1\"}";
				receiver.SendMessage("ConsumeComplete", "{\"PurchaseData\":" + System.Text.Json.JsonSerializer.Serialize(purchase) + ",\"Signature\":\"\"}", SendMessageOptions.DontRequireReceiver);
				return;
			}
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
