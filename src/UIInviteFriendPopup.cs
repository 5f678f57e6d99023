/*
 * Shows a scrollable popup of friends who are not yet invited, with an invite counter and three
 * milestone sprites. SetInviteFriendPopupPage finds the scene widgets and filters the score
 * table's friend list into TotalInviteFriendObjectList, giving each entry a precomputed row
 * position. It then instantiates the first 20 rows and sets bInviteLoading, after which Update
 * pages rows in and out as the panel scrolls. When a drag ends, rows inside the visible band start
 * loading their textures. Closing shrinks the popup and then hands off to the GUI manager, and
 * DestroyInviteFriendPopupPage unhooks the panel and destroys every live row.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIInviteFriendPopup : MonoBehaviour {
	private GameGUIManager GUIManagerScript;
	private ClientUserDataScript ClientDataScript;
	private UserScoreTableScript ScoreTableScript;

	private GameObject InviteFriendObject;

	public UIScrollView InviteDragPanel;
	public GameObject InviteFriendPrefab;

	private UILabel InviteAllFriendLabel;
	private UILabel InviteFriendLabel;

	private UISprite InviteSprite0, InviteSprite1, InviteSprite2;

	/// <summary>
	/// Rows that exist right now, keyed by their index in TotalInviteFriendObjectList plus one; the
	/// paging code and UpdateInviteCount only see rows held here.
	/// </summary>
	private Dictionary<int, GameObject> CurrentInviteFriendObjectList = new Dictionary<int, GameObject>();
	/// <summary>
	/// One entry per uninvited friend, in score-table order, holding that friend's table and the
	/// local position its row takes when built.
	/// </summary>
	private List<InviteFriendObjectData> TotalInviteFriendObjectList = new List<InviteFriendObjectData>();

	/// <summary>
	/// Ten-row page last handled by UpdateInviteList; 0 right after SetInviteFriend.
	/// </summary>
	private int nCurrentListPos;
	/// <summary>
	/// Gates per-frame paging; it is set only after the first rows exist and is cleared by
	/// DestroyInviteFriend.
	/// </summary>
	private bool bInviteLoading = false;

	void Start() {
		// Each object must already exist in the scene, or the GetComponent call that follows
		// throws.
		GameObject UserDataObject = GameObject.Find("ClientUserData");
		ClientDataScript = UserDataObject.GetComponent<ClientUserDataScript>();

		GameObject UserTableObject = GameObject.Find("UserInfomationData");
		ScoreTableScript = UserTableObject.GetComponent<UserScoreTableScript>();

		GameObject GUIManager = GameObject.Find("BWDGUIManager");
		GUIManagerScript = GUIManager.GetComponent<GameGUIManager>();
	}

	void Update() {
		UpdateInviteList();
	}

	private void UpdateInviteList() {
		if (bInviteLoading == false) 
			return;

		if (InviteDragPanel == null) 
			return;

		// Rows are 64 units tall, so this is the number of rows scrolled past; division truncates
		// toward zero, so any y between -640 and 640 gives page 0.
		int nListPosition = (int)(InviteDragPanel.transform.localPosition.y / 64);

		// Pages are ten rows. For example y = 1300 gives 1300/64 = 20 rows, which is page 2.
		int nListPos = nListPosition / 10;
		if (nListPos != nCurrentListPos) {
			if (nListPos < 0) 
				return;
			
			// The live window at page p covers indices p*10 to p*10+19. Moving forward builds the
			// next ten rows and drops the ten left behind. From page 0 to 1 this builds 20..29 and
			// deletes 0..9. Only the new page's slices are touched, so a jump of several pages in
			// one frame leaves the rows in between as they were.
			if (nListPos > nCurrentListPos) {
				nCurrentListPos = nListPos;

				int nCurrentStartPos = 20 + ((nCurrentListPos-1) * 10);
				int nCurrentEndPos = nCurrentStartPos + 10;
				int nDeleteStartPos = ((nCurrentListPos - 1) * 10);
				int nDeleteEndPos = nDeleteStartPos + 10;

				if (nDeleteStartPos < 0) 
					nDeleteStartPos = 0;
				
				// Near the end of the list the build range is cut to the list size, and a delete
				// end of 0 stops anything from being removed. With 25 friends, page 1 builds
				// 20..24 and deletes nothing.
				if (nCurrentEndPos > TotalInviteFriendObjectList.Count) {
					nCurrentEndPos = TotalInviteFriendObjectList.Count;
					nDeleteEndPos = 0;
				}

				Vector3 ScaleZero = new Vector3(1.0f, 1.0f, 1.0f);
				for (int i = nCurrentStartPos; i < nCurrentEndPos; i++) {
					if (CurrentInviteFriendObjectList.ContainsKey(i + 1) == false) {
						Vector3 ListPos = TotalInviteFriendObjectList[i].ListPos;

						GameObject NewInviteFriendObject = (GameObject)Instantiate(InviteFriendPrefab);

						NewInviteFriendObject.transform.parent = InviteFriendObject.transform;
						NewInviteFriendObject.transform.localScale = ScaleZero;
						NewInviteFriendObject.transform.localPosition = ListPos;

						UIInviteFriend InviteAnimationScript = NewInviteFriendObject.GetComponent<UIInviteFriend>();
						InviteAnimationScript.UserTable = TotalInviteFriendObjectList[i].UserTable;

						// Every row built is tracked, an invited one too, so paging and DestroyInviteFriend remove it.
						CurrentInviteFriendObjectList.Add(i + 1, NewInviteFriendObject);
					}
				}

				for (int i = nDeleteStartPos; i < nDeleteEndPos; i++) {
					if (CurrentInviteFriendObjectList.ContainsKey(i + 1)) {
						Destroy(CurrentInviteFriendObjectList[i + 1]);
						CurrentInviteFriendObjectList[i + 1] = null;
						CurrentInviteFriendObjectList.Remove(i + 1);
					}
				}
			}
			else if (nListPos < nCurrentListPos) {
				nCurrentListPos = nListPos;

				int nCurrentStartPos = nCurrentListPos * 10;
				int nCurrentEndPos = nCurrentStartPos + 10;

				if (nCurrentStartPos < 0) 
					nCurrentStartPos = 0;

				int nDeleteStartPos = 20 + (nCurrentListPos * 10);
				int nDeleteEndPos = nDeleteStartPos + 10;
				// This clamp keeps the delete range from starting past the list. Indices beyond it
				// have no row in the dictionary, so the loop skips them.
				if (nDeleteStartPos > TotalInviteFriendObjectList.Count) {
					nDeleteStartPos = TotalInviteFriendObjectList.Count;
				}

				Vector3 ScaleZero = new Vector3(1.0f, 1.0f, 1.0f);
				for (int i = nCurrentStartPos; i < nCurrentEndPos; i++) {
					if (CurrentInviteFriendObjectList.ContainsKey(i + 1) == false) {
						Vector3 ListPos = TotalInviteFriendObjectList[i].ListPos;

						GameObject NewInviteFriendObject = (GameObject)Instantiate(InviteFriendPrefab);

						NewInviteFriendObject.transform.parent = InviteFriendObject.transform;
						NewInviteFriendObject.transform.localScale = ScaleZero;
						NewInviteFriendObject.transform.localPosition = ListPos;

						UIInviteFriend InviteAnimationScript = NewInviteFriendObject.GetComponent<UIInviteFriend>();
						InviteAnimationScript.UserTable = TotalInviteFriendObjectList[i].UserTable;

						CurrentInviteFriendObjectList.Add(i + 1, NewInviteFriendObject);
					}
				}

				for (int i = nDeleteStartPos; i < nDeleteEndPos; i++) {
					if (CurrentInviteFriendObjectList.ContainsKey(i + 1)) {
						Destroy(CurrentInviteFriendObjectList[i + 1]);
						CurrentInviteFriendObjectList[i + 1] = null;
						CurrentInviteFriendObjectList.Remove(i + 1);
					}
				}
			}
		}
	}

	public void OnInviteFriendPopupClose() {
		GameObject GUISoundObject = GameObject.Find("GUISound");
		GUISound PlaySoundScript = GUISoundObject.GetComponent<GUISound>();

		PlaySoundScript.PlayMainSceneGUIClickSound();

		GameObject EventPopup = GameObject.Find("InviteFriendPopupObject");
		// The popup shrinks to zero over 0.15 s. The tween calls OnDestroyInviteFriendPopup by
		// name on this object once it finishes, so that method's name must stay as written.
		TweenScale Tscale = TweenScale.Begin(EventPopup, 0.15f, new Vector3(0.0f, 0.0f, 1.0f));
		Tscale.eventReceiver = transform.gameObject;
		Tscale.callWhenFinished = "OnDestroyInviteFriendPopup";
	}

	public void OnDestroyInviteFriendPopup() {
		GUIManagerScript.OnDestroyInviteFriendPopup();
	}

	public void OnPanelDragFinished() {
		float fPanelTop = InviteDragPanel.transform.localPosition.y;

		// Converts the panel's scroll offset into a band of row y-values: rows start at 76 and
		// step down by 64, and the band is padded 15 units upward. At offset 0 the band is (-230,
		// 91), which holds the rows at 76, 12, -52, -116 and -180.
		float fListBottom = 76 - fPanelTop;
		float fListTop = fListBottom - 230;
		fListBottom += 15;

		foreach (KeyValuePair<int, GameObject> entry in CurrentInviteFriendObjectList) {
			Vector3 ListPos = entry.Value.transform.localPosition;
			if (ListPos.y < fListBottom && ListPos.y > fListTop) {
				UIInviteFriend ItemAnimationScript = entry.Value.GetComponent<UIInviteFriend>();
				// The imageLoading check keeps a row whose texture is already loading from
				// starting a second coroutine. The coroutine runs on this component.
				if (ItemAnimationScript.UserTable.imageLoading == false) {
					StartCoroutine(ItemAnimationScript.UserTable.SetUserTexture());
				}
			}
		}
	}

	/// <summary>
	/// Clearing bInviteLoading first stops paging. Nulling InviteDragPanel means a later
	/// SetInviteFriendPopupPage subscribes nothing unless the panel reference is set again.
	/// </summary>
	private void DestroyInviteFriend() {
		bInviteLoading = false;
		nCurrentListPos = 0;
		TotalInviteFriendObjectList.Clear();

		foreach (KeyValuePair<int, GameObject> entry in CurrentInviteFriendObjectList) {
			GameObject TempGameObject = entry.Value;
			Destroy(TempGameObject);
			TempGameObject = null;
		}
		CurrentInviteFriendObjectList.Clear();
		InviteDragPanel = null;
	}

	private void SetInviteFriend() {
		float fListPos = 76;
		nCurrentListPos = 0;
		CurrentInviteFriendObjectList.Clear();
		TotalInviteFriendObjectList.Clear();

		Vector3 ListPos = new Vector3(0.0f, fListPos, 0.0f);
		Vector3 ScaleZero = Vector3.one;

		int size = ScoreTableScript.InviteFriendUserTableList.Count;
		for (int i = 0; i < size; i++) {
			ListPos = new Vector3(0.0f, fListPos, 0.0f);

			InviteFriendObjectData ObjectData = new InviteFriendObjectData();
			ObjectData.ListPos = ListPos;
			ObjectData.UserTable = ScoreTableScript.InviteFriendUserTableList[i];

			// Invited friends are skipped, and the position moves down only for kept entries, so
			// the rows leave no gaps.
			if (ObjectData.UserTable.bInvited == false) {
				TotalInviteFriendObjectList.Add(ObjectData);

				fListPos -= 64;
			}
		}

		SetGUIInviteList();
		
		// Set last so Update never pages against a half-built list.
		bInviteLoading = true;
	}

	private void SetGUIInviteList() {
		Vector3 ScaleZero = new Vector3(1.0f, 1.0f, 1.0f);
		if (TotalInviteFriendObjectList.Count > 0) {
			int size = TotalInviteFriendObjectList.Count;
			for (int i = 0; i < size; i++) {
				Vector3 ListPos = TotalInviteFriendObjectList[i].ListPos;

				GameObject NewInviteFriendObject = (GameObject)Instantiate(InviteFriendPrefab);

				NewInviteFriendObject.transform.parent = InviteFriendObject.transform;
				NewInviteFriendObject.transform.localScale = ScaleZero;
				NewInviteFriendObject.transform.localPosition = ListPos;

				UIInviteFriend InviteAnimationScript = NewInviteFriendObject.GetComponent<UIInviteFriend>();
				InviteAnimationScript.UserTable = TotalInviteFriendObjectList[i].UserTable;

				if (InviteAnimationScript.UserTable.bInvited == false) {
					CurrentInviteFriendObjectList.Add(i + 1, NewInviteFriendObject);
				}

				// Breaks after the 20th row (i = 19), which matches page 0's window of 0..19.
				if (i >= 19) 
					break;
			}
		}

		// Starts texture loads for the rows visible at the panel's current position, without
		// waiting for a drag.
		OnPanelDragFinished();
	}

	private UISprite GetSpriteObjectComponent(string ObjectName) {
		GameObject TempObject = GameObject.Find( ObjectName );
		UISprite FindSprite = TempObject.GetComponent<UISprite>();

		return FindSprite;
	}

	private UILabel GetLabelObjectComponent(string ObjectName) {
		GameObject TempObject = GameObject.Find( ObjectName );
		UILabel FindLabel = TempObject.GetComponent<UILabel>();

		return FindLabel;
	}

	public void DestroyInviteFriendPopupPage() {
		if (InviteDragPanel != null) {
			// This must run before DestroyInviteFriend nulls InviteDragPanel, or the handler could
			// no longer be removed.
			InviteDragPanel.onDragFinished -= OnPanelDragFinished;
			InviteDragPanel.ResetPosition();
		}

		DestroyInviteFriend();

		InviteAllFriendLabel = null;
		InviteSprite0 = null;
		InviteSprite1 = null;
		InviteSprite2 = null;
	}

	public void UpdateInviteCount(string id) {
		InviteAllFriendLabel.text = ClientDataScript.InviteCount.ToString();

		// The thresholds 10, 20 and 30 switch one sprite each. Nothing here switches a sprite back
		// when the count is lower.
		if (ClientDataScript.InviteCount >= 10) {
			InviteSprite0.spriteName = "taken";
		}
		if (ClientDataScript.InviteCount >= 20) {
			InviteSprite1.spriteName = "taken";
		}
		if (ClientDataScript.InviteCount >= 30) {
			InviteSprite2.spriteName = "taken";
		}

		// Callers pass string.Empty to refresh only the counter. Only rows in
		// CurrentInviteFriendObjectList are searched, so a matching friend whose row is paged out
		// is not marked here.
		if (id.Length > 2) {
			foreach (KeyValuePair<int, GameObject> entry in CurrentInviteFriendObjectList) {
				UIInviteFriend InviteFriendScript = entry.Value.GetComponent<UIInviteFriend>();

				if (InviteFriendScript.UserTable.user_id == id) {
					InviteFriendScript.UserTable.bInvited = true;
					InviteFriendScript.SetInvited();
				}
			}
		}
	}

	public void SetInviteFriendPopupPage() {
		// Lookups must come before SetInviteFriend, which parents rows under InviteFriendObject,
		// and before UpdateInviteCount, which writes the label and sprites.
		InviteFriendObject = GameObject.Find("InviteFriendObject");
		InviteAllFriendLabel = GetLabelObjectComponent("InviteAllFriendLabel");
		InviteAllFriendLabel.text = ClientDataScript.InviteCount.ToString();

		InviteSprite0 = GetSpriteObjectComponent("InviteSprite0");
		InviteSprite1 = GetSpriteObjectComponent("InviteSprite1");
		InviteSprite2 = GetSpriteObjectComponent("InviteSprite2");

		if (InviteDragPanel != null) {
			InviteDragPanel.onDragFinished += OnPanelDragFinished;
		}

		SetInviteFriend();
		UpdateInviteCount(string.Empty);

		GameObject EventPopup = GameObject.Find("InviteFriendPopupObject");
		// Grows the popup back to full scale over 0.15 s; it is the reverse of the close tween.
		TweenScale Tscale = TweenScale.Begin(EventPopup, 0.15f, new Vector3(1.0f, 1.0f, 1.0f));
		Tscale.method = UITweener.Method.EaseOut;
	}
}
