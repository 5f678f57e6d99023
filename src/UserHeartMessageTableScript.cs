/*
 * Finds the main root, client data, mailbox and connection GUI objects, and keeps mailbox tables
 * keyed by id. GetAllTakeHeart posts a delete statement to a remote PHP wrapper through a
 * coroutine. When the request finishes, every table is released, the dictionary is cleared and the
 * connection GUI's isCalculating flag is reset. Awake must run before GetAllTakeHeart, because the
 * statement reads ClientDataScript.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UserHeartMessageTableScript : MonoBehaviour {

	MainRoot MainRootScript;
	ClientUserDataScript ClientDataScript;
	UIMailbox UIMailboxScript;
	UIConnect UIConnectScript;

	public Dictionary<long, UserMailboxTable> dicMailboxTableList = new Dictionary<long, UserMailboxTable>();

	/// <summary>
	/// Each named object must exist and be active, or Find returns null and the following
	/// GetComponent call throws.
	/// </summary>
	void Awake()
	{
		GameObject MainRoot = GameObject.Find("MainRoot");
		MainRootScript = MainRoot.GetComponent<MainRoot>();

		GameObject ClientData = GameObject.Find("ClientUserData");
		ClientDataScript = ClientData.GetComponent<ClientUserDataScript>();
		
		GameObject MailboxGUI = GameObject.Find("MailboxGUI");
		UIMailboxScript = MailboxGUI.GetComponent<UIMailbox>();
		
		GameObject ConnectGUI = GameObject.Find("ConnectGUI");
		UIConnectScript = ConnectGUI.GetComponent<UIConnect>();
	}

	public void Release()
	{
		if(dicMailboxTableList.Count > 0)
		{
			foreach(KeyValuePair<long, UserMailboxTable> kvp in dicMailboxTableList)
			{
				kvp.Value.Release();
			}
		}
		
		dicMailboxTableList.Clear();
	}

	public void GetAllTakeHeart()
	{
		// Deletes only this user's rows whose Invited value is 1 to 3: a row with 2 is removed,
		// while 0 or 4 stays.
		string strQuery = string.Format("DELETE FROM HVZ_InviteFriendTableInfoTStore WHERE UniqueName='{0}' AND Invited>=1 AND Invited<=3", ClientDataScript.UniqueID);

		StartCoroutine(SetAllSendMessageQuery(strQuery));
	}

	public IEnumerator SetAllSendMessageQuery(string strQuery)
    {
        string RemoteScriptUrl = "http://www.gameserver.example/xe/hvz_1/TStore/selectupdatequerywrapper.php";
		
        WWWForm PostForm = new WWWForm();
        PostForm.AddField("mswtype", "singlequery");
        PostForm.AddField("mswdatabase", "compass2012");
        PostForm.AddField("mswstatement", strQuery);
        PostForm.AddField("mswdata", "n.d.");

        WWW wwwRequest = new WWW(RemoteScriptUrl, PostForm);
        yield return (wwwRequest as WWW);
		
		// After the yield, isDone is also true when the request failed, so local tables are
		// released whatever the server returned.
		if(wwwRequest.isDone)
		{			
			Release();
			UIConnectScript.isCalculating=false;
		}
    }
}
