/*
 * Builds and runs a scrolling mission popup. SetMissionPopupPage finds the popup's scene objects,
 * then SetMission turns MissionDataScript.DicMissionDataList into row entries with precomputed
 * positions, creates the first twenty rows and sets bMissionLoading. While that flag is set,
 * Update calls UpdateMissionList each frame, which creates and destroys row objects ten at a time
 * as the scroll view crosses ten-row blocks. MissionClear, called from a row, rewrites the active
 * mission set and hands it on through GUIManagerScript. MissionSuccess drives a three-step banner
 * slide, and DestroyMissionPopupPage tears the list down.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using System;

public class UIMission : MonoBehaviour
{
	private GameGUIManager GUIManagerScript;
	private ClientUserDataScript ClientDataScript;
	private UserScoreTableScript ScoreTableScript;
	private MissionDataScript MissionScript;
	
	private GameObject MissionObject;
	
	public UIScrollView MissionDragPanel;

	public GameObject MissionPrefab;

	private UISprite MissionSuccessSprite;

	/// <summary>
	/// Live row objects keyed by 1-based row index, so row i is key i+1; only rows with a positive
	/// MissionID are recorded, so only those can later be found by key and destroyed.
	/// </summary>
	private Dictionary<int,GameObject> CurrentMissionObjectList = new Dictionary<int, GameObject>();
	/// <summary>
	/// Every displayable mission in list order with its local position; row objects are created
	/// from these entries on demand.
	/// </summary>
	private List<MissionObjectData> TotalMissionObjectList = new List<MissionObjectData>();
	
	/// <summary>
	/// Ten-row block the scroll view was last in; each frame it is compared with the block computed
	/// from the panel position.
	/// </summary>
	private int nCurrentListPos;
	
	/// <summary>
	/// Set at the end of SetMission and cleared by DestroyMissionList; gates the per-frame list
	/// streaming in Update.
	/// </summary>
	private bool bMissionLoading;
	
	/// <summary>
	/// True from MissionSuccess until SetMissionEnable ends the banner animation;
	/// UIMissionContent.OnMissionTake refuses to clear a mission while it is set.
	/// </summary>
	public bool bMissionSuccess;
	
	/// <summary>
	/// ID passed to the most recent MissionClear call, -1 until then.
	/// </summary>
	public int MissionID = -1;
	
	// Use this for initialization
	void Start () 
	{
		// Each named object must already be in the scene when Start runs, or GetComponent is
		// called on the null result of Find and throws.
		GameObject ClientUserDataObject = GameObject.Find("ClientUserData");
		ClientDataScript = ClientUserDataObject.GetComponent<ClientUserDataScript>();
		
		GameObject UserInfomationData = GameObject.Find("UserInfomationData");
		ScoreTableScript = UserInfomationData.GetComponent<UserScoreTableScript>();
		
		GameObject UserMissionData = GameObject.Find("MissionDataSettings");
		MissionScript = UserMissionData.GetComponent<MissionDataScript>();
		
		GameObject GUIManagerObject = GameObject.Find("BWDGUIManager");
		GUIManagerScript = GUIManagerObject.GetComponent<GameGUIManager>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Streaming only runs while a list built by SetMission is showing.
		if(bMissionLoading == true)
		{
			UpdateMissionList();
		}
	}
	
	private void UpdateMissionList()
	{
		// Null after DestroyMissionList, so streaming stops until SetMissionPopupPage assigns the
		// panel again.
		if(MissionDragPanel == null)
			return;
		
		// Rows are 44 units apart, matching the spacing in SetMission, so the panel's upward
		// offset divided by 44 counts the rows scrolled past; a panel y of 460 gives (460-20)/44 =
		// 10 rows, which is block 1.
		float fStartY = MissionDragPanel.transform.localPosition.y - 20.0f;
		
		int nCurrentPos = (int)(fStartY / 44.0f);
		
		// The cast truncates toward zero, so a small negative offset still lands in row 0 and
		// block 0.
		int nCurrentObjectPos = nCurrentPos / 10;
		
		if(nCurrentObjectPos != nCurrentListPos)
		{
			// Only reached once the panel is pulled at least ten rows past the top; the stored
			// block is then left unchanged.
			if(nCurrentObjectPos < 0)
				return;

			// Scrolling down: create the ten rows two blocks after the previous block and destroy
			// the ten rows just before the new block. Moving from block 1 to 2 creates rows 30-39
			// and destroys rows 10-19, leaving rows 20-39 live.
			if(nCurrentObjectPos > nCurrentListPos)
			{
				nCurrentListPos = nCurrentObjectPos;
				int nNextStartitem = 20 + (nCurrentListPos-1) * 10;
				int nNextEnditem = nNextStartitem + 10;
				int nPrevStartitem = (nCurrentListPos-1)*10;
				int nPrevEnditem = nPrevStartitem + 10;
	            if(nPrevStartitem < 0)
				        nPrevStartitem = 0;
				// Near the end of the list the creation range is cut to the list length, and
				// nothing is destroyed because nPrevEnditem becomes 0.
				if(nNextEnditem > TotalMissionObjectList.Count)
				{
					nNextEnditem = TotalMissionObjectList.Count;
					nPrevEnditem = 0;
				}

				Vector3 MissionItemScale = new Vector3(1,1,1);
				
				for(int i = nNextStartitem; i < nNextEnditem; i++)
				{
					// Rows that are already live are skipped, so no row is instantiated twice.
					if(CurrentMissionObjectList.ContainsKey(i+1) == false)
					{
						Vector3 MissionItemPos = TotalMissionObjectList[i].ListPos;
						GameObject MissionTemplateObject = (GameObject)Instantiate(MissionPrefab);
						// MissionObject must have been set by SetMissionPopupPage before any row
						// is created.
						MissionTemplateObject.transform.parent = MissionObject.transform;
						MissionTemplateObject.transform.localScale = MissionItemScale;
						MissionTemplateObject.transform.localPosition = MissionItemPos;
						UIMissionContent ContentScript = MissionTemplateObject.GetComponent<UIMissionContent>();
						ContentScript.MissionID = TotalMissionObjectList[i].MissionID;
						// The object is created either way; only positive IDs are entered in the
						// dictionary.
						if(ContentScript.MissionID > 0)
						{
							CurrentMissionObjectList.Add(i+1,MissionTemplateObject);
						}
					}
				}
				
				// Keys absent from the dictionary are skipped, so untracked or already removed
				// rows are ignored.
				for(int i = nPrevStartitem; i < nPrevEnditem; i++)
				{
					if(CurrentMissionObjectList.ContainsKey(i+1))
					{
						Destroy(CurrentMissionObjectList[i+1]);
						CurrentMissionObjectList[i+1] = null;
						CurrentMissionObjectList.Remove(i+1);
					}
				}
			}
			else if(nCurrentObjectPos < nCurrentListPos)
			{
				// Scrolling up mirrors the case above: moving from block 2 to 1 recreates rows
				// 10-19 and destroys rows 30-39.
				nCurrentListPos = nCurrentObjectPos;
				int nNextStartitem = (nCurrentListPos) * 10;
				int nNextEnditem = nNextStartitem + 10;
				
				if(nNextStartitem < 0)
					nNextStartitem = 0;
				
				int nPrevStartitem = 20 + (nCurrentListPos) * 10;
				int nPrevEnditem = nPrevStartitem + 10;
				
				// Only the start is clamped; rows past the end of the list fail the ContainsKey
				// check below.
				if(nPrevStartitem > TotalMissionObjectList.Count)
					nPrevStartitem = TotalMissionObjectList.Count;
				
				Vector3 MissionItemScale = new Vector3(1,1,1);
				
				for(int i = nNextStartitem; i < nNextEnditem; i++)
				{
					if(CurrentMissionObjectList.ContainsKey(i+1) == false)
					{
						Vector3 MissionItemPos = TotalMissionObjectList[i].ListPos;
						GameObject MissionTemplateObject = (GameObject)Instantiate(MissionPrefab);
						MissionTemplateObject.transform.parent = MissionObject.transform;
						MissionTemplateObject.transform.localScale = MissionItemScale;
						MissionTemplateObject.transform.localPosition = MissionItemPos;
						UIMissionContent ContentScript = MissionTemplateObject.GetComponent<UIMissionContent>();
						ContentScript.MissionID = TotalMissionObjectList[i].MissionID;
						if(ContentScript.MissionID > 0)
						{
							CurrentMissionObjectList.Add(i+1,MissionTemplateObject);
						}
					}
				}
				
				for(int i = nPrevStartitem; i < nPrevEnditem; i++)
				{
					if(CurrentMissionObjectList.ContainsKey(i+1))
					{
						Destroy(CurrentMissionObjectList[i+1]);
						CurrentMissionObjectList[i+1] = null;
						CurrentMissionObjectList.Remove(i+1);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Plays the click sound and shrinks the popup to zero over 0.15 s; the tween then calls
	/// OnDestroyMissionPopup on this object by name, so that method must keep this exact name.
	/// </summary>
	public void OnPopupCloseClick()
    {
		//사운드 고정
		GameObject GUIMainSound = GameObject.Find("GUISound");
		GUISound GUIMainSoundScript = GUIMainSound.GetComponent<GUISound>();
		GUIMainSoundScript.PlayMainSceneGUIClickSound();

		GameObject MissionPopupObject = GameObject.Find("MissionPopupObject");
		TweenScale MissionTweenScale = TweenScale.Begin(MissionPopupObject, 0.15f, new Vector3(0.0f, 0.0f, 1.0f));
		MissionTweenScale.eventReceiver = this.transform.gameObject;
		MissionTweenScale.callWhenFinished = "OnDestroyMissionPopup";
    }
	
	public void OnDestroyMissionPopup()
	{
		// Hands teardown of the popup to the GUI manager once the closing tween ends.
		GUIManagerScript.OnDestroyMissionPopup();
	}
	/// <summary>
	/// Subscribed to the scroll view's drag-finished event in SetMissionPopupPage and called at the
	/// end of SetGUIMissionList; its body is empty.
	/// </summary>
	public void OnPanelDragFinished()
	{
	}

	private void DestroyMissionList()
	{
		// Clearing the flag stops Update from streaming rows into the list being emptied here.
		bMissionLoading = false;

		nCurrentListPos = 0;
		
		TotalMissionObjectList.Clear();
		
		foreach(KeyValuePair<int,GameObject> var in CurrentMissionObjectList)
		{
			GameObject LogItem = (GameObject)var.Value;
			GameObject.Destroy(LogItem);
			LogItem = null;
		}
		
		CurrentMissionObjectList.Clear();
		
		MissionDragPanel = null;
	}
	
	/// <summary>
	/// Removes the cleared mission from the active set and, when its NextMissionID is nonzero and
	/// not yet active, adds that next mission from DicOrgMissionList. It then serializes the
	/// remaining IDs and opens the connect UI with the MissionClear flag.
	/// </summary>
	public void MissionClear(int nMissionID)
	{
		MissionID = nMissionID;
		int nNextMissionID = 0;
		//추가로 다음미션이 있다면 추가해준다
		if(MissionScript.DicOrgMissionList.Count > 0 && 
			MissionScript.DicOrgMissionList.ContainsKey(MissionID) == true &&
			MissionScript.DicOrgMissionList[MissionID].NextMissionID != 0)
		{
			nNextMissionID = MissionScript.DicOrgMissionList[MissionID].NextMissionID;

			if(!MissionScript.DicMissionDataList.ContainsKey(nNextMissionID))
			{
				// The next mission is read from DicOrgMissionList by its ID, so that dictionary
				// must hold it.
				MissionScript.DicMissionDataList.Add(nNextMissionID,MissionScript.DicOrgMissionList[nNextMissionID]);
			}
		}

		MissionScript.DicMissionDataList.Remove(MissionID);
		string strMissionID = string.Empty;
		int cnt = 0;
		// Builds a comma-separated list of the remaining nonzero MissionID values in the
		// dictionary's enumeration order; remaining missions 9 and 6 give "9,6", and an empty set
		// gives an empty string.
		foreach(KeyValuePair<int,MissionContent> var in MissionScript.DicMissionDataList)
		{
			if(var.Value.MissionID != 0)
			{
				if(cnt == 0)
				{
					strMissionID = var.Value.MissionID.ToString();
				}
				else
				{
					strMissionID +=",";
					strMissionID += var.Value.MissionID.ToString();
				}
				cnt++;
			}
		}
		
		ClientDataScript.strMissionList = strMissionID;
		GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.MissionClear);
	}
	
	/// <summary>
	/// First banner step: the sprite is shown, placed at x = -600 and slid to x = 0 over 0.15 s
	/// with ease-out, then OnMissionSuccessEnd is called by name.
	/// </summary>
	public void MissionSuccess()
	{
		bMissionSuccess = true;
		
		MissionSuccessSprite.enabled = true;
		
		Vector3 Start = MissionSuccessSprite.transform.localPosition;
		
		Start.x = -600.0f;
		
		MissionSuccessSprite.transform.localPosition = Start;
		
		Start.x = 0.0f;
		
		TweenPosition tween = TweenPosition.Begin(MissionSuccessSprite.gameObject, 0.15f, Start);
		tween.method = UITweener.Method.EaseOut;
		tween.delay = 0.0f;
		tween.eventReceiver = this.transform.gameObject;
		tween.callWhenFinished = "OnMissionSuccessEnd";
	}
	
	/// <summary>
	/// Second step: after a 1 s delay the banner slides from its current spot to x = 600 over 0.15
	/// s with ease-in, then SetMissionEnable runs.
	/// </summary>
	public void OnMissionSuccessEnd()
	{
		Vector3 End = MissionSuccessSprite.transform.localPosition;
		
		End.x = 600.0f;
		TweenPosition tween = TweenPosition.Begin(MissionSuccessSprite.gameObject, 0.15f, End);
		tween.method = UITweener.Method.EaseIn;
		tween.delay = 1.0f;
		tween.eventReceiver = this.transform.gameObject;
		tween.callWhenFinished = "SetMissionEnable";
	}
	
	/// <summary>
	/// Last step: hides the banner and clears bMissionSuccess so missions can be taken again.
	/// </summary>
	public void SetMissionEnable()
	{
		bMissionSuccess = false;
		MissionSuccessSprite.enabled = false;
	}
	
	/// <summary>
	/// Calls Release on each tracked row, destroys it and resets the scroll view;
	/// TotalMissionObjectList, nCurrentListPos and bMissionLoading keep their values, and
	/// MissionDragPanel must be set.
	/// </summary>
	public void SetMissionMessageRelease()
	{
		foreach(KeyValuePair<int,GameObject> var in CurrentMissionObjectList)
		{
			GameObject MissionSlotObject = (GameObject)var.Value;
			UIMissionContent ContentScript = MissionSlotObject.GetComponent<UIMissionContent>();
			ContentScript.Release();
			GameObject.Destroy(MissionSlotObject);	
			MissionSlotObject = null;
		}
		MissionDragPanel.ResetPosition();
		CurrentMissionObjectList.Clear();
	}
	
	/// <summary>
	/// Rebuilds TotalMissionObjectList from the active missions, placing rows at y = 96, 52, 8 and
	/// so on. Entries of MissionType.None are skipped without leaving a gap, because the y step
	/// happens only when an entry is kept.
	/// </summary>
	public void SetMission()
	{
		//int 메세지 Y축 초기화
		float LabelYpos = 96.0f;
		//현재 리스트 초기화
		nCurrentListPos = 0;
		//생성된 리스트들 클리어
		CurrentMissionObjectList.Clear();
		//미션 리스트 클리어
		TotalMissionObjectList.Clear();
		
		Vector3 MissionContentPos = new Vector3(0,LabelYpos,0);
		Vector3 MissionParentScale = Vector3.one;
		
		foreach(KeyValuePair<int,MissionContent> var in MissionScript.DicMissionDataList)
		{
			MissionContentPos = new Vector3(0,LabelYpos,0);		
		
			MissionObjectData MissionOne;
			
			MissionOne = new MissionObjectData();
			MissionOne.MissionID = (int)var.Key;

			MissionOne.ListPos = MissionContentPos;

			if(MissionScript.DicMissionDataList[var.Key].MissionType != MissionType.None)
			{
				TotalMissionObjectList.Add(MissionOne);
				LabelYpos -= 44.0f;
			}
		}

		// Rows are created before streaming is enabled, so UpdateMissionList starts from block 0
		// with rows 0-19 live.
		SetGUIMissionList();
		
		bMissionLoading = true;
	}

	/// <summary>
	/// Instantiates at most the first twenty rows under MissionObject, since the loop breaks after
	/// index 19, and uses the same tracking rule as UpdateMissionList.
	/// </summary>
	private void SetGUIMissionList()
	{
		Vector3 Messagescale = new Vector3(1,1,1);
		
		if(TotalMissionObjectList.Count > 0)
		{
			int MaxList = TotalMissionObjectList.Count;
			for(int i = 0; i < MaxList; i++)
			{
				Vector3 MissionItemPos = TotalMissionObjectList[i].ListPos;

				GameObject MissionTemplateObject = (GameObject)Instantiate(MissionPrefab);
				MissionTemplateObject.transform.parent = MissionObject.transform;
				MissionTemplateObject.transform.localScale = Messagescale;
				MissionTemplateObject.transform.localPosition = MissionItemPos;
				UIMissionContent ContentScript = MissionTemplateObject.GetComponent<UIMissionContent>();
				ContentScript.MissionID = TotalMissionObjectList[i].MissionID;
				if(ContentScript.MissionID > 0)
				{
					CurrentMissionObjectList.Add(i+1,MissionTemplateObject);
				}
				
				if(i >= 19)
					break;
			}
		}
		OnPanelDragFinished();
	}
    
	/// <summary>
	/// Both helpers find a scene object by name and return one of its components; the object must
	/// exist.
	/// </summary>
	private UISprite GetSpriteObjectComponent(string ObjectName)
    {
        GameObject EffectObject = GameObject.Find(ObjectName);

        return EffectObject.GetComponent<UISprite>();
    }
	
	private UILabel GetLabelObjectComponent(string ObjectName)
    {
        GameObject EffectObject = GameObject.Find(ObjectName);

        return EffectObject.GetComponent<UILabel>();
    }
	
	/// <summary>
	/// Unsubscribes from drag events and resets the scroll view before DestroyMissionList drops the
	/// panel reference, since the panel cannot be reached after that.
	/// </summary>
	public void DestroyMissionPopupPage()
	{
		if(MissionDragPanel != null)
		{
			MissionDragPanel.onDragFinished -= OnPanelDragFinished;
			MissionDragPanel.ResetPosition();
		}
		DestroyMissionList();
	}
	
	/// <summary>
	/// Order matters: MissionObject and the panel must be found before SetMission creates rows
	/// under them, and the success sprite is hidden before the popup scales up to full size over
	/// 0.15 s.
	/// </summary>
	public void SetMissionPopupPage()
	{
		MissionObject = GameObject.Find("MissionObject");
		
		MissionDragPanel = GameObject.Find("Mission_ClipView").GetComponent<UIScrollView>();
		
		MissionSuccessSprite = GetSpriteObjectComponent("MissionSuccessSprite");
		MissionSuccessSprite.enabled = false;
		
        if(MissionDragPanel != null)
        {
            MissionDragPanel.onDragFinished += OnPanelDragFinished;
        }

		SetMission();

		GameObject MissionPopupObject = GameObject.Find("MissionPopupObject");
		TweenScale MissionTweenScale = TweenScale.Begin(MissionPopupObject, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));
		MissionTweenScale.method = UITweener.Method.EaseOut;
	}
}
