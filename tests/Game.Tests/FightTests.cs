using System.IO;
using System.Linq;
using MySqlConnector;
using UnityEngine;
using Xunit;
using static GatewayFixture;

// A game as a new account plays it: the lobby, an item bought, the start button, then the player's own touches
// and buttons in the game, the result and what the gateway saved.
public class FightTests
{
	internal ClientUserDataScript User;
	internal MainRoot Root;

	[Fact]
	public void StartSpendsAHeartArmsTheGrenadeAndRunsTheCountdown()
	{
		NewUserInLobby();
		int nHeart = User.TotalStartCoin;
		StartGame(true);

		Assert.Equal(nHeart - 1, User.TotalStartCoin);
		Assert.Equal("[bomb_b_on]", Shown("MainItemSlot2Sprite"));
		Assert.Equal(MainRoot.SceneEventChangeReason.MainGameScene, MainRoot.MainSceneEventReason);
		Assert.Null(Shown("MainGoldLabel"));
		Assert.Equal(nHeart - 1, Saved("TotalHeart", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void HeldFireKillsTheMonsterAheadAndADragTurnsTheView()
	{
		NewUserInLobby();
		StartGame(false);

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
		StartGame(false);
		Input.SetTouch(Screen.width * 0.75f, 200, true);
		Until(() => User.MonsterDeadCount > 0);
		Input.SetTouch(Screen.width * 0.75f, 200, false);

		Until(() => Shown("ResultScoreLabel") != null);
		string strScore = "\"" + User.CurrentScore + "\"";
		Until(() => Shown("ResultScoreLabel") == strScore);
		Assert.Equal("\"" + User.MonsterDeadCount + "\"", Shown("ResultMonsterDeadCountLabel"));
		Assert.Equal(strScore, Shown("ResultHighScoreLabel"));
		Assert.Equal(User.CurrentScore, Saved("BestScore", "HVZ_UserTableInfoTStore"));
		Assert.Equal(User.MonsterDeadCount, Saved("BestKillCount", "HVZ_UserTableInfoTStore"));
		Assert.Equal(User.TotalGold, Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void PauseMenuLeadsBackToTheLobbyWithoutGivingTheHeartBack()
	{
		NewUserInLobby();
		StartGame(false);
		int nHeart = User.TotalStartCoin;

		Do("click MainGameGUI OnPauseClick");
		EngineLoop.Run(0.5f);
		Assert.Equal("[menu_lobby]", Shown("MainMenuSceneSprite"));
		Assert.Equal(MainRoot.SceneEventChangeReason.MenuScene, MainRoot.MainSceneEventReason);
		Do("click UIMainMenu OnSceneClick");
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
		StartGame(true);
		Until(() => Monsters().Length > 0);
		MobAnimation[] Out = Monsters();

		Do("click MainGameGUI OnItemSlot2Click");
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

		Do("click StartMenuGUI OnOptionClick");
		EngineLoop.Run(0.5f);
		Do("click UIOption OnBgmOffClick");
		Do("click UIOption OnPopupClose");
		Assert.Equal(0.0f, Music.volume);
		Assert.Contains("<BGM>0</BGM>", File.ReadAllText(Path.Combine(Application.persistentDataPath, "hvzkakao_dataScript.xml")));

		StartGame(false);
		Assert.Equal("zombie_bgm", Music.clip.name);
		Assert.True(Music.isPlaying);
		Assert.Equal(0.0f, Music.volume);
	}

	[Fact]
	public void ClearedPatternsAdvanceTheWave()
	{
		NewUserInLobby();
		StartGame(false);
		int nPatterns = Root.LevelDesign[0].MaxPatternCount;

		Fight(() => User.CurrentLevel == 1);

		Assert.Equal(0, Root.CurrentPatternCount);
		Assert.True(User.MonsterDeadCount >= nPatterns);
		EngineLoop.Run(1.0f);
		Assert.Equal("\"2\"", Shown("MainWaveLabel"));
	}

	[Fact]
	public void TutorialFromTheOptionsTeachesTheKillsTheTownspersonTheBombAndTheFireballThenSavesTheReward()
	{
		NewUserInLobby();
		Do("click StartMenuGUI OnOptionClick");
		EngineLoop.Run(0.5f);
		Do("click UIOption OnTutorialClick");
		EngineLoop.Run(0.5f);
		Do("click UIMessagePopup OnMessageYesClick");
		EngineLoop.Run(0.5f);
		Assert.Equal(MainRoot.SceneEventChangeReason.TutorialScene, MainRoot.MainSceneEventReason);
		UITutorial Tutorial = GameObject.Find("TutorialGUI").GetComponent<UITutorial>();

		Transform View = Camera.main.transform;
		float fDragX = 0;
		// Taps close each panel; a monster or the bomb is turned to with a drag and tapped at its place on the screen.
		// The fire zombie is left alone: the step passes when its fireball has flown without hitting.
		for (int i = 0; i < 30 * 300 && Tutorial.enTutorialEvent < UITutorial.TutorialEvent.TutorialSuccess; i++)
		{
			BoxCollider Target = Tutorial.enTutorialEvent == UITutorial.TutorialEvent.TutorialFireball ? null : Nearest(View);
			Vector3 Way = Target == null ? Vector3.zero : Target.transform.position - View.position;
			float fTurn = Target == null ? 0 : Turn(View, Way);
			if (System.Math.Abs(fTurn) > 20 || (fDragX > 0 && System.Math.Abs(fTurn) > 4))
			{
				fDragX = fDragX > 0 ? fDragX + System.Math.Sign(fTurn) * 10 : 180;
				fDragX = fDragX > 20 && fDragX < 340 ? fDragX : 0;
				Input.SetTouch(fDragX, 200, fDragX > 0);
			}
			else if (i % 2 == 1 || fDragX > 0)
			{
				fDragX = 0;
				Input.SetTouch(0, 0, false);
			}
			else if (Target != null)
			{
				// The screen point of the monster, from the view's yaw.
				double fYaw = View.eulerAngles.y * System.Math.PI / 180;
				float fX = (float)(System.Math.Cos(fYaw) * Way.x - System.Math.Sin(fYaw) * Way.z);
				float fZ = (float)(System.Math.Sin(fYaw) * Way.x + System.Math.Cos(fYaw) * Way.z);
				float fTan = (float)System.Math.Tan(Camera.main.fieldOfView * System.Math.PI / 360);
				Input.SetTouch((fX / fZ / (fTan * Screen.width / Screen.height) + 1) * 0.5f * Screen.width, (Way.y / fZ / fTan + 1) * 0.5f * Screen.height, true);
			}
			else
			{
				Input.SetTouch(Screen.width * 0.75f, 200, true);
			}
			EngineLoop.Frame();
		}
		Assert.Equal(UITutorial.TutorialEvent.TutorialSuccess, Tutorial.enTutorialEvent);
		Assert.Single(EngineLoop.AllObjects.Where(Object => Object.activeInHierarchy && Object.GetComponent<PlayerAnimation>() != null));
		Assert.Equal(GameObject.Find("GameDataManager").GetComponent<GameDataManager>().TutorialManyMonsterKillCount, User.TutorialMonsterDeadCount);
		Until(() => Saved("TutorialReward", "HVZ_ClientBaseTableInfoTStore") == 1);
	}

	// Plays as a player would until the condition holds: turns the view to the nearest monster (not a
	// townsperson) with a drag on the left half, then holds fire on the right half while it stays ahead.
	internal static void Fight(System.Func<bool> Done)
	{
		Transform View = Camera.main.transform;
		float fDragX = 0;
		bool bTurning = false;
		for (int i = 0; i < 30 * 300 && !Done(); i++)
		{
			Assert.Equal(MainRoot.SceneEventChangeReason.MainGameScene, MainRoot.MainSceneEventReason);
			BoxCollider Target = Nearest(View);
			float fTurn = Target == null ? 0 : Turn(View, Target.transform.position - View.position);
			if (System.Math.Abs(fTurn) > 4)
			{
				fDragX = bTurning ? fDragX + System.Math.Sign(fTurn) * 10 : 180;
				bTurning = fDragX > 20 && fDragX < 340;
				Input.SetTouch(fDragX, 200, bTurning);
			}
			else
			{
				bTurning = false;
				Input.SetTouch(Screen.width * 0.75f, 200, Target != null);
			}
			EngineLoop.Frame();
		}
		Input.SetTouch(0, 0, false);
		EngineLoop.Frame();
	}

	// The nearest monster that can be shot (not a townsperson), and the turn from the view to a way, in degrees.
	static BoxCollider Nearest(Transform View)
	{
		return EngineLoop.AllObjects.Where(Object => Object.activeInHierarchy && Object.tag.StartsWith("Mob") && Object.tag != "MobMan" && Object.tag != "MobWoman")
			.Select(Object => Object.GetComponent<BoxCollider>()).Where(Box => Box != null && Box.enabled)
			.OrderBy(Box => (Box.transform.position - View.position).magnitude).FirstOrDefault();
	}

	static float Turn(Transform View, Vector3 Way)
	{
		return ((float)(System.Math.Atan2(Way.x, Way.z) * 180 / System.Math.PI) - View.eulerAngles.y + 540) % 360 - 180;
	}

	static MobAnimation[] Monsters()
	{
		return EngineLoop.AllObjects.Where(Object => Object.activeInHierarchy).Select(Object => Object.GetComponent<MobAnimation>()).Where(Script => Script != null).ToArray();
	}

	internal void NewUserInLobby()
	{
		Require();
		EngineLoop.Reset();
		MainRoot.NickName = string.Empty;
		MainRoot.Password = string.Empty;
		MainRoot.MainSceneEventReason = MainRoot.SceneEventChangeReason.None;
		MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.None;
		Scenes.Start(Directory.CreateTempSubdirectory("fight").FullName);
		Until(() => GatewayFixture.Shown("이용약관에 동의합니다."));
		Do("click ConditionGUI OnConditionOk");
		Until(() => GatewayFixture.Shown("4~10 Please enter a username."));
		Do("wait 0.1");
		string strName = NewName();
		Do("type UINickName " + strName);
		Do("type UINickName pw" + strName);
		Until(() => Shown("MainLevelLabel") == "\"1\"");
		User = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>();
		Until(() => User.TotalGold > 0);		// the first day's attendance gold
		Root = GameObject.Find("MainRoot").GetComponent<MainRoot>();
	}

	// The ready button, a grenade bought in the item select (or none), the start button; frames run until
	// the countdown has passed and the first wave plays.
	internal void StartGame(bool bGrenade)
	{
		Do("click StartMenuGUI OnReadyGameClick");
		EngineLoop.Run(1.0f);
		if (bGrenade)
		{
			string strCount = Shown("ItemCountLabel3");
			Do("click ItemSelectGUI OnGrenadeClick");
			Do("click ItemSelectGUI OnPurchaseClick");
			Until(() => Shown("ItemCountLabel3") != strCount);
		}
		Do("click StartMenuGUI OnGameStartClick");
		Until(() => Root.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartGame);
	}

	// An input line as the player reads it; it must print nothing (a failed command prints "?...").
	static void Do(string strLine)
	{
		StringWriter Output = new StringWriter();
		PlayerInput.Execute(strLine, Output);
		Assert.Equal("", Output.ToString());
	}

	// What the database holds in that column of this user's row.
	int Saved(string strColumn, string strTable)
	{
		using (MySqlConnection Connection = new MySqlConnection("Server=" + System.Environment.GetEnvironmentVariable("GAME_DB_SOCKET") + ";Protocol=Unix;User ID=root;Database=compass2012"))
		{
			Connection.Open();
			MySqlCommand Command = new MySqlCommand("SELECT `" + strColumn + "` FROM `" + strTable + "` WHERE UniqueName = @name", Connection);
			Command.Parameters.AddWithValue("@name", User.UniqueID);
			return System.Convert.ToInt32(Command.ExecuteScalar());
		}
	}

	// What the screen shows for the widget of that name: "text" of a label, [name] of a sprite, or null.
	static string Shown(string strWidget)
	{
		string strLine = PlayerInput.ScreenLines().FirstOrDefault(Line => Line.Contains("/" + strWidget + " "));
		return strLine == null ? null : strLine.Substring(strLine.IndexOf("/" + strWidget + " ") + strWidget.Length + 2);
	}
}
