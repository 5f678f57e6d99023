using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The signed-in user's values on "ClientUserData": what SqlTableEditor loads and UIConnect saves
/// (money, hearts, level, counters, the selected hero and weapons), the heart refill timer, and
/// the results of the game being played. Money, hearts, level and the game's results are stored
/// XORed with MainRootScript.KeyCode, as UserRecordDataScript stores its counters, so read and
/// write them only through the properties.
/// </summary>
public class ClientUserDataScript : MonoBehaviour
{
	private MainRoot				MainRootScript;
	private UserRecordDataScript	ClientRecordDataScript;
	private WeaponItemDataScript	WeaponDataScript;
	private GameItemDataScript		itemDataScript;
	private UserLevelDataScript		LevelDataScript;
	private UserScoreTableScript	ScoreTableScript;
	private UIResult				UIResultScript;

	// The lobby labels show the refill timer below this many hearts.
	private const int	nMaxStartCoin = 5;

	public int		StartCoinRefillSec = 480;		//하트 1개 회복 시간(초)
	public float	LevelScoreBonus = 0.01f;		//레벨당 점수 보너스 비율
	public int		ScorePerExp = 100;				//경험치 1 당 점수
	public int[]	AttendanceGiftList = new int[7] { 1000, 2000, 10, 3000, 4000, 20, 30 };	//출석 보상 (3,6,7일째는 크리스탈)

	public int		TodayBoastMPPoint = 20;			//하루 자랑하기 정신력 포인트 한도
	public int		TodayInvitedMPPoint = 40;		//하루 초대하기 정신력 포인트 한도
	public int		TodayMatchupMPPoint = 20;		//하루 친구 추월 정신력 포인트 한도
	public int		TodaySendHeartMPPoint = 20;		//하루 하트 보내기 정신력 포인트 한도

	[HideInInspector]
	public uint		UserID;
	[HideInInspector]
	public string	UniqueID = string.Empty;
	[HideInInspector]
	public string	strLeftConnectTime = string.Empty;
	[HideInInspector]
	public string	strLeftGameTime = string.Empty;
	/// <summary>
	/// When the running heart countdown began, as "yyyy-MM-dd HH:mm:ss"; "0" while no countdown
	/// runs (hearts at or above 5).
	/// </summary>
	[HideInInspector]
	public string	strLeftHeartTime = "0";
	[HideInInspector]
	public string	strMissionList = string.Empty;
	[HideInInspector]
	public string	strUnregisterTime = string.Empty;

	[HideInInspector]
	public int		InviteCount;
	[HideInInspector]
	public int		DayInviteCount;
	[HideInInspector]
	public int		AttendanceCount;
	[HideInInspector]
	public int		OpenBoxCurrentCount;
	[HideInInspector]
	public int		OpenBoxCurrentExp;
	[HideInInspector]
	public int		DayAttendanceBoxExp;
	[HideInInspector]
	public int		DaySendHeartBoxExp;
	[HideInInspector]
	public int		DayInvitedBoxExp;
	[HideInInspector]
	public int		DayBoastBoxExp;
	[HideInInspector]
	public int		DayMatchupBoxExp;
	[HideInInspector]
	public int		BlockUser;
	[HideInInspector]
	public int		TutorialReward;
	[HideInInspector]
	public int		GameReview;
	[HideInInspector]
	public int		WeekHighScore;
	[HideInInspector]
	public int		LastWeekScore;
	[HideInInspector]
	public int		BeatFriendCount;

	[HideInInspector]
	public int		SelectedCharacter;
	[HideInInspector]
	public int		LastSelectedCharacter;
	/// <summary>
	/// The hero picked to carry on in the lead game; -1 while the selected hero plays.
	/// </summary>
	[HideInInspector]
	public int		LeadSelectedCharacter = -1;

	/// <summary>
	/// Materials picked up in this game by material ID; each count is XORed with KeyCode.
	/// </summary>
	[HideInInspector]
	public Dictionary<int, int>	DicEarnMaterialList = new Dictionary<int, int>();

