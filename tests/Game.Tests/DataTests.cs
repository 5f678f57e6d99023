using System;
using UnityEngine;
using Xunit;

// The game's data classes joined as the scene joins them: the heart refill, a weapon's stats at its
// level, a game's kills and pickups, and the sums of its result.
public class DataTests
{
	MainRoot Root;
	ClientUserDataScript User;
	UserRecordDataScript Record;
	WeaponItemDataScript Weapons;
	GameItemDataScript Items;
	UIResult Result;

	public DataTests()
	{
		EngineLoop.Reset();
		EngineLoop.SceneLoader = nIndex => BuildScene();
		Application.LoadLevel(1);
		EngineLoop.Frame();		// the scene loads and wakes at the end of this frame
		EngineLoop.Frame();		// Start
	}

	void BuildScene()
	{
		new GameObject("GameOptionInfomation").AddComponent<GameOptionManager>();
		Root = new GameObject("MainRoot").AddComponent<MainRoot>();
		Root.enabled = false;	// its Start starts the whole game; only its KeyCode and clock are used
		User = new GameObject("ClientUserData").AddComponent<ClientUserDataScript>();
		Record = new GameObject("ClientUserRecordData").AddComponent<UserRecordDataScript>();
		Weapons = new GameObject("HeroWeaponDataSettings").AddComponent<WeaponItemDataScript>();
		Weapons.EditorCharacWeaponDataList = new EditorCharacterWeaponData[] { Hero(101, 102) };
		Weapons.EditorWeaponMaterialDataList = new EditorWeaponMaterialData[] { new EditorWeaponMaterialData { MaterialID = 20100 } };
		Items = new GameObject("GameItemDataSettings").AddComponent<GameItemDataScript>();
		new GameObject("UserLevelDataSettings").AddComponent<UserLevelDataScript>().LevelExpList = new UserLevelExpData[]
		{
			new UserLevelExpData { LevelExp = 0 }, new UserLevelExpData { LevelExp = 100 }, new UserLevelExpData { LevelExp = 200 }
		};
		new GameObject("UserInfomationData").AddComponent<UserScoreTableScript>();
		Result = new GameObject("ResultGUI").AddComponent<UIResult>();
		new GameObject("BWDGUIManager");
		new GameObject("GameDataManager");
	}

	// Damage of weapon 101 is 100, 110, 120 by level, of 102 200, 210, 220; shot range is level + 0.6.
	static EditorCharacterWeaponData Hero(params int[] WeaponIDs)
	{
		return new EditorCharacterWeaponData
		{
			HeroName = "Hunter",
			WeaponCollectList = Array.ConvertAll(WeaponIDs, nID => new EditorCharacterCollectData
			{
				WeaponID = nID,
				ConditionList = new int[0],
				WeaponUpgradeList = Array.ConvertAll(new int[] { 0, 1, 2 }, nLevel => new EditorWeaponUpgradeData
				{
					MaterialList = new EditorMaterialCollectData[0],
					AddDamage = (nID - 100) * 100 + nLevel * 10,
					ShotRange = nLevel + 0.6f,
				}),
			}),
		};
	}

	static string TimeString(DateTime Time)
	{
		return Time.ToString("yyyy-MM-dd HH:mm:ss");
	}

	[Fact]
	public void HeartsComeBackOneAPeriodUpToFive()
	{
		DateTime Now = new DateTime(2014, 3, 1, 12, 0, 0);
		int nPeriod = User.StartCoinRefillSec;
		Root.CurrentDateTime = Now;
		User.TotalStartCoin = 2;	// the user's row as SqlTableEditor loads it
		User.strLeftHeartTime = TimeString(Now.AddSeconds(-1.5 * nPeriod));
		User.InitLeftHeartTime();

		Assert.Equal(3, User.TotalStartCoin);
		Assert.Equal(0.5 * nPeriod, User.GetHeartLeftTime(), 2);

		Root.CurrentDateTime = Now.AddSeconds(3 * nPeriod);
		Assert.Equal(0f, User.GetHeartLeftTime());
		Assert.Equal(5, User.TotalStartCoin);
		Assert.Equal("0", User.strLeftHeartTime);

		// A game started with 5 hearts starts the countdown.
		Assert.True(User.SetLeftHeart());
		Assert.Equal(4, User.TotalStartCoin);
		Assert.Equal(nPeriod, User.GetHeartLeftTime(), 2);
	}

