using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Opens and closes every screen and popup of the game. Opening a page calls its own Set*Page,
/// closing it its Destroy*Page; which screens show follows MainRoot's scene events.
/// A page's widgets come from its prefab (&lt;PageClass&gt;Prefab), made under this object when it
/// opens and destroyed when it closes, so each opening finds them fresh. The script of a page that
/// others find by name ("StartMenuGUI", ...) stays on that scene object; the script of any other
/// page is on its prefab. The loading and connect pages keep their widgets in the scene: their
/// scripts hold on to them and turn them on and off themselves.
/// </summary>
public class GameGUIManager : MonoBehaviour
{
	public GameObject UIConditionPrefab;
	public GameObject UIStartMenuPrefab;
	public GameObject UIStartRankPrefab;
	public GameObject UICharacShopPrefab;
	public GameObject UIItemSelectPrefab;
	public GameObject UICashBuyPrefab;
	public GameObject UIWeaponUpgradePopupPrefab;
	public GameObject UIMaterialChangePopupPrefab;
	public GameObject UIMailboxPrefab;
	public GameObject UIMissionPrefab;
	public GameObject UIMpPopupPrefab;
	public GameObject UIUserInfoPrefab;
	public GameObject UIInviteFriendPopupPrefab;
	public GameObject UIMainGamePrefab;
	public GameObject UIMainWavePrefab;
	public GameObject UITutorialPrefab;
	public GameObject UIResultPrefab;

	public GameObject UIMessagePopupPrefab;
	public GameObject UINoticePrefab;
	public GameObject UIAttendancePrefab;
	public GameObject UILastWeekPrefab;
	public GameObject UIOptionPrefab;
	public GameObject UIGiftFriendPrefab;
	public GameObject UIBoastFriendPrefab;
	public GameObject UILeadGamePrefab;
	public GameObject UIMainMenuPrefab;
	public GameObject UILevelUpPrefab;
	public GameObject UIRankChangePrefab;
	public GameObject UIGameInfoPrefab;

	// What one page hands to the next: the price shown by the message popup, the friend a message
	// goes to, the gift taken from the mailbox, the lobby state to return to after a game.
	[HideInInspector]
	public bool messageGold;
	[HideInInspector]
	public int messagePrice;
	[HideInInspector]
	public int messageLevel;
	[HideInInspector]
	public string messageName = string.Empty;
	[HideInInspector]
	public int giftCash;
	[HideInInspector]
	public int GetGiftType;
	[HideInInspector]
	public string ReceiveUniqueName = string.Empty;
	[HideInInspector]
	public string ReceiveNickName = string.Empty;
	[HideInInspector]
	public int SendMessageType;
	[HideInInspector]
	public int StartRankType;
	[HideInInspector]
	public bool bAttendance;
	[HideInInspector]
	public bool bAttendancePopup;
	[HideInInspector]
	public bool bWeekChange;
	[HideInInspector]
	public bool bGameReview;
	[HideInInspector]
	public bool[] bNoticePopup;

	private MainRoot MainRootScript;
	private ClientUserDataScript ClientDataScript;
	private GameDataManager DataManagerScript;
	private UIMessagePopup UIMessagePopupScript;

	// Every open page with what closes it; the popups among them also sit in PopupList in the
	// order they are stacked, the last one on top.
	private Dictionary<MonoBehaviour, Action> OpenPageList = new Dictionary<MonoBehaviour, Action>();
	private List<MonoBehaviour> PopupList = new List<MonoBehaviour>();

	private Vector3 MainPopupPosition;
	private bool bMainPopupMoved;

