/*
 * Fills the boast-friend popup with one message row per friend who is not the local user and has
 * not been boasted to yet. SetBoastFriendPage reads the friend table from the score table script,
 * keeps the qualifying entries and gives each a vertical position. It then calls SetGUIFriendList,
 * which builds one prefab row per entry under BoastMessageObject and keys it by list index. Start
 * must run before SetBoastFriendPage, because it looks up the score table script. Closing shrinks
 * the popup and lets the GUI manager destroy it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;

public class UIBoastFriend : MonoBehaviour 
{
	private MainRoot MainRootScript;
	private GameGUIManager GUIManagerScript;
	private UserScoreTableScript ScoreTableScript;
		
	private GameObject BoastMessageObject = null;
	/// <summary>
	/// Row prefab; each copy must carry a UIInviteFriend component, which SetGUIFriendList
	/// configures.
	/// </summary>
	public GameObject BoastFriendPrefab = null;
	private int nCurrentListPos = 0;
	
	/// <summary>
	/// Set to true once SetBoastFriendPage has built the list.
	/// </summary>
	public bool bLoading = false;
	
	// Dictionary는 Key를 검색하기 때문에 속도가 더 빠름 대신 Key의 Uniq함이 필요 (!)
	private Dictionary<int, GameObject> CurrentBoastFriendList = new Dictionary<int, GameObject>();
	/// <summary>
	/// Friends that qualify for boasting, in table order, each with its precomputed local position.
	/// </summary>
	private List<BoastFriendData> TotalBoastFriendList = new List<BoastFriendData>();

	// Use this for initialization
	void Start () 
	{
		GameObject MainRootObject = GameObject.Find("MainRoot");
		this.MainRootScript = MainRootObject.GetComponent<MainRoot>();
		
		GameObject GUIObject = GameObject.Find("BWDGUIManager");
		this.GUIManagerScript = GUIObject.GetComponent<GameGUIManager>(); 
		
		GameObject DataObject = GameObject.Find("UserInfomationData");
		this.ScoreTableScript = DataObject.GetComponent<UserScoreTableScript>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void OnPopupClose()
	{
		
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIClickSound();
		
		GameObject currentPopup = GameObject.Find("BoastFriendPopupObject");
		// Shrinks to zero over 0.15 seconds, then the tween sends OnDestroyBoastFriendPopup by
		// name to this object.
		TweenScale tweenZoom = TweenScale.Begin(currentPopup, 0.15f, new Vector3(0.0f, 0.0f, 1.0f));
		tweenZoom.method = UITweener.Method.Linear;
		tweenZoom.callWhenFinished = "OnDestroyBoastFriendPopup"; 
		tweenZoom.eventReceiver = transform.gameObject;
	}
	
	public void OnDestroyBoastFriendPopup() 
	{
		this.GUIManagerScript.OnDestroyBoastFriendPopup();
	}
	
	public void DestroyBoastFriendPage() 
	{	
	}
	
	/// <summary>
	/// Only the dictionary is cleared here; rows that already exist under BoastMessageObject are
	/// not removed by this method.
	/// </summary>
	public void SetGUIFriendList() 
	{
		// Clear List
		this.CurrentBoastFriendList.Clear();
		
		Vector3 initScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		if(this.TotalBoastFriendList.Count > 0) 
		{
			int MaxCount = this.TotalBoastFriendList.Count;
			for(int Cx=0; Cx<MaxCount; ++Cx) 
			{
				Vector3 FriendInitPos = this.TotalBoastFriendList[Cx].ListPos;
				
				GameObject FriendMsgObj = (GameObject)Instantiate(BoastFriendPrefab);
				FriendMsgObj.transform.parent = this.BoastMessageObject.transform;
				FriendMsgObj.transform.localScale = initScale;
				FriendMsgObj.transform.localPosition = FriendInitPos;
				
				UIInviteFriend UIInviteFriendScript = FriendMsgObj.GetComponent<UIInviteFriend>();
				// Type 2 makes the shared invite-row script act as a boast message.
				UIInviteFriendScript.nMessageType = 2;	// 자랑영 메시지 메시지박스 타입 2
				UIInviteFriendScript.UserTable = this.TotalBoastFriendList[Cx].FriendTable;
				
				// Entries were already filtered for localUser in SetBoastFriendPage, so each row
				// built here is added under its index Cx.
				if(UIInviteFriendScript.UserTable.localUser == false)
					this.CurrentBoastFriendList.Add(Cx, FriendMsgObj);
				
				// Stops after index 19, so at most 20 rows are created even if more friends
				// qualify.
				if(Cx >= 19)
					break;
			}
		}
	}
	
	public void SetBoastFriendPage() 
	{
		// Must be found before SetGUIFriendList runs, since every row is parented to it.
		this.BoastMessageObject = GameObject.Find("BoastMessageObject");
		this.TotalBoastFriendList.Clear();
		
		float fInitY = 120.0f;
		this.nCurrentListPos = 0;
		
		Vector3 FirstPosition = new Vector3(0.0f, fInitY, 0.0f);
		// Cx holds the friend count and Dx walks the table.
		for(int Cx=this.ScoreTableScript.FriendUserTableList.Count, Dx=0; Dx<Cx; ++Dx) 
		{
			FirstPosition = new Vector3(0.0f, fInitY, 0.0f);
			BoastFriendData data = new BoastFriendData();
			data.ListPos = FirstPosition;
			data.FriendTable = this.ScoreTableScript.FriendUserTableList[Dx];
			
			if(data.FriendTable.bBoasted == false && data.FriendTable.localUser == false)
			{
				this.TotalBoastFriendList.Add(data);
				// Only kept entries move the next slot down 56 units: the first kept friend sits
				// at y 120, the second at 64 and the third at 8, no matter how many were skipped
				// in between.
				fInitY -= 56.0f;
			}
		}
		
		SetGUIFriendList();
		
		this.bLoading = true;
	}
}
