/*
 * Drives the mailbox popup from dicMailboxTableList, keyed by invite id, with one heart-message
 * row per entry under a container. Taking one entry credits its gift to client data, opens a
 * connect UI and posts a DELETE for that entry to a remote script. Once the request is done, the
 * entry is released and removed, and every row is destroyed and rebuilt from what is left. Taking
 * all entries credits each gift in one pass, posts one DELETE for the user's mail, then clears and
 * rebuilds. After each rebuild, rows inside the scroll window start loading sender textures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One mailbox entry. When Invited is 3, the gift is the first positive value among GiftCash,
/// GiftGold and GiftCoin; other entries go by GiftCashType.
/// </summary>
[System.Serializable]
public class UserMailboxTable
{
	public long InviteCountID = 0;
	public string UniqueName = string.Empty;
	public string SendUniqueName = string.Empty;
	public MailboxAddHeart UIMailboxHeartScript = null;
	
	public string LeftInviteTime = string.Empty;
	
	public int GiftCashType = 0;
	public int GiftCash = 0;
	public int GiftGold = 0;
	public int GiftCoin = 0;
	public int Invited = 0;
	
	/// <summary>
	/// Drops the row-script reference, so the entry no longer points at a row that is being
	/// destroyed.
	/// </summary>
	public void Release()
	{
		UIMailboxHeartScript = null;
	}
}

public class UIMailbox : MonoBehaviour
{
	private MainRoot MainRootScript;	// 메인 루트
	private GameGUIManager GUIManagerScript;	// GUI 매니저 크립트
	private ClientUserDataScript ClientDataScript;	// 사용자 데이터 
	private PriceTableScript PriceTableDataScript;
	private UserScoreTableScript ScoreTableScript;
	
	private GameObject HeartMessageObject;
	
	public GameObject HeartMessagePrefab;
	
	private Dictionary <int, GameObject>CurrentHeartMessageList = new Dictionary<int, GameObject>();
	public Dictionary<long, UserMailboxTable> dicMailboxTableList = new Dictionary<long, UserMailboxTable>();
	
	/// <summary>
	/// Holds the heart count XOR'd with MainRoot's KeyCode; it is read and written only through
	/// HeartMessageCount.
	/// </summary>
	private int nHeartMessageCount = 0;
	private UIScrollView MailboxDragPanel;
	
	/// <summary>
	/// Id of the entry whose DELETE is in flight. SetUserSendMessageQuery reads it both when
	/// building the query and again after the request returns.
	/// </summary>
	private long InviteID = 0;
	/// <summary>
	/// Records the kind of cash-heart gift taken: 0 is cash, 1 gold, 2 coin. It is -1 until one is
	/// taken.
	/// </summary>
	public int nGiftCashType = -1;
	
	public bool bMailLoading = false;


	// Use this for initialization
	void Start ()
	{
		GameObject MainRoot = GameObject.Find("MainRoot");
		MainRootScript = MainRoot.GetComponent<MainRoot>();
		
		GameObject ClientUserData = GameObject.Find("ClientUserData");
		ClientDataScript = ClientUserData.GetComponent<ClientUserDataScript>();
		
		GameObject UserInfomationData = GameObject.Find("UserInfomationData");
		ScoreTableScript = UserInfomationData.GetComponent<UserScoreTableScript>();
		
		GameObject PriceDataSettings = GameObject.Find("PriceDataSettings");
		PriceTableDataScript = PriceDataSettings.GetComponent<PriceTableScript>();
		
		GameObject BWDGUIManager = GameObject.Find("BWDGUIManager");
		GUIManagerScript = BWDGUIManager.GetComponent<GameGUIManager>();
		
		// Must follow the MainRoot lookup, since the HeartMessageCount setter reads
		// MainRootScript.KeyCode.
		SetHeartMessage();
	}
	
	public void Release()
	{
		if(dicMailboxTableList.Count > 0)
		{
			foreach(KeyValuePair<long, UserMailboxTable> pair in dicMailboxTableList)
			{
				// Each entry's row reference is dropped before the table is emptied.
				pair.Value.Release();
			}
		}
		dicMailboxTableList.Clear();
	}
	
	public void SetHeartMessage()
	{
		// Going through the property stores 0 XOR KeyCode, so reading it back gives 0.
		HeartMessageCount = 0;


	}
	
	public void MailboxAddHeart(int nPos,  long nInviteID, int GiftType, int InviteType)
	{
		// Nothing is credited unless nPos is a current row key. On the cash-heart branch,
		// nInviteID must also be in the table, or the indexer throws KeyNotFoundException.
		if(CurrentHeartMessageList.ContainsKey(nPos))
		{
			if(InviteType == 3) // 캐시 하트 타입
			{
				// First positive field wins. For example, GiftCash 0 and GiftGold 500 credit 500
				// gold and set type 1; all zeros fall through to one start coin.
				if(dicMailboxTableList[nInviteID].GiftCash > 0)
				{
					ClientDataScript.TotalCash += dicMailboxTableList[nInviteID].GiftCash;
					ClientDataScript.CollectCash += dicMailboxTableList[nInviteID].GiftCash;
					
					InviteID = nInviteID;
					nGiftCashType = 0;
					GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.OperatorGift);
					StartCoroutine(SetUserSendMessageQuery());
				}
				else if(dicMailboxTableList[nInviteID].GiftGold > 0)
				{
					ClientDataScript.TotalGold += dicMailboxTableList[nInviteID].GiftGold;
					ClientDataScript.CollectGold += dicMailboxTableList[nInviteID].GiftGold;
					
					InviteID = nInviteID;
					nGiftCashType = 1;
					GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.OperatorGift);
					StartCoroutine(SetUserSendMessageQuery());
				}
				else if(dicMailboxTableList[nInviteID].GiftCoin > 0)
				{
					int nCoinData = ClientDataScript.TotalStartCoin;
					nCoinData += dicMailboxTableList[nInviteID].GiftCoin;
					ClientDataScript.TotalStartCoin = nCoinData;
					
					InviteID = nInviteID;
					nGiftCashType = 2;
					GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.OperatorGift);
					StartCoroutine(SetUserSendMessageQuery());
				}
				else
				{
					int nGiftData = ClientDataScript.TotalStartCoin;
					nGiftData += 1;
					ClientDataScript.TotalStartCoin = nGiftData;
					
					InviteID = nInviteID;
					nGiftCashType = 2;
					GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.OperatorGift);
					StartCoroutine(SetUserSendMessageQuery());
				}
			}
			else
			{
				// For a non-cash-heart entry, a positive GiftType goes to the GUI manager for the
				// friend-gift flow; otherwise one start coin is credited locally.
				if(GiftType > 0)
				{
					GUIManagerScript.GetGiftType = GiftType;
					
					GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.GetGiftFriend);
					
					InviteID = nInviteID;
					StartCoroutine(SetUserSendMessageQuery());
				}
				else
				{
					ClientDataScript.TotalStartCoin += 1;
					
					InviteID = nInviteID;
					GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.MailboxTake);
					StartCoroutine(SetUserSendMessageQuery());
				}
			}
		}
		
		bool bUpdate = false;
		if (bUpdate) 
		{
			// 옆 오브젝트 위치값 변경
			ResetHeartObjectPosition();
		}
	}
	
	/// <summary>
	/// 하트 메세지 오브젝트 리포지션
	/// </summary>
	private void ResetHeartObjectPosition()
	{
		// Lays rows out 68 apart from y=85 (85, 17, -51). It indexes keys 0..Count-1, which relies
		// on the contiguous numbering SetMailbox assigns.
		float FirstObjectY = 85f;
		for (int i = 0; i < CurrentHeartMessageList.Count; i++)
		{
			Vector3 NewpPss = new Vector3 (0, FirstObjectY, 0);
			CurrentHeartMessageList[i].transform.localPosition = NewpPss;
			FirstObjectY -= 68f;
		}
	}
	
	
	public void OnAllTakeHeart()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIClickSound();
		
		// An empty mailbox shows a message and returns before any query is sent.
		if(dicMailboxTableList.Count <= 0)
		{
			GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "우편함이 비어있습니다.");
			return ;
		}
		
		foreach(KeyValuePair<long, UserMailboxTable> pair in dicMailboxTableList)
		{
			// Same selection order as a single take. nGiftCashType ends up holding the type of the
			// last cash-heart entry visited.
			if(pair.Value.Invited == 3) // 캐시 하트 타입
			{
				if(pair.Value.GiftCash > 0)
				{
					ClientDataScript.TotalCash += pair.Value.GiftCash;
					ClientDataScript.CollectCash += pair.Value.GiftCash;
					
					nGiftCashType = 0;
				}
				else if(pair.Value.GiftGold > 0)
				{
					ClientDataScript.TotalGold += pair.Value.GiftGold;
					ClientDataScript.CollectGold += pair.Value.GiftGold;
					
					nGiftCashType = 1;
				}
				else if(pair.Value.GiftCoin > 0)
				{
					int nCoinData = ClientDataScript.TotalStartCoin;
					nCoinData += pair.Value.GiftCoin;
					ClientDataScript.TotalStartCoin = nCoinData;

					nGiftCashType = 2;
				}
				else
				{
					int nGiftData = ClientDataScript.TotalStartCoin;
					nGiftData += 1;
					ClientDataScript.TotalStartCoin = nGiftData;

					nGiftCashType = 2;
				}
			}
			else
			{
				if(pair.Value.GiftCashType > 0)
				{
					// GiftCashType is 1-based into CashDataList, so type 1 reads index 0. The
					// purchase cash goes into both TotalCash and CollectCash, and the price,
					// truncated to int, into PurchaseCash.
					ClientDataScript.TotalCash += PriceTableDataScript.CashDataList[pair.Value.GiftCashType - 1].PurchaseCash;
					ClientDataScript.CollectCash += PriceTableDataScript.CashDataList[pair.Value.GiftCashType - 1].PurchaseCash;
					ClientDataScript.PurchaseCash += (int)PriceTableDataScript.CashDataList[pair.Value.GiftCashType - 1].CashPrice;
				}
				else
				{
					ClientDataScript.TotalStartCoin += 1;
				}
			}
		}
		
		GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.MailboxAllTake);
		StartCoroutine(SetAllSendMessageQuery());
	}
	
	public void OnPopupClose()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIClickSound();
		
		GUIManagerScript.ClosePrevPopup(true);
	}
	
	public IEnumerator SetUserSendMessageQuery()
	{
		string RemoteScriptUrl = "http://www.gameserver.example/xe/hvz_1/TStore/selectupdatequerywrapper.php";
		
		WWWForm PostForm = new WWWForm();
		// InviteID is a long, so formatting inserts only digits into the statement.
		string query = string.Format("DELETE FROM HVZ_InviteFriendTableInfoTStore WHERE InviteCountID={0}", InviteID);
		PostForm.AddField("mswtype", "singlequery");
		PostForm.AddField("mswdatabase", "compass2012");
		PostForm.AddField("mswstatement", query);
		PostForm.AddField("mswdata", "n.d.");
		
		WWW wwwRequest = new WWW(RemoteScriptUrl, PostForm);
		// Suspends the coroutine until the WWW request finishes.
		yield return wwwRequest;
		
		if (wwwRequest.isDone) 
		{
			// The guard lets a repeated completion for an entry that is already removed pass
			// without throwing.
			if(dicMailboxTableList.ContainsKey(InviteID))
			{
				dicMailboxTableList[InviteID].Release();
				dicMailboxTableList.Remove(InviteID);
			}
			
			SetHeartMessageRelease();
			SetMailbox();
		}
	}
	
	public void SetHeartMessageRelease()
	{
		// Each row's script is released before its object is destroyed. The dictionary is cleared
		// only after the loop, since it cannot be modified while being enumerated.
		foreach (KeyValuePair <int, GameObject>HeartMessageObject in CurrentHeartMessageList)
		{
			GameObject temporaryObject = HeartMessageObject.Value;
			MailboxAddHeart MailboxScript = temporaryObject.GetComponent<MailboxAddHeart>();
			MailboxScript.Release();
			
			Destroy(temporaryObject);
			temporaryObject = null;
		}

		CurrentHeartMessageList.Clear();
	}
	
	public IEnumerator SetAllSendMessageQuery()
	{
		string RemoteScriptUrl = "http://www.gameserver.example/xe/hvz_1/TStore/selectupdatequerywrapper.php";
		
		WWWForm PostForm = new WWWForm();
		// Deletes this user's rows with Invited from 1 to 3. The user id sits inside quotes after
		// going through EscapeSqlValue.
		string query = string.Format("DELETE FROM HVZ_InviteFriendTableInfoTStore WHERE UniqueName='{0}' AND Invited>=1 AND Invited<=3", EscapeSqlValue(ClientDataScript.UniqueID));
		PostForm.AddField("mswtype", "singlequery");
		PostForm.AddField("mswdatabase", "compass2012");
		PostForm.AddField("mswstatement", query);
		PostForm.AddField("mswdata", "n.d.");

		WWW wwwRequest = new WWW(RemoteScriptUrl, PostForm);
		yield return wwwRequest;
		
		if (wwwRequest.isDone) 
		{
			// Release empties the local table, so the rebuild below produces no rows.
			Release();
		}
		
		SetHeartMessageRelease();
		SetMailbox();
	}
	
	/// <summary>
	/// Null gives an empty string. Otherwise backslashes are doubled and single quotes doubled, so
	/// O'Neil\x becomes O''Neil\\x.
	/// </summary>
	private static string EscapeSqlValue(object value)
	{
		if (value == null)
		{
			return string.Empty;
		}
		return value.ToString().Replace("\\", "\\\\").Replace("'", "''");
	}
	
	// 우편함 창 파괴
	public void DestroyMailboxPage()
	{
		// Indexes keys 0..Count-1, matching SetMailbox's numbering. Assigning null to an existing
		// key is allowed during a for loop.
		for (int i = 0; i < CurrentHeartMessageList.Count; i++)
		{
			Destroy(CurrentHeartMessageList[i]);
			CurrentHeartMessageList[i] = null;
		}
		
		CurrentHeartMessageList.Clear();
		HeartMessageObject = null;
	}
	
	/// <summary>
	/// 우편함 하트 메세지 세팅
	/// </summary>
	public void SetMailbox()
	{
		// Rows start at y=85 and step down 64 (85, 21, -43). Dictionary enumeration order decides
		// which entry gets which row.
		float FirstObjectY = 85f;
		Vector3 GuiScale = new Vector3(1f, 1f, 1f);

		if(dicMailboxTableList.Count > 0)
		{
			int nPos = 0;
			
			foreach(KeyValuePair<long, UserMailboxTable> pair in dicMailboxTableList)
			{
				Vector3 TempPos = new Vector3 (0, FirstObjectY, 0);
				GameObject HeartMessageObjectTemp = (GameObject)Instantiate(HeartMessagePrefab);
				HeartMessageObjectTemp.transform.parent = HeartMessageObject.transform;
				HeartMessageObjectTemp.transform.localScale = GuiScale;
				HeartMessageObjectTemp.transform.localPosition = TempPos;
				
				MailboxAddHeart MailboxAddHeartScript = HeartMessageObjectTemp.GetComponent<MailboxAddHeart>();
				// The same nPos is the row's key in CurrentHeartMessageList, which is what
				// MailboxAddHeart checks when a row passes its position back.
				MailboxAddHeartScript.MessagePos = nPos;
				MailboxAddHeartScript.UserTableInfo = pair.Value;
				MailboxAddHeartScript.InviteCountID = pair.Key;
				
				// Sender info is attached only when the score table knows the sender. Otherwise
				// UserTable is left as the prefab had it, and the texture pass skips the row if it
				// is null.
				if(ScoreTableScript.DicUserInfomationTableList.ContainsKey(pair.Value.SendUniqueName))
				{
					MailboxAddHeartScript.UserTable = ScoreTableScript.DicUserInfomationTableList[pair.Value.SendUniqueName];
				}
				
				FirstObjectY -= 64f;
				
				CurrentHeartMessageList.Add(nPos, HeartMessageObjectTemp);
				
				nPos++;
			}
		}
		
		// Requires SetMailboxPage to have set MailboxDragPanel and HeartMessageObject first.
		OnRankPanelDragFinished();
	}
	
	public void SetMailboxPage()
	{
		HeartMessageObject = GameObject.Find("HeartMessageObject");
		
		GameObject MailboxPanel_ClipView = GameObject.Find("MailboxPanel_ClipView");
		MailboxDragPanel = MailboxPanel_ClipView.GetComponent<UIScrollView>();
		
		GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.GetFriendMessage);
	}
	
	public void OnRankPanelDragFinished()
	{
		// With the panel at y=15, fStartY is 0, the band runs from 85 down to -195 and is then
		// widened to 100. Rows strictly between -195 and 100 load textures, and moving the panel
		// by d shifts the band by -d.
		float fStartY = MailboxDragPanel.transform.localPosition.y - 15f;
		float fStartPosY = 85f - fStartY;
		float fEndPosY = fStartPosY - 280f;
		
		fStartPosY += 15;
		
		foreach (KeyValuePair <int, GameObject>HeartMessageObject in CurrentHeartMessageList)
		{
			GameObject temporaryObject = HeartMessageObject.Value;
			
			Vector3 pos = temporaryObject.transform.localPosition;
			if(pos.y < fStartPosY && pos.y > fEndPosY)
			{
				MailboxAddHeart MailboxScript = temporaryObject.GetComponent<MailboxAddHeart>();
				if(MailboxScript != null)
				{
					// The imageLoading check keeps a second texture load from starting for the
					// same table.
					if(MailboxScript.UserTable != null && !MailboxScript.UserTable.imageLoading)
					{
						StartCoroutine(MailboxScript.UserTable.SetUserTexture());
					}
				}
			}
		}
	}
	
	public int HeartMessageCount
	{
		get
		{
			// XOR with the same key undoes itself. For example, set 5 with key 12 stores 9, and
			// get returns 9 ^ 12 = 5.
			int Key = nHeartMessageCount ^ MainRootScript.KeyCode;
			return Key;
		}
		set
		{
			nHeartMessageCount = value ^ MainRootScript.KeyCode;
		}
	}
}