	void Awake()
	{
		// Subscribed in Awake because MainRoot.Start raises the first scene event.
		GameObject MainRootObject = GameObject.Find("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot>();
		MainRootScript.ActiveSceneEventChanged += Instance_ActiveSceneEventChanged;
	}

	void Start()
	{
		GameObject ClientUserData = GameObject.Find("ClientUserData");
		ClientDataScript = ClientUserData.GetComponent<ClientUserDataScript>();

		GameObject GameDataObject = GameObject.Find("GameDataManager");
		DataManagerScript = GameDataObject.GetComponent<GameDataManager>();
	}

	void Update()
	{
		// The lobby has no Update of its own: the hero drag and the gold counters run from here.
		UIStartMenu StartMenuScript = GetOpenPage<UIStartMenu>();
		if (StartMenuScript != null)
		{
			StartMenuScript.MainSceneUpdate();
		}
	}

	void Instance_ActiveSceneEventChanged(object sender, MainRoot.SceneEventChangeReason reason)
	{
		switch (reason)
		{
		case MainRoot.SceneEventChangeReason.StartLoadingScene:
			CloseAllPage();
			MainRootScript.SetStartLoadingScene();
			if (MainRootScript.bConditionPage == true)
			{
				OpenStartLoadingPage();
			}
			else
			{
				UICondition ConditionScript = GetScenePage<UICondition>("ConditionGUI");
				OpenScenePage(ConditionScript, UIConditionPrefab, ConditionScript.SetConditionPage, ConditionScript.DestroyConditionPage, true);
			}
			break;
		case MainRoot.SceneEventChangeReason.MainSelectScene:
			OpenMainSelectScene();
			break;
		case MainRoot.SceneEventChangeReason.MainGameLoadingScene:
			OpenMainGameLoading(UIConnect.ConnectFlag.StartDataLoading);
			break;
		case MainRoot.SceneEventChangeReason.GuestGameScene:
			OpenMainGameLoading(UIConnect.ConnectFlag.GuestGame);
			break;
		case MainRoot.SceneEventChangeReason.TutorialScene:
			OpenMainGameLoading(UIConnect.ConnectFlag.StartDataLoading);
			break;
		case MainRoot.SceneEventChangeReason.LeadGameScene:
			UILeadGame LeadGameScript = OpenPrefabPage<UILeadGame>(UILeadGamePrefab);
			SetPageLater(LeadGameScript, LeadGameScript.SetLeadGamePopupPage, LeadGameScript.DestroyLeadGamePopupPage);
			break;
		case MainRoot.SceneEventChangeReason.SuccessScene:
			OpenConnectUI(UIConnect.ConnectFlag.EndGame);
			break;
		}
	}

	//--------------------------------------------
	// Scenes
	//--------------------------------------------
	private void OpenStartLoadingPage()
	{
		UIStartLoading StartLoadingScript = GetScenePage<UIStartLoading>("StartLoadingGUI");
		OpenScenePage(StartLoadingScript, null, StartLoadingScript.SetStartLoadingPage, StartLoadingScript.DestroyStartLoadingPage, false);
	}

	/// <summary>
	/// The lobby: after the first loading it also shows the notices and checks the attendance; after
	/// a game, StartRankType 1 goes on to the item select as a restart.
	/// </summary>
	private void OpenMainSelectScene()
	{
		CloseAllScreen();

		MainRootScript.SetMainScene();
		MainRootScript.PlayGUIBGM();

		UIStartMenu StartMenuScript = GetScenePage<UIStartMenu>("StartMenuGUI");
		OpenScenePage(StartMenuScript, UIStartMenuPrefab, StartMenuScript.SetStartMenuPage, StartMenuScript.DestoryStartMenuPage, false);
		UIStartRank StartRankScript = GetScenePage<UIStartRank>("StartRankGUI");
		OpenScenePage(StartRankScript, UIStartRankPrefab, () =>
		{
			// The list's scroll view is a field that the page's tear-down clears: each opening hands
			// it the new one.
			StartRankScript.RankDragPanel = GameObject.Find("RankPanel_ClipView").GetComponent<UIScrollView>();
			// The ranking week ends at the next seven-day boundary from 2013-09-26, as the game counts weeks.
			DateTime WeekStart = new DateTime(2013, 9, 26);
			int nWeek = (MainRootScript.CurrentDateTime - WeekStart).Days / 7;
			StartRankScript.difRankSeconds = (WeekStart.AddDays((nWeek + 1) * 7) - MainRootScript.CurrentDateTime).TotalSeconds;
			StartRankScript.SetStartRankPage();
		}, StartRankScript.DestroyRankPage, false);

		if (StartRankType == 1)
		{
			StartMenuScript.OnItemSelectClick();
		}

		if (MainRootScript.PrevMainSceneEventReason == MainRoot.SceneEventChangeReason.ConnectDatabaseScene)
		{
			OpenNoticePopup();
			SetAttendance();
			OpenConnectUI(UIConnect.ConnectFlag.Attendance);
		}

		if (bGameReview == true)
		{
			bGameReview = false;
			OpenMessagePopup(UIMessagePopup.PopupType.GAME_REVIEW, UIMessagePopup.PopupStyle.POPUP_YESNO, "게임 평가를 남겨주시겠습니까?\n평가를 남기시면 2000골드가 지급됩니다.");
		}
	}

	/// <summary>
	/// The battle screens are set before the loading so that its events find them; the loading
	/// page covers them until SetStartGame.
	/// </summary>
	private void OpenMainGameLoading(UIConnect.ConnectFlag enFlag)
	{
		CloseAllPage();

		UIMainGame MainGameScript = GetScenePage<UIMainGame>("MainGameGUI");
		OpenScenePage(MainGameScript, UIMainGamePrefab, MainGameScript.SetMainGamePage, MainGameScript.DestroyMainGamePage, false);
		UIMainWave MainWaveScript = GetScenePage<UIMainWave>("MainWaveGUI");
		OpenScenePage(MainWaveScript, UIMainWavePrefab, MainWaveScript.SetMainWavePage, MainWaveScript.DestroyMainWavePage, false);

		OpenConnectUI(enFlag);
	}

	/// <summary>
	/// The loading is done: the tutorial page opens over the battle screen, or the game scene
	/// starts; either way the first wait (the countdown) begins.
	/// </summary>
	public void SetStartGame()
	{
		if (MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
		{
			// The loading made the chosen hero, which the battle screen follows until then; the tutorial
			// makes its own hunter (SetTutorialPage), who plays alone.
			GetScenePage<UIMainGame>("MainGameGUI").CurrentPlayerScript.enabled = false;
			GameObject.Find("Player").GetComponent<PlayerManager>().DestoryCharacter();
			UITutorial TutorialScript = GetScenePage<UITutorial>("TutorialGUI");
			OpenScenePage(TutorialScript, UITutorialPrefab, () => TutorialScript.SetTutorialPage(true), TutorialScript.Release, false);
		}
		else
		{
			MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MainGameScene);
		}
		MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.StartWait);
	}

