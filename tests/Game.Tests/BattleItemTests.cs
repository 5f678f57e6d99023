using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GatewayFixture;

// Items taken into a game, the pause menu's restart and the result's level-up and ranking, for a new
// account. What a test needs (items, experience) is put in the gateway's rows before a login.
public class BattleItemTests : IDisposable
{
	ClientUserDataScript User;
	MainRoot Root;
	string Settings = Directory.CreateTempSubdirectory("items").FullName;
	string strRival = NewName();

	public BattleItemTests()
	{
		Require();
		Launch(Settings);
		string strName = NewName();
		NewAccount(strName, "pw" + strName);
		InLobby();
	}

	public void Dispose()
	{
		Sql("DELETE FROM HVZ_UserTableInfoTStore WHERE UniqueName = @a", strRival);
		MainRoot.NickName = string.Empty;
		MainRoot.Password = string.Empty;
		EngineLoop.Reset();
	}

	[Fact]
	public void StartRushThrowsAGrenadeIntoTheRushThenTheShieldTakesTheFirstHit()
	{
		Items("ItemQuantity0 = 1, ItemQuantity2 = 1");
		StartGame();
		Assert.Equal(0, Saved("ItemQuantity0", "HVZ_ClientItemTableInfoTStore"));
		Assert.Equal(0, Saved("ItemQuantity2", "HVZ_ClientItemTableInfoTStore"));
		GameDataManager Data = GameObject.Find("GameDataManager").GetComponent<GameDataManager>();
		Until(() => Data.StartRushEnabled == 0 && Data.ShieldEnabled == 0);

		Assert.True(User.MonsterDeadCount > 0);
		Assert.Equal(User.CurrentScore.ToString("N0"), GameObject.Find("CurrentScoreLabel").GetComponent<UILabel>().text);
		int nHP = Hero().CurrentCharacterHP;
		Hero().UpdateHitDamage(10);
		Assert.Equal(nHP, Hero().CurrentCharacterHP);
		Hero().UpdateHitDamage(10);
		Assert.Equal(nHP - 10, Hero().CurrentCharacterHP);
	}

	[Fact]
	public void HealthItemFillsTheHeroUpOnce()
	{
		Items("ItemQuantity4 = 1");
		StartGame();
		int nHP = Hero().CurrentCharacterHP;
		Hero().UpdateHitDamage(20);
		// A mummy's poison takes 1 HP a second for 3 seconds, though a frame's share is less than 1.
		Hero().UpdateHealthDecrease(3.0f, 1.0f);
		EngineLoop.Run(3.5f);
		Assert.InRange(Hero().CurrentCharacterHP, nHP - 23, nHP - 22);
		Assert.True(GameObject.Find("MainItemSlot1Sprite").GetComponent<UISprite>().enabled);

		Click("MainGameGUI OnItemSlot1Click");

		Assert.Equal(nHP, Hero().CurrentCharacterHP);
		Assert.False(GameObject.Find("MainItemSlot1Sprite").GetComponent<UISprite>().enabled);
		Assert.Equal(0, GameObject.Find("GameItemDataSettings").GetComponent<GameItemDataScript>().HealthQuantity);
	}

	[Fact]
	public void LeadGameLetsAnotherHeroGoOnAfterADeath()
	{
		// The hero who falls has more health than the one who comes on.
		Sql("UPDATE HVZ_ClientCharacTableInfoTStore SET HunterHealthLevel = 3 WHERE UniqueName = @a", User.UniqueID);
		Items("ItemQuantity1 = 1, ItemQuantity4 = 1");
		StartGame();
		Hero().UpdateHitDamage(9999);
		// The page is set (its hero list hidden) from the frame after it opens.
		Until(() => GameObject.Find("LeadGameButtonObject") != null && GameObject.Find("LeadGameSelectObject") == null);

		Click("UILeadGame OnLeadGameClick");
		Assert.Equal(0, GameObject.Find("GameItemDataSettings").GetComponent<GameItemDataScript>().LeadGameQuantity);
		Click("UILeadGame OnHeroClick1");

		Assert.Null(GameObject.Find("LeadGameSelectObject"));
		Assert.Equal(1, User.LeadSelectedCharacter);
		Assert.True(Hero().CurrentCharacterHP > 0);
		Until(() => Root.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartGame);
		// A heal fills the hero who came on, not the one who fell.
		Hero().UpdateHitDamage(20);
		Click("MainGameGUI OnItemSlot1Click");
		Assert.Equal(Hero().DefaultCharacterHP, Hero().CurrentCharacterHP);
		Hero().UpdateHitDamage(9999);
		Until(() => GameObject.Find("ResultScoreLabel") != null);
		Until(() => Saved("ItemQuantity1", "HVZ_ClientItemTableInfoTStore") == 0);
	}

