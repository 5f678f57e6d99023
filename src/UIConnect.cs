/*
 * Runs a modal connect and loading overlay for a Unity game client, together with the server
 * writes that sit behind it. A caller picks a ConnectFlag through SetConnectPopupPage. That method
 * finds the overlay's sprites and label when needed, shows them, sets isCalculating, bLoading and
 * CurrentFlag, then starts the flag's work. Most work changes local player data first and then
 * sends an UPDATE or INSERT string through SqlTableScript.UpdateQueryString. Update animates the
 * overlay. In any frame where isCalculating is false and bLoading is true, it runs the completion
 * case for CurrentFlag, which refreshes other UI scripts, shows a popup and usually asks
 * GUIManagerScript to close the overlay. Some cases chain a further flag.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using System;

/// <summary>
/// Besides its public methods, other scripts reach this overlay through four public fields:
/// isCalculating, isWaitingQuery, isDisconnected and CurrentFlag. Together with the private
/// bLoading, these fields form the overlay's state machine.
/// </summary>
public class UIConnect : MonoBehaviour {
    
	/// <summary>
	/// Supplies CurrentDateTime for every timestamp written here, plus the XML option write and the
	/// logout used by the unregister flow.
	/// </summary>
	private MainRoot			MainRootScript;
	/// <summary>
	/// Every UPDATE and INSERT built in this class goes out through this script's
	/// UpdateQueryString. It also runs the friend-message fetch, the blocked-message lookup and the
	/// rank change.
	/// </summary>
	private SqlTableEditor		SqlTableScript;
	/// <summary>
	/// Friend table keyed by unique name. The heart and boast methods mark entries in it as sent or
	/// boasted.
	/// </summary>
	private UserScoreTableScript		ScoreTableScript;
	/// <summary>
	/// Local copy of the player's balances, counters and ids. Query methods change it first and
	/// then write the new values, so the server row is meant to mirror it.
	/// </summary>
	private ClientUserDataScript		ClientDataScript;
	private CharacterStateScript		CharacterScript;
	private PriceTableScript			PriceTableDataScript;
	private GameDataManager				DataManagerScript;
	private GameGUIManager				GUIManagerScript;
	private ProbHouseMain				HouseMainScript;
	private MobManager					mobManagerScript;
	private PlayerManager				PlayerScript;
	private GameItemDataScript			itemDataScript;
	private UICashBuy					UICashBuyScript;
	private UIStartMenu					UIStartMenuScript;
	private UIStartRank					UIStartRankScript;
	private UICharacShop				UICharacShopScript;
	private UIWeaponUpgradePopup		UIWeaponUpgradeScript;
	private UIMaterialChangePopup		UIMaterialChangeScript;
	private UIResult					UIResultScript;
	private	UIMailbox					UIMailboxScript;
	private UIItemSelect				UIItemSelectScript;
	private UIMpPopup					UIMpPopupScript;
	private UIInviteFriendPopup         UIInviteFriendPopupScript;
	private UIMission					UIMissionScript;
	/// <summary>
	/// Lifetime statistics such as play count, kills, waves, upgrade and purchase counters, and
	/// total box exp. They are written alongside the base table.
	/// </summary>
	private UserRecordDataScript		ClientRecordDataScript;
	/// <summary>
	/// Weapon and material dictionaries. Material slots 0 to 3 come from
	/// EditorWeaponMaterialDataList in that order, and that order fixes which numbered
	/// MaterialQuantity and CollectMaterial column each slot writes.
	/// </summary>
	private WeaponItemDataScript		WeaponDataScript;
	private MissionDataScript			MissionScript;
	
	[HideInInspector]
	public bool							isCalculating = false;
	[HideInInspector]
	public bool							isWaitingQuery = false;
	[HideInInspector]
	public bool							isDisconnected = false;

	/// <summary>
	/// The connect label and sprites are found by name on the first SetConnectPopupPage.
	/// DestroyConnectPopupPage clears them, so they are null before the first call and after
	/// teardown.
	/// </summary>
	private UILabel						ConnectLabel;
	private UISprite					BackSlicedSprite;
	private UISprite					ConnectLoadingSprite;

	[HideInInspector]
	public ConnectFlag					CurrentFlag = ConnectFlag.None;

	/// <summary>
	/// Full-screen loading art, shown only for StartDataLoading and GuestGame. Unlike the connect
	/// sprites, these references stay cached after DestroyConnectPopupPage.
	/// </summary>
	private UISprite					LoadingBackSprite;
	private UISprite					LoadingLightSprite;
	private UISprite 					LoadingTipSprite;
	private GameObject					LoadingBackObject;

	/// <summary>
	/// Index of the spinner frame on screen. Update keeps it in 0..12, and SetConnectPopupPage
	/// resets it to 0.
	/// </summary>
	private int							nLoadingList = 0;			
	/// <summary>
	/// Master switch for Update. While it is false, Update returns at once, so there is neither
	/// animation nor completion dispatch.
	/// </summary>
	private bool						bLoading;
	/// <summary>
	/// Accumulates smoothed frame time between spinner steps. fLoadingTextTime does the same
	/// between label-dot steps.
	/// </summary>
	private float						fLoadingUpdateTime;
	private float						fLoadingTextTime;
	/// <summary>
	/// Number of dots appended to strLoadingText, cycling from 0 to 3.
	/// </summary>
	private int							nLoadingTextCount;
	
	/// <summary>
	/// Base label text without dots. It holds a random tip for the loading flags, and
	/// ReleaseConnectPage empties it.
	/// </summary>
	private	string						strLoadingText = string.Empty;

	/// <summary>
	/// Member names match the spinner sprite names. SetConnectPopupPage uses loading0.ToString()
	/// and Update builds "loading" plus an index, so both agree only while members keep that
	/// pattern. TotalCount is 13, one per frame.
	/// </summary>
	private enum ConnectLoadingTextureList
	{
		loading0 = 0,
		loading1,
		loading2,
		loading3,
		loading4,
		loading5,
		loading6,
		loading7,
		loading8,
		loading9,
		loading10,
		loading11,
		loading12,
		
		TotalCount
	}

	/// <summary>
	/// Caches components from fixed scene object names. GameObject.Find returns only active objects
	/// and null otherwise, so each named object must exist and be active when Start runs, or the
	/// following GetComponent call throws. The overlay's own sprites are looked up later, on first
	/// use.
	/// </summary>
	void Start() {
		GameObject	MainRootObject = GameObject.Find("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot>();
		SqlTableScript = MainRootObject.GetComponent<SqlTableEditor>();	

		GameObject	ClientDataObject = GameObject.Find("UserInfomationData");
		ScoreTableScript = ClientDataObject.GetComponent<UserScoreTableScript>();
		
		GameObject	BWDGUIManagerObject = GameObject.Find("BWDGUIManager");
		GUIManagerScript = BWDGUIManagerObject.GetComponent<GameGUIManager>();
		
		GameObject	BWDHeroWeaponDataObject = GameObject.Find("HeroWeaponDataSettings");
		WeaponDataScript = BWDHeroWeaponDataObject.GetComponent<WeaponItemDataScript>();	
		
		GameObject	ClientUserDataObject = GameObject.Find("ClientUserData");
		ClientDataScript = ClientUserDataObject.GetComponent<ClientUserDataScript>();
		
		GameObject	HeroDataObject = GameObject.Find("HeroDataSettings");
		CharacterScript = HeroDataObject.GetComponent<CharacterStateScript>();

		GameObject	ClientRecordDataObject = GameObject.Find("ClientUserRecordData");
		ClientRecordDataScript = ClientRecordDataObject.GetComponent<UserRecordDataScript>();
		
		GameObject	BWDPriceObject = GameObject.Find("PriceDataSettings");
		PriceTableDataScript = BWDPriceObject.GetComponent<PriceTableScript>();

		GameObject	MissionObject = GameObject.Find("MissionDataSettings");
		MissionScript = MissionObject.GetComponent<MissionDataScript>();
		
		GameObject	BWDGameDataManagerObject = GameObject.Find("GameDataManager");
		DataManagerScript = BWDGameDataManagerObject.GetComponent<GameDataManager>();
		
		GameObject	BWDGameItemDataObject = GameObject.Find("GameItemDataSettings");
		itemDataScript = BWDGameItemDataObject.GetComponent<GameItemDataScript>();
		
		GameObject	HouseManager = GameObject.Find("HouseAnimation");
		HouseMainScript = HouseManager.GetComponent<ProbHouseMain>();

		GameObject	MobManager = GameObject.Find("Monster");
		mobManagerScript = MobManager.GetComponent<MobManager>();
		
		GameObject	Player = GameObject.Find("Player");
		PlayerScript = Player.GetComponent<PlayerManager>();
		
		GameObject	UICashBuyManager = GameObject.Find("CashBuyGUI");
		UICashBuyScript = UICashBuyManager.GetComponent<UICashBuy>();
		
		GameObject	UIStartMenuManager = GameObject.Find("StartMenuGUI");
		UIStartMenuScript = UIStartMenuManager.GetComponent<UIStartMenu>();
		
		GameObject	UIStartRankManager = GameObject.Find("StartRankGUI");
		UIStartRankScript = UIStartRankManager.GetComponent<UIStartRank>();
		
		GameObject	UICharacShopManager = GameObject.Find("CharacShopGUI");
		UICharacShopScript = UICharacShopManager.GetComponent<UICharacShop>();

		GameObject	UIWeaponUpgradeManager = GameObject.Find("WeaponUpgradeGUI");
		UIWeaponUpgradeScript = UIWeaponUpgradeManager.GetComponent<UIWeaponUpgradePopup>();

		GameObject	UIMaterialChangeManager = GameObject.Find("MaterialChangeGUI");
		UIMaterialChangeScript = UIMaterialChangeManager.GetComponent<UIMaterialChangePopup>();

		GameObject	UIItemSelectManager = GameObject.Find("ItemSelectGUI");
		UIItemSelectScript = UIItemSelectManager.GetComponent<UIItemSelect>();
	
		GameObject	UIResultManager = GameObject.Find("ResultGUI");
		UIResultScript = UIResultManager.GetComponent<UIResult>();
		
		GameObject	UIMailboxManager = GameObject.Find("MailboxGUI");
		UIMailboxScript = UIMailboxManager.GetComponent<UIMailbox>();
		
		GameObject	UIInviteFriendPopupManager = GameObject.Find("InviteFriendGUI");
		UIInviteFriendPopupScript = UIInviteFriendPopupManager.GetComponent<UIInviteFriendPopup>();
		
		GameObject	UIMpPopupManager = GameObject.Find("MpPopupGUI");
		UIMpPopupScript = UIMpPopupManager.GetComponent<UIMpPopup>();
		
		GameObject	UIMissionManager = GameObject.Find("MissionGUI");
		UIMissionScript = UIMissionManager.GetComponent<UIMission>();
	}

    /// <summary>
    /// Per-frame driver: it animates the spinner and label while bLoading is set, then dispatches
    /// the completion case for CurrentFlag once the wait ends.
    /// </summary>
    void Update() {

		// Returns early whenever no overlay is up. This also keeps Update away from the connect
		// references after DestroyConnectPopupPage has nulled them.
		if (!bLoading)
			return;

		// The spinner advances one frame per 0.04 s of smoothed time, so the 13 frames loop in
		// about 0.52 s. After loading12 the index wraps to 0.
		fLoadingUpdateTime += Time.smoothDeltaTime;
		if (fLoadingUpdateTime >= 0.04f) {
			fLoadingUpdateTime = 0;
			nLoadingList++;
			if (nLoadingList > (int)ConnectLoadingTextureList.loading12) {
				nLoadingList = 0;
			}

			// The sprite name is rebuilt from the index, so index 7 gives loading7.
			// MakePixelPerfect then resizes the sprite to fit that frame.
			string textureName = "loading" + nLoadingList.ToString();
			ConnectLoadingSprite.spriteName = textureName;
			ConnectLoadingSprite.MakePixelPerfect();
		}

		// Dots animate only while the label is enabled, and SetConnectPopupPage leaves it enabled
		// only for the two loading flags. Every 0.15 s one more dot is added, up to three, then
		// the count wraps to none, giving a 0.6 s cycle. The text is rebuilt from strLoadingText
		// each time, so dots never pile up.
		if (ConnectLabel.enabled == true) {
			fLoadingTextTime += Time.smoothDeltaTime;
			if (fLoadingTextTime >= 0.15f) {
				fLoadingTextTime = 0;
				nLoadingTextCount++;
				if (nLoadingTextCount > 3) {
					nLoadingTextCount = 0;
				}

				string tempName = strLoadingText;
				for (int i=0;i<nLoadingTextCount;i++)
				{
					tempName += ".";
				}
				ConnectLabel.text = tempName;
			}
		}

		// Completion dispatch, entered in any frame where isCalculating is false while bLoading is
		// still true. Most cases do not set isCalculating, so a case stays eligible on the next
		// frame until the teardown or chained call it makes changes bLoading or isCalculating.
		if (!isCalculating)
		{
			if (isDisconnected)
			{
				// Setting isCalculating here stops the disconnect popup from reopening every
				// frame.
				isCalculating = true;	
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DISCONNECT, 
												  UIMessagePopup.PopupStyle.POPUP_OK,
												  "네트워크 연결이 원할하지 않습니다.\n네트워크 상태 확인 후 재시도 해주세요.");
			}
			else
			{
				bLoading = true;	
				switch (CurrentFlag)
				{
					// First stage of a game start, reached once the loading work ends. The flag
					// moves to StartGame and the start-of-game write goes out, with isCalculating
					// held true. When that write's wait ends, the StartGame case runs.
					case ConnectFlag.StartDataLoading:
					{
						isCalculating = true;
						bLoading = true;
						CurrentFlag = ConnectFlag.StartGame;
						ThreadedStartGameQuery();
					}break;
					// Reached only through the StartDataLoading case. It turns off the house
					// pattern, starts the game and closes the overlay.
					case ConnectFlag.StartGame:
					{
						HouseMainScript.SetPatternApply(false);
						GUIManagerScript.SetStartGame();
						GUIManagerScript.DestroyConnectPopup();
					}break;
					// Behaves like StartGame, but ThreadedStartGameQuery never runs for this flag,
					// so no server row is updated for the play. Setting isCalculating makes the
					// case run once.
					case ConnectFlag.GuestGame:
					{
						isCalculating = true;
						HouseMainScript.SetPatternApply(false);
						GUIManagerScript.SetStartGame();
						GUIManagerScript.DestroyConnectPopup();
					}break;

					// Runs after the end-of-game write sent by ThreadedEndGameQuery. It then asks
					// for a rank change and moves to the main game screen.
					case ConnectFlag.EndGame:
					{
						SqlTableScript.ModifyRank();
						GUIManagerScript.OnMovingMainGame();
						GUIManagerScript.DestroyConnectPopup();
					}break;

					// Shows one popup at most: the last-week result when the week changed,
					// otherwise the attendance popup. When neither applies, it turns on
					// DataManagerScript.Tutorial instead.
					case ConnectFlag.Attendance:
					{
						if (GUIManagerScript.bWeekChange)
							GUIManagerScript.OpenLastWeekPopup();
						else if (GUIManagerScript.bAttendance)
						{
							GUIManagerScript.bAttendancePopup = true;
							GUIManagerScript.OpenAttendancePopup();
						}
						else
						{
							if (!DataManagerScript.Tutorial)
								DataManagerScript.Tutorial = true;
						}

						GUIManagerScript.DestroyConnectPopup();
					}break;
					// The cash, gold and heart purchases only report success here. Their balance
					// changes were already applied locally when the query was built.
					case ConnectFlag.PurchaseCash:
					{
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
														  UIMessagePopup.PopupStyle.POPUP_OK,
														  "구매가 완료되었습니다.");
						GUIManagerScript.DestroyConnectPopup();
					}break;
					case ConnectFlag.PurchaseGold:
					{
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
														  UIMessagePopup.PopupStyle.POPUP_OK,
														  "구매가 완료되었습니다.");
						GUIManagerScript.DestroyConnectPopup();
					}break;
					case ConnectFlag.PurchaseHeart:
					{
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
														  UIMessagePopup.PopupStyle.POPUP_OK,
														  "구매가 완료되었습니다.");
						GUIManagerScript.DestroyConnectPopup();
					}break;
					// Local ownership changes here, after the write, through PurchaseCharac.
					// PurchaseCharQuery only took the price and wrote the unlock columns.
					case ConnectFlag.PurchaseChar:
					{
						UICharacShopScript.PurchaseCharac();
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
														  UIMessagePopup.PopupStyle.POPUP_OK,
														  "구매가 완료되었습니다.");
						GUIManagerScript.DestroyConnectPopup();
					}break;
					// Refreshes the selected character display after a stat upgrade. No popup is
					// shown for this flag.
					case ConnectFlag.PurchaseUpgrade:
					{
						UIStartMenuScript.SetCurrentCharacter();
						GUIManagerScript.DestroyConnectPopup();
					}break;
					// Refreshes both the shop's weapon state and the start menu's weapon and
					// character views before confirming.
					case ConnectFlag.PurchaseWeapon:
					{
						UICharacShopScript.SetWeaponState();
						UIStartMenuScript.SetHeroWeapon();
						UIStartMenuScript.SetCurrentCharacter();
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
														  UIMessagePopup.PopupStyle.POPUP_OK,
														  "구매가 완료되었습니다.");
						GUIManagerScript.DestroyConnectPopup();
					}break;
					// Refreshes every panel showing weapon level, materials or character stats.
					// The upgrade itself ran in PurchaseWeaponUpgradeQuery, and
					// bWeaponUpgradeSuccess is read only now, after the write, to pick the success
					// or failure message.
					case ConnectFlag.PurchaseWeaponUpgrade:
					{
						UIWeaponUpgradeScript.SetUpgradeState();
						UIWeaponUpgradeScript.SetMaterialState();
						UIWeaponUpgradeScript.SetWeaponValue();
						UICharacShopScript.SetMaterialState();
						UICharacShopScript.OpenWeaponInfo(false,null);
						UIStartMenuScript.SetCurrentCharacter();
						
						if (UIWeaponUpgradeScript.bWeaponUpgradeSuccess)
						{
							GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
															  UIMessagePopup.PopupStyle.POPUP_OK,
															  "강화에 성공하였습니다.");
						}
						else
						{
							GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
															  UIMessagePopup.PopupStyle.POPUP_OK,
															  "강화에 실패하였습니다.");
						}
						
						GUIManagerScript.DestroyConnectPopup();
					}break;
					// Updates the item counts shown on the item selection screen. No popup is
					// shown.
					case ConnectFlag.PurchaseItem:
					{
						UIItemSelectScript.SetItemQuantity();
						GUIManagerScript.DestroyConnectPopup();
					}break;
					// No query is sent for this flag. This case only closes the overlay once
					// isCalculating has been cleared by other code.
					case ConnectFlag.WaitPurchaseCash:
					{
						GUIManagerScript.DestroyConnectPopup();
					}break;
					// Refreshes both material displays before the confirmation popup.
					case ConnectFlag.ChangeMaterial:
					{
						UICharacShopScript.SetMaterialState();
						UIMaterialChangeScript.SetMaterialCount();
						
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
														  UIMessagePopup.PopupStyle.POPUP_OK,
														  "재료 교환에 성공하였습니다.");
						GUIManagerScript.DestroyConnectPopup();
					}break;
					// Refreshes the mail count after ThreadedHeartQuery has saved the heart total.
					case ConnectFlag.MailboxTake:
					{
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
														  UIMessagePopup.PopupStyle.POPUP_OK,
														  "받은 선물을 저장하였습니다.");
						UIStartMenuScript.SetMailCount();
						GUIManagerScript.DestroyConnectPopup();
					}break;
					case ConnectFlag.MailboxAllTake:
					{
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
														  UIMessagePopup.PopupStyle.POPUP_OK,
														  "메시지를 모두 받았습니다.");
						UIStartMenuScript.SetMailCount();
						GUIManagerScript.DestroyConnectPopup();
					}break;
					// The milestones must match FriendInviteHeartQuery, which already wrote the
					// rewards for InviteCount 10, 20 and 30. Milestone branches keep the overlay
					// up and hand over to GetRefreshFriendMessage through UpdateConnectPage; that
					// case then closes it. Other counts close it directly.
					case ConnectFlag.InviteFriend:
					{
						if (ClientDataScript.InviteCount == 10)
						{
							GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
															  UIMessagePopup.PopupStyle.POPUP_OK,
															  "골드보상이 지급되었습니다.\n우편함을 확인해주세요.");
							UpdateConnectPage(ConnectFlag.GetRefreshFriendMessage);
						}
						else if (ClientDataScript.InviteCount == 20)
						{
							GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
															  UIMessagePopup.PopupStyle.POPUP_OK,
															  "크리스탈보상이 지급되었습니다.\n우편함을 확인해주세요.");
							UpdateConnectPage(ConnectFlag.GetRefreshFriendMessage);
						}
						else if (ClientDataScript.InviteCount == 30)
						{
							// At 30 invites, if the TYPE_COWBOY character was already owned,
							// FriendInviteHeartQuery paid 20000 gold instead. Otherwise that query
							// set the unlock columns, and this branch mirrors the unlock in local
							// state.
							if (CharacterScript.CharacterState[(int)CharacterStateScript.WeaponCharacterType.TYPE_COWBOY].CharacterPurchase == 1)
							{
								GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
																  UIMessagePopup.PopupStyle.POPUP_OK,
																  "이미 Hunter를 보유중이므로\n20000 골드가 지급되었습니다.");
								UpdateConnectPage(ConnectFlag.GetRefreshFriendMessage);
							}
							else
							{
								// WeaponCollectList[0] is the character's first weapon. Setting
								// its state value to 1 mirrors the CowboyWeapon0 column written by
								// the query.
								CharacterCollectData WeaponData = WeaponDataScript.CharacWeaponDataList[(int)CharacterStateScript.WeaponCharacterType.TYPE_COWBOY].WeaponCollectList[0];

								CharacterScript.CharacterState[(int)CharacterStateScript.WeaponCharacterType.TYPE_COWBOY].CharacterPurchase = 1;
								WeaponData.WeaponStateValue = 1;
								GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
																  UIMessagePopup.PopupStyle.POPUP_OK,
																  "Hunter 잠금이 해제되었습니다.");
								UpdateConnectPage(ConnectFlag.GetRefreshFriendMessage);
							}
						}
						else
						{
							// The placeholder is filled with DayInviteCount, which
							// FriendInviteHeartQuery already incremented. A count of 3 shows as
							// 3/20.
							string	temp = "초대메시지가 전송되었습니다.\n( 현재 초대 횟수 : {0}/20 )";
							temp = string.Format(temp, ClientDataScript.DayInviteCount);
							GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
															  UIMessagePopup.PopupStyle.POPUP_OK,
															  temp);
							
							GUIManagerScript.DestroyConnectPopup();
						}
						// Runs after every invite result, whichever branch above was taken.
						UIInviteFriendPopupScript.UpdateInviteCount(GUIManagerScript.ReceiveUniqueName);
						UIStartRankScript.MPBoxUpdate();
					}break;
					// First stage of sending a heart; SetConnectPopupPage ran only the
					// blocked-message lookup. If isWaitingQuery is true, the overlay restarts with
					// SendHeartFriendSuccess, which does the actual write. Otherwise the receiver
					// refuses messages and the overlay closes.
					case ConnectFlag.SendHeartFriend:
					{
						if (isWaitingQuery)
							SetConnectPopupPage(ConnectFlag.SendHeartFriendSuccess);
						else
						{
							GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
															  UIMessagePopup.PopupStyle.POPUP_OK,
															  "메세지 수신을 거부한 유저입니다.");
							GUIManagerScript.DestroyConnectPopup();
						}
					}break;
					// Runs after FriendSendHeartQuery, including its early return at the daily exp
					// limit, so the confirmation with the receiver's nickname appears either way.
					case ConnectFlag.SendHeartFriendSuccess:
					{
						string	temp  = "{0}님에게 영웅의 심장을 보냈습니다.";
						temp = string.Format(temp, GUIManagerScript.ReceiveNickName);
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
														  UIMessagePopup.PopupStyle.POPUP_OK,
														  temp);
						UIStartRankScript.MPBoxUpdate();
						GUIManagerScript.DestroyConnectPopup();
					}break;
					case ConnectFlag.BoastFriend:
					{
						UIStartRankScript.MPBoxUpdate();
						GUIManagerScript.DestroyConnectPopup();
					}break;
					case ConnectFlag.GiftFriend:
					{
						UIStartRankScript.MPBoxUpdate();
						GUIManagerScript.DestroyConnectPopup();
					}break;
					// Resets GetGiftType, which GetGiftCashQuery read as a one-based cash package
					// number.
					case ConnectFlag.GetGiftFriend:
					{
						GUIManagerScript.GetGiftType = 0;
						GUIManagerScript.DestroyConnectPopup();
					}break;
					// Rebuilds the mailbox list after the friend-message fetch started in
					// SetConnectPopupPage.
					case ConnectFlag.GetFriendMessage:
					{
						UIMailboxScript.SetMailbox();
						GUIManagerScript.DestroyConnectPopup();
					}break;
					case ConnectFlag.GetRefreshFriendMessage:
					{
						UIStartMenuScript.SetMailCount();
						GUIManagerScript.DestroyConnectPopup();
					}break;
					case ConnectFlag.OperatorGift:
					{
						UIStartMenuScript.SetMailCount();
						GUIManagerScript.DestroyConnectPopup();
					}break;
					// MPBoxQuery already granted the contents and spent one box. This case sets
					// bBoxOpen on the popup and refreshes the box display.
					case ConnectFlag.MPBox:
					{
						UIMpPopupScript.bBoxOpen = true;
						UIStartRankScript.MPBoxUpdate();
						GUIManagerScript.DestroyConnectPopup();
					}break;
					// Runs after the unregister time is saved. The overlay is closed first, then
					// GUI state is released and the player is logged out.
					case ConnectFlag.Unregister:
						GUIManagerScript.DestroyConnectPopup();
						GUIManagerScript.Release();
						MainRootScript.SetLogout();
						break;

					// Stores GetUserCharacDatabase in MainRoot's static ConnectEventReason before
					// closing the overlay.
					case ConnectFlag.UnregisterCancel:
						MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.GetUserCharacDatabase;
						GUIManagerScript.DestroyConnectPopup();
						break;
					case ConnectFlag.MessageBlocked:
						GUIManagerScript.DestroyConnectPopup();
						break;
					case ConnectFlag.TutorialReward:
					{
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
														  UIMessagePopup.PopupStyle.POPUP_OK,
														  "튜토리얼 완료 보상으로 \n2000골드가 지급되었습니다.");
						GUIManagerScript.DestroyConnectPopup();
					}break;
					case ConnectFlag.GameReview:
					{
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, 
														  UIMessagePopup.PopupStyle.POPUP_OK,
														  "소중한 의견 고맙습니다.\n2000골드가 지급되었습니다.");
						GUIManagerScript.DestroyConnectPopup();
					}break;
					// Marks the mission done in the mission UI, clears its message and sets up the
					// next mission. MissionClearQuery already paid the reward.
					case ConnectFlag.MissionClear:
					{
						UIMissionScript.MissionSuccess();
						UIMissionScript.SetMissionMessageRelease();
						UIMissionScript.SetMission();
						GUIManagerScript.DestroyConnectPopup();
					}break;
					default:
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Finds the object by name on every call; the connect methods call this only while their
	/// cached field is null. GameObject.Find returns null for a missing or inactive object, and
	/// GetComponent on that null reference throws.
	/// </summary>
	private UISprite GetSpriteObjectComponent(string ObjectName)
	{
		GameObject			tobj = GameObject.Find(ObjectName);
		UISprite			ret = tobj.GetComponent<UISprite>();
		return				ret;
	}

	/// <summary>
	/// Label counterpart of GetSpriteObjectComponent, with the same lookup and the same failure on
	/// a missing object.
	/// </summary>
	private UILabel GetLabelObjectComponent(string ObjectName)
	{
		GameObject			tobj = GameObject.Find(ObjectName);
		UILabel			ret = tobj.GetComponent<UILabel>();
		return				ret;
	}

	/// <summary>
	/// Hides the overlay but keeps the cached references, so a later SetConnectPopupPage reuses
	/// them. Clearing bLoading stops both animation and completion dispatch. LoadingBackObject is
	/// used without a null check, so SetConnectPopupPage must have run at least once before this is
	/// called.
	/// </summary>
	public void ReleaseConnectPage()
	{
		isCalculating = false;

		if (ConnectLabel != null) {
			ConnectLabel.enabled = false;
		}

		if (BackSlicedSprite != null) {
			BackSlicedSprite.enabled = false;
			// The backdrop's collider is switched off together with its sprite.
			// SetConnectPopupPage switches it back on while the overlay is shown.
			BackSlicedSprite.collider.enabled = false;
		}
		if (ConnectLoadingSprite != null) {
			ConnectLoadingSprite.enabled = false;
		}

		LoadingBackObject.SetActive (false);
		
		bLoading = false;
		fLoadingUpdateTime = 0;
		strLoadingText = string.Empty;
	}
	
	/// <summary>
	/// Drops the three connect references instead of hiding them, so the next SetConnectPopupPage
	/// finds them again by name. The loading-art references and LoadingBackObject stay cached.
	/// Clearing bLoading keeps Update from touching the now-null fields.
	/// </summary>
	public void DestroyConnectPopupPage()
	{
		isCalculating = false;
		ConnectLabel = null;
		BackSlicedSprite = null;
		ConnectLoadingSprite = null;
		
		bLoading = false;
		fLoadingUpdateTime = 0;
	}
	
	/// <summary>
	/// Entry point for every overlay flag. It clears the busy state and spinner, finds any missing
	/// component, shows backdrop and spinner, and only then sets isCalculating, bLoading and
	/// CurrentFlag before starting the work. That order matters because some work, such as
	/// FriendSendHeartQuery's early return, clears isCalculating at once, and that clear must
	/// stick. Flags with no branch below only show the overlay.
	/// </summary>
	public void SetConnectPopupPage(ConnectFlag enFlag)
	{
		isCalculating = false;
		bLoading = false;
		fLoadingUpdateTime = 0;
		nLoadingList = 0;
		
		if (ConnectLabel == null) {
			ConnectLabel = GetLabelObjectComponent("ConnectLabel");	
		}

		if (BackSlicedSprite == null) {
			BackSlicedSprite = GetSpriteObjectComponent("BackSlicedSprite");	
		}

		if (ConnectLoadingSprite == null) {
			ConnectLoadingSprite = GetSpriteObjectComponent("ConnectLoadingSprite");
		}

		if (LoadingBackSprite == null) {
			LoadingBackSprite = GetSpriteObjectComponent("LoadingBackSprite");	
		}

		if (LoadingBackObject == null) {
			LoadingBackObject = GameObject.Find ("LoadingBackObject");
		}
		if (LoadingLightSprite == null) {
			LoadingLightSprite = GetSpriteObjectComponent("LoadingLightSprite");	
		}

		if (LoadingTipSprite == null) {
			LoadingTipSprite = GetSpriteObjectComponent("LoadingTipSprite");
		}

		// The loading art starts hidden. Only the two loading flags turn it back on below.
		LoadingBackSprite.enabled = false;
		LoadingLightSprite.enabled = false;
		LoadingTipSprite.enabled = false;
	
		// Every overlay restarts its spinner at frame 0, matching the nLoadingList reset above.
		ConnectLoadingSprite.spriteName = ConnectLoadingTextureList.loading0.ToString();
		ConnectLoadingSprite.MakePixelPerfect();
		ConnectLabel.enabled = true;
		BackSlicedSprite.enabled = true;
		BackSlicedSprite.collider.enabled = true;
		// Partial transparency for plain waits. The loading flags raise it to fully opaque below.
		BackSlicedSprite.alpha = 0.7058824f;

		ConnectLoadingSprite.enabled = true;
		LoadingBackObject.SetActive (true);
		
		isCalculating = true;
		bLoading = true;
		CurrentFlag = enFlag;

		string spriteName = string.Empty;

		// StartDataLoading and GuestGame show full loading art with a random tip and start local
		// game setup instead of a query.
		if (CurrentFlag == ConnectFlag.StartDataLoading ||
			CurrentFlag == ConnectFlag.GuestGame)
		{
			// With int bounds the upper limit is excluded, so n runs from 0 to 5 and every case
			// can be reached. Tips come in pairs, each with a 2 in 6 chance. Backgrounds split 0
			// to 2 and 3 to 5, so the middle tip (cases 2 and 3) can appear over either
			// background.
			int n = UnityEngine.Random.Range (0, 6);
			switch (n) {
			case 0 :
				strLoadingText = "화면을 누르고 있어도 자동으로 공격이 됩니다.";
				spriteName = "loading_back";
				break;
			case 1 :
				strLoadingText = "화면을 누르고 있어도 자동으로 공격이 됩니다.";
				spriteName = "loading_back";
				break;
			case 2 :
				strLoadingText = "사람을 공격하지 마세요!!!";
				spriteName = "loading_back";
				break;
			case 3 :
				strLoadingText = "사람을 공격하지 마세요!!!";
				spriteName = "loading_back2";
				break;
			case 4 :
				strLoadingText = "화살표가 깜빡이면 이동 방향이 반전 됩니다.";
				spriteName = "loading_back2";
				break;
			case 5 :
				strLoadingText = "화살표가 깜빡이면 이동 방향이 반전 됩니다.";
				spriteName = "loading_back2";
				break;
			}

			BackSlicedSprite.alpha = 1f;
			LoadingBackSprite.enabled = true;
			LoadingBackSprite.spriteName = spriteName;
			LoadingLightSprite.enabled = true;
			LoadingTipSprite.enabled = true;
			ConnectLabel.text = strLoadingText;
			
			// Local preparation only; no SQL is sent here. When isCalculating is later cleared,
			// Update runs the matching case: StartDataLoading sends the start write, GuestGame
			// starts the game directly.
			ThreadedStartLoadingQuery();

		} else if (CurrentFlag == ConnectFlag.EndGame) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = true;
			ConnectLabel.text = string.Empty;
			// Builds and sends the end-of-game write. ThreadedEndGameQuery applies the game result
			// to local data before reading any value.
			ThreadedEndGameQuery();
			
		} else if (CurrentFlag == ConnectFlag.Attendance) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			// No query is built here. GUIManagerScript starts the attendance lookup, given
			// bAttendance as its argument.
			GUIManagerScript.SetStartConnectQuery(GUIManagerScript.bAttendance);

		} else if (CurrentFlag == ConnectFlag.PurchaseCash) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			PurchaseCashQuery();

		} else if (CurrentFlag == ConnectFlag.PurchaseGold) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			PurchaseGoldQuery();

		} else if (CurrentFlag == ConnectFlag.PurchaseHeart) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			PurchaseHeartQuery();

		} else if (CurrentFlag == ConnectFlag.PurchaseChar) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			PurchaseCharQuery();

		} else if (CurrentFlag == ConnectFlag.PurchaseUpgrade) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			PurchaseUpgradeQuery();

		} else if (CurrentFlag == ConnectFlag.PurchaseWeapon) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			PurchaseWeaponQuery();

		} else if (CurrentFlag == ConnectFlag.PurchaseWeaponUpgrade) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			PurchaseWeaponUpgradeQuery();

		} else if (CurrentFlag == ConnectFlag.PurchaseItem) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = true;
			PurchaseItemQuery();
			
		} else if (CurrentFlag == ConnectFlag.WaitPurchaseCash) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = true;
			// Only the backdrop and spinner show and nothing is sent, so this wait ends only when
			// isCalculating is cleared by other code.
			ConnectLabel.text = string.Empty;
			
		} else if (CurrentFlag == ConnectFlag.ChangeMaterial) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			ChangeMaterialQuery();
			
		} else if (CurrentFlag == ConnectFlag.MailboxTake) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			ThreadedHeartQuery();
			
		} else if (CurrentFlag == ConnectFlag.MailboxAllTake) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			ThreadedAllTakeQuery();

		} else if (CurrentFlag == ConnectFlag.InviteFriend) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			FriendInviteHeartQuery();
			
		} else if (CurrentFlag == ConnectFlag.SendHeartFriend) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			// Sends only the blocked-message lookup. The heart itself is written in a second
			// round, started by the SendHeartFriend case in Update.
			SqlTableScript.GetMessageBlocked();
			
		} else if (CurrentFlag == ConnectFlag.SendHeartFriendSuccess) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			FriendSendHeartQuery();
			
		} else if (CurrentFlag == ConnectFlag.BoastFriend) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			FriendBoastQuery();
			
		} else if (CurrentFlag == ConnectFlag.GiftFriend) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			GiftCashQuery();

		} else if (CurrentFlag == ConnectFlag.GetGiftFriend) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			GetGiftCashQuery();

		} else if (CurrentFlag == ConnectFlag.GetFriendMessage) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			SqlTableScript.GetUserFriendMessageInfo();

		}  else if (CurrentFlag == ConnectFlag.OperatorGift) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			OperatorGiftQuery();
		}  else if (CurrentFlag == ConnectFlag.MPBox) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			MPBoxQuery();
		} else if (CurrentFlag == ConnectFlag.Unregister) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			UnregisterQuery();
		} else if (CurrentFlag == ConnectFlag.UnregisterCancel) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			UnregisterCancelQuery();
		} else if (CurrentFlag == ConnectFlag.MessageBlocked) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			MessageBlockQuery();
		} else if (CurrentFlag == ConnectFlag.TutorialReward) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			TutorialRewardQuery();
		} else if (CurrentFlag == ConnectFlag.GameReview) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			GameReviewQuery();
		} else if (CurrentFlag == ConnectFlag.MissionClear) {
			ConnectLabel.enabled = false;
			BackSlicedSprite.enabled = false;
			MissionClearQuery();
		}
	}
	
	/// <summary>
	/// Each member links a start branch in SetConnectPopupPage with a completion case in Update,
	/// though not every member has both. GetRefreshFriendMessage is reached only through
	/// UpdateConnectPage, and TutorialGame has neither a start branch nor a completion case.
	/// </summary>
	public enum ConnectFlag
	{
		None = 0,
		StartDataLoading,
		StartGame,
		TutorialGame,
		GuestGame,
		EndGame,
		Attendance,
		WaitPurchaseCash,
		PurchaseCash,
		PurchaseGold,
		PurchaseHeart,
		PurchaseChar,
		PurchaseUpgrade,
		PurchaseWeapon,
		PurchaseWeaponUpgrade,
		PurchaseItem,
		PurchaseWeaponUpgradeGold,
		PurchaseWeaponUpgradeCash,
		ChangeMaterial,
		MailboxTake,
		MailboxAllTake,
		MailboxAllTakeSuccess,
		InviteFriend,
		SendHeartFriend,
		SendHeartFriendSuccess,
		BoastFriend,
		GiftFriend,
		GetGiftFriend,
		GetFriendMessage,
		GetRefreshFriendMessage,
		OperatorGift,
		MPBox,
		Unregister,
		UnregisterCancel,
		MessageBlocked,
		TutorialReward,
		GameReview,
		MissionClear,
		
		TotalCount
	}

	/// <summary>
	/// Prepares a run on the client. It consumes one start-rush and one shield item when owned,
	/// records the chosen character, builds the player and house scene, and starts the monster
	/// prefab load. No SQL is sent; ThreadedStartGameQuery saves the reduced item counts later.
	/// </summary>
	public void ThreadedStartLoadingQuery()
	{
		DataManagerScript.Release();
		
		// In the tutorial scene, items are neither consumed nor enabled.
		if (MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.TutorialScene)
		{
			if (itemDataScript.StartRushQuantity > 0) {
				itemDataScript.StartRushQuantity--;
				DataManagerScript.StartRushEnabled = 1;
			}
			
			if (itemDataScript.ShieldQuantity > 0) {
				itemDataScript.ShieldQuantity--;
				DataManagerScript.ShieldEnabled = 1;
			}
			
			// The lead-game item only sets its flag. Its quantity is not reduced here.
			if (itemDataScript.LeadGameQuantity > 0) {
				DataManagerScript.LeadGameEnabled = 1;
			}
		}
		
		ClientDataScript.LastSelectedCharacter = ClientDataScript.SelectedCharacter;
		PlayerScript.CreateCharacter();
		HouseMainScript.SetPatternType();
		HouseMainScript.SetMainGameHouse();
		
		// Runs after SetMainGameHouse, and only when a start-rush item was taken above.
		if (DataManagerScript.StartRushEnabled == 1) {
			HouseMainScript.SetHouseShowTime();
		}
		
		mobManagerScript.ThreadedStartMonsterPrefab();
	}

	/// <summary>
	/// Sent from the StartDataLoading case after loading. It writes hearts, the heart timer, the
	/// two item counts spent by ThreadedStartLoadingQuery, and the incremented play count. All
	/// three tables are updated in one statement, each matched on UniqueName, so the player needs a
	/// row in every one of them for the update to match.
	/// </summary>
	public void ThreadedStartGameQuery()
	{
		ClientRecordDataScript.PlayGameCount++;

		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore, HVZ_ClientItemTableInfoTStore, HVZ_ClientRecordInfoTStore";
		string	query1 = " SET ";
		query1 += "HVZ_ClientBaseTableInfoTStore.TotalHeart=" + ClientDataScript.TotalStartCoin.ToString();

		// A timer string longer than two characters is written as a quoted value, and anything
		// shorter becomes a bare 0. For example, "0" has length 1, so the column gets 0.
		if (ClientDataScript.strLeftHeartTime.Length > 2) {
			query1 += ", HVZ_ClientBaseTableInfoTStore.LeftHeartTime='" + ClientDataScript.strLeftHeartTime.ToString() + "'";
		} else {
			query1 += ", HVZ_ClientBaseTableInfoTStore.LeftHeartTime="  + 0;
		}

		// ItemQuantity5 holds the random-box result written by PurchaseItemQuery. It is reset to 0
		// at every game start.
		query1 += ", HVZ_ClientItemTableInfoTStore.ItemQuantity5=" + 0;
		query1 += ", HVZ_ClientItemTableInfoTStore.ItemQuantity0="  + itemDataScript.StartRushQuantity.ToString();
		query1 += ", HVZ_ClientItemTableInfoTStore.ItemQuantity2="  + itemDataScript.ShieldQuantity.ToString();

		query1 += ", HVZ_ClientRecordInfoTStore.PlayGameCount=" + ClientRecordDataScript.PlayGameCount.ToString();


		query0 += query1;

		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='"  + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientItemTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientRecordInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";

		SqlTableScript.UpdateQueryString(query0);
	}
	
	/// <summary>
	/// Saves one finished game in a single five-table UPDATE: balances, level, timestamps, last
	/// character and weapon, weekly and best score, kill and wave records, materials, items and
	/// friend-match box exp. SetGameResult runs first so every value read afterwards already
	/// includes this game.
	/// </summary>
	public void ThreadedEndGameQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore, HVZ_ClientMaterialTableInfoTStore, HVZ_UserTableInfoTStore, HVZ_ClientItemTableInfoTStore, HVZ_ClientRecordInfoTStore";
		string	query1 = " SET ";
		
		ClientDataScript.SetGameResult(PlayerScript.CurrentCharacter);

		query1 += "HVZ_ClientBaseTableInfoTStore.TotalGold=" + ClientDataScript.TotalGold.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.CollectGold=" + ClientDataScript.CollectGold.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.TotalCash=" + ClientDataScript.TotalCash.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.CollectCash=" + ClientDataScript.CollectCash.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.TotalHeart=" + ClientDataScript.TotalStartCoin.ToString();

		// A level-up zeroes the heart timer column. Reaching level 2, 3 or 4 with GameReview still
		// 0 also sets bGameReview for the GUI.
		if (UIResultScript.bLevelUp) {
			query1 += ", HVZ_ClientBaseTableInfoTStore.LeftHeartTime=" + 0;

			if (
				ClientDataScript.PlayerLevel == 2 ||
				ClientDataScript.PlayerLevel == 3 ||
				ClientDataScript.PlayerLevel == 4
				) {
				if (ClientDataScript.GameReview == 0) {
					GUIManagerScript.bGameReview = true;
				}
			}
		}

		query1 += ", HVZ_ClientBaseTableInfoTStore.PlayerLevel=" + ClientDataScript.PlayerLevel.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.PlayerCurrentExp=" + ClientDataScript.PlayerCurrentExp.ToString();
		
		// The same timestamp goes to both the base table and the user table.
		ClientDataScript.strLeftGameTime = MainRootScript.CurrentDateTime.ToString("yyyy-MM-dd HH:mm:ss");
		query1 += ", HVZ_ClientBaseTableInfoTStore.LeftGameTime='" + ClientDataScript.strLeftGameTime.ToString() + "'";

		query1 += ", HVZ_UserTableInfoTStore.LeftGameTime='" + ClientDataScript.strLeftGameTime.ToString() + "'";
		query1 += ", HVZ_UserTableInfoTStore.userLevel=" + ClientDataScript.PlayerLevel.ToString();

		query1 += ", HVZ_UserTableInfoTStore.LastSelectedChar=" + ClientDataScript.SelectedCharacter.ToString();
		
		// Weapon columns are written only when the selected weapon id exists in DicWeaponDataList.
		// Otherwise both keep their stored values.
		int nWeaponID = ClientDataScript.GetSelectedWeapon(ClientDataScript.SelectedCharacter);
		if (WeaponDataScript.DicWeaponDataList.ContainsKey(nWeaponID))
		{
			query1 += ", HVZ_UserTableInfoTStore.LastSelectedWeapon=" + nWeaponID.ToString();
			int	nWeaponUpgrade = WeaponDataScript.DicWeaponDataList[nWeaponID].WeaponUpgradeLevel;
			query1 += ", HVZ_UserTableInfoTStore.LastSelectedWeaponLevel=" + nWeaponUpgrade.ToString();
		}
		
		// HighScore takes the weekly best as it stood before this game's score is compared.
		ClientDataScript.HighScore = ClientDataScript.ClientUserTable.WeekHighScore;
		
		// Weeks are counted from a fixed reference date using integer division. For example, 20
		// days later gives week 2, and 13 days gives week 1.
		System.DateTime	requestDT = new System.DateTime(2013,9,26);
		System.TimeSpan dateSpan = MainRootScript.CurrentDateTime - requestDT;

		int	thisWeeks = dateSpan.Days/7;

		// A CurrentWeeks of 0 is treated as having no recorded week yet, so it is simply stamped.
		// Any other mismatch is a week rollover: the old week number and its high score go to
		// LastWeeks and LastWeekScore before the new week is stored.
		if (ClientDataScript.ClientUserTable.CurrentWeeks == 0 ||
			ClientDataScript.ClientUserTable.CurrentWeeks == thisWeeks)
		{
			ClientDataScript.ClientUserTable.CurrentWeeks = thisWeeks;
			query1 += ", HVZ_UserTableInfoTStore.CurrentWeeks=" + thisWeeks.ToString();

			// Score columns are appended only when beaten, so a lower score leaves them untouched
			// on the server.
			if (ClientDataScript.ClientUserTable.WeekHighScore < ClientDataScript.CurrentScore)
			{
				ClientDataScript.ClientUserTable.WeekHighScore = ClientDataScript.CurrentScore;		
				query1 += ", HVZ_UserTableInfoTStore.TotalScore=" + ClientDataScript.ClientUserTable.WeekHighScore.ToString();
			}

			if (ClientDataScript.ClientUserTable.BestScore < ClientDataScript.CurrentScore)
			{
				ClientDataScript.ClientUserTable.BestScore = ClientDataScript.CurrentScore;
				query1 += ", HVZ_UserTableInfoTStore.BestScore=" + ClientDataScript.ClientUserTable.BestScore.ToString();
			}
		}
		else
		{
			ClientDataScript.ClientUserTable.LastWeeks = ClientDataScript.ClientUserTable.CurrentWeeks;
			query1 += ", HVZ_UserTableInfoTStore.LastWeeks=" + ClientDataScript.ClientUserTable.CurrentWeeks.ToString();
			query1 += ", HVZ_UserTableInfoTStore.LastWeekScore=" + ClientDataScript.ClientUserTable.WeekHighScore.ToString();

			ClientDataScript.ClientUserTable.CurrentWeeks = thisWeeks;
			query1 += ", HVZ_UserTableInfoTStore.CurrentWeeks=" + thisWeeks.ToString();

			if (ClientDataScript.ClientUserTable.WeekHighScore < ClientDataScript.CurrentScore)
			{
				ClientDataScript.ClientUserTable.WeekHighScore = ClientDataScript.CurrentScore;		
				query1 += ", HVZ_UserTableInfoTStore.TotalScore=" + ClientDataScript.ClientUserTable.WeekHighScore.ToString();
			}

			if (ClientDataScript.ClientUserTable.BestScore < ClientDataScript.CurrentScore)
			{
				ClientDataScript.ClientUserTable.BestScore = ClientDataScript.CurrentScore;
				query1 += ", HVZ_UserTableInfoTStore.BestScore=" + ClientDataScript.ClientUserTable.BestScore.ToString();
			}
		}
		
		query1 += ", HVZ_ClientRecordInfoTStore.TotalKillCount=" + ClientRecordDataScript.TotalKillCount.ToString();
		
		query1 += ", HVZ_ClientRecordInfoTStore.ZombieKillCount=" + ClientRecordDataScript.ZombieKillCount.ToString();
		query1 += ", HVZ_ClientRecordInfoTStore.MirraKillCount=" + ClientRecordDataScript.MirraKillCount.ToString();
		query1 += ", HVZ_ClientRecordInfoTStore.ChinaZombieKillCount=" + ClientRecordDataScript.ChinaZombieKillCount.ToString();
		query1 += ", HVZ_ClientRecordInfoTStore.VayneKillCount=" + ClientRecordDataScript.VayneKillCount.ToString();
		query1 += ", HVZ_ClientRecordInfoTStore.DragonKillCount=" + ClientRecordDataScript.DragonKillCount.ToString();
		
		query1 += ", HVZ_UserTableInfoTStore.BestKillCount=" + ClientDataScript.ClientUserTable.BestKillCount.ToString();
		query1 += ", HVZ_ClientRecordInfoTStore.MaxKillCount=" + ClientRecordDataScript.MaxKillCount.ToString();
		
		query1 += ", HVZ_ClientRecordInfoTStore.MaxWave=" + ClientRecordDataScript.MaxWave0.ToString();
		query1 += ", HVZ_ClientRecordInfoTStore.MaxWave1=" + ClientRecordDataScript.MaxWave1.ToString();
		query1 += ", HVZ_ClientRecordInfoTStore.MaxWave2=" + ClientRecordDataScript.MaxWave2.ToString();
		query1 += ", HVZ_ClientRecordInfoTStore.MaxWave3=" + ClientRecordDataScript.MaxWave3.ToString();
		query1 += ", HVZ_ClientRecordInfoTStore.MaxWave4=" + ClientRecordDataScript.MaxWave4.ToString();
		query1 += ", HVZ_ClientRecordInfoTStore.MaxWave5=" + ClientRecordDataScript.MaxWave5.ToString();

		// Slot i writes MaterialQuantity{i} and CollectMaterial{i}; for example, i = 2 appends
		// MaterialQuantity2 and CollectMaterial2. A slot whose id is missing from
		// DicMaterialDataList is skipped.
		for (int i=0;i<4;i++)
		{
			int nMaterialID = WeaponDataScript.EditorWeaponMaterialDataList[i].MaterialID;

			if (WeaponDataScript.DicMaterialDataList.ContainsKey(nMaterialID))
			{
				string	strMaterial = string.Format(", HVZ_ClientMaterialTableInfoTStore.MaterialQuantity{0}={1}",
				                                    i, WeaponDataScript.DicMaterialDataList[nMaterialID].Count);
				string	strCollectMaterial = string.Format(", HVZ_ClientMaterialTableInfoTStore.CollectMaterial{0}={1}",
				                                    i, WeaponDataScript.DicMaterialDataList[nMaterialID].CollectCount);
				strMaterial = strMaterial + strCollectMaterial;
				query1 += strMaterial;
			}
		}

		query1 += ", HVZ_ClientItemTableInfoTStore.ItemQuantity0=" + itemDataScript.StartRushQuantity.ToString();
		query1 += ", HVZ_ClientItemTableInfoTStore.ItemQuantity1=" + itemDataScript.LeadGameQuantity.ToString();
		query1 += ", HVZ_ClientItemTableInfoTStore.ItemQuantity2=" + itemDataScript.ShieldQuantity.ToString();
		query1 += ", HVZ_ClientItemTableInfoTStore.ItemQuantity3=" + itemDataScript.GrenadeQuantity.ToString();
		query1 += ", HVZ_ClientItemTableInfoTStore.ItemQuantity4=" + itemDataScript.HealthQuantity.ToString();
		
		// Clears the random-box result that SetRandomBoxBuy set during PurchaseItemQuery.
		UIItemSelectScript.enRandomBoxItem = UIItemSelect.RandomBoxType.None;
		
		// Friend-match exp is 2 per friend beaten, granted only while today's matchup exp is below
		// TodayMatchupMPPoint. The check comes before the addition, so the last grant can pass the
		// cap: 18 with a cap of 20 and 3 friends gives 24.
		if (ClientDataScript.BeatFriendCount > 0)
		{
			if (ClientDataScript.DayMatchupBoxExp < ClientDataScript.TodayMatchupMPPoint)
			{		
				int	nTemp = 2 * ClientDataScript.BeatFriendCount;
				ClientDataScript.DayMatchupBoxExp += nTemp;
				
				ClientDataScript.OpenBoxCurrentExp += nTemp;
				ClientRecordDataScript.OpenBoxTotalExp += nTemp;
				
				// Every full 100 exp becomes one openable box, and the rest carries over. 95 + 8 =
				// 103 gives one box with 3 left; 250 gives two boxes with 50 left. The count
				// column is written only when it changed.
				if (ClientDataScript.OpenBoxCurrentExp >= 100) {
					ClientDataScript.OpenBoxCurrentExp -= 100;
					ClientDataScript.OpenBoxCurrentCount++;
					
					while (ClientDataScript.OpenBoxCurrentExp >= 100) {
						ClientDataScript.OpenBoxCurrentExp -= 100;
						ClientDataScript.OpenBoxCurrentCount++;
					}
					
					query1 += ", HVZ_ClientBaseTableInfoTStore.OpenBoxCurrentCount=" + ClientDataScript.OpenBoxCurrentCount.ToString();
				}

				query1 += ", HVZ_ClientBaseTableInfoTStore.OpenBoxCurrentExp=" + ClientDataScript.OpenBoxCurrentExp.ToString();

				query1 += ", HVZ_ClientBaseTableInfoTStore.DayMatchupBoxExp=" + ClientDataScript.DayMatchupBoxExp.ToString();

				query1 += ", HVZ_ClientRecordInfoTStore.OpenBoxTotalExp=" + ClientRecordDataScript.OpenBoxTotalExp.ToString();
			}
		}
		
		// Reset whether or not exp was granted, so the next game counts from zero.
		ClientDataScript.BeatFriendCount = 0;

		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientItemTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";       
		query0 += " AND HVZ_ClientRecordInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientMaterialTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_UserTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
				
		SqlTableScript.UpdateQueryString(query0);
	}

	/// <summary>
	/// Used for MailboxTake. It writes the heart total as already held and does not change
	/// TotalStartCoin itself. At 5 or more hearts, the refill timer is set to "0" locally and
	/// written as a bare 0.
	/// </summary>
	private void ThreadedHeartQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore";
		string	query1 = " SET ";
		query1 += "HVZ_ClientBaseTableInfoTStore.TotalHeart=" + ClientDataScript.TotalStartCoin.ToString();
		
		if (ClientDataScript.TotalStartCoin >= 5) {
			ClientDataScript.strLeftHeartTime = "0";
			query1 += ", HVZ_ClientBaseTableInfoTStore.LeftHeartTime=" + ClientDataScript.strLeftHeartTime.ToString();
		}

		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";

		SqlTableScript.UpdateQueryString(query0);
	}

	/// <summary>
	/// Used for MailboxAllTake. Writes every balance a batch of mail can change, as already held
	/// locally, with the same 5-heart timer rule as ThreadedHeartQuery.
	/// </summary>
	private void ThreadedAllTakeQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore";
		string	query1 = " SET ";
		query1 += "HVZ_ClientBaseTableInfoTStore.TotalHeart=" + ClientDataScript.TotalStartCoin.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.TotalGold=" + ClientDataScript.TotalGold.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.CollectGold=" + ClientDataScript.CollectGold.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.TotalCash=" + ClientDataScript.TotalCash.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.CollectCash=" + ClientDataScript.CollectCash.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.PurchaseCash=" + ClientDataScript.PurchaseCash.ToString();
		
		if (ClientDataScript.TotalStartCoin >= 5) {
			ClientDataScript.strLeftHeartTime = "0";
			query1 += ", HVZ_ClientBaseTableInfoTStore.LeftHeartTime=" + ClientDataScript.strLeftHeartTime.ToString();
		}
		
		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";

		SqlTableScript.UpdateQueryString(query0);
	}

	/// <summary>
	/// Records one friend invite. Each invite adds one heart and bumps the lifetime and daily
	/// invite counts. Mail rows are sent through a separate coroutine, milestone rewards apply at
	/// 10, 20 and 30 invites, and invited-box exp is added up to today's cap. The main UPDATE goes
	/// through SqlTableScript; the mail INSERT's result is not read here.
	/// </summary>
	private void FriendInviteHeartQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore, HVZ_ClientCharacTableInfoTStore, HVZ_ClientWeaponTableInfoTStore, HVZ_ClientRecordInfoTStore";
		string	query1 = " SET ";
		
		ClientDataScript.TotalStartCoin++;
		ClientDataScript.InviteCount++;
		ClientDataScript.DayInviteCount++;
		query1 += "HVZ_ClientBaseTableInfoTStore.TotalHeart=" + ClientDataScript.TotalStartCoin.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.InviteCount=" + ClientDataScript.InviteCount.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.DayInviteCount=" + ClientDataScript.DayInviteCount.ToString();

		// At 10 and 20 the insert carries two rows: an operator gift (1000 gold at 10, 50 cash at
		// 20) and the invite-success row naming the invited friend. Any other count, 30 included,
		// inserts only the invite-success row.
		if (ClientDataScript.InviteCount == 10) {
			string queryGift = string.Format(" INSERT INTO HVZ_InviteFriendTableInfoTStore (UniqueName, SendUniqueName, LeftSendTime, OperatorGiftGold, Invited) VALUES('{0}', '{1}', '{2}', '{3}', '{4}')", ClientDataScript.UniqueID, "운영자", MainRootScript.CurrentDateTime.ToString("yyyy-MM-dd HH:mm:ss"), 1000, (int)(MailboxDataScript.MailType.OPERATOR_GIFT_GOLD));
			queryGift += string.Format(", ('{0}', '{1}', '{2}', '{3}', '{4}')", ClientDataScript.UniqueID, GUIManagerScript.ReceiveUniqueName, MainRootScript.CurrentDateTime.ToString("yyyy-MM-dd HH:mm:ss"), 0, (int)(MailboxDataScript.MailType.INVITE_FRIEND_SUCCESS));
			StartCoroutine (FriendInviteGiftQuery (queryGift));
		} else if (ClientDataScript.InviteCount == 20) {
			string queryGift = string.Format(" INSERT INTO HVZ_InviteFriendTableInfoTStore (UniqueName, SendUniqueName, LeftSendTime, OperatorGiftCash, Invited) VALUES('{0}', '{1}', '{2}', '{3}', '{4}')", ClientDataScript.UniqueID, "운영자", MainRootScript.CurrentDateTime.ToString("yyyy-MM-dd HH:mm:ss"), 50, (int)(MailboxDataScript.MailType.OPERATOR_GIFT_GOLD));
			queryGift += string.Format(", ('{0}', '{1}', '{2}', '{3}', '{4}')", ClientDataScript.UniqueID, GUIManagerScript.ReceiveUniqueName, MainRootScript.CurrentDateTime.ToString("yyyy-MM-dd HH:mm:ss"), 0, (int)(MailboxDataScript.MailType.INVITE_FRIEND_SUCCESS));
			StartCoroutine (FriendInviteGiftQuery (queryGift));
		} else {
			string queryGift = string.Format(" INSERT INTO HVZ_InviteFriendTableInfoTStore (UniqueName, SendUniqueName, LeftSendTime, OperatorGiftCash, Invited) VALUES('{0}', '{1}', '{2}', '{3}', '{4}')", ClientDataScript.UniqueID, GUIManagerScript.ReceiveUniqueName, MainRootScript.CurrentDateTime.ToString("yyyy-MM-dd HH:mm:ss"), 0, (int)(MailboxDataScript.MailType.INVITE_FRIEND_SUCCESS));
			StartCoroutine (FriendInviteGiftQuery (queryGift));
		}

		// At 30, an already owned TYPE_COWBOY character becomes 20000 gold, added to both the
		// total and the collected amount. Otherwise its unlock columns are set here, and the
		// InviteFriend case in Update mirrors the unlock locally.
		if (ClientDataScript.InviteCount == 30) {
			if (CharacterScript.CharacterState[(int)CharacterStateScript.WeaponCharacterType.TYPE_COWBOY].CharacterPurchase == 1) {				
				int nTotalGold = ClientDataScript.TotalGold;
				int nCollectGold = ClientDataScript.CollectGold;
				nTotalGold += 20000;
				nCollectGold +=20000;
				ClientDataScript.TotalGold = nTotalGold;
				ClientDataScript.CollectGold = nCollectGold;

				query1 += ", HVZ_ClientBaseTableInfoTStore.TotalGold=" + nTotalGold.ToString();
				query1 += ", HVZ_ClientBaseTableInfoTStore.CollectGold=" + nCollectGold.ToString();
			} else {
				query1 += ", HVZ_ClientCharacTableInfoTStore.CowboyRet=" + 1;
				query1 += ", HVZ_ClientWeaponTableInfoTStore.CowboyWeapon0=" + 1;
			}
		}

		// The increment above can reach 5 hearts, which clears the refill timer.
		if (ClientDataScript.TotalStartCoin >= 5) {
			ClientDataScript.strLeftHeartTime = "0";
			query1 += ", HVZ_ClientBaseTableInfoTStore.LeftHeartTime=" + ClientDataScript.strLeftHeartTime.ToString();
		}

		// Invited exp is a flat 20 per invite while DayInvitedBoxExp is below TodayInvitedMPPoint.
		// It uses the same 100-per-box rollover as ThreadedEndGameQuery.
		if (ClientDataScript.DayInvitedBoxExp < ClientDataScript.TodayInvitedMPPoint) {
			int	nTemp = 20;
			ClientDataScript.DayInvitedBoxExp += nTemp;
			
			ClientDataScript.OpenBoxCurrentExp += nTemp;
			ClientRecordDataScript.OpenBoxTotalExp += nTemp;
			
			if (ClientDataScript.OpenBoxCurrentExp >= 100) {
				ClientDataScript.OpenBoxCurrentExp -= 100;
				ClientDataScript.OpenBoxCurrentCount++;
				
				while (ClientDataScript.OpenBoxCurrentExp >= 100) {
					ClientDataScript.OpenBoxCurrentExp -= 100;
					ClientDataScript.OpenBoxCurrentCount++;
				}
				
				query1 += ", HVZ_ClientBaseTableInfoTStore.OpenBoxCurrentCount=" + ClientDataScript.OpenBoxCurrentCount.ToString();
			}
			
			query1 += ", HVZ_ClientBaseTableInfoTStore.OpenBoxCurrentExp=" + ClientDataScript.OpenBoxCurrentExp.ToString();
			
			query1 += ", HVZ_ClientBaseTableInfoTStore.DayInvitedBoxExp=" + ClientDataScript.DayInvitedBoxExp.ToString();
			
			query1 += ", HVZ_ClientRecordInfoTStore.OpenBoxTotalExp=" + ClientRecordDataScript.OpenBoxTotalExp.ToString();
		}
		
		// The Charac and Weapon tables are joined even when none of their columns is set, so the
		// player needs a row in all four tables for the statement to match.
		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientCharacTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientWeaponTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientRecordInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		
		SqlTableScript.UpdateQueryString(query0);
	}
	
	/// <summary>
	/// Coroutine that posts one SQL statement to the remote script as form fields (type, database,
	/// statement, data) and waits for the request to finish. It neither reads the response nor
	/// touches isCalculating, so it runs beside the overlay's own write.
	/// </summary>
	public IEnumerator FriendInviteGiftQuery(string query) {
		string RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/selectupdatequerywrapper.php";
		WWWForm PostForm = new WWWForm();
		PostForm.AddField("mswtype", "singlequery");
		PostForm.AddField ("mswdatabase", "example_db");
		PostForm.AddField ("mswstatement", query);
		PostForm.AddField ("mswdata", "n.d.");
		
		WWW wwwRequest = new WWW(RemoteScriptUrl, PostForm);
		
		yield return wwwRequest;
	}
	
	/// <summary>
	/// Second round of sending a heart. When the friend is in the score table, it marks them sent
	/// with a timestamp and inserts a pair of rows: one under this player naming the friend with
	/// Invited 0, and a mirror under the friend with Invited 1. It then adds 3 box exp under the
	/// daily send cap.
	/// </summary>
	void FriendSendHeartQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore, HVZ_ClientRecordInfoTStore";
		string	query1 = " SET ";
		
		if (ScoreTableScript.DicUserInfomationTableList.ContainsKey(GUIManagerScript.ReceiveUniqueName))
		{
			UserInfomationTable	TargetscoreTable = ScoreTableScript.DicUserInfomationTableList[GUIManagerScript.ReceiveUniqueName];
			TargetscoreTable.bSent = true;			
			TargetscoreTable.LeftSendTime = MainRootScript.CurrentDateTime.ToString("yyyy-MM-dd HH:mm:ss");

			string	queryTarget = string.Format("INSERT INTO HVZ_InviteFriendTableInfoTStore (UniqueName, SendUniqueName, LeftSendTime, Invited) VALUES('{0}', '{1}', '{2}', '{3}')", ClientDataScript.UniqueID, GUIManagerScript.ReceiveUniqueName, TargetscoreTable.LeftSendTime, 0);
			queryTarget += string.Format(", ('{0}', '{1}', '{2}', '{3}')", GUIManagerScript.ReceiveUniqueName, ClientDataScript.UniqueID, TargetscoreTable.LeftSendTime, 1);
			StartCoroutine (FriendInviteGiftQuery (queryTarget));			
		}
		
		if (ClientDataScript.DaySendHeartBoxExp < ClientDataScript.TodaySendHeartMPPoint) {
			int	nTemp = 3;
			ClientDataScript.DaySendHeartBoxExp += nTemp;
			
			ClientDataScript.OpenBoxCurrentExp += nTemp;
			ClientRecordDataScript.OpenBoxTotalExp += nTemp;
			
			if (ClientDataScript.OpenBoxCurrentExp >= 100) {
				ClientDataScript.OpenBoxCurrentExp -= 100;
				ClientDataScript.OpenBoxCurrentCount++;
				
				while (ClientDataScript.OpenBoxCurrentExp >= 100) {
					ClientDataScript.OpenBoxCurrentExp -= 100;
					ClientDataScript.OpenBoxCurrentCount++;
				}
				
				// The count column carries its own trailing comma, so the exp column after it can
				// start without one. This keeps the SET list well formed whether or not a box was
				// earned.
				query1 += "HVZ_ClientBaseTableInfoTStore.OpenBoxCurrentCount=" + ClientDataScript.OpenBoxCurrentCount.ToString() + ", ";
			}
			
			query1 += "HVZ_ClientBaseTableInfoTStore.OpenBoxCurrentExp=" + ClientDataScript.OpenBoxCurrentExp.ToString();
			
			query1 += ", HVZ_ClientBaseTableInfoTStore.DaySendHeartBoxExp=" + ClientDataScript.DaySendHeartBoxExp.ToString();
			
			query1 += ", HVZ_ClientRecordInfoTStore.OpenBoxTotalExp=" + ClientRecordDataScript.OpenBoxTotalExp.ToString();
		}
		else
		{
			// Past the day's MP limit the heart earns nothing, so there is nothing to save.
			isCalculating = false;
			// Clearing isCalculating while bLoading stays true lets Update run the
			// SendHeartFriendSuccess case on the next frame, so the confirmation still appears.
			// SetConnectPopupPage set isCalculating before calling here, so this clear is not
			// overwritten. The pair of rows above was already sent before this point.
			return;
		}
		
		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientRecordInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		
		SqlTableScript.UpdateQueryString(query0);
	}
	
	/// <summary>
	/// Marks the friend boasted and adds 5 box exp while DayBoastBoxExp is below TodayBoastMPPoint.
	/// ReceiveUniqueName must be a key of DicUserInfomationTableList, because the indexer throws
	/// otherwise. Unlike the heart path, no rows are inserted.
	/// </summary>
	private void FriendBoastQuery()
	{
		string query0 = "UPDATE HVZ_ClientBaseTableInfoTStore, HVZ_ClientRecordInfoTStore";
		string query1 = " SET ";
		// The friend is boasted to whether or not the boast still earns MP today.
		UserInfomationTable	TargetscoreTable = ScoreTableScript.DicUserInfomationTableList[GUIManagerScript.ReceiveUniqueName];
		TargetscoreTable.bBoasted = true;
		
		if (ClientDataScript.DayBoastBoxExp < ClientDataScript.TodayBoastMPPoint)
		{
			int nTemp = 5;
			ClientDataScript.OpenBoxCurrentExp += nTemp;
			ClientDataScript.DayBoastBoxExp += nTemp;
			ClientRecordDataScript.OpenBoxTotalExp += nTemp;
			
			if (ClientDataScript.OpenBoxCurrentExp >= 100)
			{
				ClientDataScript.OpenBoxCurrentExp -= 100;
				ClientDataScript.OpenBoxCurrentCount++;
				
				while (ClientDataScript.OpenBoxCurrentExp >= 100)
				{
					ClientDataScript.OpenBoxCurrentExp -= 100;
					ClientDataScript.OpenBoxCurrentCount++;
				}
				
				query1 += "HVZ_ClientBaseTableInfoTStore.OpenBoxCurrentCount=" + ClientDataScript.OpenBoxCurrentCount.ToString() + ", ";
			}

			query1 += "HVZ_ClientBaseTableInfoTStore.OpenBoxCurrentExp=" + ClientDataScript.OpenBoxCurrentExp.ToString();
			query1 += ", HVZ_ClientBaseTableInfoTStore.DayBoastBoxExp=" + ClientDataScript.DayBoastBoxExp.ToString();
			query1 += ", HVZ_ClientRecordInfoTStore.OpenBoxTotalExp=" + ClientRecordDataScript.OpenBoxTotalExp.ToString();
		}
		else
		{
			// Past the day's MP limit the boast earns nothing, so there is nothing to save.
			isCalculating = false;
			// As in FriendSendHeartQuery, the cleared flag lets the BoastFriend case refresh the
			// box display and close the overlay on the next frame.
			return;
		}
		
		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientRecordInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		
		SqlTableScript.UpdateQueryString(query0);
	}
	
	/// <summary>
	/// Sends a cash-gift mail row to the friend, with UniqueName set to the receiver and
	/// SendUniqueName to this player. GiftCashType is nPurchaseItemPos plus one, so package 0 is
	/// stored as 1, and GetGiftCashQuery subtracts one to get the index back. No local balance
	/// changes here.
	/// </summary>
	private void GiftCashQuery()
	{
		string query0 = string.Empty;

		query0 = string.Format(" INSERT INTO HVZ_InviteFriendTableInfoTStore (UniqueName, SendUniqueName, LeftInviteTime, GiftCashType, Invited) VALUES('{0}', '{1}', '{2}', '{3}', '{4}')", GUIManagerScript.ReceiveUniqueName, ClientDataScript.UniqueID, MainRootScript.CurrentDateTime.ToString("yyyy-MM-dd HH:mm:ss"), (UICashBuyScript.nPurchaseItemPos + 1), (int)(MailboxDataScript.MailType.CASH_GIFT));

		SqlTableScript.UpdateQueryString(query0);
	}
	
	/// <summary>
	/// Claims a received cash gift. GetGiftType is one-based, so a value of 1 reads
	/// CashDataList[0]. The gift raises TotalCash and PurchaseCash but not CollectCash. The
	/// InviteFriend table is only matched on UniqueName, and none of its columns change.
	/// </summary>
	private void GetGiftCashQuery()
	{
		string query0 = "UPDATE HVZ_ClientBaseTableInfoTStore, HVZ_InviteFriendTableInfoTStore";
		string query1 = " SET ";

		ClientDataScript.TotalCash += PriceTableDataScript.CashDataList[GUIManagerScript.GetGiftType - 1].PurchaseCash;
		ClientDataScript.PurchaseCash += (int)PriceTableDataScript.CashDataList[GUIManagerScript.GetGiftType - 1].CashPrice;

		query1 += "HVZ_ClientBaseTableInfoTStore.TotalCash=" + ClientDataScript.TotalCash.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.PurchaseCash=" + ClientDataScript.PurchaseCash.ToString();

		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_InviteFriendTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";

		SqlTableScript.UpdateQueryString(query0);
	}

	/// <summary>
	/// Credits a bought cash package from CashDataList at nPurchaseItemPos. The package amount goes
	/// to TotalCash and CollectCash, and its price to PurchaseCash, with the int cast dropping any
	/// fraction.
	/// </summary>
	private void PurchaseCashQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore";
		string query1 = " SET ";
		
		int nIndex = UICashBuyScript.nPurchaseItemPos;

		ClientDataScript.TotalCash += PriceTableDataScript.CashDataList[nIndex].PurchaseCash;
		ClientDataScript.CollectCash += PriceTableDataScript.CashDataList[nIndex].PurchaseCash;
		ClientDataScript.PurchaseCash += (int)PriceTableDataScript.CashDataList[nIndex].CashPrice;

		query1 += "HVZ_ClientBaseTableInfoTStore.TotalCash=" + ClientDataScript.TotalCash.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.CollectCash=" + ClientDataScript.CollectCash.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.PurchaseCash=" + ClientDataScript.PurchaseCash.ToString();

		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";

		SqlTableScript.UpdateQueryString(query0);
	}
	
	/// <summary>
	/// Converts cash to gold using GoldDataList at nPurchaseItemPos. NeedCash comes off TotalCash
	/// and is added to ConsumeCash, while PurchaseGold is added to TotalGold, CollectGold and
	/// PurchaseGold. For example, NeedCash 10 and PurchaseGold 1000 on balances of 50 cash and 200
	/// gold give 40 and 1200.
	/// </summary>
	private void PurchaseGoldQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore";
		string query1 = " SET ";
		
		int nIndex = UICashBuyScript.nPurchaseItemPos;
		
		ClientDataScript.TotalCash -= PriceTableDataScript.GoldDataList[nIndex].NeedCash;
		ClientDataScript.ConsumeCash += PriceTableDataScript.GoldDataList[nIndex].NeedCash;
		ClientDataScript.TotalGold += PriceTableDataScript.GoldDataList[nIndex].PurchaseGold;
		ClientDataScript.CollectGold += PriceTableDataScript.GoldDataList[nIndex].PurchaseGold;
		ClientDataScript.PurchaseGold += PriceTableDataScript.GoldDataList[nIndex].PurchaseGold;
		
		query1 += "HVZ_ClientBaseTableInfoTStore.TotalCash=" + ClientDataScript.TotalCash.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.ConsumeCash=" + ClientDataScript.ConsumeCash.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.TotalGold=" + ClientDataScript.TotalGold.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.CollectGold=" + ClientDataScript.CollectGold.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.PurchaseGold=" + ClientDataScript.PurchaseGold.ToString();
		
		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		
		SqlTableScript.UpdateQueryString(query0);
	}

	/// <summary>
	/// Spends NeedCash from HeartDataList at nPurchaseItemPos and adds PurchaseHeart to
	/// TotalStartCoin. The heart timer column is not written here.
	/// </summary>
	private void PurchaseHeartQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore";
		string query1 = " SET ";
		
		int nIndex = UICashBuyScript.nPurchaseItemPos;
		
		ClientDataScript.TotalCash -= PriceTableDataScript.HeartDataList[nIndex].NeedCash;
		ClientDataScript.ConsumeCash += PriceTableDataScript.HeartDataList[nIndex].NeedCash;
		ClientDataScript.TotalStartCoin += PriceTableDataScript.HeartDataList[nIndex].PurchaseHeart;
		
		query1 += "HVZ_ClientBaseTableInfoTStore.TotalCash=" + ClientDataScript.TotalCash.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.ConsumeCash=" + ClientDataScript.ConsumeCash.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.TotalHeart=" + ClientDataScript.TotalStartCoin.ToString();

		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";

		SqlTableScript.UpdateQueryString(query0);
	}
	
	/// <summary>
	/// Buys the selected character. Cases 1 to 5 set that character's Ret column and first weapon
	/// column to 1. The price is taken in cash when PurchaseCondition is not 1, and in gold when it
	/// is. The local ownership flag is set later, by the PurchaseChar case in Update.
	/// </summary>
	private void PurchaseCharQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore, HVZ_ClientCharacTableInfoTStore, HVZ_ClientWeaponTableInfoTStore";
		string	query1 = " SET ";
		int		nNeedMoney = 0;
		
		// Each case opens the SET list, and the money columns below are appended with a leading
		// comma.
		switch (ClientDataScript.SelectedCharacter)
		{
			case 0:
				break;
			case 1:
				query1 += "HVZ_ClientCharacTableInfoTStore.SoldierRet=" + 1;
				query1 += ", HVZ_ClientWeaponTableInfoTStore.SoldierWeapon0=" + 1;
				break;
			case 2:
				query1 += "HVZ_ClientCharacTableInfoTStore.ExorcistRet=" + 1;
				query1 += ", HVZ_ClientWeaponTableInfoTStore.ExorcistWeapon0=" + 1;
				break;
			case 3:
				query1 += "HVZ_ClientCharacTableInfoTStore.AdventurerRet=" + 1;
				query1 += ", HVZ_ClientWeaponTableInfoTStore.AdventurerWeapon0=" + 1;
				break;
			case 4:
				query1 += "HVZ_ClientCharacTableInfoTStore.MartialRet=" + 1;
				query1 += ", HVZ_ClientWeaponTableInfoTStore.MartialWeapon0=" + 1;
				break;
			case 5:
				query1 += "HVZ_ClientCharacTableInfoTStore.CowboyRet=" + 1;
				query1 += ", HVZ_ClientWeaponTableInfoTStore.CowboyWeapon0=" + 1;
				break;
		}
		
		if (CharacterScript.CharacterState[ClientDataScript.SelectedCharacter].PurchaseCondition != 1)
		{
			nNeedMoney = CharacterScript.CharacterState[ClientDataScript.SelectedCharacter].CharacNeedCash;
			ClientDataScript.TotalCash -= nNeedMoney;
			ClientDataScript.ConsumeCash += nNeedMoney;
			query1 += ", HVZ_ClientBaseTableInfoTStore.TotalCash=" + ClientDataScript.TotalCash.ToString();
			query1 += ", HVZ_ClientBaseTableInfoTStore.ConsumeCash=" + ClientDataScript.ConsumeCash.ToString();
		}
		else
		{	
			nNeedMoney = CharacterScript.CharacterState[ClientDataScript.SelectedCharacter].CharacNeedGold;
			ClientDataScript.TotalGold -= nNeedMoney;
			ClientDataScript.ConsumeGold += nNeedMoney;
			query1 += ", HVZ_ClientBaseTableInfoTStore.TotalGold=" + ClientDataScript.TotalGold.ToString();
			query1 += ", HVZ_ClientBaseTableInfoTStore.ConsumeGold=" + ClientDataScript.ConsumeGold.ToString();
		}
		
		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientCharacTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientWeaponTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		
		SqlTableScript.UpdateQueryString(query0);
	}
	
	/// <summary>
	/// PurchaseUpgrade runs before any value is read. Its return picks the pair to write: true
	/// gives the cash pair, false the gold pair. The three stat levels are read after the call, so
	/// they reflect whatever it changed.
	/// </summary>
	private void PurchaseUpgradeQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore, HVZ_ClientCharacTableInfoTStore";
		string	query1 = " SET ";
		
		if (UICharacShopScript.PurchaseUpgrade()) {
			query1 += "HVZ_ClientBaseTableInfoTStore.TotalCash=" + ClientDataScript.TotalCash.ToString();
			query1 += ", HVZ_ClientBaseTableInfoTStore.ConsumeCash=" + ClientDataScript.ConsumeCash.ToString();
		} else {
			query1 += "HVZ_ClientBaseTableInfoTStore.TotalGold=" + ClientDataScript.TotalGold.ToString();
			query1 += ", HVZ_ClientBaseTableInfoTStore.ConsumeGold=" + ClientDataScript.ConsumeGold.ToString();
		}
		
		int	nDamageLevel = CharacterScript.CharacterState[ClientDataScript.SelectedCharacter].DamageLevel;
		int	nHealthLevel = CharacterScript.CharacterState[ClientDataScript.SelectedCharacter].HealthLevel;
		int	nStaminaLevel = CharacterScript.CharacterState[ClientDataScript.SelectedCharacter].StaminaLevel;
		
		// Index 0 writes the Hunter columns, 1 Soldier, 2 Exorcist, 3 Adventurer, 4 Martial and 5
		// Cowboy. The character and weapon queries use the same order.
		switch (ClientDataScript.SelectedCharacter)
		{
			case 0:
				query1 += ", HVZ_ClientCharacTableInfoTStore.HunterDamageLevel=" + nDamageLevel.ToString();
				query1 += ", HVZ_ClientCharacTableInfoTStore.HunterHealthLevel=" + nHealthLevel.ToString();
				query1 += ", HVZ_ClientCharacTableInfoTStore.HunterStaminaLevel=" + nStaminaLevel.ToString();
				break;
			case 1:
				query1 += ", HVZ_ClientCharacTableInfoTStore.SoldierDamageLevel=" + nDamageLevel.ToString();
				query1 += ", HVZ_ClientCharacTableInfoTStore.SoldierHealthLevel=" + nHealthLevel.ToString();
				query1 += ", HVZ_ClientCharacTableInfoTStore.SoldierStaminaLevel=" + nStaminaLevel.ToString();
				break;
			case 2:
				query1 += ", HVZ_ClientCharacTableInfoTStore.ExorcistDamageLevel=" + nDamageLevel.ToString();
				query1 += ", HVZ_ClientCharacTableInfoTStore.ExorcistHealthLevel=" + nHealthLevel.ToString();
				query1 += ", HVZ_ClientCharacTableInfoTStore.ExorcistStaminaLevel=" + nStaminaLevel.ToString();
				break;
			case 3:
				query1 += ", HVZ_ClientCharacTableInfoTStore.AdventurerDamageLevel=" + nDamageLevel.ToString();
				query1 += ", HVZ_ClientCharacTableInfoTStore.AdventurerHealthLevel=" + nHealthLevel.ToString();
				query1 += ", HVZ_ClientCharacTableInfoTStore.AdventurerStaminaLevel=" + nStaminaLevel.ToString();
				break;
			case 4:
				query1 += ", HVZ_ClientCharacTableInfoTStore.MartialDamageLevel=" + nDamageLevel.ToString();
				query1 += ", HVZ_ClientCharacTableInfoTStore.MartialHealthLevel=" + nHealthLevel.ToString();
				query1 += ", HVZ_ClientCharacTableInfoTStore.MartialStaminaLevel=" + nStaminaLevel.ToString();
				break;
			case 5:
				query1 += ", HVZ_ClientCharacTableInfoTStore.CowboyDamageLevel=" + nDamageLevel.ToString();
				query1 += ", HVZ_ClientCharacTableInfoTStore.CowboyHealthLevel=" + nHealthLevel.ToString();
				query1 += ", HVZ_ClientCharacTableInfoTStore.CowboyStaminaLevel=" + nStaminaLevel.ToString();
				break;
		}
		
		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientCharacTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		
		SqlTableScript.UpdateQueryString(query0);
	}
	
	/// <summary>
	/// PurchaseWeapon runs first, and its return picks cash or gold columns as in
	/// PurchaseUpgradeQuery. The selected weapon's state value is then written to the column for
	/// its slot among the character's four weapons.
	/// </summary>
	private void PurchaseWeaponQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore, HVZ_ClientWeaponTableInfoTStore";
		string	query1 = " SET ";
		
		if (UICharacShopScript.PurchaseWeapon()) {
			query1 += "HVZ_ClientBaseTableInfoTStore.TotalCash=" + ClientDataScript.TotalCash.ToString();
			query1 += ", HVZ_ClientBaseTableInfoTStore.ConsumeCash=" + ClientDataScript.ConsumeCash.ToString();
		} else {
			query1 += "HVZ_ClientBaseTableInfoTStore.TotalGold=" + ClientDataScript.TotalGold.ToString();
			query1 += ", HVZ_ClientBaseTableInfoTStore.ConsumeGold=" + ClientDataScript.ConsumeGold.ToString();
		}
		
		int	nWeaponID = ClientDataScript.GetSelectedWeapon(ClientDataScript.SelectedCharacter);
		int	nWeaponIndex = 0;
		// Finds the slot whose WeaponID equals the selected weapon's. The last match wins, and no
		// match leaves slot 0; a match at slot 2 for character 1 writes SoldierWeapon2. nWeaponID
		// must be a key of DicWeaponDataList, because the indexer throws otherwise.
		for (int i=0;i<4;i++) {
			if (WeaponDataScript.DicWeaponDataList[nWeaponID].WeaponID == WeaponDataScript.CharacWeaponDataList[ClientDataScript.SelectedCharacter].WeaponCollectList[i].WeaponID) {
				nWeaponIndex = i;
			}
		}
		
		switch (ClientDataScript.SelectedCharacter)
		{
			case 0:
				query1 += ", HVZ_ClientWeaponTableInfoTStore.HunterWeapon" + nWeaponIndex.ToString() + "=" + WeaponDataScript.DicWeaponDataList[nWeaponID].WeaponStateValue.ToString();
				break;
			case 1:
				query1 += ", HVZ_ClientWeaponTableInfoTStore.SoldierWeapon" + nWeaponIndex.ToString() + "=" + WeaponDataScript.DicWeaponDataList[nWeaponID].WeaponStateValue.ToString();
				break;
			case 2:
				query1 += ", HVZ_ClientWeaponTableInfoTStore.ExorcistWeapon" + nWeaponIndex.ToString() + "=" + WeaponDataScript.DicWeaponDataList[nWeaponID].WeaponStateValue.ToString();
				break;
			case 3:
				query1 += ", HVZ_ClientWeaponTableInfoTStore.AdventurerWeapon" + nWeaponIndex.ToString() + "=" + WeaponDataScript.DicWeaponDataList[nWeaponID].WeaponStateValue.ToString();
				break;
			case 4:
				query1 += ", HVZ_ClientWeaponTableInfoTStore.MartialWeapon" + nWeaponIndex.ToString() + "=" + WeaponDataScript.DicWeaponDataList[nWeaponID].WeaponStateValue.ToString();
				break;
			case 5:
				query1 += ", HVZ_ClientWeaponTableInfoTStore.CowboyWeapon" + nWeaponIndex.ToString() + "=" + WeaponDataScript.DicWeaponDataList[nWeaponID].WeaponStateValue.ToString();
				break;
		}
		
		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientWeaponTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		
		SqlTableScript.UpdateQueryString(query0);
	}
	
	/// <summary>
	/// Saves one weapon upgrade attempt. PurchaseWeaponUpgrade runs first. Then both currencies,
	/// the upgrade counters, the weapon's level and all four material counts are written whatever
	/// the outcome. The weapon is UIWeaponUpgradeScript.SelectedWeapon, and the completion case
	/// reads bWeaponUpgradeSuccess to choose its message.
	/// </summary>
	private void PurchaseWeaponUpgradeQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore, HVZ_ClientWeaponTableInfoTStore, HVZ_ClientMaterialTableInfoTStore, HVZ_ClientRecordInfoTStore";
		string	query1 = " SET ";

		UIWeaponUpgradeScript.PurchaseWeaponUpgrade();
		query1 += "HVZ_ClientBaseTableInfoTStore.TotalCash=" + ClientDataScript.TotalCash.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.ConsumeCash=" + ClientDataScript.ConsumeCash.ToString();

		query1 += ", HVZ_ClientBaseTableInfoTStore.TotalGold=" + ClientDataScript.TotalGold.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.ConsumeGold=" + ClientDataScript.ConsumeGold.ToString();
		
		query1 += ", HVZ_ClientRecordInfoTStore.WeaponUpgradeCount=" + ClientRecordDataScript.WeaponUpgradeCount.ToString();
		query1 += ", HVZ_ClientRecordInfoTStore.WeaponUpgradeSuccessCount=" + ClientRecordDataScript.WeaponUpgradeSuccessCount.ToString();
		query1 += ", HVZ_ClientRecordInfoTStore.WeaponUpgradeFailedCount=" + ClientRecordDataScript.WeaponUpgradeFailedCount.ToString();
				
		int	nWeaponID = ClientDataScript.GetSelectedWeapon(ClientDataScript.SelectedCharacter);
		int	nWeaponIndex = 0;
		// Same slot search as in PurchaseWeaponQuery, but matched against SelectedWeapon. For
		// character 2 at slot 1, the column written is ExorcistWeaponLevel1.
		for (int i=0;i<4;i++) {
			if (WeaponDataScript.DicWeaponDataList[UIWeaponUpgradeScript.SelectedWeapon].WeaponID == WeaponDataScript.CharacWeaponDataList[ClientDataScript.SelectedCharacter].WeaponCollectList[i].WeaponID) {
				nWeaponIndex = i;
			}
		}

		switch (ClientDataScript.SelectedCharacter)
		{
			case 0:
				query1 += ", HVZ_ClientWeaponTableInfoTStore.HunterWeaponLevel" + nWeaponIndex.ToString() + "=" + WeaponDataScript.DicWeaponDataList[UIWeaponUpgradeScript.SelectedWeapon].WeaponUpgradeLevel.ToString();
				break;
			case 1:
				query1 += ", HVZ_ClientWeaponTableInfoTStore.SoldierWeaponLevel" + nWeaponIndex.ToString() + "=" + WeaponDataScript.DicWeaponDataList[UIWeaponUpgradeScript.SelectedWeapon].WeaponUpgradeLevel.ToString();
				break;
			case 2:
				query1 += ", HVZ_ClientWeaponTableInfoTStore.ExorcistWeaponLevel" + nWeaponIndex.ToString() + "=" + WeaponDataScript.DicWeaponDataList[UIWeaponUpgradeScript.SelectedWeapon].WeaponUpgradeLevel.ToString();
				break;
			case 3:
				query1 += ", HVZ_ClientWeaponTableInfoTStore.AdventurerWeaponLevel" + nWeaponIndex.ToString() + "=" + WeaponDataScript.DicWeaponDataList[UIWeaponUpgradeScript.SelectedWeapon].WeaponUpgradeLevel.ToString();
				break;
			case 4:
				query1 += ", HVZ_ClientWeaponTableInfoTStore.MartialWeaponLevel" + nWeaponIndex.ToString() + "=" + WeaponDataScript.DicWeaponDataList[UIWeaponUpgradeScript.SelectedWeapon].WeaponUpgradeLevel.ToString();
				break;
			case 5:
				query1 += ", HVZ_ClientWeaponTableInfoTStore.CowboyWeaponLevel" + nWeaponIndex.ToString() + "=" + WeaponDataScript.DicWeaponDataList[UIWeaponUpgradeScript.SelectedWeapon].WeaponUpgradeLevel.ToString();
				break;
		}
		
		// Material slots 0 to 3, in EditorWeaponMaterialDataList order, with counts read after the
		// upgrade.
		for (int i=0;i<4;i++) {
			query1 += ", HVZ_ClientMaterialTableInfoTStore.MaterialQuantity" + i.ToString() + "=" + WeaponDataScript.GetMaterialCount(WeaponDataScript.EditorWeaponMaterialDataList[i].MaterialID).ToString();
		}
		
		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientWeaponTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientMaterialTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientRecordInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		
		SqlTableScript.UpdateQueryString(query0);
	}
	
	/// <summary>
	/// Buys one item, chosen by enSelectedItem, with gold. The matching quantity and purchase
	/// counter go up, and the price read from itemDataScript comes off TotalGold and is added to
	/// ConsumeGold. Each case opens the SET list, so the gold columns follow with a comma.
	/// </summary>
	private void PurchaseItemQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore, HVZ_ClientItemTableInfoTStore, HVZ_ClientMaterialTableInfoTStore, HVZ_ClientRecordInfoTStore";
		string	query1 = " SET ";
		
		int		nSelectCost = 0;
		
		switch (UIItemSelectScript.enSelectedItem)
		{
			case UIItemSelect.SelectItemList.FastItem:
			{
				itemDataScript.StartRushQuantity++;
				nSelectCost = itemDataScript.StartRushPrice;
				
				query1 += "HVZ_ClientItemTableInfoTStore.ItemQuantity0=" + itemDataScript.StartRushQuantity.ToString();
				ClientRecordDataScript.PurchaseItemCount0++;
				query1 += ", HVZ_ClientRecordInfoTStore.PurchaseItemCount0=" + ClientRecordDataScript.PurchaseItemCount0.ToString();
			}
				break;
				
			case UIItemSelect.SelectItemList.LeadGameItem:
			{
				itemDataScript.LeadGameQuantity++;
				nSelectCost = itemDataScript.LeadGamePrice;
				
				query1 += "HVZ_ClientItemTableInfoTStore.ItemQuantity1=" + itemDataScript.LeadGameQuantity.ToString();
				ClientRecordDataScript.PurchaseItemCount1++;
				query1 += ", HVZ_ClientRecordInfoTStore.PurchaseItemCount1=" + ClientRecordDataScript.PurchaseItemCount1.ToString();
			}
				break;
				
			case UIItemSelect.SelectItemList.ShieldItem:
			{
				itemDataScript.ShieldQuantity++;
				nSelectCost = itemDataScript.ShieldPrice;
				
				query1 += "HVZ_ClientItemTableInfoTStore.ItemQuantity2=" + itemDataScript.ShieldQuantity.ToString();
				ClientRecordDataScript.PurchaseItemCount2++;
				query1 += ", HVZ_ClientRecordInfoTStore.PurchaseItemCount2=" + ClientRecordDataScript.PurchaseItemCount2.ToString();
			}
				break;
				
			case UIItemSelect.SelectItemList.GrenadeItem:
			{
				itemDataScript.GrenadeQuantity++;
				nSelectCost = itemDataScript.GrenadePrice;
				
				query1 += "HVZ_ClientItemTableInfoTStore.ItemQuantity3=" + itemDataScript.GrenadeQuantity.ToString();
				ClientRecordDataScript.PurchaseItemCount3++;
				query1 += ", HVZ_ClientRecordInfoTStore.PurchaseItemCount3=" + ClientRecordDataScript.PurchaseItemCount3.ToString();
			}
				break;
				
			case UIItemSelect.SelectItemList.HealthItem:
			{
				itemDataScript.HealthQuantity++;
				nSelectCost = itemDataScript.HealthPrice;
				
				query1 += "HVZ_ClientItemTableInfoTStore.ItemQuantity4=" + itemDataScript.HealthQuantity.ToString();
				ClientRecordDataScript.PurchaseItemCount4++;
				query1 += ", HVZ_ClientRecordInfoTStore.PurchaseItemCount4=" + ClientRecordDataScript.PurchaseItemCount4.ToString();
			}
				break;
				
			// SetRandomBoxBuy runs before enRandomBoxItem is read. Shield and Fast add a real
			// item; any other result stores itemDataScript.RandomBoxType in ItemQuantity5, which
			// ThreadedStartGameQuery resets to 0.
			case UIItemSelect.SelectItemList.RandomBoxItem:
			{
				UIItemSelectScript.SetRandomBoxBuy();
				nSelectCost = itemDataScript.RandomBoxPrice;
				
				if (UIItemSelectScript.enRandomBoxItem == UIItemSelect.RandomBoxType.Shield) {
					itemDataScript.ShieldQuantity++;
					query1 += "HVZ_ClientItemTableInfoTStore.ItemQuantity2=" + itemDataScript.ShieldQuantity.ToString();
				} else if (UIItemSelectScript.enRandomBoxItem == UIItemSelect.RandomBoxType.Fast) {
					itemDataScript.StartRushQuantity++;
					query1 += "HVZ_ClientItemTableInfoTStore.ItemQuantity0=" + itemDataScript.StartRushQuantity.ToString();
				} else {
					query1 += "HVZ_ClientItemTableInfoTStore.ItemQuantity5=" + itemDataScript.RandomBoxType.ToString();
				}

				ClientRecordDataScript.PurchaseItemCount5++;
				query1 += ", HVZ_ClientRecordInfoTStore.PurchaseItemCount5=" + ClientRecordDataScript.PurchaseItemCount5.ToString();
			}
				break;
				
			// A fixed 10000 gold buys 1000 units of material slot 0, added to both its count and
			// its collected count.
			case UIItemSelect.SelectItemList.GoldPurchase:
			{
				nSelectCost = 10000;
				int	nTotalIndex = WeaponDataScript.EditorWeaponMaterialDataList[0].MaterialID;
				WeaponDataScript.DicMaterialDataList[nTotalIndex].Count += 1000;
				WeaponDataScript.DicMaterialDataList[nTotalIndex].CollectCount += 1000;
				query1 += "HVZ_ClientMaterialTableInfoTStore.MaterialQuantity0=" + WeaponDataScript.GetMaterialCount(nTotalIndex).ToString();
				query1 += ", HVZ_ClientMaterialTableInfoTStore.CollectMaterial0=" + WeaponDataScript.GetCollectMaterialCount(nTotalIndex).ToString();

				ClientRecordDataScript.PurchaseItemCount6++;
				query1 += ", HVZ_ClientRecordInfoTStore.PurchaseItemCount6=" + ClientRecordDataScript.PurchaseItemCount6.ToString();
			}
				break;
		}
		
		ClientDataScript.TotalGold -= nSelectCost;
		query1 += ", HVZ_ClientBaseTableInfoTStore.TotalGold=" + ClientDataScript.TotalGold.ToString();
		ClientDataScript.ConsumeGold += nSelectCost;
		query1 += ", HVZ_ClientBaseTableInfoTStore.ConsumeGold=" + ClientDataScript.ConsumeGold.ToString();
		
		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientItemTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientMaterialTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientRecordInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		
		SqlTableScript.UpdateQueryString(query0);
	}


	/// <summary>
	/// ChangeMaterial runs first with the selected material type. The query then writes the gold
	/// pair and all four material counts as they stand afterwards.
	/// </summary>
	private void ChangeMaterialQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore, HVZ_ClientMaterialTableInfoTStore";
		string	query1 = " SET ";
		
		UIMaterialChangeScript.ChangeMaterial((int)UIMaterialChangeScript.enMaterialType);
		
		query1 += "HVZ_ClientBaseTableInfoTStore.TotalGold=" + ClientDataScript.TotalGold.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.ConsumeGold=" + ClientDataScript.ConsumeGold.ToString();
		
		for (int i=0;i<4;i++) {
			query1 += ", HVZ_ClientMaterialTableInfoTStore.MaterialQuantity" + i.ToString() + "=" + WeaponDataScript.GetMaterialCount(WeaponDataScript.EditorWeaponMaterialDataList[i].MaterialID).ToString();
		}
		
		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientMaterialTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		
		SqlTableScript.UpdateQueryString(query0);
	}

	/// <summary>
	/// Saves a claimed operator gift. nGiftCashType 0 writes the cash pair, 1 the gold pair, and
	/// any other value the heart total. Balances are written as already held; apart from the heart
	/// timer at 5 or more hearts, this method changes none of them.
	/// </summary>
	private void OperatorGiftQuery()
	{
		string query0 = "UPDATE HVZ_ClientBaseTableInfoTStore";
		string query1 = " SET ";
		
		if (UIMailboxScript.nGiftCashType == 0)
		{
			query1 += "HVZ_ClientBaseTableInfoTStore.TotalCash=" + ClientDataScript.TotalCash.ToString();
			query1 += ", HVZ_ClientBaseTableInfoTStore.CollectCash=" + ClientDataScript.CollectCash.ToString();
		}
		else if (UIMailboxScript.nGiftCashType == 1)
		{
			query1 += "HVZ_ClientBaseTableInfoTStore.TotalGold=" + ClientDataScript.TotalGold.ToString();
			query1 += ", HVZ_ClientBaseTableInfoTStore.CollectGold=" + ClientDataScript.CollectGold.ToString();
		}
		else
		{
			query1 += "HVZ_ClientBaseTableInfoTStore.TotalHeart=" + ClientDataScript.TotalStartCoin.ToString();
		}
		
		if (ClientDataScript.TotalStartCoin >= 5) {
			ClientDataScript.strLeftHeartTime = "0";
			query1 += ", HVZ_ClientBaseTableInfoTStore.LeftHeartTime=" + ClientDataScript.strLeftHeartTime.ToString();
		}
		
		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		
		SqlTableScript.UpdateQueryString(query0);
	}

	private void MentalPointQuery() {
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore, HVZ_ClientRecordInfoTStore";
		string	query1 = " SET ";

		if (ClientDataScript.DaySendHeartBoxExp < ClientDataScript.TodaySendHeartMPPoint) {
			int	nTemp = 3;
			ClientDataScript.DaySendHeartBoxExp += nTemp;
			
			ClientDataScript.OpenBoxCurrentExp += nTemp;
			ClientRecordDataScript.OpenBoxTotalExp += nTemp;
			
			if (ClientDataScript.OpenBoxCurrentExp >= 100) {
				ClientDataScript.OpenBoxCurrentExp -= 100;
				ClientDataScript.OpenBoxCurrentCount++;
				
				while (ClientDataScript.OpenBoxCurrentExp >= 100) {
					ClientDataScript.OpenBoxCurrentExp -= 100;
					ClientDataScript.OpenBoxCurrentCount++;
				}
				
				query1 += "HVZ_ClientBaseTableInfoTStore.OpenBoxCurrentCount=" + ClientDataScript.OpenBoxCurrentCount.ToString() + ", ";
			}
			
			query1 += "HVZ_ClientBaseTableInfoTStore.OpenBoxCurrentExp=" + ClientDataScript.OpenBoxCurrentExp.ToString();
			
			query1 += ", HVZ_ClientBaseTableInfoTStore.DaySendHeartBoxExp=" + ClientDataScript.DaySendHeartBoxExp.ToString();
			
			query1 += ", HVZ_ClientRecordInfoTStore.OpenBoxTotalExp=" + ClientRecordDataScript.OpenBoxTotalExp.ToString();
		}

		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientRecordInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";

		SqlTableScript.UpdateQueryString(query0);
	}

	/// <summary>
	/// Opens one box. GetStuff runs first and one box is taken from OpenBoxCurrentCount. Then every
	/// balance and all material counts and collected counts are written, because the contents can
	/// touch any of them.
	/// </summary>
	private void MPBoxQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore, HVZ_ClientMaterialTableInfoTStore";
		string	query1 = " SET ";

		UIMpPopupScript.GetStuff();
		ClientDataScript.OpenBoxCurrentCount--;

		query1 += "HVZ_ClientBaseTableInfoTStore.TotalCash=" + ClientDataScript.TotalCash.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.CollectCash=" + ClientDataScript.CollectCash.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.TotalGold=" + ClientDataScript.TotalGold.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.CollectGold=" + ClientDataScript.CollectGold.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.TotalHeart=" + ClientDataScript.TotalStartCoin.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.OpenBoxCurrentCount=" + ClientDataScript.OpenBoxCurrentCount.ToString();

		if (ClientDataScript.TotalStartCoin >= 5) {
			ClientDataScript.strLeftHeartTime = "0";
			query1 += ", HVZ_ClientBaseTableInfoTStore.LeftHeartTime=" + ClientDataScript.strLeftHeartTime.ToString();
		}
		
		for (int i=0;i<4;i++) {
			query1 += ", HVZ_ClientMaterialTableInfoTStore.MaterialQuantity" + i.ToString() + "=" + WeaponDataScript.GetMaterialCount(WeaponDataScript.EditorWeaponMaterialDataList[i].MaterialID).ToString();
			query1 += ", HVZ_ClientMaterialTableInfoTStore.CollectMaterial" + i.ToString() + "=" + WeaponDataScript.GetCollectMaterialCount(WeaponDataScript.EditorWeaponMaterialDataList[i].MaterialID).ToString();
		}
		
		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		query0 += " AND HVZ_ClientMaterialTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";

		SqlTableScript.UpdateQueryString(query0);
	}

	/// <summary>
	/// Requests account removal. It first resets the GameOption Condition entry in the local XML to
	/// None, then stores the unregister time. A time already set (longer than two characters) is
	/// kept, so a repeated request writes the first timestamp again, while "0" is replaced with the
	/// current time.
	/// </summary>
	private void UnregisterQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore";
		string	query1 = " SET ";
		
		MainRootScript.ModifyXml("/root/GameOption", "Condition", (int)UIOptionPopupScript.AutoResolutionChange.None);

		if (ClientDataScript.strUnregisterTime.Length <= 2) {
			ClientDataScript.strUnregisterTime = MainRootScript.CurrentDateTime.ToString("yyyy-MM-dd HH:mm:ss");
		}

		query1 += "HVZ_ClientBaseTableInfoTStore.UnregisterTime='" + ClientDataScript.strUnregisterTime.ToString() + "'";

		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		
		SqlTableScript.UpdateQueryString(query0);
	}

	/// <summary>
	/// Puts the unregister time column back to its database default, undoing what UnregisterQuery
	/// stored.
	/// </summary>
	private void UnregisterCancelQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore";
		string	query1 = " SET ";
		
		query1 += "HVZ_ClientBaseTableInfoTStore.UnregisterTime=DEFAULT";
		
		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		
		SqlTableScript.UpdateQueryString(query0);
	}

	/// <summary>
	/// Toggles the player's own message block, so true becomes false and back again, and writes the
	/// new state as 1 or 0. bSent is also set on the player's own table entry.
	/// </summary>
	private void MessageBlockQuery() {
		string	query0 = "UPDATE HVZ_UserTableInfoTStore";
		string	query1 = " SET ";

		ClientDataScript.ClientUserTable.userMessageBlocked = ClientDataScript.ClientUserTable.userMessageBlocked ? false : true;
		ClientDataScript.ClientUserTable.bSent = true;
		int nBlocked = ClientDataScript.ClientUserTable.userMessageBlocked ? 1 : 0;
		query1 += "HVZ_UserTableInfoTStore.userMessageBlocked=" + nBlocked.ToString();
		query0 += query1;
		query0 += " WHERE HVZ_UserTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		
		SqlTableScript.UpdateQueryString(query0);
	}

	/// <summary>
	/// Marks the tutorial reward taken and adds 2000 to TotalGold and CollectGold. The flag and the
	/// gold are written in the same statement.
	/// </summary>
	public void TutorialRewardQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore";
		string	query1 = " SET ";
		
		ClientDataScript.TutorialReward = 1;
		ClientDataScript.TotalGold += 2000;
		ClientDataScript.CollectGold += 2000;
		
		query1 += "HVZ_ClientBaseTableInfoTStore.TutorialReward=" + ClientDataScript.TutorialReward.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.TotalGold=" + ClientDataScript.TotalGold.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.CollectGold=" + ClientDataScript.CollectGold.ToString();
		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";

		SqlTableScript.UpdateQueryString(query0);
	}

	/// <summary>
	/// Same pattern as TutorialRewardQuery, using the GameReview flag. ThreadedEndGameQuery checks
	/// that flag before setting bGameReview.
	/// </summary>
	private void GameReviewQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore";
		string	query1 = " SET ";
		
		ClientDataScript.GameReview = 1;
		ClientDataScript.TotalGold += 2000;
		ClientDataScript.CollectGold += 2000;
		
		query1 += "HVZ_ClientBaseTableInfoTStore.GameReview=" + ClientDataScript.GameReview.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.TotalGold=" + ClientDataScript.TotalGold.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.CollectGold=" + ClientDataScript.CollectGold.ToString();
		query0 += query1;
		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";

		SqlTableScript.UpdateQueryString(query0);
	}

	/// <summary>
	/// Saves the mission list string and pays the reward for UIMissionScript.MissionID.
	/// GetMissionReward is read twice, once for each gold total.
	/// </summary>
	private void MissionClearQuery()
	{
		string	query0 = "UPDATE HVZ_ClientBaseTableInfoTStore";
		string	query1 = " SET ";
		
		query1 += "HVZ_ClientBaseTableInfoTStore.MissionList='" + ClientDataScript.strMissionList.ToString() + "'";

		ClientDataScript.TotalGold += MissionScript.GetMissionReward (UIMissionScript.MissionID);
		ClientDataScript.CollectGold += MissionScript.GetMissionReward (UIMissionScript.MissionID);

		query1 += ", HVZ_ClientBaseTableInfoTStore.TotalGold=" + ClientDataScript.TotalGold.ToString();
		query1 += ", HVZ_ClientBaseTableInfoTStore.CollectGold=" + ClientDataScript.CollectGold.ToString();
		query0 += query1;

		query0 += " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + ClientDataScript.UniqueID.ToString() + "'";
		
		SqlTableScript.UpdateQueryString(query0);
	}

	/// <summary>
	/// Changes the flag of an overlay already on screen without resetting its visuals, and marks it
	/// busy again. Only the two message flags start a fetch here; any other flag waits until
	/// isCalculating is cleared elsewhere. The InviteFriend case uses this to chain into
	/// GetRefreshFriendMessage.
	/// </summary>
	public void UpdateConnectPage(ConnectFlag enFlag)
	{
		CurrentFlag = enFlag;
		isCalculating = true;
		if (CurrentFlag == ConnectFlag.GetFriendMessage || CurrentFlag == ConnectFlag.GetRefreshFriendMessage) {
			SqlTableScript.GetUserFriendMessageInfo ();	
		}
	}

}