	/// <summary>The game's result is saved: the battle screens close and the result opens.</summary>
	public void OnMovingMainGame()
	{
		ClosePage(GetOpenPage<UIMainGame>());
		ClosePage(GetOpenPage<UIMainWave>());

		UIResult ResultScript = GetScenePage<UIResult>("ResultGUI");
		OpenScenePage(ResultScript, UIResultPrefab, ResultScript.SetResultPopupPage, ResultScript.DestroyResultPopupPage, false);
	}

	public void OpenUIWave()
	{
		GetScenePage<UIMainWave>("MainWaveGUI").StartMainWave();
	}

	public void OpenMainMenuPopup()
	{
		UIMainMenu MainMenuScript = OpenPrefabPage<UIMainMenu>(UIMainMenuPrefab);
		SetPageLater(MainMenuScript, MainMenuScript.SetMainMenuPage, MainMenuScript.DestroyMainMenuPage);
		MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MenuScene);
	}

	public void OnDestroyMainMenuPopup()
	{
		ClosePage(GetOpenPage<UIMainMenu>());
	}

	/// <summary>The tutorial's own tear-down takes play back to the lobby (its page closing with a scene only hides it).</summary>
	public void OnDestroyTutorialPopup()
	{
		UITutorial TutorialScript = GetOpenPage<UITutorial>();
		if (TutorialScript == null)
		{
			return;
		}
		ClosePage(TutorialScript);
		TutorialScript.DestroyTutorialPage();
	}

	/// <summary>
	/// The lead game goes on with the hero picked (nSelect): the new hero enters and the next wait
	/// begins. The lead game is used up for this game.
	/// </summary>
	public void leadtest(int nSelect)
	{
		ClientDataScript.LeadSelectedCharacter = nSelect;
		DataManagerScript.LeadGameEnabled = 0;

		GameObject PlayerObject = GameObject.Find("Player");
		PlayerManager PlayerScript = PlayerObject.GetComponent<PlayerManager>();
		// The fallen hero is gone only at the frame's end: it must not see the game scene with no HP first.
		GetScenePage<UIMainGame>("MainGameGUI").CurrentPlayerScript.enabled = false;
		PlayerScript.DestoryCharacter();
		PlayerScript.CreateCharacter();

		ClosePage(GetOpenPage<UILeadGame>());
		MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MainGameScene);
		MainRootScript.OnActiveMainGameEventChanged(MainRoot.MainGameEventChangeReason.StartWait);
	}

	public void OnDestroyLeadGamePopup()
	{
		ClosePage(GetOpenPage<UILeadGame>());
	}

	/// <summary>Before a logout: every page closes.</summary>
	public void Release()
	{
		CloseAllPage();
	}

	//--------------------------------------------
	// Connect and message
	//--------------------------------------------
	public void OpenConnectUI(UIConnect.ConnectFlag enFlag)
	{
		GetScenePage<UIConnect>("ConnectGUI").SetConnectPopupPage(enFlag);
	}

	public void DestroyConnectPopup()
	{
		GetScenePage<UIConnect>("ConnectGUI").ReleaseConnectPage();
	}

	/// <summary>
	/// The message popup is made once and kept: it queues the messages and shows the next one when
	/// the last is closed.
	/// </summary>
	public void OpenMessagePopup(UIMessagePopup.PopupType ePopupType, UIMessagePopup.PopupStyle ePopupStyle, string strMessage)
	{
		if (UIMessagePopupScript == null)
		{
			GameObject PopupObject = NGUITools.AddChild(gameObject, UIMessagePopupPrefab);
			UIMessagePopupScript = PopupObject.GetComponent<UIMessagePopup>();
			UIMessagePopupScript.SetMessagePopupPage();
		}
		UIMessagePopupScript.SetMessage(ePopupType, ePopupStyle, strMessage);
	}

	/// <summary>
	/// The attendance query of the first lobby: a new day counts one more day of the 7-day
	/// attendance; the connect time, the day and the gold or crystals that UIAttendance pays for
	/// it are saved, and once that is answered the connect page moves on to the attendance or
	/// last-week popup.
	/// </summary>
	public void SetStartConnectQuery(bool bAttendanceDay)
	{
		int nGold = 0;
		int nCash = 0;
		if (bAttendanceDay == true)
		{
			ClientDataScript.AttendanceCount = (ClientDataScript.AttendanceCount % 7) + 1;
			int nDay = ClientDataScript.AttendanceCount;
			if (nDay == 3 || nDay == 6 || nDay == 7)
				nCash = ClientDataScript.EarnGoldbyAttendance(nDay);
			else
				nGold = ClientDataScript.EarnGoldbyAttendance(nDay);
		}

		WWWForm post = new WWWForm();
		post.AddField("@LeftConnectTime", MainRootScript.CurrentDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
		post.AddField("@AttendanceCount", ClientDataScript.AttendanceCount.ToString());
		post.AddField("@TotalGold", (ClientDataScript.TotalGold + nGold).ToString());
		post.AddField("@CollectGold", (ClientDataScript.CollectGold + nGold).ToString());
		post.AddField("@TotalCash", (ClientDataScript.TotalCash + nCash).ToString());
		post.AddField("@CollectCash", (ClientDataScript.CollectCash + nCash).ToString());
		post.AddField("@UniqueName", ClientDataScript.UniqueID);
		string query = "UPDATE HVZ_ClientBaseTableInfoTStore SET LeftConnectTime=@LeftConnectTime, AttendanceCount=@AttendanceCount,"
			+ " TotalGold=@TotalGold, CollectGold=@CollectGold, TotalCash=@TotalCash, CollectCash=@CollectCash WHERE UniqueName=@UniqueName";
		MainRootScript.GetComponent<SqlTableEditor>().UpdateQueryString(query, post);
	}

	/// <summary>
	/// A new day since the last connect is an attendance; a new week (weeks counted from
	/// 2013-09-26, as the game's records are) shows last week's ranking.
	/// </summary>
	private void SetAttendance()
	{
		bAttendance = true;
		bWeekChange = false;
		bAttendancePopup = false;

		if (ClientDataScript.strLeftConnectTime.Length > 2)
		{
			DateTime LeftConnectTime = Convert.ToDateTime(ClientDataScript.strLeftConnectTime);
			DateTime WeekStart = new DateTime(2013, 9, 26);
			bAttendance = (LeftConnectTime.Date != MainRootScript.CurrentDateTime.Date);
			bWeekChange = ((LeftConnectTime - WeekStart).Days / 7 != (MainRootScript.CurrentDateTime - WeekStart).Days / 7);
		}
	}

	public void SetReceiveUniqueName(string strUniqueName, string strNickName)
	{
		ReceiveUniqueName = strUniqueName;
		ReceiveNickName = strNickName;
	}

	//--------------------------------------------
	// Lobby
	//--------------------------------------------
	/// <summary>
	/// true: the lobby's main popup is about to slide away (its place is kept); false: it slides
	/// back to that place.
	/// </summary>
	public void MovingMainSceneObject(bool bMoving)
	{
		GameObject MoveObject = GameObject.Find("MainPopupObject");
		if (bMoving == true)
		{
			if (bMainPopupMoved == false)
			{
				MainPopupPosition = MoveObject.transform.localPosition;
				bMainPopupMoved = true;
			}
		}
		else if (bMainPopupMoved == true)
		{
			bMainPopupMoved = false;
			TweenPosition Position = TweenPosition.Begin(MoveObject, 0.15f, MainPopupPosition);
			Position.method = UITweener.Method.EaseOut;
		}
	}

	/// <summary>Closes the popup on top. The flag some pages pass does not change which one.</summary>
	public void ClosePrevPopup(bool bPopup = false)
	{
		if (PopupList.Count > 0)
		{
			ClosePage(PopupList[PopupList.Count - 1]);
		}
	}

	public void OnDestroyConditionPopup()
	{
		ClosePage(GetOpenPage<UICondition>());
		OpenStartLoadingPage();
	}

	public void OpenCharacShopUI()
	{
		UICharacShop CharacShopScript = GetScenePage<UICharacShop>("CharacShopGUI");
		OpenScenePage(CharacShopScript, UICharacShopPrefab, CharacShopScript.SetCharacShopPage, CharacShopScript.DestroyCharacShopPage, true);
	}

	public void OnDestroyCharacShop()
	{
		ClosePage(GetOpenPage<UICharacShop>());
	}

	public void OpenItemSelectPopup()
	{
		UIItemSelect ItemSelectScript = GetScenePage<UIItemSelect>("ItemSelectGUI");
		OpenScenePage(ItemSelectScript, UIItemSelectPrefab, ItemSelectScript.SetItemSelectPage, ItemSelectScript.DestroyItemSelectPage, true);
	}

	public void OnDestroyItemSelectPopup()
	{
		ClosePage(GetOpenPage<UIItemSelect>());
	}

	public void OpenCashBuyPopup(UICashBuy.ShopType enShopType)
	{
		UICashBuy CashBuyScript = GetScenePage<UICashBuy>("CashBuyGUI");
		CashBuyScript.enShopType = enShopType;
		OpenScenePage(CashBuyScript, UICashBuyPrefab, CashBuyScript.SetCashBuyPage, CashBuyScript.DestroyCashBuyPage, true);
	}

	public void OnDestroyCashBuyPopup()
	{
		ClosePage(GetOpenPage<UICashBuy>());
	}

	public void OpenWeaponUpgradePopup(int nWeaponID)
	{
		UIWeaponUpgradePopup WeaponUpgradeScript = GetScenePage<UIWeaponUpgradePopup>("WeaponUpgradeGUI");
		WeaponUpgradeScript.SelectedWeapon = nWeaponID;
		OpenScenePage(WeaponUpgradeScript, UIWeaponUpgradePopupPrefab, WeaponUpgradeScript.SetWeaponPopupPage, WeaponUpgradeScript.DestroyWeaponPopupPage, true);
	}

	public void OnDestroyWeaponPopup()
	{
		ClosePage(GetOpenPage<UIWeaponUpgradePopup>());
	}

	public void OpenMaterialChangePopup()
	{
		UIMaterialChangePopup MaterialChangeScript = GetScenePage<UIMaterialChangePopup>("MaterialChangeGUI");
		OpenScenePage(MaterialChangeScript, UIMaterialChangePopupPrefab, MaterialChangeScript.SetMaterialChangePage, MaterialChangeScript.DestroyMaterialChangePage, true);
	}

	public void OnDestroyMaterialChangePopup()
	{
		ClosePage(GetOpenPage<UIMaterialChangePopup>());
	}

	public void OpenMailboxPopup()
	{
		UIMailbox MailboxScript = GetScenePage<UIMailbox>("MailboxGUI");
		OpenScenePage(MailboxScript, UIMailboxPrefab, MailboxScript.SetMailboxPage, MailboxScript.DestroyMailboxPage, true);
	}

	public void OpenMissionPopup()
	{
		UIMission MissionScript = GetScenePage<UIMission>("MissionGUI");
		OpenScenePage(MissionScript, UIMissionPrefab, MissionScript.SetMissionPopupPage, MissionScript.DestroyMissionPopupPage, true);
	}

	public void OnDestroyMissionPopup()
	{
		ClosePage(GetOpenPage<UIMission>());
	}

	public void OpenMpPopup()
	{
		UIMpPopup MpPopupScript = GetScenePage<UIMpPopup>("MpPopupGUI");
		OpenScenePage(MpPopupScript, UIMpPopupPrefab, MpPopupScript.SetMpPage, MpPopupScript.DestroyMPPopupPage, true);
	}

	public void OnDestroyMpPopup()
	{
		ClosePage(GetOpenPage<UIMpPopup>());
	}

	public void OpenInviteFriendPopup()
	{
		UIInviteFriendPopup InviteFriendScript = GetScenePage<UIInviteFriendPopup>("InviteFriendGUI");
		OpenScenePage(InviteFriendScript, UIInviteFriendPopupPrefab, () =>
		{
			InviteFriendScript.InviteDragPanel = GameObject.Find("InvitePanel_ClipView").GetComponent<UIScrollView>();
			InviteFriendScript.SetInviteFriendPopupPage();
		}, InviteFriendScript.DestroyInviteFriendPopupPage, true);
	}

	public void OnDestroyInviteFriendPopup()
	{
		ClosePage(GetOpenPage<UIInviteFriendPopup>());
	}

	public void OpenUIUserInfoPopup()
	{
		UIUserInfo UserInfoScript = GetScenePage<UIUserInfo>("UserInfoGUI");
		OpenScenePage(UserInfoScript, UIUserInfoPrefab, UserInfoScript.SetUserInfoPopupPage, UserInfoScript.DestroyUserInfoPopupPage, true);
	}

	public void OnDestroyUserInfoPopup()
	{
		ClosePage(GetOpenPage<UIUserInfo>());
	}

	public void OpenOptionPopup()
	{
		UIOption OptionScript = OpenPrefabPage<UIOption>(UIOptionPrefab);
		SetPageLater(OptionScript, OptionScript.SetOptionPopupPage, OptionScript.DestroyOptionPopupPage);
	}

	/// <summary>UIGameInfo has no set-up or tear-down of its own: its close button closes the popup on top.</summary>
	public void OpenGameInfoPopup()
	{
		UIGameInfo GameInfoScript = OpenPrefabPage<UIGameInfo>(UIGameInfoPrefab);
		AddPage(GameInfoScript, () => DestroyWidget(GameInfoScript.gameObject), true);
	}

	public void OpenUIGiftFriendPopup()
	{
		UIGiftFriend GiftFriendScript = OpenPrefabPage<UIGiftFriend>(UIGiftFriendPrefab);
		SetPageLater(GiftFriendScript, GiftFriendScript.SetGiftFriendPage, GiftFriendScript.DestroyGiftFriendPage);
	}

	public void OnDestroyGiftFriendPopup()
	{
		ClosePage(GetOpenPage<UIGiftFriend>());
	}

	public void OpenBoastFriendPopup()
	{
		UIBoastFriend BoastFriendScript = OpenPrefabPage<UIBoastFriend>(UIBoastFriendPrefab);
		SetPageLater(BoastFriendScript, BoastFriendScript.SetBoastFriendPage, BoastFriendScript.DestroyBoastFriendPage);
	}

	public void OnDestroyBoastFriendPopup()
	{
		ClosePage(GetOpenPage<UIBoastFriend>());
	}

	public void OpenUILevelUpPopup()
	{
		UILevelUp LevelUpScript = OpenPrefabPage<UILevelUp>(UILevelUpPrefab);
		SetPageLater(LevelUpScript, LevelUpScript.SetLevelUpPage, LevelUpScript.DestroyLevelUpPage);
	}

	public void OpenUIRankChangePopup()
	{
		UIRankChange RankChangeScript = OpenPrefabPage<UIRankChange>(UIRankChangePrefab);
		SetPageLater(RankChangeScript, RankChangeScript.SetRankChangePage, RankChangeScript.DestroyRankChangePage);
	}

	public void OnDestroyRankChangePopup()
	{
		ClosePage(GetOpenPage<UIRankChange>());
	}

	public void OpenAttendancePopup()
	{
		UIAttendance AttendanceScript = OpenPrefabPage<UIAttendance>(UIAttendancePrefab);
		SetPageLater(AttendanceScript, AttendanceScript.SetAttendancePage, AttendanceScript.DestroyAttendancePage);
	}

	public void OnDestroyAttendancePopup()
	{
		ClosePage(GetOpenPage<UIAttendance>());
	}

	public void OpenLastWeekPopup()
	{
		UILastWeek LastWeekScript = OpenPrefabPage<UILastWeek>(UILastWeekPrefab);
		SetPageLater(LastWeekScript, LastWeekScript.SetLastWeekPage, LastWeekScript.DestroyLastWeekPage);
	}

	/// <summary>A new week shows last week first; a new day's attendance follows it.</summary>
	public void OnDestroyLastWeekPopup()
	{
		ClosePage(GetOpenPage<UILastWeek>());
		if (bAttendance == true && bAttendancePopup == false)
		{
			bAttendancePopup = true;
			OpenAttendancePopup();
		}
	}

	/// <summary>
	/// The notices named in the game info, except those hidden for today (only the first two can
	/// be); bNoticePopup hands that to UINotice.
	/// </summary>
	private void OpenNoticePopup()
	{
		if (MainRootScript.strNoticeInfo.Length <= 1)
		{
			return;
		}

		int nDay = MainRootScript.CurrentDateTime.Day;
		bNoticePopup = new bool[MainRootScript.strNoticeInfo.Split(',').Length];
		bNoticePopup[0] = (MainRootScript.NoticeDay1 == nDay);
		if (bNoticePopup.Length > 1)
		{
			bNoticePopup[1] = (MainRootScript.NoticeDay2 == nDay);
		}

		if (Array.IndexOf(bNoticePopup, false) >= 0)
		{
			UINotice NoticeScript = OpenPrefabPage<UINotice>(UINoticePrefab);
			SetPageLater(NoticeScript, NoticeScript.SetNoticePage, NoticeScript.DestroyNoticePage);
		}
	}

	public void OnDestroyNoticePopup()
	{
		ClosePage(GetOpenPage<UINotice>());
	}

	//--------------------------------------------
	// Pages
	//--------------------------------------------
	private T GetScenePage<T>(string strName) where T : MonoBehaviour
	{
		GameObject PageObject = GameObject.Find(strName);
		return PageObject.GetComponent<T>();
	}

	private T GetOpenPage<T>() where T : MonoBehaviour
	{
		foreach (MonoBehaviour Page in OpenPageList.Keys)
		{
			if (Page is T)
			{
				return (T)Page;
			}
		}
		return null;
	}

	/// <summary>
	/// A popup goes on top of the stack, except the lobby's shop and item select, which go under
	/// any popup already open (a level-up opened by the result stays above the restart's item
	/// select).
	/// </summary>
	private void AddPage(MonoBehaviour Page, Action ClosePageAction, bool bPopup)
	{
		OpenPageList[Page] = ClosePageAction;
		if (bPopup == false)
		{
			return;
		}
		if (Page is UICharacShop || Page is UIItemSelect)
		{
			PopupList.Insert(0, Page);
		}
		else
		{
			PopupList.Add(Page);
		}
	}

	/// <summary>
	/// A page whose script is on a scene object: its widgets are made from WidgetPrefab (the loading
	/// page has its own). An open page only sets itself again (the shop changing its tab).
	/// </summary>
	private void OpenScenePage(MonoBehaviour Page, GameObject WidgetPrefab, Action SetPage, Action DestroyPage, bool bPopup)
	{
		if (OpenPageList.ContainsKey(Page) == false)
		{
			GameObject WidgetObject = (WidgetPrefab != null) ? NGUITools.AddChild(gameObject, WidgetPrefab) : null;
			AddPage(Page, () =>
			{
				DestroyPage();
				if (WidgetObject != null)
				{
					DestroyWidget(WidgetObject);
				}
			}, bPopup);
		}
		SetPage();
	}

	/// <summary>Hidden at once, so that nothing finds it by name before it is destroyed.</summary>
	private void DestroyWidget(GameObject WidgetObject)
	{
		WidgetObject.SetActive(false);
		Destroy(WidgetObject);
	}

	private T OpenPrefabPage<T>(GameObject Prefab) where T : MonoBehaviour
	{
		GameObject PageObject = NGUITools.AddChild(gameObject, Prefab);
		return PageObject.GetComponent<T>();
	}

	/// <summary>
	/// A page made from a prefab sets itself on the next frame, once its Start has found what its
	/// set-up uses.
	/// </summary>
	private void SetPageLater(MonoBehaviour Page, Action SetPage, Action DestroyPage)
	{
		AddPage(Page, () =>
		{
			DestroyPage();
			DestroyWidget(Page.gameObject);
		}, true);
		StartCoroutine(SetPageNextFrame(Page, SetPage));
	}

	private IEnumerator SetPageNextFrame(MonoBehaviour Page, Action SetPage)
	{
		yield return null;
		if (OpenPageList.ContainsKey(Page) == true)
		{
			SetPage();
		}
	}

	/// <summary>The page leaves the lists before its tear-down, which may open or close others.</summary>
	private void ClosePage(MonoBehaviour Page)
	{
		if (Page == null || OpenPageList.ContainsKey(Page) == false)
		{
			return;
		}
		Action ClosePageAction = OpenPageList[Page];
		OpenPageList.Remove(Page);
		PopupList.Remove(Page);
		ClosePageAction();
	}

	private void CloseAllPage()
	{
		foreach (MonoBehaviour Page in new List<MonoBehaviour>(OpenPageList.Keys))
		{
			ClosePage(Page);
		}
	}

	/// <summary>The screens of the scene that ends; popups opened for the next one stay.</summary>
	private void CloseAllScreen()
	{
		foreach (MonoBehaviour Page in new List<MonoBehaviour>(OpenPageList.Keys))
		{
			if (PopupList.Contains(Page) == false)
			{
				ClosePage(Page);
			}
		}
	}
}
