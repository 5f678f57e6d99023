/*
 * Talks to a remote SQL store over HTTP. Each public Get, Select, Create or Delete method builds
 * an SQL statement and packs it into a WWWForm with the fixed mswtype, mswdatabase and mswdata
 * fields. It then picks a server script address and starts a coroutine that posts the form and
 * parses the reply with MSWResultParser. The parsing coroutines copy columns, looked up by the
 * names of the nested enums, into the scene data scripts found in Awake. Most of them then set
 * MainRoot.ConnectEventReason to the next loading step, so login runs as a chain: credential check
 * or account creation, game row, user row, characters, items, weapons, materials, records, weekly
 * scores, friend messages. The active request sits in the shared WWWRequest field and the target
 * address in RemoteScriptUrl; the starters dispose the previous request before replacing it, and
 * failed requests open an OK popup without advancing the chain.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Derives from MonoBehaviour so it can run coroutines through StartCoroutine. The nested enums
/// name database columns, and their members are passed through ToString() as the exact field keys,
/// so renaming a member changes which column the reply is searched for.
/// </summary>
public class SqlTableEditor : MonoBehaviour
{
	/// <summary>
	/// Columns of the game-wide settings row. RequestMainGameInfomation reads NoticeInfo, Inspect
	/// and GameVersion by these names, and GetBaseTableInfo filters on GameID. In every enum here
	/// TotalCount comes last and so equals the number of members before it, 7 in this one.
	/// </summary>
	public enum HVZ_GameBaseTableInfoTStore
	{
		GameID,
		NoticeInfo,
		iOSNoticeInfo,
		Inspect,
		iOSInspect,
		GameVersion,
		iOSGameVersion,
		TotalCount,
	}

	/// <summary>
	/// Columns of a player's main row, read by name in RequestGameUserInfomation. UniqueName and
	/// Password are also the two columns SelectUserInfomation matches on at login. TotalCount comes
	/// out as 35.
	/// </summary>
	public enum HVZ_ClientBaseTableInfoTStore
	{
		UserID,
		UserName,
		UniqueName,
		Password,
		TotalGold,
		TotalCash,
		PurchaseGold,
		PurchaseCash,
		CollectGold,
		CollectCash,
		ConsumeGold,
		ConsumeCash,
		InviteCount,
		DayInviteCount,
		PlayerLevel,
		PlayerCurrentExp,
		OpenBoxCurrentCount,
		OpenBoxCurrentExp,
		DayAttendanceBoxExp,
		DaySendHeartBoxExp,
		DayInvitedBoxExp,
		DayBoastBoxExp,
		DayMatchupBoxExp,
		LeftConnectTime,
		LeftGameTime,
		LeftHeartTime,
		TotalHeart,
		AttendanceCount,
		MissionList,
		BlockUser,
		TutorialReward,
		GameReview,
		UnregisterTime,
		NoticeToday,
		DeviceType,
		TotalCount,
	}

	/// <summary>
	/// For six characters, a purchase column (the Ret members) and damage, health and stamina
	/// levels. RequestGameUserCharacInfomation maps them in this class order to CharacterState
	/// indices 0 to 5: Hunter, Soldier, Exorcist, Adventurer, Martial, Cowboy. TotalCount is 26.
	/// </summary>
	public enum HVZ_ClientCharacTableInfoTStore
	{
		UserID,
		UniqueName,
		HunterRet,
		SoldierRet,
		ExorcistRet,
		AdventurerRet,
		MartialRet,
		CowboyRet,
		HunterDamageLevel,
		HunterHealthLevel,
		HunterStaminaLevel,
		SoldierDamageLevel,
		SoldierHealthLevel,
		SoldierStaminaLevel,
		ExorcistDamageLevel,
		ExorcistHealthLevel,
		ExorcistStaminaLevel,
		AdventurerDamageLevel,
		AdventurerHealthLevel,
		AdventurerStaminaLevel,
		MartialDamageLevel,
		MartialHealthLevel,
		MartialStaminaLevel,
		CowboyDamageLevel,
		CowboyHealthLevel,
		CowboyStaminaLevel,
		TotalCount,
	}

	/// <summary>
	/// Six item slot columns; the trailing comments name the item each slot holds.
	/// RequestGameUserItemInfomation reads slots 0 to 4 into quantity fields and slot 5 into
	/// RandomBoxType. TotalCount is 8.
	/// </summary>
	public enum HVZ_ClientItemTableInfoTStore
	{
		UserID,
		UniqueName,
		ItemQuantity0, //STARTRUSH,
		ItemQuantity1, //LEADGAME,
		ItemQuantity2, //SHIELD,
		ItemQuantity3, //GRENADE,
		ItemQuantity4, //HEALTH,
		ItemQuantity5, //RANDOMBOX,
		TotalCount,
	}

	/// <summary>
	/// Per character, four weapon-state columns and then four upgrade-level columns.
	/// RequestGameUserWeaponInfomation does not use these members; it rebuilds the same names with
	/// string.Format, for example "CowboyWeaponLevel3". Members and format strings must therefore
	/// change together. TotalCount is 50.
	/// </summary>
	public enum HVZ_ClientWeaponTableInfoTStore
	{
		UserID,
		UniqueName,
		// HUNTER
		HunterWeapon0, //C01,
		HunterWeapon1, //C02,
		HunterWeapon2, //C03,
		HunterWeapon3, //C04,
		// SOLDIER
		SoldierWeapon0, //B01,
		SoldierWeapon1, //B02,
		SoldierWeapon2, //B03,
		SoldierWeapon3, //B04,
		// EXORCIST
		ExorcistWeapon0, //D01,
		ExorcistWeapon1, //D02,
		ExorcistWeapon2, //D03,
		ExorcistWeapon3, //D04,
		// ADVENTURER
		AdventurerWeapon0, //A01,
		AdventurerWeapon1, //A02,
		AdventurerWeapon2, //A03,
		AdventurerWeapon3, //A04,
		// MARTIAL
		MartialWeapon0, //E01,
		MartialWeapon1, //E02,
		MartialWeapon2, //E03,
		MartialWeapon3, //E04,
		// COWBOY
		CowboyWeapon0, //F01,
		CowboyWeapon1, //F02,
		CowboyWeapon2, //F03,
		CowboyWeapon3, //F04,
		// HUNTER
		HunterWeaponLevel0, //C01,
		HunterWeaponLevel1, //C02,
		HunterWeaponLevel2, //C03,
		HunterWeaponLevel3, //C04,
		// SOLDIER
		SoldierWeaponLevel0, //B01,
		SoldierWeaponLevel1, //B02,
		SoldierWeaponLevel2, //B03,
		SoldierWeaponLevel3, //B04,
		// EXORCIST
		ExorcistWeaponLevel0, //D01,
		ExorcistWeaponLevel1, //D02,
		ExorcistWeaponLevel2, //D03,
		ExorcistWeaponLevel3, //D04,
		// ADVENTURER
		AdventurerWeaponLevel0, //A01,
		AdventurerWeaponLevel1, //A02,
		AdventurerWeaponLevel2, //A03,
		AdventurerWeaponLevel3, //A04,
		// MARTIAL
		MartialWeaponLevel0, //E01,
		MartialWeaponLevel1, //E02,
		MartialWeaponLevel2, //E03,
		MartialWeaponLevel3, //E04,
		// COWBOY
		CowboyWeaponLevel0, //F01,
		CowboyWeaponLevel1, //F02,
		CowboyWeaponLevel2, //F03,
		CowboyWeaponLevel3, //F04,

		TotalCount,
	}

	/// <summary>
	/// Four stock columns and four collected columns. RequestGameUserMaterialInfomation builds
	/// their names as "MaterialQuantity{i}" and "CollectMaterial{i}" for i from 0 to 3. TotalCount
	/// is 10.
	/// </summary>
	public enum HVZ_ClientMaterialTableInfoTStore
	{
		UserID,
		UniqueName,
		MaterialQuantity0, //M00,
		MaterialQuantity1, //M01,
		MaterialQuantity2, //M02,
		MaterialQuantity3, //M03,
		CollectMaterial0, //CM00,
		CollectMaterial1, //CM01,
		CollectMaterial2, //CM02,
		CollectMaterial3, //CM03,
		TotalCount,
	}

	/// <summary>
	/// Per-player statistics copied into UserRecordDataScript. The column MaxWave, with no digit,
	/// is stored in MaxWave0, while MaxWave1 to MaxWave5 keep their numbers. TotalCount is 30.
	/// </summary>
	public enum HVZ_ClientRecordInfoTStore
	{
		UserID,
		UniqueName,
		PlayGameCount,
		PurchaseItemCount0, //STARTRUSH,
		PurchaseItemCount1, //LEADGAME,
		PurchaseItemCount2, //SHIELD,
		PurchaseItemCount3, //GRENADE,
		PurchaseItemCount4, //HEALTH,
		PurchaseItemCount5, //RANDOMBOX,
		PurchaseItemCount6, //DRAGONCALL,
		PurchaseItemCount7, //BLACKHOLE,
		PurchaseItemCount8, //INVISIBLE,
		WeaponUpgradeCount,
		WeaponUpgradeSuccessCount,
		WeaponUpgradeFailedCount,
		TotalKillCount,
		ZombieKillCount,
		ChinaZombieKillCount,
		MirraKillCount,
		CloneKillCount,
		VayneKillCount,
		DragonKillCount,
		OpenBoxTotalExp,
		MaxKillCount,
		MaxWave,
		MaxWave1,
		MaxWave2,
		MaxWave3,
		MaxWave4,
		MaxWave5,
		TotalCount,
	}

	/// <summary>
	/// Columns of the invite and message rows. Invited holds a state code that
	/// RequestUserFriendMessageInfomation branches on, and InviteCountID is read as a 64-bit key
	/// there. TotalCount is 10.
	/// </summary>
	public enum HVZ_InviteFriendTableInfoTStore
	{
		InviteCountID,
		UniqueName,
		SendUniqueName,
		LeftInviteTime,
		LeftSendTime,
		GiftCashType,
		OperatorGiftCash,
		OperatorGiftGold,
		OperatorGiftCoin,
		Invited,
		TotalCount,
	}

	/// <summary>
	/// Columns of the weekly score and profile rows. TotalScore is stored as WeekHighScore,
	/// GetScoreTableInfo filters on CurrentWeeks, and GetMessageBlocked reads only UniqueName and
	/// userMessageBlocked. TotalCount is 18.
	/// </summary>
	public enum HVZ_UserTableInfoTStore
	{
		UserID,
		UniqueName,
		userNickName,
		userMessageBlocked,
		LastSelectedChar,
		LastSelectedWeapon,
		LastSelectedWeaponLevel,
		userLevel,
		TotalScore,
		LastWeekScore,
		LeftGameTime,
		CurrentWeeks,
		LastWeeks,
		GoldMedal,
		SilverMedal,
		BronzeMedal,
		BestScore,
		BestKillCount,
		TotalCount,
	}

	/// <summary>
	/// References to scene scripts, filled by name lookup in Awake and then written by the response
	/// coroutines.
	/// </summary>
	private MainRoot                MainRootScript;
	private GameGUIManager          GUIManagerScript;
	private ClientUserDataScript    ClientDataScript;
	private CharacterStateScript    CharacterScript;
	private GameItemDataScript      ItemDataScript;
	private WeaponItemDataScript    WeaponDataScript;
	private UserRecordDataScript    ClientRecordDataScript;
	private GambleManager           gambleManagerScript;
	private UserScoreTableScript    ScoreTableScript;
	private MissionDataScript       MissionScript;
	private UIStartMenu             UIStartMenuScript;
	private UIConnect				UIConnectScript;
	private UIMailbox               UIMailboxScript;
	/// <summary>
	/// The request currently in flight. Each starter disposes it and sets it to null before storing
	/// a new one. The Request coroutines read this field, not a local copy, when they wake after
	/// their yield.
	/// </summary>
	private WWW						WWWRequest;
	
	/// <summary>
	/// Address that the next Request coroutine posts to, set by each starter just before
	/// StartCoroutine. Unity runs a coroutine synchronously up to its first yield, so most
	/// coroutines read this at once. The three that first wait 0.3 seconds read it only after that
	/// wait.
	/// </summary>
	private string					RemoteScriptUrl = string.Empty;
	/// <summary>
	/// Last statement sent through InsertQueryString or UpdateQueryString, kept so
	/// UpdateQueryReconnect can post it again.
	/// </summary>
	private string					strPrevQuery = string.Empty;

	void Start() 
	{
	}

	/// <summary>
	/// Looks up every dependency by GameObject name. GameObject.Find returns only active objects
	/// and returns null otherwise, so each named object must exist and be active when this runs, or
	/// the GetComponent call after it throws NullReferenceException. HeroDataSettings is reused as
	/// a scratch variable for four different objects.
	/// </summary>
	void Awake()
	{
		GameObject MainObject = GameObject.Find("MainRoot");
		MainRootScript = MainObject.GetComponent<MainRoot>();

		GameObject GUIManager = GameObject.Find("BWDGUIManager");
		GUIManagerScript = GUIManager.GetComponent<GameGUIManager>();

		GameObject HeroDataSettings = GameObject.Find("HeroDataSettings");
		CharacterScript = HeroDataSettings.GetComponent<CharacterStateScript>();

		HeroDataSettings = GameObject.Find("GameItemDataSettings");
		ItemDataScript = HeroDataSettings.GetComponent<GameItemDataScript>();

		GameObject ClientUserData = GameObject.Find("ClientUserData");
		ClientDataScript = ClientUserData.GetComponent<ClientUserDataScript>();

		GameObject ClientUserRecordData = GameObject.Find("ClientUserRecordData");
		ClientRecordDataScript = ClientUserRecordData.GetComponent<UserRecordDataScript>();

		HeroDataSettings = GameObject.Find("HeroWeaponDataSettings");
		WeaponDataScript = HeroDataSettings.GetComponent<WeaponItemDataScript>();

		HeroDataSettings = GameObject.Find("MissionDataSettings");
		MissionScript = HeroDataSettings.GetComponent<MissionDataScript>();
		
		GameObject StartMenuGUI = GameObject.Find("StartMenuGUI");
		UIStartMenuScript = StartMenuGUI.GetComponent<UIStartMenu>();
		
		GameObject ConnectGUI = GameObject.Find("ConnectGUI");
		UIConnectScript = ConnectGUI.GetComponent<UIConnect>();

		GameObject MailboxGUI = GameObject.Find("MailboxGUI");
		UIMailboxScript = MailboxGUI.GetComponent<UIMailbox>();
		
		GameObject USerQueryData = GameObject.Find("UserInfomationData");
		ScoreTableScript = USerQueryData.GetComponent<UserScoreTableScript>();
	}

	/// <summary>
	/// Prepares a value for a single-quoted SQL literal: it doubles backslashes, then doubles
	/// single quotes, and a null becomes an empty string. For example, O'Neil becomes O''Neil and
	/// a\b becomes a\\b. The result is meant only for text placed between quotes in the statements
	/// built below.
	/// </summary>
	private static string EscapeSqlValue(string value)
	{
		if (value == null)
		{
			return string.Empty;
		}
		return value.Replace("\\", "\\\\").Replace("'", "''");
	}

	/// <summary>
	/// Fetches the server clock through a local WWW rather than the shared WWWRequest, so the
	/// Dispose calls in the starters leave it alone. The StopAllCoroutines calls in
	/// InsertQueryString and UpdateQueryString would still end it.
	/// </summary>
	public IEnumerator CurrentTime()
	{
		WWW www = new WWW("http://www.game-server.example/xe/hvz_1/TStore/getnowtime.php");
		yield return www;
		
		if (www.isDone)
		{
			if (www.error == null)
			{
				MSWResultParser resultSet = new MSWResultParser(www.text);
				MSWRecordSet MyReadIndex = resultSet.RecordSet;
				string		strValue = string.Empty;
				// Keeps the DateTime column of the last row read. If the reply has no rows,
				// strValue stays empty and Convert.ToDateTime throws FormatException, which ends
				// the coroutine before any flag is set.
				while(MyReadIndex.Read())
				{
					strValue	= MyReadIndex.Fields["DateTime"].ToString();
				}

				DateTime nowDateTime = System.Convert.ToDateTime(strValue);
				// Server time stored on MainRoot; the unregister check in
				// RequestGameUserInfomation and the week index in GetScoreTableInfo both compute
				// from this value.
				MainRootScript.CurrentDateTime	= nowDateTime;
				MainRootScript.DateTimeInit		= true;
				DateTime baseDate = new DateTime(2013, 9, 26);
				TimeSpan diffTime = nowDateTime - baseDate;
				// Counts whole seven-day spans since a fixed base date using integer division, so
				// 20 days later gives 20 / 7 = 2. GetScoreTableInfo repeats the same calculation.
				int nCurrentWeek = diffTime.Days / 7;

				// Clears the connect UI's busy flag and moves the chain to the SelectedUser step.
				UIConnectScript.isCalculating = false;
				MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.SelectedUser;
			}
		}
	}
	
	/// <summary> 유저 정보 Request </summary>
	public IEnumerator RequestUserInfomation(WWWForm postForm)
	{
		// Posts the count query built by SelectUserInfomation. The UserCount column of the last
		// row read decides the next step, and it stays 0 when the reply has no rows.
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				MSWResultParser resultSet = new MSWResultParser(WWWRequest.text);
				MSWRecordSet MyReadIndex = resultSet.RecordSet;
				int				nCount = 0;
				while(MyReadIndex.Read())
				{
					nCount	= System.Convert.ToInt32(MyReadIndex.Fields["UserCount"].ToString());
				}
				
				// A positive count means the name and password matched a row: both are saved into
				// the GameOption node of the XML options and loading continues. Zero routes to
				// account creation instead.
				if (nCount > 0)
				{
					MainRootScript.ModifyXml("/root/GameOption", "UniqueName", MainRoot.NickName);
					MainRootScript.ModifyXml("/root/GameOption", "Password", MainRoot.Password);
					MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.GetGameDatabase;
				}
				else
				{
					MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.CreateUser;
				}
			}
		}

	}

	/// <summary> 유저 생성 Request </summary>
	public IEnumerator RequestCreateUserInfomation(WWWForm postForm)
	{
		// Posts the INSERT built by CreateUserDatabase. The reply's UserAutoID column, converted
		// with ToUInt32, is taken as the new row's ID.
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				MSWResultParser resultSet = new MSWResultParser(WWWRequest.text);
				MSWRecordSet MyReadIndex = resultSet.RecordSet;
				
				uint		UserAutoID	= 0;
				while(MyReadIndex.Read())
				{
					UserAutoID	= System.Convert.ToUInt32(MyReadIndex.Fields["UserAutoID"].ToString());					
				}
				
				// Zero is the initial value, so it covers both an explicit 0 and a reply with no
				// rows. In that case the taken-or-invalid-ID popup opens and the name prompt is
				// shown again. A nonzero ID becomes ClientDataScript.UserID, the credentials are
				// saved to XML, and loading continues.
				if (UserAutoID != 0)
				{
					MainRootScript.ModifyXml("/root/GameOption", "UniqueName", MainRoot.NickName);
					MainRootScript.ModifyXml("/root/GameOption", "Password", MainRoot.Password);
					ClientDataScript.UserID = UserAutoID;
					MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.GetGameDatabase;
				}
				else
				{
					GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "사용중이거나 잘못된 아이디입니다.");
					MainRootScript.UIStartLoadingScript.NickName.SetActive(true);
				}
			}
			else
			{
				// After a transport error only a popup opens. ConnectEventReason keeps its value,
				// so the chain does not advance on its own; most coroutines below handle errors
				// the same way.
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "네트워크 오류가 발생하였습니다.");
			}
		}
		
	}

	public IEnumerator RequestInsertQuery(WWWForm postForm)
	{
		// Posts the statement pair from InsertQueryString. On success the busy flag is cleared
		// before the reply is parsed, and no chain step is set.
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				UIConnectScript.isCalculating = false;
				MSWResultParser resultSet = new MSWResultParser(WWWRequest.text);
				MSWRecordSet MyReadIndex = resultSet.RecordSet;
				
				int		UserAutoID	= 0;
				while(MyReadIndex.Read())
				{
					UserAutoID	= System.Convert.ToInt32(MyReadIndex.Fields["InviteCountID"].ToString());					
				}
			}
			else
			{
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "네트워크 오류가 발생하였습니다.");
			}
		}
	}

	/// <summary> 메인 게임 정보 Request </summary>
	public IEnumerator RequestMainGameInfomation(WWWForm postForm)
	{
		// Posts the query from GetBaseTableInfo and copies the notice text, maintenance flag and
		// server version from the row into MainRoot. Only the non-iOS columns are read.
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				MSWResultParser resultSet = new MSWResultParser(WWWRequest.text);
				MSWRecordSet MyReadIndex = resultSet.RecordSet;
				
				while(MyReadIndex.Read())
				{
					MainRootScript.strNoticeInfo	= MyReadIndex.Fields[HVZ_GameBaseTableInfoTStore.NoticeInfo.ToString()].ToString();

					int nValue = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_GameBaseTableInfoTStore.Inspect.ToString()].ToString());
					// Only the value 1 turns maintenance on; 0 or any other number leaves it off.
					MainRootScript.Inspect = (nValue == 1) ? true : false;

					nValue = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_GameBaseTableInfoTStore.GameVersion.ToString()].ToString());
					MainRootScript.ServerGameVersion = nValue;
				}

				// Under maintenance a popup opens and the chain is set to Done, which stops the
				// load; otherwise it moves to the user-row step. With no rows, Inspect keeps
				// whatever value it had before this call.
				if (MainRootScript.Inspect)
				{
					GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.INSPECT, UIMessagePopup.PopupStyle.POPUP_OK, "지금은 점검중입니다.\n잠시 후 다시 접속해주세요.");
					MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.Done;
				}
				else
				{
					MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.GetUserDatabase;
				}
			}
			else
			{
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "네트워크 오류가 발생하였습니다.");
			}
		}
	}
	
	/// <summary> 유저 정보 Request </summary>
	public IEnumerator RequestGameUserInfomation(WWWForm postForm)
	{
		// Posts the query from GetUserBaseTableInfo and copies the player's row into
		// ClientUserDataScript. Numeric columns go through Convert.ToInt32 on their string form,
		// so a non-numeric value throws FormatException and ends the coroutine before
		// ConnectEventReason is set.
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				MSWResultParser resultSet = new MSWResultParser(WWWRequest.text);
				MSWRecordSet MyReadIndex = resultSet.RecordSet;

				while(MyReadIndex.Read())
				{
					ClientDataScript.UserID				= System.Convert.ToUInt32(MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.UserID.ToString()].ToString());
					ClientDataScript.strLeftConnectTime	=                         MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.LeftConnectTime.ToString()].ToString();
					ClientDataScript.strLeftGameTime	=                         MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.LeftGameTime.ToString()].ToString();
					ClientDataScript.strLeftHeartTime	=                         MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.LeftHeartTime.ToString()].ToString();
					ClientDataScript.TotalGold			= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.TotalGold.ToString()].ToString());
					ClientDataScript.TotalCash			= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.TotalCash.ToString()].ToString());
					ClientDataScript.PurchaseGold		= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.PurchaseGold.ToString()].ToString());
					ClientDataScript.PurchaseCash		= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.PurchaseCash.ToString()].ToString());
					ClientDataScript.CollectGold		= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.CollectGold.ToString()].ToString());
					ClientDataScript.CollectCash		= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.CollectCash.ToString()].ToString());
					ClientDataScript.ConsumeGold		= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.ConsumeGold.ToString()].ToString());
					ClientDataScript.ConsumeCash		= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.ConsumeCash.ToString()].ToString());
					ClientDataScript.PlayerLevel		= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.PlayerLevel.ToString()].ToString());
					ClientDataScript.PlayerCurrentExp	= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.PlayerCurrentExp.ToString()].ToString());
					ClientDataScript.InviteCount		= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.InviteCount.ToString()].ToString());
					ClientDataScript.DayInviteCount		= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.DayInviteCount.ToString()].ToString());
					ClientDataScript.AttendanceCount	= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.AttendanceCount.ToString()].ToString());
					ClientDataScript.strMissionList		=                         MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.MissionList.ToString()].ToString();
					ClientDataScript.OpenBoxCurrentCount= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.OpenBoxCurrentCount.ToString()].ToString());
					ClientDataScript.OpenBoxCurrentExp	= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.OpenBoxCurrentExp.ToString()].ToString());
					ClientDataScript.DayAttendanceBoxExp= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.DayAttendanceBoxExp.ToString()].ToString());
					ClientDataScript.DaySendHeartBoxExp	= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.DaySendHeartBoxExp.ToString()].ToString());
					ClientDataScript.DayInvitedBoxExp	= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.DayInvitedBoxExp.ToString()].ToString());
					ClientDataScript.DayBoastBoxExp		= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.DayBoastBoxExp.ToString()].ToString());
					ClientDataScript.DayMatchupBoxExp	= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.DayMatchupBoxExp.ToString()].ToString());
					// The TotalHeart column fills the TotalStartCoin field.
					ClientDataScript.TotalStartCoin		= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.TotalHeart.ToString()].ToString());
					ClientDataScript.BlockUser			= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.BlockUser.ToString()].ToString());
					// TutorialReward is set to 1 for every row loaded; the TutorialReward column
					// itself is not read.
					ClientDataScript.TutorialReward		= 1;
					ClientDataScript.GameReview			= System.Convert.ToInt32( MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.GameReview.ToString()].ToString());
					ClientDataScript.strUnregisterTime	=                         MyReadIndex.Fields[HVZ_ClientBaseTableInfoTStore.UnregisterTime.ToString()].ToString();

					// MissionList is a comma-separated list of mission IDs. Strings of two
					// characters or fewer, such as "" or "12", are treated as having no list.
					// "3,17" splits into 3 and 17, and each piece must be an integer or
					// Convert.ToInt32 throws.
					string[] strMission = null;
					if (ClientDataScript.strMissionList.Length > 2)
					{
						strMission = ClientDataScript.strMissionList.Split(',');
					}

					if (strMission != null)
					{
						for (int i=0; i<strMission.Length; i++)
						{
							int nMissionID = System.Convert.ToInt32(strMission[i]);
							// IDs that DicOrgMissionList does not contain are skipped.
							if (MissionScript.DicOrgMissionList.ContainsKey(nMissionID))
							{
								// For a known ID, the code first collects the keys of every active
								// mission with the same MissionType and MissionChar. It then
								// removes each of them and adds the stored mission under its own
								// ID. The keys go into DataList first because removing from
								// DicMissionDataList while enumerating it throws
								// InvalidOperationException.
								List<int>		DataList = new List<int>();
								foreach( KeyValuePair<int, MissionContent> dicValue in MissionScript.DicMissionDataList )
								{
									if(
										(MissionScript.DicOrgMissionList[nMissionID].MissionType == dicValue.Value.MissionType) &&
										(MissionScript.DicOrgMissionList[nMissionID].MissionChar == dicValue.Value.MissionChar)
									)
									{
										DataList.Add(dicValue.Key);
									}
								}

								foreach( int Keys in DataList )
								{
									if (MissionScript.DicOrgMissionList.ContainsKey(nMissionID))
									{
										MissionScript.DicMissionDataList.Remove(Keys);
										MissionScript.DicMissionDataList.Add(nMissionID, MissionScript.DicOrgMissionList[nMissionID]);
									}
								}
							}
						}
					}
				}
				
				// Seeds the start menu's displayed box experience, gold and cash from the values
				// just loaded, then initialises the heart timer from strLeftHeartTime.
				UIStartMenuScript.DrawOpenBoxCurrentExp = ClientDataScript.OpenBoxCurrentExp;
				UIStartMenuScript.DrawCurrentTotalGold = ClientDataScript.TotalGold;
				UIStartMenuScript.DrawCurrentTotalCash = ClientDataScript.TotalCash;
				ClientDataScript.InitLeftHeartTime();
				
				// An UnregisterTime longer than two characters marks a pending withdrawal, and its
				// age is measured in whole days against the server time from CurrentTime. At 13
				// days the UNREGISTER_CANCEL yes/no popup opens and the chain ends with Done; at
				// 14 days or more the chain moves to DeleteUser. Without a pending withdrawal,
				// loading continues with the character row.
				if (ClientDataScript.strUnregisterTime.Length > 2)
				{
					DateTime unregisterTime = Convert.ToDateTime(ClientDataScript.strUnregisterTime);
					TimeSpan diffDays = MainRootScript.CurrentDateTime.Subtract(unregisterTime);
					int diffDayCount = diffDays.Days;
					
					if (diffDayCount < 14)
					{
						MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.Done;
						GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.UNREGISTER_CANCEL, UIMessagePopup.PopupStyle.POPUP_YESNO, "회원 탈퇴를 철회하시겠습니까?");
					}
					else
					{ 
						MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.DeleteUser;
					}
				}
				else
				{
					MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.GetUserCharacDatabase;
				}
			}
			else
			{
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "네트워크 오류가 발생하였습니다.");
			}
		}
	}

	/// <summary> 유저 Charac 정보 Request </summary>
	public IEnumerator RequestGameUserCharacInfomation(WWWForm postForm)
	{
		// Copies the purchase value and the damage, health and stamina levels for six characters
		// into CharacterScript.CharacterState indices 0 to 5, in the order the enum lists them.
		// CharacterState needs at least six entries or the indexer throws.
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				MSWResultParser resultSet = new MSWResultParser(WWWRequest.text);
				MSWRecordSet MyReadIndex = resultSet.RecordSet;
				
				while(MyReadIndex.Read())
				{
					CharacterScript.CharacterState[0].CharacterPurchase	= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.HunterRet.ToString()].ToString());
					CharacterScript.CharacterState[0].DamageLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.HunterDamageLevel.ToString()].ToString());
					CharacterScript.CharacterState[0].HealthLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.HunterHealthLevel.ToString()].ToString());
					CharacterScript.CharacterState[0].StaminaLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.HunterStaminaLevel.ToString()].ToString());
					
					CharacterScript.CharacterState[1].CharacterPurchase	= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.SoldierRet.ToString()].ToString());
					CharacterScript.CharacterState[1].DamageLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.SoldierDamageLevel.ToString()].ToString());
					CharacterScript.CharacterState[1].HealthLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.SoldierHealthLevel.ToString()].ToString());
					CharacterScript.CharacterState[1].StaminaLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.SoldierStaminaLevel.ToString()].ToString());
					
					CharacterScript.CharacterState[2].CharacterPurchase	= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.ExorcistRet.ToString()].ToString());
					CharacterScript.CharacterState[2].DamageLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.ExorcistDamageLevel.ToString()].ToString());
					CharacterScript.CharacterState[2].HealthLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.ExorcistHealthLevel.ToString()].ToString());
					CharacterScript.CharacterState[2].StaminaLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.ExorcistStaminaLevel.ToString()].ToString());

					CharacterScript.CharacterState[3].CharacterPurchase	= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.AdventurerRet.ToString()].ToString());
					CharacterScript.CharacterState[3].DamageLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.AdventurerDamageLevel.ToString()].ToString());
					CharacterScript.CharacterState[3].HealthLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.AdventurerHealthLevel.ToString()].ToString());
					CharacterScript.CharacterState[3].StaminaLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.AdventurerStaminaLevel.ToString()].ToString());

					CharacterScript.CharacterState[4].CharacterPurchase	= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.MartialRet.ToString()].ToString());
					CharacterScript.CharacterState[4].DamageLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.MartialDamageLevel.ToString()].ToString());
					CharacterScript.CharacterState[4].HealthLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.MartialHealthLevel.ToString()].ToString());
					CharacterScript.CharacterState[4].StaminaLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.MartialStaminaLevel.ToString()].ToString());

					CharacterScript.CharacterState[5].CharacterPurchase	= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.CowboyRet.ToString()].ToString());
					CharacterScript.CharacterState[5].DamageLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.CowboyDamageLevel.ToString()].ToString());
					CharacterScript.CharacterState[5].HealthLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.CowboyHealthLevel.ToString()].ToString());
					CharacterScript.CharacterState[5].StaminaLevel		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientCharacTableInfoTStore.CowboyStaminaLevel.ToString()].ToString());
				}
				
				// After any successful reply the chain moves to the item step, even when no row
				// came back, in which case CharacterState is left unchanged.
				MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.GetUserItemDatabase;
			}
			else
			{
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "네트워크 오류가 발생하였습니다.");
			}
		}
	}

	/// <summary> 유저 아이템 정보 Request </summary>
	public IEnumerator RequestGameUserItemInfomation(WWWForm postForm)
	{
		// Copies six item slot columns into GameItemDataScript, then moves the chain to the weapon
		// step on success.
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				MSWResultParser resultSet = new MSWResultParser(WWWRequest.text);
				MSWRecordSet MyReadIndex = resultSet.RecordSet;
				
				while(MyReadIndex.Read())
				{
					ItemDataScript.StartRushQuantity	= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientItemTableInfoTStore.ItemQuantity0.ToString()].ToString()); // STARTRUSH
					ItemDataScript.LeadGameQuantity		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientItemTableInfoTStore.ItemQuantity1.ToString()].ToString()); // LEADGAME
					ItemDataScript.ShieldQuantity		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientItemTableInfoTStore.ItemQuantity2.ToString()].ToString()); // SHIELD
					ItemDataScript.GrenadeQuantity		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientItemTableInfoTStore.ItemQuantity3.ToString()].ToString()); // GRENADE
					ItemDataScript.HealthQuantity		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientItemTableInfoTStore.ItemQuantity4.ToString()].ToString()); // HEALTH
					ItemDataScript.RandomBoxType		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientItemTableInfoTStore.ItemQuantity5.ToString()].ToString()); // RANDOMBOX
				}
				
				MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.GetUserWeaponDatabase;
			}
			else
			{
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "네트워크 오류가 발생하였습니다.");
			}
		}
	}
	
	/// <summary> 유저 무기 정보 Request </summary>
	public IEnumerator RequestGameUserWeaponInfomation(WWWForm postForm)
	{
		// For each of four slots, reads the weapon state and upgrade level of all six characters
		// by formatted column name. For example, i = 1 gives "HunterWeapon1" and
		// "HunterWeaponLevel1", stored in CharacWeaponDataList[0].WeaponCollectList[1]. List
		// indices 0 to 5 follow the same character order as CharacterState, and each character
		// needs at least four WeaponCollectList entries.
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				MSWResultParser resultSet = new MSWResultParser(WWWRequest.text);
				MSWRecordSet MyReadIndex = resultSet.RecordSet;
				while(MyReadIndex.Read())
				{
					for(int i=0; i<4; i++)
					{
						string			strPurchase = string.Format("HunterWeapon{0}", i);
						string			strValue	= MyReadIndex.Fields[strPurchase].ToString();
						int				nPurchase	= System.Convert.ToInt32(strValue);
						WeaponDataScript.CharacWeaponDataList[0].WeaponCollectList[i].WeaponStateValue	= nPurchase;
						
						string			strLevel = string.Format("HunterWeaponLevel{0}", i);
						strValue		= MyReadIndex.Fields[strLevel].ToString();
						int				nLevel	 = System.Convert.ToInt32(strValue);
						WeaponDataScript.CharacWeaponDataList[0].WeaponCollectList[i].WeaponUpgradeLevel= nLevel;
						
						strPurchase		= string.Format("SoldierWeapon{0}", i);
						strValue		= MyReadIndex.Fields[strPurchase].ToString();
						nPurchase		= System.Convert.ToInt32(strValue);
						WeaponDataScript.CharacWeaponDataList[1].WeaponCollectList[i].WeaponStateValue	= nPurchase;
						
						strLevel		= string.Format("SoldierWeaponLevel{0}", i);
						strValue		= MyReadIndex.Fields[strLevel].ToString();
						nLevel			= System.Convert.ToInt32(strValue);
						WeaponDataScript.CharacWeaponDataList[1].WeaponCollectList[i].WeaponUpgradeLevel= nLevel;
						
						strPurchase		= string.Format("ExorcistWeapon{0}", i);
						strValue		= MyReadIndex.Fields[strPurchase].ToString();
						nPurchase		= System.Convert.ToInt32(strValue);
						WeaponDataScript.CharacWeaponDataList[2].WeaponCollectList[i].WeaponStateValue	= nPurchase;
						
						strLevel		= string.Format("ExorcistWeaponLevel{0}", i);
						strValue		= MyReadIndex.Fields[strLevel].ToString();
						nLevel			= System.Convert.ToInt32(strValue);
						WeaponDataScript.CharacWeaponDataList[2].WeaponCollectList[i].WeaponUpgradeLevel= nLevel;

						strPurchase		= string.Format("AdventurerWeapon{0}", i);
						strValue		= MyReadIndex.Fields[strPurchase].ToString();
						nPurchase		= System.Convert.ToInt32(strValue);
						WeaponDataScript.CharacWeaponDataList[3].WeaponCollectList[i].WeaponStateValue	= nPurchase;
						
						strLevel		= string.Format("AdventurerWeaponLevel{0}", i);
						strValue		= MyReadIndex.Fields[strLevel].ToString();
						nLevel			= System.Convert.ToInt32(strValue);
						WeaponDataScript.CharacWeaponDataList[3].WeaponCollectList[i].WeaponUpgradeLevel= nLevel;
						
						strPurchase		= string.Format("MartialWeapon{0}", i);
						strValue		= MyReadIndex.Fields[strPurchase].ToString();
						nPurchase		= System.Convert.ToInt32(strValue);
						WeaponDataScript.CharacWeaponDataList[4].WeaponCollectList[i].WeaponStateValue	= nPurchase;
						
						strLevel		= string.Format("MartialWeaponLevel{0}", i);
						strValue		= MyReadIndex.Fields[strLevel].ToString();
						nLevel			= System.Convert.ToInt32(strValue);
						WeaponDataScript.CharacWeaponDataList[4].WeaponCollectList[i].WeaponUpgradeLevel= nLevel;

						strPurchase		= string.Format("CowboyWeapon{0}", i);
						strValue		= MyReadIndex.Fields[strPurchase].ToString();
						nPurchase		= System.Convert.ToInt32(strValue);
						WeaponDataScript.CharacWeaponDataList[5].WeaponCollectList[i].WeaponStateValue	= nPurchase;
						
						strLevel		= string.Format("CowboyWeaponLevel{0}", i);
						strValue		= MyReadIndex.Fields[strLevel].ToString();
						nLevel			= System.Convert.ToInt32(strValue);
						WeaponDataScript.CharacWeaponDataList[5].WeaponCollectList[i].WeaponUpgradeLevel= nLevel;
					}
				}
				// The next step is the material row.
				MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.GetUserMaterialDatabase;
			}
			else
			{
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "네트워크 오류가 발생하였습니다.");
			}
		}
	}

	/// <summary> 유저 재료 정보 Request </summary>
	public IEnumerator RequestGameUserMaterialInfomation(WWWForm postForm)
	{
		// Slot i maps to the material whose ID is EditorWeaponMaterialDataList[i].MaterialID, and
		// Count and CollectCount are written to that ID's DicMaterialDataList entry. The write is
		// skipped when the dictionary lacks the ID, but both columns are still read and converted
		// first, so a bad value throws either way.
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				MSWResultParser resultSet = new MSWResultParser(WWWRequest.text);
				MSWRecordSet MyReadIndex = resultSet.RecordSet;
				while(MyReadIndex.Read())
				{
					for(int i=0; i<4; i++)
					{
						string		strMaterial = string.Format("MaterialQuantity{0}", i);
						string		strValue	= MyReadIndex.Fields[strMaterial].ToString();
						int			nCount		= System.Convert.ToInt32(strValue);
						int			nID			= WeaponDataScript.EditorWeaponMaterialDataList[i].MaterialID;
						if (WeaponDataScript.DicMaterialDataList.ContainsKey(nID))
						{
							WeaponDataScript.DicMaterialDataList[nID].Count = nCount;
						}
						
						strMaterial	= string.Format("CollectMaterial{0}", i);
						strValue	= MyReadIndex.Fields[strMaterial].ToString();
						nCount		= System.Convert.ToInt32(strValue);
						if (WeaponDataScript.DicMaterialDataList.ContainsKey(nID))
						{
							WeaponDataScript.DicMaterialDataList[nID].CollectCount = nCount;
						}
						
					}

				}

				MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.GetUserGameRecordDatabase;
			}
			else
			{
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "네트워크 오류가 발생하였습니다.");
			}
		}
	}

	/// <summary> 유저 레코드 정보 Request </summary>
	public IEnumerator RequestGameUserRecordInfomation(WWWForm postForm)
	{
		// Copies statistics into UserRecordDataScript, passing each field object straight to
		// Convert.ToInt32 rather than its string form, then moves the chain to the weekly score
		// step.
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				MSWResultParser resultSet = new MSWResultParser(WWWRequest.text);
				MSWRecordSet MyReadIndex = resultSet.RecordSet;
				while(MyReadIndex.Read())
				{
					ClientRecordDataScript.PlayGameCount			= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.PlayGameCount.ToString()]);
					ClientRecordDataScript.PurchaseItemCount0		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.PurchaseItemCount0.ToString()]); // STARTRUSH
					ClientRecordDataScript.PurchaseItemCount1		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.PurchaseItemCount1.ToString()]); // LEADGAME
					ClientRecordDataScript.PurchaseItemCount2		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.PurchaseItemCount2.ToString()]); // SHIELD
					ClientRecordDataScript.PurchaseItemCount3		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.PurchaseItemCount3.ToString()]); // GRENADE
					ClientRecordDataScript.PurchaseItemCount4		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.PurchaseItemCount4.ToString()]); // HEALTH
					ClientRecordDataScript.PurchaseItemCount5		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.PurchaseItemCount5.ToString()]); // RANDOMBOX
					ClientRecordDataScript.PurchaseItemCount6		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.PurchaseItemCount6.ToString()]); // DRAGONCALL
					ClientRecordDataScript.PurchaseItemCount7		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.PurchaseItemCount7.ToString()]); // BLACKHOLE
					ClientRecordDataScript.PurchaseItemCount8		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.PurchaseItemCount8.ToString()]); // INVISIBLE
					ClientRecordDataScript.WeaponUpgradeCount		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.WeaponUpgradeCount.ToString()]);
					ClientRecordDataScript.WeaponUpgradeSuccessCount= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.WeaponUpgradeSuccessCount.ToString()]);
					ClientRecordDataScript.WeaponUpgradeFailedCount	= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.WeaponUpgradeFailedCount.ToString()]);
					ClientRecordDataScript.TotalKillCount			= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.TotalKillCount.ToString()]);
					ClientRecordDataScript.ZombieKillCount			= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.ZombieKillCount.ToString()]);
					ClientRecordDataScript.ChinaZombieKillCount		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.ChinaZombieKillCount.ToString()]);
					ClientRecordDataScript.MirraKillCount			= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.MirraKillCount.ToString()]);
					ClientRecordDataScript.CloneKillCount			= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.CloneKillCount.ToString()]);
					ClientRecordDataScript.VayneKillCount			= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.VayneKillCount.ToString()]);
					ClientRecordDataScript.DragonKillCount			= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.DragonKillCount.ToString()]);
					ClientRecordDataScript.OpenBoxTotalExp			= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.OpenBoxTotalExp.ToString()]);
					ClientRecordDataScript.MaxKillCount				= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.MaxKillCount.ToString()]);
					// The MaxWave column, with no digit, lands in MaxWave0.
					ClientRecordDataScript.MaxWave0					= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.MaxWave.ToString()]);
					ClientRecordDataScript.MaxWave1					= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.MaxWave1.ToString()]);
					ClientRecordDataScript.MaxWave2					= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.MaxWave2.ToString()]);
					ClientRecordDataScript.MaxWave3					= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.MaxWave3.ToString()]);
					ClientRecordDataScript.MaxWave4					= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.MaxWave4.ToString()]);
					ClientRecordDataScript.MaxWave5					= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_ClientRecordInfoTStore.MaxWave5.ToString()]);
				}
				
				MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.GetScoreDatabase;
			}
			else
			{
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "네트워크 오류가 발생하였습니다.");
			}
		}
	}

	/// <summary> MODE에 따른 유저 랭킹, 스코어 정보 Request </summary>
	public IEnumerator RequestUserScoreInfomation(WWWForm postForm)
	{
		// Posts the current-week query from GetScoreTableInfo and merges each row into
		// ScoreTableScript.DicUserInfomationTableList, keyed by UniqueName. Every processed entry
		// is appended to FriendUserTableList, and this method does not clear that list first.
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				MSWResultParser resultSet = new MSWResultParser(WWWRequest.text);
				MSWRecordSet MyReadIndex = resultSet.RecordSet;

				int Cnt = 0;
				while(MyReadIndex.Read())
				{
					// A player already cached has the entry updated in place, including the
					// message-block flag. A new player gets a fresh UserInfomationTable with
					// nickname and user_id both set to the name; userMessageBlocked is not read
					// for it.
					string uniqueName = MyReadIndex.Fields[HVZ_UserTableInfoTStore.UniqueName.ToString()].ToString();
					if (ScoreTableScript.DicUserInfomationTableList.ContainsKey(uniqueName))
					{
						int nValue = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.userMessageBlocked.ToString()]);
						ScoreTableScript.DicUserInfomationTableList[uniqueName].userMessageBlocked = (nValue == 1) ? true : false;
						ScoreTableScript.DicUserInfomationTableList[uniqueName].userSelectedCharacter = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.LastSelectedChar.ToString()]);
						ScoreTableScript.DicUserInfomationTableList[uniqueName].userSelectedWeapon = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.LastSelectedWeapon.ToString()]);
						ScoreTableScript.DicUserInfomationTableList[uniqueName].userSelectedWeaponLevel = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.LastSelectedWeaponLevel.ToString()]);
						ScoreTableScript.DicUserInfomationTableList[uniqueName].userLevel = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.userLevel.ToString()]);
						ScoreTableScript.DicUserInfomationTableList[uniqueName].WeekHighScore = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.TotalScore.ToString()]);
						ScoreTableScript.DicUserInfomationTableList[uniqueName].LastWeekScore = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.LastWeekScore.ToString()]);
						ScoreTableScript.DicUserInfomationTableList[uniqueName].CurrentWeeks = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.CurrentWeeks.ToString()]);
						ScoreTableScript.DicUserInfomationTableList[uniqueName].LastWeeks = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.LastWeeks.ToString()]);
						ScoreTableScript.DicUserInfomationTableList[uniqueName].GoldMedal = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.GoldMedal.ToString()]);
						ScoreTableScript.DicUserInfomationTableList[uniqueName].SilverMedal = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.SilverMedal.ToString()]);
						ScoreTableScript.DicUserInfomationTableList[uniqueName].BronzeMedal = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.BronzeMedal.ToString()]);
						ScoreTableScript.DicUserInfomationTableList[uniqueName].BestScore = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.BestScore.ToString()]);
						ScoreTableScript.DicUserInfomationTableList[uniqueName].BestKillCount = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.BestKillCount.ToString()]);

						// For the local player, week scores are copied back into
						// ClientUserDataScript. The selected character and weapon, however, come
						// from ClientDataScript.ClientUserTable, not from this row.
						if (ClientDataScript.UniqueID == uniqueName)
						{
							ClientDataScript.WeekHighScore = ScoreTableScript.DicUserInfomationTableList[uniqueName].WeekHighScore;
							ClientDataScript.LastWeekScore = ScoreTableScript.DicUserInfomationTableList[uniqueName].LastWeekScore;
							ClientDataScript.SelectedCharacter = ClientDataScript.ClientUserTable.userSelectedCharacter;
							ClientDataScript.SetSelectedWeapon(ClientDataScript.SelectedCharacter, ClientDataScript.ClientUserTable.userSelectedWeapon);
						}
						ScoreTableScript.FriendUserTableList.Add(ScoreTableScript.DicUserInfomationTableList[uniqueName]);
					}
					else
					{
						UserInfomationTable userTable = new UserInfomationTable();
						userTable.nickname = uniqueName;
						userTable.userSelectedCharacter = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.LastSelectedChar.ToString()]);
						userTable.userSelectedWeapon = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.LastSelectedWeapon.ToString()]);
						userTable.userSelectedWeaponLevel = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.LastSelectedWeaponLevel.ToString()]);
						userTable.userLevel = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.userLevel.ToString()]);
						userTable.WeekHighScore = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.TotalScore.ToString()]);
						userTable.LastWeekScore = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.LastWeekScore.ToString()]);
						userTable.CurrentWeeks = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.CurrentWeeks.ToString()]);
						userTable.LastWeeks = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.LastWeeks.ToString()]);
						userTable.GoldMedal = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.GoldMedal.ToString()]);
						userTable.SilverMedal = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.SilverMedal.ToString()]);
						userTable.BronzeMedal = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.BronzeMedal.ToString()]);
						userTable.BestScore = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.BestScore.ToString()]);
						userTable.BestKillCount = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.BestKillCount.ToString()]);
						ScoreTableScript.FriendUserTableList.Add(userTable);

						ScoreTableScript.DicUserInfomationTableList.Add(uniqueName, userTable);
						ScoreTableScript.DicUserInfomationTableList[uniqueName].user_id = uniqueName;
					}
					
					// Stops after the 100th row. The query's ORDER BY TotalScore has no DESC,
					// which SQL reads as ascending, so these are the first 100 rows in ascending
					// score order.
					Cnt++;
					if (Cnt == 100)
						break;
				}
				// Rebuilds the score table from the collected entries, then moves the chain to the
				// friend message step.
				ScoreTableScript.SetScoreFriendTable();
				MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.GetFriendMessage;
			}
			else
			{
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "네트워크 오류가 발생하였습니다.");
			}
		}
	}

	/// <summary> 친구 점수 Request </summary>
	public IEnumerator RequestUserFriendScoreInfomation(WWWForm postForm)
	{
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				MSWResultParser resultSet = new MSWResultParser(WWWRequest.text);
				MSWRecordSet MyReadIndex = resultSet.RecordSet;
			}
			else
			{
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "네트워크 오류가 발생하였습니다.");
			}
		}
	}

	/// <summary> 친구 쪽지 정보 Request </summary>
	public IEnumerator RequestUserFriendMessageInfomation(WWWForm postForm)
	{
		// Rows come from GetUserFriendMessageInfo, and any row whose UniqueName differs from the
		// local player's is skipped. Invited decides what a row becomes: 1, 2 or 3 add a mailbox
		// entry, 0 marks a sent message, 5 marks an invite, and other codes are ignored.
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				MSWResultParser resultSet = new MSWResultParser(WWWRequest.text);
				MSWRecordSet MyReadIndex = resultSet.RecordSet;

				while(MyReadIndex.Read())
				{
					string UniqueName = MyReadIndex.Fields[HVZ_InviteFriendTableInfoTStore.UniqueName.ToString()].ToString();

					if (UniqueName != ClientDataScript.UniqueID)
					{
						continue;
					}

					int nInvited = System.Convert.ToInt32(MyReadIndex.Fields[HVZ_InviteFriendTableInfoTStore.Invited.ToString()]);
					if ((nInvited == 1) ||
						(nInvited == 2) ||
						(nInvited == 3))
					{
						long InviteCountID = System.Convert.ToInt64(MyReadIndex.Fields[HVZ_InviteFriendTableInfoTStore.InviteCountID.ToString()]);
						// InviteCountID is the mailbox key, so loading the same row again does not
						// add it twice, and an existing entry is left as it was.
						if (!UIMailboxScript.dicMailboxTableList.ContainsKey(InviteCountID))
						{
							UserMailboxTable MailboxTable = new UserMailboxTable();
							MailboxTable.InviteCountID	= InviteCountID;
							MailboxTable.GiftCashType	= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_InviteFriendTableInfoTStore.GiftCashType.ToString()]);
							MailboxTable.SendUniqueName	= MyReadIndex.Fields[HVZ_InviteFriendTableInfoTStore.SendUniqueName.ToString()].ToString();
							MailboxTable.LeftInviteTime	= MyReadIndex.Fields[HVZ_InviteFriendTableInfoTStore.LeftInviteTime.ToString()].ToString();
							MailboxTable.GiftCash		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_InviteFriendTableInfoTStore.OperatorGiftCash.ToString()]);
							MailboxTable.GiftGold		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_InviteFriendTableInfoTStore.OperatorGiftGold.ToString()]);
							MailboxTable.GiftCoin		= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_InviteFriendTableInfoTStore.OperatorGiftCoin.ToString()]);
							MailboxTable.Invited		= nInvited;

							UIMailboxScript.dicMailboxTableList.Add(MailboxTable.InviteCountID, MailboxTable);
						}
					}
					// 보낸 메일 
					else if (nInvited == 0)
					{
						// Only friends already cached by the score step are updated; a row naming
						// anyone else is dropped. The result therefore depends on the entries
						// RequestUserScoreInfomation created before this step.
						string friendUniqueName = MyReadIndex.Fields[HVZ_InviteFriendTableInfoTStore.SendUniqueName.ToString()].ToString();
						if (ScoreTableScript.DicUserInfomationTableList.ContainsKey(friendUniqueName))
						{
							UserInfomationTable OrgValue	= ScoreTableScript.DicUserInfomationTableList[friendUniqueName];
							OrgValue.InviteID				= System.Convert.ToInt64(MyReadIndex.Fields[HVZ_InviteFriendTableInfoTStore.InviteCountID.ToString()]);
							OrgValue.LeftSendTime			= MyReadIndex.Fields[HVZ_InviteFriendTableInfoTStore.LeftSendTime.ToString()].ToString();
							OrgValue.bSent					= true;
						}
					}
					// 보낸 완료 메일 or 받은 거절 메일
					else if (nInvited == 5)
					{
						string friendUniqueName = MyReadIndex.Fields[HVZ_InviteFriendTableInfoTStore.SendUniqueName.ToString()].ToString();
						if (ScoreTableScript.DicUserInfomationTableList.ContainsKey(friendUniqueName))
						{
							UserInfomationTable OrgValue	= ScoreTableScript.DicUserInfomationTableList[friendUniqueName];
							// Entries that have the application installed and are friends are
							// skipped, and installed entries that are not friends match neither
							// branch and stay unchanged. Only entries without the application get
							// InviteID, LeftInviteTime and bInvited.
							if(OrgValue.install_application && OrgValue.bFriend)
							{
								continue;
							}
							else if(!OrgValue.install_application)
							{
								OrgValue.InviteID				= System.Convert.ToInt64(MyReadIndex.Fields[HVZ_InviteFriendTableInfoTStore.InviteCountID.ToString()]);
								OrgValue.LeftInviteTime			= MyReadIndex.Fields[HVZ_InviteFriendTableInfoTStore.LeftInviteTime.ToString()].ToString();
								OrgValue.bInvited				= true;
							}
						}
					}
				}
				
				// When the connect UI asked for a message load or refresh on its own, only the
				// busy flag is cleared. Otherwise, as in the first load, the chain moves to
				// EndLoading.
				if ((UIConnectScript.CurrentFlag == UIConnect.ConnectFlag.GetFriendMessage) || (UIConnectScript.CurrentFlag == UIConnect.ConnectFlag.GetRefreshFriendMessage))
				{
					UIConnectScript.isCalculating = false;
				}
				else
				{
					MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.EndLoading;
				}
			}
			else
			{
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "네트워크 오류가 발생하였습니다.");
			}
		}
	}

	/// <summary> 유저 삭제 Request </summary>
	public IEnumerator RequestDeleteUserInformation(WWWForm postForm)
	{
		// Waits 0.3 seconds before posting, so RemoteScriptUrl is read after the wait. On success
		// the chain returns to the SelectedUser step.
		yield return new WaitForSeconds(0.3f);
		
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				UIConnectScript.isCalculating = false;
				MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.SelectedUser;
			}
			else
			{
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "네트워크 오류가 발생하였습니다.");
			}
		}	
	}

	/// <summary> 유저 쪽지 차단 정보 Request </summary>
	public IEnumerator RequestUserMessageBlocked(WWWForm postForm)
	{
		// Reads userMessageBlocked for the name set in GUIManagerScript.ReceiveUniqueName. The
		// returned name must already be a key in DicUserInfomationTableList, or the indexer throws
		// KeyNotFoundException.
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				MSWResultParser resultSet = new MSWResultParser(WWWRequest.text);
				MSWRecordSet MyReadIndex = resultSet.RecordSet;
				
				while(MyReadIndex.Read())
				{
					string uniqueName		= MyReadIndex.Fields[HVZ_UserTableInfoTStore.UniqueName.ToString()].ToString();
					int nValue				= System.Convert.ToInt32(MyReadIndex.Fields[HVZ_UserTableInfoTStore.userMessageBlocked.ToString()]);
					ScoreTableScript.DicUserInfomationTableList[uniqueName].userMessageBlocked = (nValue == 1) ? true : false;
					// isWaitingQuery is the inverse of the block flag: a blocked player gives
					// false and an open one gives true. With no rows, neither flag is touched and
					// isCalculating stays as it was.
					if (ScoreTableScript.DicUserInfomationTableList[uniqueName].userMessageBlocked)
					{
						UIConnectScript.isWaitingQuery = false;
					}
					else
					{
						UIConnectScript.isWaitingQuery = true;
					}
					UIConnectScript.isCalculating = false;
				}
			}
			else
			{
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "네트워크 오류가 발생하였습니다.");
			}
		}
	}
	
	/// <summary> 인앱결제 response </summary>
	public IEnumerator RequestVerificationSignature(WWWForm postForm)
	{
		// Waits 0.3 seconds before posting; on success the busy flag is cleared before the reply
		// is parsed.
		yield return new WaitForSeconds(0.3f);
		
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				UIConnectScript.isCalculating = false;
				MSWResultParser resultSet = new MSWResultParser(WWWRequest.text);
				MSWRecordSet MyReadIndex = resultSet.RecordSet;
				string	result = string.Empty;
				while(MyReadIndex.Read())
				{
					result = MyReadIndex.Fields["SignedResult"].ToString();
				}
			}
			else
			{
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "네트워크 오류가 발생하였습니다.");
			}
		}
	}

	/// <summary> 쿼리 문자열 Request </summary>
	public IEnumerator RequestQuery(WWWForm postForm)
	{
		// Serves UpdateQueryString and UpdateQueryReconnect and posts after a 0.3 second wait.
		// Success only clears isCalculating. A transport error also sets isDisconnected, which no
		// other coroutine in this class sets.
		yield return new WaitForSeconds(0.3f);
		
		WWWRequest = new WWW(RemoteScriptUrl, postForm);
		yield return WWWRequest;
		
		if (WWWRequest.isDone)
		{
			if (WWWRequest.error == null)
			{
				UIConnectScript.isCalculating = false;
			}
			else
			{
				UIConnectScript.isDisconnected = true;
				GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "네트워크 오류가 발생하였습니다.");
			}
		}
	}

	/// <summary>
	/// A too short ID or password asks again, as a taken ID does. While the prompt is still up
	/// nothing was typed yet (the time query's turn on a new phone), so there is nothing to ask.
	/// </summary>
	void AskLoginAgain()
	{
		if (MainRootScript.UIStartLoadingScript.NickName.activeSelf == false)
		{
			GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "사용중이거나 잘못된 아이디입니다.");
			MainRootScript.UIStartLoadingScript.NickName.SetActive(true);
		}
	}

	// 접속 서버 시간
	public void CurrentTimeInfomation()
	{
		// Starts the server time fetch; its reply sets the SelectedUser step.
		StartCoroutine(CurrentTime());
	}

	/// <summary>
	/// Starts the credential check, whose reply in RequestUserInfomation chooses between loading
	/// the existing account and creating a new one.
	/// </summary>
	public void SelectUserInfomation()
	{
		WWWForm post = new WWWForm();
		// Names or passwords under four characters never reach the server: "abc" goes to
		// AskLoginAgain and returns with no request started.
		if (MainRoot.NickName.Length < 4)
		{
			AskLoginAgain();
			return;
		}
		if (MainRoot.Password.Length < 4)
		{
			AskLoginAgain();
			return;
		}
		string Table = "HVZ_ClientBaseTableInfoTStore";
		// Counts rows that match both the escaped name and the escaped password. The name is
		// stored as ClientDataScript.UniqueID before the reply arrives, and each later per-user
		// query filters on that value.
		string Query = "SELECT COUNT(" + HVZ_ClientBaseTableInfoTStore.UniqueName.ToString() + ") FROM compass2012." + Table 
			+ " WHERE " + HVZ_ClientBaseTableInfoTStore.UniqueName.ToString() + " = '" + EscapeSqlValue(MainRoot.NickName)  + "'"
			+ " AND " + HVZ_ClientBaseTableInfoTStore.Password.ToString() + " = '" + EscapeSqlValue(MainRoot.Password) + "'";
		
		ClientDataScript.UniqueID = MainRoot.NickName;
		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", Query);
		post.AddField("mswdata", "n.d.");

		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/selectuserwrapper.php";
		StartCoroutine(RequestUserInfomation(post));
	}

	/// <summary>
	/// Inserts a row with the current name and password; the reply, handled by
	/// RequestCreateUserInfomation, supplies the new UserID.
	/// </summary>
	public void CreateUserDatabase()
	{
		// Releases the previous request before building a new one; the same dispose-then-replace
		// step opens the starters below.
		if (WWWRequest != null)
		{
			WWWRequest.Dispose();
			WWWRequest = null;
		}
		
		WWWForm post = new WWWForm();
		string Table = "HVZ_ClientBaseTableInfoTStore";
		string strQuery = "INSERT INTO compass2012.{0} ({1}) VALUES('{2}')";
		string strColumn = "UniqueName, Password";
		// The two escaped values are joined with ',' so that the '{2}' slot becomes both quoted
		// literals. A name abc with password 1234 gives VALUES('abc','1234').
		string strValue = EscapeSqlValue(MainRoot.NickName) + "','" + EscapeSqlValue(MainRoot.Password);
		strQuery = string.Format(strQuery, Table, strColumn, strValue);
		
		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", strQuery);
		// The name and password are also sent unescaped, as separate form fields.
		post.AddField("mswuniquedata", MainRoot.NickName);
		post.AddField("mswuniquepass", MainRoot.Password);
		post.AddField("mswdata", "n.d.");

		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/createselectuser.php";
		StartCoroutine(RequestCreateUserInfomation(post));
	}
	
	/// <summary>
	/// Loads the game-wide settings row; its reply decides between stopping for maintenance and
	/// moving on to the user row.
	/// </summary>
	public void GetBaseTableInfo()
	{
		if (WWWRequest != null)
		{
			WWWRequest.Dispose();
			WWWRequest = null;
		}
		
		WWWForm post = new WWWForm();
		string Table = "HVZ_BaseTableInfoTStore";
		string strQuery = "SELECT * FROM compass2012.{0} WHERE {1} = '{2}'";
		// The literal 1 is formatted inside the quotes, giving WHERE GameID = '1'.
		strQuery = string.Format(strQuery, Table, HVZ_GameBaseTableInfoTStore.GameID.ToString(), 1);
		
		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", strQuery);
		post.AddField("mswdata", "n.d.");
		
		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/getdatabasetableinfo.php";
		StartCoroutine(RequestMainGameInfomation(post));
	}
	
	public void GetUserBaseTableInfo()
	{
		if (WWWRequest != null)
		{
			WWWRequest.Dispose();
			WWWRequest = null;
		}
		
		WWWForm post = new WWWForm();
		string Table = "HVZ_ClientBaseTableInfoTStore";
		string strQuery = "SELECT * FROM compass2012.{0} WHERE {1} = '{2}'";
		// Filters on the UniqueID set by SelectUserInfomation. The character, item, weapon,
		// material, record and friend message starters follow the same pattern, each with its own
		// table.
		string strValue = EscapeSqlValue(ClientDataScript.UniqueID);
		strQuery = string.Format(strQuery, Table, HVZ_ClientBaseTableInfoTStore.UniqueName.ToString(), strValue);
		
		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", strQuery);
		post.AddField("mswdata", "n.d.");
		
		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/getdatabasetableinfo.php";
		StartCoroutine(RequestGameUserInfomation(post));
	}

	public void GetUserCharacBaseTableInfo()
	{
		if (WWWRequest != null)
		{
			WWWRequest.Dispose();
			WWWRequest = null;
		}
		
		WWWForm post = new WWWForm();
		string Table = "HVZ_ClientCharacTableInfoTStore";
		string strQuery = "SELECT * FROM compass2012.{0} WHERE {1} = '{2}'";
		string strValue = EscapeSqlValue(ClientDataScript.UniqueID);
		strQuery = string.Format(strQuery, Table, HVZ_ClientCharacTableInfoTStore.UniqueName.ToString(), strValue);
		
		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", strQuery);
		post.AddField("mswdata", "n.d.");
		
		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/getdatabasetableinfo.php";
		// Handled by RequestGameUserCharacInfomation, which moves the chain on to items.
		StartCoroutine(RequestGameUserCharacInfomation(post));
	}

	public void GetUserItemTableInfo()
	{
		if (WWWRequest != null)
		{
			WWWRequest.Dispose();
			WWWRequest = null;
		}
		
		WWWForm post = new WWWForm();
		string Table = "HVZ_ClientItemTableInfoTStore";
		string strQuery = "SELECT * FROM compass2012.{0} WHERE {1} = '{2}'";
		string strValue = EscapeSqlValue(ClientDataScript.UniqueID);
		strQuery = string.Format(strQuery, Table, HVZ_ClientItemTableInfoTStore.UniqueName.ToString(), strValue);
		
		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", strQuery);
		post.AddField("mswdata", "n.d.");
		
		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/getdatabasetableinfo.php";
		// Handled by RequestGameUserItemInfomation, which moves the chain on to weapons.
		StartCoroutine(RequestGameUserItemInfomation(post));
	}

	public void GetUserWeaponTableInfo()
	{
		if (WWWRequest != null)
		{
			WWWRequest.Dispose();
			WWWRequest = null;
		}
		
		WWWForm post = new WWWForm();
		string Table = "HVZ_ClientWeaponTableInfoTStore";
		string strQuery = "SELECT * FROM compass2012.{0} WHERE {1} = '{2}'";
		string strValue = EscapeSqlValue(ClientDataScript.UniqueID);
		strQuery = string.Format(strQuery, Table, HVZ_ClientWeaponTableInfoTStore.UniqueName.ToString(), strValue);
		
		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", strQuery);
		post.AddField("mswdata", "n.d.");
		
		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/getdatabasetableinfo.php";
		// Handled by RequestGameUserWeaponInfomation, which moves the chain on to materials.
		StartCoroutine(RequestGameUserWeaponInfomation(post));
	}

	public void GetUserMaterialTableInfo()
	{
		if (WWWRequest != null)
		{
			WWWRequest.Dispose();
			WWWRequest = null;
		}
		
		WWWForm post = new WWWForm();
		string Table = "HVZ_ClientMaterialTableInfoTStore";
		string strQuery = "SELECT * FROM compass2012.{0} WHERE {1} = '{2}'";
		string strValue = EscapeSqlValue(ClientDataScript.UniqueID);
		strQuery = string.Format(strQuery, Table, HVZ_ClientMaterialTableInfoTStore.UniqueName.ToString(), strValue);
		
		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", strQuery);
		post.AddField("mswdata", "n.d.");
		
		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/getdatabasetableinfo.php";
		// Handled by RequestGameUserMaterialInfomation, which moves the chain on to records.
		StartCoroutine(RequestGameUserMaterialInfomation(post));
	}

	public void GetUserRecordTableInfo()
	{
		if (WWWRequest != null)
		{
			WWWRequest.Dispose();
			WWWRequest = null;
		}
		
		WWWForm post = new WWWForm();
		string Table = "HVZ_ClientRecordInfoTStore";
		string strQuery = "SELECT * FROM compass2012.{0} WHERE {1} = '{2}'";
		string strValue = EscapeSqlValue(ClientDataScript.UniqueID);
		strQuery = string.Format(strQuery, Table, HVZ_ClientRecordInfoTStore.UniqueName.ToString(), strValue);
		
		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", strQuery);
		post.AddField("mswdata", "n.d.");
		
		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/getdatabasetableinfo.php";
		// Handled by RequestGameUserRecordInfomation, which moves the chain on to weekly scores.
		StartCoroutine(RequestGameUserRecordInfomation(post));
	}

	/// <summary>
	/// Loads this week's rows with a positive score for the ranking.
	/// </summary>
	public void GetScoreTableInfo()
	{
		if (WWWRequest != null)
		{
			WWWRequest.Dispose();
			WWWRequest = null;
		}
		
		WWWForm post = new WWWForm();

		// Same week index as in CurrentTime: whole days since the base date divided by 7, so 20
		// days is week 2. It relies on MainRootScript.CurrentDateTime having been set.
		DateTime baseDate		= new DateTime(2013, 9, 26);
		TimeSpan diffTime		= MainRootScript.CurrentDateTime - baseDate;
		int nCurrentWeek		= diffTime.Days / 7;

		string Table			= "HVZ_UserTableInfoTStore";
		// The week number is concatenated in before string.Format fills {0} with the table name,
		// giving for example WHERE CurrentWeeks = 2 AND TotalScore > 0 ORDER BY TotalScore.
		// strColumn is empty and changes nothing.
		string strQuery			= "SELECT * FROM compass2012.{0} WHERE CurrentWeeks = " + nCurrentWeek + " AND TotalScore > 0 ORDER BY TotalScore";
		string strColumn		= string.Empty;
		strQuery += strColumn;
		strQuery				= string.Format(strQuery, Table);

		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", strQuery);
		post.AddField("mswdata", "n.d.");
		
		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/getdatabasetableinfo.php";
		StartCoroutine(RequestUserScoreInfomation(post));
	}

	/// <summary>
	/// Requests the whole user table; the reply goes to RequestUserFriendScoreInfomation, which
	/// sets no chain step.
	/// </summary>
	public void GetFriendScoreTableInfo()
	{
		if (WWWRequest != null)
		{
			WWWRequest.Dispose();
			WWWRequest = null;
		}
		
		WWWForm post = new WWWForm();
		string Table		= "HVZ_UserTableInfoTStore";
		// No WHERE clause, so every row of the user table is selected.
		string strQuery		= "SELECT * FROM compass2012.{0}";
		int		nCount		= 0;
		string strColumn	= string.Empty;
		strQuery += strColumn;
		strQuery = string.Format(strQuery, Table);
		
		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", strQuery);
		post.AddField("mswdata", "n.d.");
		
		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/getdatabasetableinfo.php";
		StartCoroutine(RequestUserFriendScoreInfomation(post));
	}

	/// <summary>
	/// Loads the invite and message rows for the local player as the last step of the chain.
	/// </summary>
	public void GetUserFriendMessageInfo()
	{
		if (WWWRequest != null)
		{
			WWWRequest.Dispose();
			WWWRequest = null;
		}
		
		WWWForm post = new WWWForm();
		string Table = "HVZ_InviteFriendTableInfoTStore";
		string strQuery = "SELECT * FROM compass2012.{0} WHERE {1} = '{2}'";
		// Selects rows addressed to the local player; RequestUserFriendMessageInfomation checks
		// each row's UniqueName again.
		string strValue = EscapeSqlValue(ClientDataScript.UniqueID);
		strQuery = string.Format(strQuery, Table, HVZ_InviteFriendTableInfoTStore.UniqueName.ToString(), strValue);
		
		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", strQuery);
		post.AddField("mswdata", "n.d.");
		
		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/getdatabasetableinfo.php";
		StartCoroutine(RequestUserFriendMessageInfomation(post));
	}



	/// <summary> 유저 정보 DB행 삭제 </summary>
	public void DeleteUserDatabase()
	{
		// Removes the local player's rows from all seven client tables in a single statement.
		if (WWWRequest != null)
		{
			WWWRequest.Dispose();
			WWWRequest = null;
		}
		
		WWWForm post = new WWWForm();

		string baseTable = "HVZ_ClientBaseTableInfoTStore";
		string charTable = "HVZ_ClientCharacTableInfoTStore";
		string itemTable = "HVZ_ClientItemTableInfoTStore";
		string marTable = "HVZ_ClientMaterialTableInfoTStore";
		string recordTable = "HVZ_ClientRecordInfoTStore";
		string weaponTable = "HVZ_ClientWeaponTableInfoTStore";
		string userInfoTable = "HVZ_UserTableInfoTStore";

		// A multi-table DELETE. The placeholders {0} to {6} in this head are filled only at the
		// end. Each LEFT JOIN clause is formatted right away with its own table pair, so the join
		// text carries table names, not placeholders, into the final string.Format.
		string strQuery = "DELETE {0}, {1}, {2}, {3}, {4}, {5}, {6} FROM {0}";
		string strLeftJoin = " LEFT JOIN {1} ON {0}.UniqueName={1}.UniqueName";
		string strTemp = string.Empty;
		string strRet = string.Empty;
		
		// The tables are joined in a chain, each on the UniqueName of the one before: base,
		// characters, items, materials, records, weapons, user info. Each table is matched through
		// its predecessor's UniqueName, so a missing row in one table leaves the tables after it
		// unmatched.
		strTemp = string.Format(strLeftJoin, baseTable, charTable);
		strRet += strTemp;
		strTemp = string.Format(strLeftJoin, charTable, itemTable);
		strRet += strTemp;
		strTemp = string.Format(strLeftJoin, itemTable, marTable);
		strRet += strTemp;
		strTemp = string.Format(strLeftJoin, marTable, recordTable);
		strRet += strTemp;
		strTemp = string.Format(strLeftJoin, recordTable, weaponTable);
		strRet += strTemp;
		strTemp = string.Format(strLeftJoin, weaponTable, userInfoTable);
		strRet += strTemp;

		// Limits the statement to the local player's rows through the escaped UniqueID.
		strTemp = " WHERE HVZ_ClientBaseTableInfoTStore.UniqueName='" + EscapeSqlValue(ClientDataScript.UniqueID) + "'";
		strRet += strTemp;
		
		strQuery += strRet;
		string strCondition = string.Format(strQuery, baseTable, charTable, itemTable, marTable, recordTable, weaponTable, userInfoTable);
		
		
		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", strCondition);
		post.AddField("mswdata", "n.d.");
		
		// Posted to the update wrapper by RequestDeleteUserInformation after its 0.3 second delay.
		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/selectupdatequerywrapper.php";
		StartCoroutine(RequestDeleteUserInformation(post));
	}

	/// <summary>
	/// Checks whether one other player blocks messages; the reply sets the connect UI's
	/// isWaitingQuery.
	/// </summary>
	public void GetMessageBlocked()
	{
		if (WWWRequest != null)
		{
			WWWRequest.Dispose();
			WWWRequest = null;
		}
		
		WWWForm post = new WWWForm();
		string Table = "HVZ_UserTableInfoTStore";
		string strQuery = "SELECT UniqueName, userMessageBlocked FROM compass2012.{0}";
		string strColumn = string.Empty;
		// Filters on the player named in GUIManagerScript.ReceiveUniqueName. The WHERE clause is
		// appended before string.Format, which then fills {0} with the table name.
		strColumn = " WHERE HVZ_UserTableInfoTStore.UniqueName='" + EscapeSqlValue(GUIManagerScript.ReceiveUniqueName) + "'";
		strQuery += strColumn;
		strQuery = string.Format(strQuery, Table);
		
		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", strQuery);
		post.AddField("mswdata", "n.d.");
		
		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/getdatabasetableinfo.php";
		StartCoroutine(RequestUserMessageBlocked(post));
	}

	/// <summary>
	/// Sends a statement built by the caller plus a second statement in mswstatement1. If a request
	/// is pending, StopAllCoroutines first ends every coroutine on this component, including a
	/// CurrentTime fetch or any load step, and then the request is disposed.
	/// </summary>
	public void InsertQueryString(string query, string subquery)
	{
		if (WWWRequest != null)
		{
			StopAllCoroutines();
			WWWRequest.Dispose();
			WWWRequest = null;
		}
		
		WWWForm post = new WWWForm();
		
		// Only the main statement is kept for UpdateQueryReconnect; the subquery is not.
		this.strPrevQuery = query;
		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", query);
		post.AddField("mswstatement1", subquery);
		post.AddField("mswdata", "n.d.");
		
		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/selectupdatequerywrapper.php";
		StartCoroutine(RequestInsertQuery(post));
	}

	/// <summary>
	/// Sends a statement built by the caller through RequestQuery. It follows the same
	/// stop-and-dispose rule as InsertQueryString when a request is pending.
	/// </summary>
	public void UpdateQueryString(string query, WWWForm values = null)
	{
		if (WWWRequest != null)
		{
			StopAllCoroutines();
			WWWRequest.Dispose();
			WWWRequest = null;
		}
		
		// A form supplied by the caller becomes the request body itself, so the standard fields
		// are added to that very object.
		WWWForm post = (values != null) ? values : new WWWForm();

		this.strPrevQuery = query;
		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", query);
		post.AddField("mswdata", "n.d.");
				
		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/selectupdatequerywrapper.php";
		StartCoroutine(RequestQuery(post));
	}
	
	/// <summary>
	/// Resends strPrevQuery with only the standard fields, so extra fields from a caller's form and
	/// any subquery are not included. It disposes the pending request but does not stop running
	/// coroutines. Before the first InsertQueryString or UpdateQueryString call, strPrevQuery is
	/// still empty.
	/// </summary>
	public void UpdateQueryReconnect()
	{
		if (WWWRequest != null)
		{
			WWWRequest.Dispose();
			WWWRequest = null;
		}
		
		WWWForm post = new WWWForm();
		post.AddField("mswtype", "singlequery");
		post.AddField("mswdatabase", "compass2012");
		post.AddField("mswstatement", this.strPrevQuery);
		post.AddField("mswdata", "n.d.");
		
		RemoteScriptUrl = "http://www.game-server.example/xe/hvz_1/TStore/selectupdatequerywrapper.php";
		StartCoroutine(RequestQuery(post));		
	}

	/// <summary> 각 모드에 따른 기록 Request </summary>
	public void ModifyRank()
	{
		// Passes straight to UserScoreTableScript.ModifyScoreTable; no request is started here.
		ScoreTableScript.ModifyScoreTable();
	}
}
