/*
 * Wraps an Android payment plugin in a single pending-callback pattern. A payment request or a
 * purchase-history request stores the caller's PayBilling, and CommandComplete or PurchaseComplete
 * passes the result string to it and then clears it. CallCommandRequest never initializes the
 * plugin itself, so it depends on an earlier payment call having done so.
 */
using UnityEngine;
using System.Collections;  //IEnumerator 인터페이스를 사용하기 위해서 필요합니다. 

public class TStore : MonoBehaviour
{
	private static PayBilling mBilling;
	
	private static AndroidJavaObject AndroidPlugin = null;	
	
	public static string AppID = "YOUR_TSTORE_APP_ID";	
	public static string[] PayItemID = {
		"0910006683",
		"0910006684",
		"0910006685",
		"0910006686",
		"0910006687"
	};
	
	private static bool Initiate() {
		AndroidJNI.AttachCurrentThread();
		AndroidJavaClass androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		if(androidClass != null) {
			if(AndroidPlugin == null) {
				AndroidPlugin = androidClass.GetStatic<AndroidJavaObject>("currentActivity");
			}
			
			androidClass.Dispose();
			if(AndroidPlugin == null) {
				return false;
			} else {
				return true;
			}
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Returns the plugin's own code, or -1 when the activity cannot be obtained. The stored
	/// callback is replaced even if one is still pending.
	/// </summary>
	public static int CallPaymentRequest(int ItemPayID, string Tid, PayBilling pBilling) {
		mBilling = pBilling;
		if(Initiate()) {
			if(AndroidPlugin != null) {				

				int ReturnCode = (int)AndroidPlugin.Call<int>("PaymentRequest",AppID,PayItemID[ItemPayID],Tid);
				return ReturnCode;
			} else {	
				return 0;
			}
		} else {	
			return -1;
		}
	}
	
	public static int CallCommandRequest(string ItemPayID, PayBilling pBilling) {
		// Returns -1 while a callback is still waiting, so only one history request runs at a
		// time.
		if(mBilling == null) {	
			mBilling = pBilling;
			if(AndroidPlugin != null) {			
				int ReturnCode = (int)AndroidPlugin.Call<int>("CommandRequest",AppID,ItemPayID,"request_purchase_history",0);	
				return ReturnCode;
			} else {	
				return 0;
			}
		} else {	
			return -1;
		}
	}

	public void CommandComplete(string strParam)
	{
		mBilling(strParam);

		mBilling = null;
	}
	
	public void PurchaseComplete(string strParam) {
		mBilling(strParam);
		
		mBilling = null;
	}
}