	[Fact]
	public void NoGameStartsWithoutAHeart()
	{
		Root.CurrentDateTime = new DateTime(2014, 3, 1, 12, 0, 0);
		User.TotalStartCoin = 0;
		User.InitLeftHeartTime();

		Assert.False(User.SetLeftHeart());
		Assert.Equal(0, User.TotalStartCoin);
	}

	[Fact]
	public void WeaponStatsAreTheSelectedWeaponsAtItsLevel()
	{
		// Nothing chosen yet: the hero's first weapon, at the base level 1.
		Assert.Equal(110, Weapons.GetWeaponDamage(0));

		User.SetSelectedWeapon(0, 102);
		Weapons.CharacWeaponDataList[0].WeaponCollectList[1].WeaponUpgradeLevel = 2;	// as SqlTableEditor loads it

		Assert.Equal(220, Weapons.GetWeaponDamage(0));
		Assert.Equal(3, Weapons.GetWeaponShotRange(0));
	}

	[Fact]
	public void KillsAndPickupsAreCountedAndGoToTheUser()
	{
		User.StartGameRelease();
		User.MonsterCountDown(0);
		User.MonsterCountDown(0);
		User.MonsterCountDown(3);
		User.MonsterCountDown(-1);
		User.AddEarnMaterial(20100, 1);
		User.AddEarnMaterial(20100, 1);

		Assert.Equal(4, User.MonsterDeadCount);
		Assert.Equal(2, User.DicEarnMaterialList[20100] ^ Root.KeyCode);	// as UIResult reads it
		Assert.Equal(2, Record.ZombieKillCount);
		Assert.Equal(1, Record.VayneKillCount);
		Assert.Equal(4, Record.TotalKillCount);

		User.CurrentLevel = 2;
		User.SetGameResult(0);

		Assert.Equal(2, Weapons.GetMaterialCount(20100));
		Assert.Equal(2, Weapons.GetCollectMaterialCount(20100));
		Assert.Equal(4, Record.MaxKillCount);
		Assert.Equal(3, Record.MaxWave0);
	}

	[Fact]
	public void AGamesResultAddsItsBonusesAndLevelsUp()
	{
		User.StartGameRelease();
		User.LevelScoreBonus = 0.01f;
		User.ScorePerExp = 100;
		User.PlayerLevel = 1;
		User.PlayerCurrentExp = 95;
		User.TotalGold = 1000;
		User.TotalStartCoin = 1;
		User.CurrentScore = 1000;
		User.EarnGold = 100;
		Items.RandomBoxType = (int)UIItemSelect.RandomBoxType.GoldIncrease;

		User.SetGameResult(5);	// hero 5 earns 1.5 times the gold

		Assert.Equal(1010, User.CurrentScore);		// 1% for level 1
		Assert.Equal(300, User.EarnGold);			// 100 x 1.5 x 2 for the box
		Assert.Equal(1300, User.TotalGold);
		Assert.Equal(10, User.EarnExp);
		Assert.Equal(2, User.PlayerLevel);			// 95 + 10 passes level 1's 100
		Assert.Equal(5, User.PlayerCurrentExp);
		Assert.True(Result.bLevelUp);
		Assert.Equal(5, User.TotalStartCoin);		// a new level fills the hearts
		Assert.Equal(0, Items.RandomBoxType);		// the box lasts one game
	}
}
