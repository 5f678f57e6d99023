using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// A guest game started as the start does it (terms, guest login, countdown), then a bomb on door 2
// and the friends' scores to beat, watched on the screen.
public class BattleTests
{
	[Fact]
	public void BombCountsDownOnItsDoorAndBlowsUpOnThePlayer()
	{
		StartGuestGame(null);
		DynamiteAction Bomb = PlaceBomb();
		UIMainGame MainGame = GameObject.Find("MainGameGUI").GetComponent<UIMainGame>();
		int nHP = MainGame.CurrentPlayerScript.CurrentCharacterHP;
		int nBombDamage = Bomb.BombDamage;
		float fBombSec = Bomb.BombDealyTime;

		EngineLoop.Run(1.0f);
		Assert.InRange(MainGame.HouseDynamiteLeftSec[1], fBombSec - 1.1f, fBombSec - 0.9f);
		Assert.StartsWith("[door_bomb", Shown("DoorBombSprite2"));
		Assert.NotNull(Shown("DoorBombGaugeSprite2"));
		Assert.Null(Shown("DoorLabel2"));

		EngineLoop.Run(fBombSec);
		Assert.True(Bomb == null);
		Assert.Equal(nHP - nBombDamage, MainGame.CurrentPlayerScript.CurrentCharacterHP);
		AssertDoorClear();
	}

	[Fact]
	public void ShotsDefuseABombBeforeItBlows()
	{
		StartGuestGame(null);
		DynamiteAction Bomb = PlaceBomb();
		UIMainGame MainGame = GameObject.Find("MainGameGUI").GetComponent<UIMainGame>();
		MobManager Monster = GameObject.Find("Monster").GetComponent<MobManager>();
		ClientUserDataScript User = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>();
		int nHP = MainGame.CurrentPlayerScript.CurrentCharacterHP;
		int nScore = User.CurrentScore;
		int nRewardScore = Bomb.RewardScore;
		float fBombSec = Bomb.BombDealyTime;

		Monster.HitMob(Bomb.transform, Bomb.MonsterHP - 1, false, false, false);
		EngineLoop.Run(1.0f);
		Assert.True(Bomb != null);
		Monster.HitMob(Bomb.transform, 1, false, false, false);
		EngineLoop.Run(1.0f);

		Assert.True(Bomb == null);
		Assert.Equal(nScore + nRewardScore, User.CurrentScore);
		AssertDoorClear();
		EngineLoop.Run(fBombSec);
		Assert.Equal(nHP, MainGame.CurrentPlayerScript.CurrentCharacterHP);
	}

	[Fact]
	public void TargetMovesToTheNextFriendOnceTheScorePassesTheirs()
	{
		StartGuestGame(Scores =>
		{
			Scores.FriendUserTableList.Add(new UserInfomationTable { nickname = "first", WeekHighScore = 5000, CurrentFriendRankOrder = 1 });
			Scores.FriendUserTableList.Add(new UserInfomationTable { nickname = "second", WeekHighScore = 1000, CurrentFriendRankOrder = 2 });
		});
		ClientUserDataScript User = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>();
		Assert.Equal("\"second\"", Shown("MainTargetNameLabel"));

		// A tie does not pass.
		User.CurrentScore = 1000;
		EngineLoop.Run(0.1f);
		Assert.Equal("\"second\"", Shown("MainTargetNameLabel"));
		User.CurrentScore = 1001;
		EngineLoop.Run(0.1f);
		Assert.Equal("\"first\"", Shown("MainTargetNameLabel"));
		Assert.Equal("\"5000\"", Shown("MainTargetScoreLabel"));
		Assert.Equal("[1rank]", Shown("MainTargetSprite"));

		User.CurrentScore = 5001;
		EngineLoop.Run(0.1f);
		Assert.Null(Shown("MainTargetNameLabel"));
	}

	// A first launch: the terms are accepted and the login page's guest login pressed; frames run until
	// the first wave plays. Friends fills the friends' scores the lobby would have loaded.
	static void StartGuestGame(Action<UserScoreTableScript> Friends)
	{
		GatewayFixture.Launch(Directory.CreateTempSubdirectory("battle").FullName);
		StringWriter Output = new StringWriter();
		GatewayFixture.Until(() => GatewayFixture.Shown("이용약관에 동의합니다."));
		PlayerInput.Execute("click ConditionGUI OnConditionOk", Output);
		if (Friends != null)
		{
			Friends(GameObject.Find("UserInfomationData").GetComponent<UserScoreTableScript>());
		}
		GatewayFixture.Until(() => GatewayFixture.Shown("4~10 Please enter a username."));
		PlayerInput.Execute("click StartLoadingGUI OnGuestLogin", Output);
		MainRoot Root = GameObject.Find("MainRoot").GetComponent<MainRoot>();
		GatewayFixture.Until(() => Root.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartGame);
		Assert.Equal("", Output.ToString());
	}

	// The waves are held (the stopwatch's own switch) and a bomb is queued on house 2 as a pattern
	// queues one; the door opens, shuts and leaves it.
	static DynamiteAction PlaceBomb()
	{
		ProbHouseMain Houses = GameObject.Find("HouseAnimation").GetComponent<ProbHouseMain>();
		Houses.fStopTimer = 1000.0f;
		Houses.OpenHouseDataList.Clear();
		OpenHouseData BombData = new OpenHouseData();
		BombData.OpenHouseNumber = 2;
		BombData.MonsterNumber = (int)DefineDs.MobType.Boom;
		BombData.MonsterPrefabName = "DynamitePrefab";
		BombData.CreateMonsterID = 1000;
		BombData.OpenDealySec = 0.5f;
		BombData.OpenHoldingSec = 0.5f;
		Houses.OpenHouseDataList.Add(BombData);

		DynamiteAction Bomb = null;
		GatewayFixture.Until(() => (Bomb = EngineLoop.AllObjects.Where(Object => Object.activeInHierarchy)
			.Select(Object => Object.GetComponent<DynamiteAction>()).FirstOrDefault(Script => Script != null)) != null);
		EngineLoop.Frame();
		return Bomb;
	}

	// The bomb is gone from door 2: its number is back, the bomb and gauge are off, the house is free.
	static void AssertDoorClear()
	{
		Assert.Equal("\"2\"", Shown("DoorLabel2"));
		Assert.Null(Shown("DoorBombSprite2"));
		Assert.Null(Shown("DoorBombGaugeSprite2"));
		Assert.False(GameObject.Find("HouseAnimation").GetComponent<ProbHouseMain>().HasMonster(2));
	}

	// What the screen shows for the widget of that name: "text" of a label, [name] of a sprite, or null.
	static string Shown(string strWidget)
	{
		string strLine = PlayerInput.ScreenLines().FirstOrDefault(Line => Line.Contains("/" + strWidget + " "));
		return strLine == null ? null : strLine.Substring(strLine.IndexOf("/" + strWidget + " ") + strWidget.Length + 2);
	}
}