	private int[]	nSelectedWeaponList = new int[6];

	private int	nTotalGold = 0;						//보유 골드
	private int	nTotalCash = 0;						//보유 크리스탈
	private int	nTotalStartCoin = 0;				//보유 하트
	private int	nPurchaseGold = 0;					//구매 골드 누적
	private int	nPurchaseCash = 0;					//결제 금액 누적
	private int	nPurchaseStartCoin = 0;				//구매 하트 누적
	private int	nCollectGold = 0;					//획득 골드 누적
	private int	nCollectCash = 0;					//획득 크리스탈 누적
	private int	nConsumeGold = 0;					//사용 골드 누적
	private int	nConsumeCash = 0;					//사용 크리스탈 누적
	private int	nPlayerLevel = 0;					//유저 레벨
	private int	nPlayerCurrentExp = 0;				//현재 레벨 경험치
	private int	nHighScore = 0;						//게임 전 이번주 최고 점수
	private int	nCurrentLevel = 0;					//현재 웨이브 (LevelDesign 번호)
	private int	nCurrentScore = 0;					//현재 점수
	private int	nCurrentShowTimeScore = 0;			//쇼타임 게이지 점수
	private int	nEarnGold = 0;						//이번 게임 획득 골드
	private int	nEarnExp = 0;						//이번 게임 획득 경험치
	private int	nMonsterDeadCount = 0;				//이번 게임 킬 수
	private int	nTutorialMonsterDeadCount = 0;		//튜토리얼 킬 수

