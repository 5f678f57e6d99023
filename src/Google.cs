/*
 * Starts an Android in-app billing plugin on the current Unity activity and hands its result to
 * one pending callback. Start runs Initiate, which must run before CallPaymentRequest because that
 * call uses the cached plugin object. A purchase stores the caller's PayBilling and asks the
 * plugin to buy the product at PayItemID[ItemID]. When ConsumeComplete is called with a result
 * string, it passes the string to that callback and then clears it.
 */
using UnityEngine;
using System.Collections;  //IEnumerator 인터페이스를 사용하기 위해서 필요합니다. 

public class Google : MonoBehaviour
{
	public struct ConsumeData
	{
		public string PurchaseData;
		public string Signature;
	}
	
	public struct Verification
	{
		public string orderId;
		public string packageName;
		public string productID;
		public string purchaseTime;
		public string purchaseState;
		public string developerPayload;
		public string purchaseToken;
	}
	
	private static PayBilling mBilling;
	
	private static string AppID;
	private static AndroidJavaClass androidClass = null;
	private static AndroidJavaObject AndroidPlugin = null;
	private static string GoogleKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY"; // 구글개발자 콘솔에 "라이센스 키"
	
	public static string[] PayItemID = {
		"deadwar.crystalid01",
		"deadwar.crystalid02",
		"deadwar.crystalid03",
		"deadwar.crystalid04",
		"deadwar.crystalid05"
	};

	void Start() {
		Initiate();
	}

	
	private static bool Initiate() {
		AndroidJNI.AttachCurrentThread();
		AndroidJavaClass androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		if(androidClass != null) {
			// The activity is fetched and initialized only once, and later calls reuse it.
			if(AndroidPlugin == null) {
				AndroidPlugin = androidClass.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidPlugin.Call("InAppInit",GoogleKey,false);	
			}
			
			androidClass.Dispose();
			if(AndroidPlugin == null) {
				Debug.Log ("Null : AndroidPlugin");
				return false;
			} else {
				return true;
			}
		} else {
			Debug.Log ("Null : androidClass");
			return false;
		}
	}
	
	public static void CallPaymentRequest(int ItemID, string TID, PayBilling pBilling) {
		mBilling = pBilling;
		AndroidPlugin.Call("InAppBuyItem",PayItemID[ItemID],TID);
	}
	
	public void Log(string str)
	{
		Debug.Log(str);
	}
	
	/// <summary>
	/// Does nothing, so the stored callback fires only on ConsumeComplete.
	/// </summary>
	public void PurchaseComplete(string strParam) {
	}

	public void ConsumeComplete(string strParam)
	{
		mBilling(strParam);
		
		mBilling = null;
	}
}
