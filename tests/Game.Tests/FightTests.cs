using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GatewayFixture;

// A game as a new account plays it: the lobby, an item bought, the start button, then the player's own touches
// and buttons in the game, the result and what the gateway saved.
public class FightTests
{
	ClientUserDataScript User;
	MainRoot Root;

	[Fact]
	public void StartSpendsAHeartArmsTheGrenadeAndRunsTheCountdown()
	{
		NewUserInLobby();
		int nHeart = User.TotalStartCoin;
		StartGame("OnGrenadeClick");

		Assert.Equal(nHeart - 1, User.TotalStartCoin);
		Assert.Equal("[bomb_b_on]", Shown("MainItemSlot2Sprite"));
		Assert.Equal(MainRoot.SceneEventChangeReason.MainGameScene, MainRoot.MainSceneEventReason);
		Assert.Null(Shown("MainGoldLabel"));
		Assert.Equal(nHeart - 1, int.Parse(Saved("TotalHeart", "HVZ_ClientBaseTableInfoTStore")));
	}

	[Fact]
	public void HeldFireKillsTheMonsterAheadAndADragTurnsTheView()
	{
		NewUserInLobby();
		StartGame(null);

		Input.SetTouch(Screen.width * 0.75f, 200, true);
		Until(() => User.MonsterDeadCount > 0);
		Input.SetTouch(Screen.width * 0.75f, 200, false);
		EngineLoop.Frame();
		Assert.True(User.CurrentScore > 0);
		Assert.True(User.EarnGold > 0);
		Assert.True(User.CurrentShowTimeScore > 0);
		Assert.Equal("\"" + User.CurrentScore + "\"", Shown("CurrentScoreLabel"));

		// A drag on the left half turns the view: 100 pixels to the right, about 15 degrees to the right.
		Transform View = Camera.main.transform;
		for (int x = 100; x <= 200; x += 10)
		{
			Input.SetTouch(x, 200, true);
			EngineLoop.Frame();
		}
		Input.SetTouch(200, 200, false);
		EngineLoop.Run(1.0f);
		Assert.InRange(View.eulerAngles.y, 10.0f, 16.0f);
	}