	[Fact]
	public void RandomBoxReviveBringsTheHeroBackAtHalfHealthOnce()
	{
		Items("ItemQuantity5 = " + (int)UIItemSelect.RandomBoxType.Revive);
		StartGame();
		int nHP = Hero().CurrentCharacterHP;

		Hero().UpdateHitDamage(9999);
		EngineLoop.Frame();
		Assert.Equal(nHP / 2, Hero().CurrentCharacterHP);
		Hero().UpdateHitDamage(9999);
		Until(() => GameObject.Find("ResultScoreLabel") != null);
	}

	[Fact]
	public void PauseMenuRestartOpensTheItemSelectAndTheNextGameTakesAHeart()
	{
		StartGame();
		int nHeart = User.TotalStartCoin;
		Click("MainGameGUI OnPauseClick");
		Click("UIMainMenu OnRestartClick");
		Click("wait 0.7");
		Assert.Equal(MainRoot.SceneEventChangeReason.MainSelectScene, MainRoot.MainSceneEventReason);
		Assert.Equal(nHeart, User.TotalStartCoin);

		Click("StartMenuGUI OnGameStartClick");
		Until(() => Root.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartGame);
		Assert.Equal(nHeart - 1, User.TotalStartCoin);
		Assert.Equal(nHeart - 1, Saved("TotalHeart", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void ResultLevelsUpPassesAFriendAndSavesTheLevelAndTheWeeksScore()
	{
		// The player has no score this week yet; a friend has 2.
		int nWeek = (DateTime.Now - new DateTime(2013, 9, 26)).Days / 7;
		Sql("INSERT INTO HVZ_UserTableInfoTStore (UserID, UniqueName, LastSelectedWeapon, TotalScore, CurrentWeeks, BestScore, BestKillCount) VALUES (FLOOR(1000000 + RAND() * 1000000000), @a, 101, 2, @b, 2, 1)", strRival, nWeek);
		Sql("UPDATE HVZ_ClientBaseTableInfoTStore SET PlayerCurrentExp = 99 WHERE UniqueName = @a", User.UniqueID);
		Items("ItemQuantity0 = 1");
		StartGame();
		GameDataManager Data = GameObject.Find("GameDataManager").GetComponent<GameDataManager>();
		Until(() => Data.StartRushEnabled == 0);
		Hero().UpdateHitDamage(9999);
		Until(() => GameObject.Find("ResultScoreLabel") != null);

		Click("ResultGUI OnMainSceneClick");
		Assert.Equal("Lv. 2", GameObject.Find("UserLevelLabel").GetComponent<UILabel>().text);
		Click("UILevelUp OnPopupClose");
		Assert.NotNull(GameObject.Find("UIRankChange(Clone)"));
		Until(() => Saved("PlayerLevel", "HVZ_ClientBaseTableInfoTStore") == 2);
		Assert.Equal(User.CurrentScore, Saved("TotalScore", "HVZ_UserTableInfoTStore"));
	}

	// Items held by the gateway, given before a fresh login to the lobby.
	void Items(string strItems)
	{
		Sql("UPDATE HVZ_ClientItemTableInfoTStore SET " + strItems + " WHERE UniqueName = @a", User.UniqueID);
		Launch(Settings);
		InLobby();
	}

	PlayerAnimation Hero()
	{
		return GameObject.Find("MainGameGUI").GetComponent<UIMainGame>().CurrentPlayerScript;
	}

	// The lobby once the day's attendance gold is held, with the attendance popup closed if it shows.
	void InLobby()
	{
		Until(() => GameObject.Find("ClientUserData") != null);
		User = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>();
		Until(() => User.TotalGold > 0 && GameObject.Find("MainGoldLabel") != null);
		if (GameObject.Find("UIAttendance(Clone)") != null)
		{
			Click("UIAttendance OnPopupClose");
		}
		Root = GameObject.Find("MainRoot").GetComponent<MainRoot>();
	}

	// The ready button, then the start button; frames run until the countdown has passed and the first wave plays.
	void StartGame()
	{
		Click("StartMenuGUI OnReadyGameClick");
		Click("wait 0.7");
		Click("StartMenuGUI OnGameStartClick");
		Until(() => Root.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartGame);
	}
}