	void Awake()
	{
		GameObject	MainRootObject = GameObject.Find("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot>();
	}

	/// <summary>
	/// Runs after every Awake, so MainRoot's KeyCode is fixed before the masked zeros are stored.
	/// </summary>
	void Start()
	{
		GameObject	RecordObject = GameObject.Find("ClientUserRecordData");
		ClientRecordDataScript = RecordObject.GetComponent<UserRecordDataScript>();

		GameObject	WeaponObject = GameObject.Find("HeroWeaponDataSettings");
		WeaponDataScript = WeaponObject.GetComponent<WeaponItemDataScript>();

		GameObject	ItemObject = GameObject.Find("GameItemDataSettings");
		itemDataScript = ItemObject.GetComponent<GameItemDataScript>();

		GameObject	LevelObject = GameObject.Find("UserLevelDataSettings");
		LevelDataScript = LevelObject.GetComponent<UserLevelDataScript>();

		GameObject	ScoreObject = GameObject.Find("UserInfomationData");
		ScoreTableScript = ScoreObject.GetComponent<UserScoreTableScript>();

		GameObject	ResultObject = GameObject.Find("ResultGUI");
		UIResultScript = ResultObject.GetComponent<UIResult>();

		Release();
	}

	private void Release()
	{
		TotalGold = 0;
		TotalCash = 0;
		TotalStartCoin = 0;
		PurchaseGold = 0;
		PurchaseCash = 0;
		PurchaseStartCoin = 0;
		CollectGold = 0;
		CollectCash = 0;
		ConsumeGold = 0;
		ConsumeCash = 0;
		PlayerLevel = 0;
		PlayerCurrentExp = 0;
		HighScore = 0;
		CurrentLevel = 0;
		CurrentScore = 0;
		CurrentShowTimeScore = 0;
		EarnGold = 0;
		EarnExp = 0;
		MonsterDeadCount = 0;
		TutorialMonsterDeadCount = 0;
	}

	public string userNickName
	{
		get { return UniqueID; }
	}

	/// <summary>
	/// The user's own row of the ranking table. A user with no score this week has no row from the
	/// server, so one is added under UniqueID to the week's list, as SqlTableEditor adds the rows it reads.
	/// </summary>
	public UserInfomationTable ClientUserTable
	{
		get
		{
			if (!ScoreTableScript.DicUserInfomationTableList.ContainsKey(UniqueID))
			{
				UserInfomationTable userTable = new UserInfomationTable();
				userTable.nickname = UniqueID;
				userTable.user_id = UniqueID;
				ScoreTableScript.DicUserInfomationTableList.Add(UniqueID, userTable);
				ScoreTableScript.FriendUserTableList.Add(userTable);
			}
			// The player's own row, made here or read with the week's ranking, is the local user's.
			ScoreTableScript.DicUserInfomationTableList[UniqueID].localUser = true;
			return ScoreTableScript.DicUserInfomationTableList[UniqueID];
		}
	}

	//---------------------------------------------------------------
	// 하트 회복
	//---------------------------------------------------------------
	private string GetTimeString(DateTime Time)
	{
		return Time.ToString("yyyy-MM-dd HH:mm:ss");
	}

	/// <summary>
	/// Adds one heart for every StartCoinRefillSec that has passed since the countdown began, up
	/// to 5; the countdown then goes on from the last heart given, or stops at 5. For example, 3
	/// hearts and a countdown begun 1000 s ago with 480 s a heart give 5 hearts and no countdown.
	/// </summary>
	private void RefillStartCoin()
	{
		if (strLeftHeartTime.Length <= 2 || TotalStartCoin >= nMaxStartCoin)
		{
			return;
		}

		DateTime StartTime = Convert.ToDateTime(strLeftHeartTime);
		double fElapsed = (MainRootScript.CurrentDateTime - StartTime).TotalSeconds;
		while (fElapsed >= StartCoinRefillSec && TotalStartCoin < nMaxStartCoin)
		{
			TotalStartCoin++;
			StartTime = StartTime.AddSeconds(StartCoinRefillSec);
			fElapsed -= StartCoinRefillSec;
		}

		if (TotalStartCoin >= nMaxStartCoin)
		{
			strLeftHeartTime = "0";
		}
		else
		{
			strLeftHeartTime = GetTimeString(StartTime);
		}
	}

	/// <summary>
	/// After the user's row is loaded: a count below 5 always has a countdown running, and the
	/// hearts earned while the game was closed are added.
	/// </summary>
	public void InitLeftHeartTime()
	{
		if (TotalStartCoin < nMaxStartCoin && strLeftHeartTime.Length <= 2)
		{
			strLeftHeartTime = GetTimeString(MainRootScript.CurrentDateTime);
		}
		RefillStartCoin();
	}

	/// <summary>
	/// Seconds until the next heart, 0 when no countdown runs. The lobby labels call this every
	/// frame, so the hearts due are added here.
	/// </summary>
	public float GetHeartLeftTime()
	{
		RefillStartCoin();

		if (strLeftHeartTime.Length <= 2)
		{
			return 0.0f;
		}

		double fElapsed = (MainRootScript.CurrentDateTime - Convert.ToDateTime(strLeftHeartTime)).TotalSeconds;
		return StartCoinRefillSec - (float)fElapsed;
	}

	/// <summary>
	/// Spends the heart a game costs. False when there is none. Dropping below 5 starts the
	/// countdown; below 5 it keeps running from when it began.
	/// </summary>
	public bool SetLeftHeart()
	{
		RefillStartCoin();

		if (TotalStartCoin <= 0)
		{
			return false;
		}

		bool bFull = (TotalStartCoin >= nMaxStartCoin);
		TotalStartCoin--;

		if (TotalStartCoin >= nMaxStartCoin)
		{
			strLeftHeartTime = "0";
		}
		else if (bFull)
		{
			strLeftHeartTime = GetTimeString(MainRootScript.CurrentDateTime);
		}
		return true;
	}

	//---------------------------------------------------------------
	// 선택 무기
	//---------------------------------------------------------------
	public void SetSelectedWeapon(int nCharac, int nWeaponID)
	{
		nSelectedWeaponList[nCharac] = nWeaponID;
	}

	/// <summary>
	/// The weapon ID the hero carries. Until one is chosen, or when the saved ID is no weapon
	/// (0 for a new account), it is the hero's first weapon.
	/// </summary>
	public int GetSelectedWeapon(int nCharac)
	{
		int nWeaponID = nSelectedWeaponList[nCharac];
		if (!WeaponDataScript.DicWeaponDataList.ContainsKey(nWeaponID))
		{
			nWeaponID = WeaponDataScript.CharacWeaponDataList[nCharac].WeaponCollectList[0].WeaponID;
		}
		return nWeaponID;
	}

	//---------------------------------------------------------------
	// 로비 데이터
	//---------------------------------------------------------------
	/// <summary>
	/// The share added to the score for the player's level: LevelScoreBonus a level.
	/// </summary>
	public float GetScoreBonus()
	{
		return PlayerLevel * LevelScoreBonus;
	}

	/// <summary>
	/// The MP points still to be had today from boasting, inviting, overtaking friends and sending
	/// hearts.
	/// </summary>
	public int GetTodayEarnPoint()
	{
		int nPoint = Math.Max(0, TodayBoastMPPoint - DayBoastBoxExp);
		nPoint += Math.Max(0, TodayInvitedMPPoint - DayInvitedBoxExp);
		nPoint += Math.Max(0, TodayMatchupMPPoint - DayMatchupBoxExp);
		nPoint += Math.Max(0, TodaySendHeartMPPoint - DaySendHeartBoxExp);
		return nPoint;
	}

	/// <summary>
	/// The reward for the nDay-th day of attendance (1 to 7); UIAttendance pays days 3, 6 and 7 in
	/// crystals and the others in gold.
	/// </summary>
	public int EarnGoldbyAttendance(int nDay)
	{
		return AttendanceGiftList[nDay - 1];
	}

	public void WeaponUpgradeCount(bool bSuccess)
	{
		ClientRecordDataScript.WeaponUpgradeCount++;
		if (bSuccess)
		{
			ClientRecordDataScript.WeaponUpgradeSuccessCount++;
		}
		else
		{
			ClientRecordDataScript.WeaponUpgradeFailedCount++;
		}
	}

	//---------------------------------------------------------------
	// 게임 결과
	//---------------------------------------------------------------
	/// <summary>
	/// Empties the results before a game; the selected hero plays until a lead game picks another.
	/// </summary>
	public void StartGameRelease()
	{
		CurrentLevel = 0;
		CurrentScore = 0;
		CurrentShowTimeScore = 0;
		EarnGold = 0;
		EarnExp = 0;
		MonsterDeadCount = 0;
		TutorialMonsterDeadCount = 0;
		LeadSelectedCharacter = -1;
		DicEarnMaterialList.Clear();
	}

	/// <summary>
	/// Counts a kill in this game and in the user's records by kind: 0 zombie, 1 mummy, 2 Chinese
	/// zombie, 3 Vayne, 4 dragon; -1 counts only in the totals.
	/// </summary>
	public void MonsterCountDown(int nMonsterType)
	{
		MonsterDeadCount++;
		ClientRecordDataScript.TotalKillCount++;

		switch (nMonsterType)
		{
		case 0:
			ClientRecordDataScript.ZombieKillCount++;
			break;
		case 1:
			ClientRecordDataScript.MirraKillCount++;
			break;
		case 2:
			ClientRecordDataScript.ChinaZombieKillCount++;
			break;
		case 3:
			ClientRecordDataScript.VayneKillCount++;
			break;
		case 4:
			ClientRecordDataScript.DragonKillCount++;
			break;
		}
	}

	public void TutorialMonsterCountDown()
	{
		TutorialMonsterDeadCount++;
	}

	public void AddEarnMaterial(int nMaterialID, int nCount)
	{
		int nEarnCount = 0;
		if (DicEarnMaterialList.ContainsKey(nMaterialID))
		{
			nEarnCount = DicEarnMaterialList[nMaterialID] ^ MainRootScript.KeyCode;
		}
		DicEarnMaterialList[nMaterialID] = (nEarnCount + nCount) ^ MainRootScript.KeyCode;
	}

	/// <summary>
	/// Settles a finished game played by hero nCharac, before UIConnect saves it. The level bonus
	/// is added to the score; the experience is the score over ScorePerExp. Hero 1 earns 1.5 times
	/// the experience and hero 5 1.5 times the gold, and the random box's gold or experience bonus
	/// doubles them, after which the box is used up. Gold and the materials picked up go to the
	/// user; a level reached marks UIResult's level-up and fills the hearts to 5. The kill count
	/// and the wave reached go into the records.
	/// </summary>
	public void SetGameResult(int nCharac)
	{
		CurrentScore += Mathf.RoundToInt(CurrentScore * GetScoreBonus());

		float fGoldRate = 1.0f;
		float fExpRate = 1.0f;
		if (nCharac == 5)
		{
			fGoldRate *= 1.5f;
		}
		if (nCharac == 1)
		{
			fExpRate *= 1.5f;
		}
		if (itemDataScript.RandomBoxType == (int)UIItemSelect.RandomBoxType.GoldIncrease)
		{
			fGoldRate *= 2.0f;
		}
		if (itemDataScript.RandomBoxType == (int)UIItemSelect.RandomBoxType.ExpIncrease)
		{
			fExpRate *= 2.0f;
		}
		itemDataScript.RandomBoxType = 0;

		EarnGold = (int)(EarnGold * fGoldRate);
		EarnExp = (int)((CurrentScore / ScorePerExp) * fExpRate);

		TotalGold += EarnGold;
		CollectGold += EarnGold;

		PlayerCurrentExp += EarnExp;
		bool bLevelUp = false;
		while (PlayerLevel < LevelDataScript.LevelExpList.Length && PlayerCurrentExp >= LevelDataScript.LevelExpList[PlayerLevel].LevelExp)
		{
			PlayerCurrentExp -= LevelDataScript.LevelExpList[PlayerLevel].LevelExp;
			PlayerLevel++;
			bLevelUp = true;
		}
		if (bLevelUp)
		{
			UIResultScript.bLevelUp = true;
			if (TotalStartCoin < nMaxStartCoin)
			{
				TotalStartCoin = nMaxStartCoin;
			}
			strLeftHeartTime = "0";
		}

		foreach (KeyValuePair<int, int> pair in DicEarnMaterialList)
		{
			int nEarnCount = pair.Value ^ MainRootScript.KeyCode;
			if (WeaponDataScript.DicMaterialDataList.ContainsKey(pair.Key))
			{
				WeaponDataScript.DicMaterialDataList[pair.Key].Count += nEarnCount;
				WeaponDataScript.DicMaterialDataList[pair.Key].CollectCount += nEarnCount;
			}
		}

		if (ClientRecordDataScript.MaxKillCount < MonsterDeadCount)
		{
			ClientRecordDataScript.MaxKillCount = MonsterDeadCount;
		}
		if (ClientUserTable.BestScore < CurrentScore)
		{
			ClientUserTable.BestKillCount = MonsterDeadCount;
		}

		// The wave shown in the game is CurrentLevel + 1.
		int nWave = CurrentLevel + 1;
		switch (nCharac)
		{
		case 0:
			ClientRecordDataScript.MaxWave0 = Math.Max(ClientRecordDataScript.MaxWave0, nWave);
			break;
		case 1:
			ClientRecordDataScript.MaxWave1 = Math.Max(ClientRecordDataScript.MaxWave1, nWave);
			break;
		case 2:
			ClientRecordDataScript.MaxWave2 = Math.Max(ClientRecordDataScript.MaxWave2, nWave);
			break;
		case 3:
			ClientRecordDataScript.MaxWave3 = Math.Max(ClientRecordDataScript.MaxWave3, nWave);
			break;
		case 4:
			ClientRecordDataScript.MaxWave4 = Math.Max(ClientRecordDataScript.MaxWave4, nWave);
			break;
		case 5:
			ClientRecordDataScript.MaxWave5 = Math.Max(ClientRecordDataScript.MaxWave5, nWave);
			break;
		}
	}

	public int TotalGold
	{
		get
		{
			int	nRetVal = nTotalGold ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nTotalGold = (value ^ MainRootScript.KeyCode); }
	}
	public int TotalCash
	{
		get
		{
			int	nRetVal = nTotalCash ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nTotalCash = (value ^ MainRootScript.KeyCode); }
	}
	public int TotalStartCoin
	{
		get
		{
			int	nRetVal = nTotalStartCoin ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nTotalStartCoin = (value ^ MainRootScript.KeyCode); }
	}
	public int PurchaseGold
	{
		get
		{
			int	nRetVal = nPurchaseGold ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nPurchaseGold = (value ^ MainRootScript.KeyCode); }
	}
	public int PurchaseCash
	{
		get
		{
			int	nRetVal = nPurchaseCash ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nPurchaseCash = (value ^ MainRootScript.KeyCode); }
	}
	public int PurchaseStartCoin
	{
		get
		{
			int	nRetVal = nPurchaseStartCoin ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nPurchaseStartCoin = (value ^ MainRootScript.KeyCode); }
	}
	public int CollectGold
	{
		get
		{
			int	nRetVal = nCollectGold ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nCollectGold = (value ^ MainRootScript.KeyCode); }
	}
	public int CollectCash
	{
		get
		{
			int	nRetVal = nCollectCash ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nCollectCash = (value ^ MainRootScript.KeyCode); }
	}
	public int ConsumeGold
	{
		get
		{
			int	nRetVal = nConsumeGold ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nConsumeGold = (value ^ MainRootScript.KeyCode); }
	}
	public int ConsumeCash
	{
		get
		{
			int	nRetVal = nConsumeCash ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nConsumeCash = (value ^ MainRootScript.KeyCode); }
	}
	public int PlayerLevel
	{
		get
		{
			int	nRetVal = nPlayerLevel ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nPlayerLevel = (value ^ MainRootScript.KeyCode); }
	}
	public int PlayerCurrentExp
	{
		get
		{
			int	nRetVal = nPlayerCurrentExp ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nPlayerCurrentExp = (value ^ MainRootScript.KeyCode); }
	}
	public int HighScore
	{
		get
		{
			int	nRetVal = nHighScore ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nHighScore = (value ^ MainRootScript.KeyCode); }
	}
	public int CurrentLevel
	{
		get
		{
			int	nRetVal = nCurrentLevel ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nCurrentLevel = (value ^ MainRootScript.KeyCode); }
	}
	public int CurrentScore
	{
		get
		{
			int	nRetVal = nCurrentScore ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nCurrentScore = (value ^ MainRootScript.KeyCode); }
	}
	public int CurrentShowTimeScore
	{
		get
		{
			int	nRetVal = nCurrentShowTimeScore ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nCurrentShowTimeScore = (value ^ MainRootScript.KeyCode); }
	}
	public int EarnGold
	{
		get
		{
			int	nRetVal = nEarnGold ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nEarnGold = (value ^ MainRootScript.KeyCode); }
	}
	public int EarnExp
	{
		get
		{
			int	nRetVal = nEarnExp ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nEarnExp = (value ^ MainRootScript.KeyCode); }
	}
	public int MonsterDeadCount
	{
		get
		{
			int	nRetVal = nMonsterDeadCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nMonsterDeadCount = (value ^ MainRootScript.KeyCode); }
	}
	public int TutorialMonsterDeadCount
	{
		get
		{
			int	nRetVal = nTutorialMonsterDeadCount ^ MainRootScript.KeyCode;
			return nRetVal;
		}
		set{nTutorialMonsterDeadCount = (value ^ MainRootScript.KeyCode); }
	}
}