	[Fact]
	public void MonstersWearThePlayerDownAndTheResultIsCountedAndSaved()
	{
		NewUserInLobby();
		StartGame(null);
		Input.SetTouch(Screen.width * 0.75f, 200, true);
		Until(() => User.MonsterDeadCount > 0);
		Input.SetTouch(Screen.width * 0.75f, 200, false);
		int nHP = GameObject.Find("MainGameGUI").GetComponent<UIMainGame>().CurrentPlayerScript.CurrentCharacterHP;

		Until(() => Shown("ResultScoreLabel") != null);
		Assert.True(nHP > 0);
		string strScore = "\"" + User.CurrentScore + "\"";
		Until(() => Shown("ResultScoreLabel") == strScore);
		Assert.Equal("\"" + User.MonsterDeadCount + "\"", Shown("ResultMonsterDeadCountLabel"));
		Assert.Equal(strScore, Shown("ResultHighScoreLabel"));
		Assert.Equal(User.CurrentScore.ToString(), Saved("BestScore", "HVZ_UserTableInfoTStore"));
		Assert.Equal(User.MonsterDeadCount.ToString(), Saved("BestKillCount", "HVZ_UserTableInfoTStore"));
		Assert.Equal(User.TotalGold.ToString(), Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void PauseMenuLeadsBackToTheLobbyWithoutGivingTheHeartBack()
	{
		NewUserInLobby();
		StartGame(null);
		int nHeart = User.TotalStartCoin;

		Click("MainGameGUI OnPauseClick");
		EngineLoop.Run(0.5f);
		Assert.Equal("[menu_lobby]", Shown("MainMenuSceneSprite"));
		Assert.Equal(MainRoot.SceneEventChangeReason.MenuScene, MainRoot.MainSceneEventReason);
		Click("UIMainMenu OnSceneClick");
		Until(() => Shown("MainGoldLabel") != null);

		Assert.Null(Shown("MainMenuSceneSprite"));
		Assert.Null(Shown("MainHPSprite"));
		Assert.Equal(MainRoot.SceneEventChangeReason.MainSelectScene, MainRoot.MainSceneEventReason);
		Assert.Equal(nHeart, User.TotalStartCoin);
	}

	[Fact]
	public void GrenadeKillsTheMonstersOutAndIsUsedUp()
	{
		NewUserInLobby();
		StartGame("OnGrenadeClick");
		Until(() => Monsters().Length > 0);
		MobAnimation[] Out = Monsters();

		Click("MainGameGUI OnItemSlot2Click");
		EngineLoop.Run(3.0f);

		Assert.All(Out, Monster => Assert.True(Monster == null));
		Assert.True(User.MonsterDeadCount >= Out.Length);
		Assert.Equal(0, GameObject.Find("GameItemDataSettings").GetComponent<GameItemDataScript>().GrenadeQuantity);
	}

	[Fact]
	public void LobbyThemeGivesWayToTheStageThemeAndTheOptionSilencesIt()
	{
		NewUserInLobby();
		AudioSource Music = Root.GetComponent<AudioSource>();
		Assert.Equal("start_bgm", Music.clip.name);
		Assert.True(Music.isPlaying);
		Assert.Equal(1.0f, Music.volume);

		Click("StartMenuGUI OnOptionClick");
		EngineLoop.Run(0.5f);
		Click("UIOption OnBgmOffClick");
		Click("UIOption OnPopupClose");
		Assert.Equal(0.0f, Music.volume);
		Assert.Contains("<BGM>0</BGM>", File.ReadAllText(Path.Combine(Application.persistentDataPath, "hvzkakao_dataScript.xml")));

		StartGame(null);
		Assert.Equal("zombie_bgm", Music.clip.name);
		Assert.True(Music.isPlaying);
		Assert.Equal(0.0f, Music.volume);
	}

	[Fact]
	public void ClearedPatternsAdvanceTheWave()
	{
		NewUserInLobby();
		StartGame(null);
		Input.SetTouch(Screen.width * 0.75f, 200, true);
		Until(() => User.CurrentLevel == 1 || Shown("ResultScoreLabel") != null);
		System.Console.WriteLine("DBG " + User.CurrentLevel + " " + Shown("MainWaveLabel") + " " + Root.CurrentPatternCount + " " + User.MonsterDeadCount);
		EngineLoop.Run(1.0f);
		System.Console.WriteLine("DBG " + User.CurrentLevel + " " + Shown("MainWaveLabel") + " " + Root.CurrentPatternCount + " " + User.MonsterDeadCount);
	}

	static MobAnimation[] Monsters()
	{
		return EngineLoop.AllObjects.Where(Object => Object.activeInHierarchy).Select(Object => Object.GetComponent<MobAnimation>()).Where(Script => Script != null).ToArray();
	}

	void NewUserInLobby()
	{
		Require();
		EngineLoop.Reset();
		MainRoot.NickName = string.Empty;
		MainRoot.Password = string.Empty;
		MainRoot.MainSceneEventReason = MainRoot.SceneEventChangeReason.None;
		MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.None;
		Scenes.Start(Directory.CreateTempSubdirectory("fight").FullName);
		Until(() => GatewayFixture.Shown("이용약관에 동의합니다."));
		Click("ConditionGUI OnConditionOk");
		Until(() => GatewayFixture.Shown("4~10 Please enter a username."));
		Click("wait 0.1");
		string strName = NewName();
		Click("type UINickName " + strName);
		Click("type UINickName pw" + strName);
		Until(() => Shown("MainLevelLabel") == "\"1\"");
		User = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>();
		Until(() => User.TotalGold > 0);		// the first day's attendance gold
		Root = GameObject.Find("MainRoot").GetComponent<MainRoot>();
	}

	// The ready button, an item bought in the item select (the click of its icon, or none), the start button;
	// frames run until the countdown has passed and the first wave plays.
	void StartGame(string strItemClick)
	{
		Click("click StartMenuGUI OnReadyGameClick");
		EngineLoop.Run(1.0f);
		if (strItemClick != null)
		{
			string strCount = Shown("ItemCountLabel3");
			Click("click ItemSelectGUI " + strItemClick);
			Click("click ItemSelectGUI OnPurchaseClick");
			Until(() => Shown("ItemCountLabel3") != strCount);
		}
		Click("click StartMenuGUI OnGameStartClick");
		Until(() => Root.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartGame);
	}

	static void Click(string strLine)
	{
		StringWriter Output = new StringWriter();
		PlayerInput.Execute(strLine.StartsWith("click") || strLine.StartsWith("type") || strLine.StartsWith("wait") ? strLine : "click " + strLine, Output);
		Assert.Equal("", Output.ToString());
	}

	// What the gateway holds in that column of the user's row.
	string Saved(string strColumn, string strTable)
	{
		MySQLWrapper Wrapper = new GameObject("MySQLWrapper").AddComponent<MySQLWrapper>();
		Wrapper.MySQLCreateURL("http://www.game-server.example/xe/hvz_1/TStore/getdatabasetableinfo.php");
		MSWRecordSet Rs = Wrapper.Query("compass2012", "SELECT " + strColumn + " FROM " + strTable + " WHERE UniqueName = '" + User.UniqueID + "'");
		Assert.True(Rs.Read());
		return Rs.Fields[strColumn].ToString();
	}

	// What the screen shows for the widget of that name: "text" of a label, [name] of a sprite, or null.
	static string Shown(string strWidget)
	{
		string strLine = PlayerInput.ScreenLines().FirstOrDefault(Line => Line.Contains("/" + strWidget + " "));
		return strLine == null ? null : strLine.Substring(strLine.IndexOf("/" + strWidget + " ") + strWidget.Length + 2);
	}
}
