/*
 * Shows a scrolling list of friends who can be sent a cash gift, keeping about twenty row objects
 * alive at a time. SetGiftFriendPage opens the popup, builds TotalUserFriendList with a
 * precomputed y position for every entry, calls SetGUIFriendList to create the first twenty rows,
 * then sets bLoading so that Update drives UpdateFriendList every frame. UpdateFriendList creates
 * and destroys rows in blocks of ten as the scroll panel moves. OnRankPanelDragFinished starts
 * profile image loads for rows near the view. Start must run first, because the opening path uses
 * the score table it caches, and DestroyGiftFriendPage undoes the drag subscription.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGiftFriend : MonoBehaviour {
	private MainRoot MainRootScript;
	private GameGUIManager GUIManagerScript;
	private UserScoreTableScript ScoreTableScript;
	private UICashBuy UICashBuyScript;
	
	private GameObject GiftFriendPopupObject;
	private GameObject GiftMessageObject;
	public   GameObject UserFriendPrefab;
	
	private UIScrollView GiftFriendDragPanel;
	/// <summary>
	/// Live row objects keyed by list index plus one; UpdateFriendList checks keys here before
	/// creating or destroying a row, so each index has at most one object.
	/// </summary>
	private Dictionary<int, GameObject> CurrentUserFriendList = new Dictionary<int, GameObject>();
	private List<GiftFriendData> TotalUserFriendList = new List<GiftFriendData>();
	/// <summary>
	/// Index of the ten-row block at the top of the live window; the window holds blocks
	/// nCurrentListPos and nCurrentListPos + 1.
	/// </summary>
	private int nCurrentListPos;
	public  bool bLoading;
	
	void Start () {
		GameObject BWDGUIManager = GameObject.Find("BWDGUIManager");
		GUIManagerScript = BWDGUIManager.GetComponent<GameGUIManager>();
		GameObject DataObject = GameObject.Find("UserInfomationData");
		ScoreTableScript = DataObject.GetComponent<UserScoreTableScript>();
		GameObject CashBuyGUIObject = GameObject.Find("CashBuyGUI");
		UICashBuyScript = CashBuyGUIObject.GetComponent<UICashBuy>();
	}
	
	public void OnPopupClose() {
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		GameObject PopupObject = GameObject.Find("GiftFriendPopupObject");
		// Shrinks the popup over 0.15 s; when the tween finishes it calls OnCloseGiftFriendPopup
		// on this object by name, so renaming that method stops the popup from closing.
		TweenScale ts = TweenScale.Begin(PopupObject, 0.15f, new Vector3(0f, 0f, 1f));
		ts.eventReceiver = gameObject;
		ts.callWhenFinished = "OnCloseGiftFriendPopup";
	}
	
	public void OnCloseGiftFriendPopup() {
		UICashBuyScript.bGiftCash = false;
		GUIManagerScript.OnDestroyGiftFriendPopup();
	}
	
	void Update () {
		if (bLoading)
			UpdateFriendList();
	}
	
	private void UpdateFriendList() {
		if (GiftFriendDragPanel == null)
			return;
		
		// Rows are 56 units apart, so this turns the panel's scroll offset into a row index and
		// then into a block of ten: panel y 1100 gives (1100 + 20) / 56 = 20, which is block 2.
		// Both divisions truncate toward zero.
		int itemsPos = (int)((GiftFriendDragPanel.transform.localPosition.y + 20f)/56f);
		int mod = itemsPos/10;
		
		if (mod != nCurrentListPos) {
			// Beyond the top of the list no block change is made, and nCurrentListPos keeps its
			// value.
			if (mod < 0)
				return;
			if (mod > nCurrentListPos) {
				nCurrentListPos = mod;
				
				// Scrolling down by a block adds the block below the window and drops the one
				// above it: moving to block 1 creates rows 20-29 (keys 21-30) and destroys rows
				// 0-9, which leaves rows 10-29.
				int nStart = 20 + (nCurrentListPos-1)*10;
				int nLast = nStart + 10;
				int nRemStart = (nCurrentListPos-1)*10;
				int nRemLast = nRemStart + 10;
				if (nRemStart < 0)
					nRemStart = 0;
				// At the end of the list only the remaining rows are created, and nRemLast = 0
				// empties the removal range, so the rows above stay alive.
				if (nLast > TotalUserFriendList.Count)
				{
					nLast = TotalUserFriendList.Count;
					nRemLast = 0;
				}
				
				Vector3 scale = new Vector3(1f, 1f, 1f);
				GameObject new_obj;
				for (int i = nStart; i < nLast; i++) {
					if (!CurrentUserFriendList.ContainsKey(i+1)) {
						Vector3 pos = TotalUserFriendList[i].ListPos;
						
						new_obj = (GameObject)GameObject.Instantiate(UserFriendPrefab);
						new_obj.transform.parent = GiftMessageObject.transform;
						new_obj.transform.localScale = scale;
						new_obj.transform.localPosition = pos;
						UIInviteFriend user = new_obj.GetComponent<UIInviteFriend>();
						user.nMessageType = 1;
						user.UserTable = TotalUserFriendList[i].FriendTable;
						CurrentUserFriendList.Add(i+1, new_obj);
					}
				}
				
				for (int i = nRemStart; i < nRemLast; i++) {
					if (CurrentUserFriendList.ContainsKey(i+1)) {
						Destroy(CurrentUserFriendList[i+1]);
						CurrentUserFriendList[i+1] = null;
						CurrentUserFriendList.Remove(i+1);
					}
				}
			}
			else if (mod < nCurrentListPos) {
				nCurrentListPos = mod;
				
				// Scrolling up reverses this: moving back to block 1 recreates rows 10-19 and
				// destroys rows 30-39, which again leaves rows 10-29.
				int nRemStart = nCurrentListPos * 10;
				int nRemLast = nRemStart + 10;
				if (nRemStart < 0)
					nRemStart = 0;
				int nStart = 20 + nCurrentListPos*10;
				int nLast = nStart + 10;
				// Only nStart is clamped; indices past the end of the list in the removal loop
				// simply fail ContainsKey.
				if (nStart > TotalUserFriendList.Count)
					nStart = TotalUserFriendList.Count;
				
				Vector3 scale = new Vector3(1f, 1f, 1f);
				GameObject new_obj;
				for (int i = nRemStart; i < nRemLast; i++) {
					if (!CurrentUserFriendList.ContainsKey(i+1)) {
						Vector3 pos = TotalUserFriendList[i].ListPos;
						
						new_obj = (GameObject)GameObject.Instantiate(UserFriendPrefab);
						new_obj.transform.parent = GiftMessageObject.transform;
						new_obj.transform.localScale = scale;
						new_obj.transform.localPosition = pos;
						UIInviteFriend user = new_obj.GetComponent<UIInviteFriend>();
						user.nMessageType = 1;
						user.UserTable = TotalUserFriendList[i].FriendTable;
						CurrentUserFriendList.Add(i+1, new_obj);
					}
				}
				
				for (int i = nStart; i < nLast; i++) {
					if (CurrentUserFriendList.ContainsKey(i+1)) {
						Destroy(CurrentUserFriendList[i+1]);
						CurrentUserFriendList[i+1] = null;
						CurrentUserFriendList.Remove(i+1);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Removes the drag handler that SetGiftFriendPage adds on each opening, so reopening doesn't
	/// register it twice, and scrolls the panel back to its start.
	/// </summary>
	public void DestroyGiftFriendPage() {
		if (GiftFriendDragPanel != null) {
			GiftFriendDragPanel.onDragFinished -= OnRankPanelDragFinished;
			GiftFriendDragPanel.ResetPosition();
		}
	}
	
	public void SetGUIFriendList() {
		// Only the dictionary is cleared; it is refilled with rows 0-19, which matches blocks 0
		// and 1 as UpdateFriendList counts them.
		CurrentUserFriendList.Clear();
		Vector3 scale = new Vector3(1f, 1f, 1f);
		if (TotalUserFriendList.Count > 0) {
			int nCount = TotalUserFriendList.Count;
			GameObject new_obj;
			for (int i = 0; i < nCount; i++) {
				Vector3 pos = TotalUserFriendList[i].ListPos;
					
				new_obj = (GameObject)GameObject.Instantiate(UserFriendPrefab);
				new_obj.transform.parent = GiftMessageObject.transform;
				new_obj.transform.localScale = scale;
				new_obj.transform.localPosition = pos;
				UIInviteFriend user = new_obj.GetComponent<UIInviteFriend>();
				user.nMessageType = 1;
				user.UserTable = TotalUserFriendList[i].FriendTable;
				// A row for the local user is created and shown but not tracked, so
				// UpdateFriendList never destroys it and OnRankPanelDragFinished never loads its
				// image.
				if (!user.UserTable.localUser)
					CurrentUserFriendList.Add(i+1, new_obj);
				
				if (i >= 19)
					break;
			}
		}
		
		// Loads profile images for the rows visible at the current scroll position without waiting
		// for a drag.
		OnRankPanelDragFinished();
	}
	
	public void SetGiftFriendPage() {
		GiftFriendPopupObject = GameObject.Find("GiftFriendPopupObject");
		// Starts the popup at zero scale and grows it to full size over 0.15 s.
		GiftFriendPopupObject.transform.localScale = Vector3.zero;
		TweenScale ts = TweenScale.Begin(GiftFriendPopupObject, 0.15f, Vector3.one);
		
		GiftFriendDragPanel = GameObject.Find("GiftPanel_ClipView").GetComponent<UIScrollView>();
		if (GiftFriendDragPanel != null) {
			GiftFriendDragPanel.onDragFinished += OnRankPanelDragFinished;
		}
		GiftMessageObject = GameObject.Find("GiftMessageObject");
		
		TotalUserFriendList.Clear();

		float fY = 90f;
		nCurrentListPos = 0;
		
		Vector3 list_pos = new Vector3(0f, fY, 0f);
		// Adds 42 generated entries ahead of the real friends. Entry j is named with a fixed
		// prefix followed by j + 1 and uses character j % 6. Its weapon is 70100 when j % 6 is 1
		// and otherwise (j % 6 + 1) * 10000 + 100; for example, j = 2 gives 30100. Only the first
		// five entries get a profile image address.
		for (int j = 0; j < 42; j++) {
			UserInfomationTable usertable = new UserInfomationTable();
			
			usertable.nickname = "띱"+(j+1).ToString();
			usertable.userSelectedCharacter = j%6;
			int character_weapon = 0;
			if (j%6 == 1)
				character_weapon = 70100;
			else
				character_weapon = (j%6+1)*10000 + 100;
			
			usertable.userSelectedWeapon = character_weapon;
			usertable.userSelectedWeaponLevel = 1;
			usertable.userLevel = 1;
			usertable.WeekHighScore = 1000*(j+1);
			usertable.LastWeekScore = 2000*(j+1);
			if (j == 0)
				usertable.profile_image_url = "http://static4.wikia.nocookie.net/__cb20111226013503/pokemon/ko/images/a/a4/%EA%B5%AC%EC%A1%B0%EB%8C%80_%EB%B8%8C%EC%BC%80%EC%9D%B8.png";
			else if (j == 1)
				usertable.profile_image_url = "http://static3.wikia.nocookie.net/__cb20111225021453/pokemon/ko/images/5/5f/%EA%B5%AC%EC%A1%B0%EB%8C%80_%EB%8B%A4%ED%83%B1%EA%B5%AC.png";
			else if (j == 2)
				usertable.profile_image_url = "http://images4.wikia.nocookie.net/__cb20111225132754/pokemon/ko/images/5/56/%EA%B5%AC%EC%A1%B0%EB%8C%80_%ED%9B%84%EB%94%98.png";
			else if (j == 3)
				usertable.profile_image_url = "http://images.wikia.com/pokemon/ko/images/7/7e/%EA%B5%AC%EC%A1%B0%EB%8C%80_%EB%A0%88%EC%BF%A0%EC%9F%88.png";
			else if (j == 4)
				usertable.profile_image_url = "http://images3.wikia.nocookie.net/__cb20111226012860/pokemon/ko/images/3/31/%EA%B5%AC%EC%A1%B0%EB%8C%80_%EC%9D%B4%EB%B8%8C%EC%9D%B4.png";

			// Each entry stores its own y position, which starts at 90 and drops by 56 per entry,
			// so entry 42, the first real friend, sits at 90 - 56 * 42 = -2262.
			list_pos = new Vector3(0f, fY, 0f);
			GiftFriendData fData = new GiftFriendData();
			fData.nListID = j;
			fData.ListPos = list_pos;
			fData.FriendTable = usertable;
			TotalUserFriendList.Add(fData);
			
			fY -= 56;
		}
	
		int nTotalCount = ScoreTableScript.FriendUserTableList.Count;
		for (int j = 0; j < nTotalCount; j++) {
			list_pos = new Vector3(0f, fY, 0f);
			GiftFriendData fData = new GiftFriendData();
			fData.ListPos = list_pos;
			fData.FriendTable = ScoreTableScript.FriendUserTableList[j];
			TotalUserFriendList.Add(fData);
			
			fY -= 56;
		}
		
		SetGUIFriendList();
		
		// From here on, Update calls UpdateFriendList every frame.
		bLoading = true;
	}
	
	public void OnRankPanelDragFinished() {
		// Accepts rows whose y lies strictly between fYEnd and fYBegin + 15, measured against the
		// scroll offset: at panel y 0 the range is -170 to 85, which takes in the rows at 34, -22,
		// -78 and -134.
		float fCurY = GiftFriendDragPanel.transform.localPosition.y + 20f;
		float fYBegin = 90f - fCurY;
		float fYEnd = fYBegin-240;
		fYBegin += 15f;
		foreach (KeyValuePair<int, GameObject> entry in CurrentUserFriendList) {
			Vector3 vec = entry.Value.transform.localPosition;
			if (vec.y < fYBegin && vec.y > fYEnd) {
				UIInviteFriend user = entry.Value.GetComponent<UIInviteFriend>();
				// Rows whose table reports imageLoading are skipped, so repeated drags don't start
				// another load while one is flagged; the coroutines run on this component.
				if (user != null && !user.UserTable.imageLoading) {
					StartCoroutine(user.UserTable.SetUserTexture());
				}
			}
		}
	}
}
