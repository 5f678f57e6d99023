/*
 * Builds the player's scenes on a per-test settings folder and runs frames until MainRoot exists.
 * It then drives pages through PlayerInput clicks and direct MainRoot and GameGUIManager calls.
 * Most tests start from Lobby, which reaches the lobby without the gateway by calling
 * OnActiveSceneEventChanged itself. The attendance tests instead make a real account through
 * GatewayFixture on the same folder, so a later Launch reads the saved state again. Dispose clears
 * MainRoot's static name and password and deletes the folder.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// GameGUIManager on the player's scene: the pages that open and close at each scene change and
// popup the jobs go through. A page counts as shown while one of its widgets can be found by name.
public class GuiTests : IDisposable
{
	/// <summary>
	/// A unique folder per test, removed with everything in it in Dispose.
	/// </summary>
	string strFolder = Path.Combine(Path.GetTempPath(), "gui-" + Guid.NewGuid().ToString("N"));
	MainRoot Root;
	GameGUIManager GUI;

	public GuiTests()
	{
		EngineLoop.Reset();
		MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.None;
		Directory.CreateDirectory(strFolder);
		Scenes.Start(strFolder);
		// Up to 900 frames are run while MainRoot is missing; if it never appears, the Find below
		// throws and the test fails in setup.
		for (int i = 0; i < 900 && GameObject.Find("MainRoot") == null; i++)
		{
			EngineLoop.Frame();
		}
		// One more frame runs after MainRoot shows up, before its components are read.
		EngineLoop.Frame();
		Root = GameObject.Find("MainRoot").GetComponent<MainRoot>();
		GUI = GameObject.Find("BWDGUIManager").GetComponent<GameGUIManager>();
	}

	public void Dispose()
	{
		MainRoot.NickName = string.Empty;
		MainRoot.Password = string.Empty;
		Directory.Delete(strFolder, true);
	}

	static void Click(string strObject, string strFunction)
	{
		// Unlike GatewayFixture.Click, this discards the output, checks nothing and adds no wait,
		// so the tests run frames themselves afterwards.
		PlayerInput.Execute("click " + strObject + " " + strFunction, TextWriter.Null);
	}

	static bool Shown(string strObject)
	{
		return GameObject.Find(strObject) != null;
	}

	static string Text(string strObject)
	{
		UILabel Label = GameObject.Find(strObject).GetComponent<UILabel>();
		// A disabled label reads as null, so a label that exists but is hidden can be told apart
		// from one showing text. A missing object throws instead.
		return Label.enabled ? Label.text : null;
	}

	/// <summary>The terms are accepted; bFirst: the lobby opens as after the loading, else as after a game.</summary>
	void Lobby(bool bFirst)
	{
		// The terms are accepted first; MainSelectScene is then entered directly, with no login
		// answer involved.
		Click("ConditionGUI", "OnConditionOk");
		if (!bFirst)
		{
			MainRoot.MainSceneEventReason = MainRoot.SceneEventChangeReason.SuccessScene;
		}
		Root.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.MainSelectScene);
		EngineLoop.Run(0.5f);
	}

	[Fact]
	public void TermsComeFirstThenTheLoginPage()
	{
		Assert.True(Shown("ConditionButtonSprite"));
		// Before the terms are accepted, the loading label exists but is disabled.
		Assert.Null(Text("LoadingLabel"));

		Click("ConditionGUI", "OnConditionOk");

		Assert.False(Shown("ConditionButtonSprite"));
		Assert.Equal("로그인 하는 중 입니다.", Text("LoadingLabel"));
		Assert.Equal(MainRoot.SceneEventChangeReason.ConnectDatabaseScene, MainRoot.MainSceneEventReason);
	}

	/// <summary>A new account on the gateway: its first lobby stamps day 1 and pays its 1000 gold.</summary>
	ClientUserDataScript NewUserPaidDayOne()
	{
		// Needs the gateway and uses this test's folder, so a second Launch starts from the same
		// settings.
		GatewayFixture.Require();
		GatewayFixture.Launch(strFolder);
		GatewayFixture.NewAccount(GatewayFixture.NewName(), "pass");
		GatewayFixture.Until(() => Shown("AttendancePopupObject"));
		ClientUserDataScript User = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>();
		GatewayFixture.Until(() => User.TotalGold == 1000);
		return User;
	}

	[Fact]
	public void FirstLobbyCountsTheAttendanceDay()
	{
		ClientUserDataScript User = NewUserPaidDayOne();

		Assert.Equal(1, User.AttendanceCount);
		Assert.Equal(1, GatewayFixture.Saved("AttendanceCount", "HVZ_ClientBaseTableInfoTStore"));
		Assert.Equal(1000, GatewayFixture.Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore"));

		// The next start the same day ends its connect page with no attendance and the same gold.
		GatewayFixture.Launch(strFolder);
		// Both conditions are needed: the connect page has reached its Attendance step and its
		// loading back is gone. The short wait then gives an attendance popup time to appear if it
		// would.
		GatewayFixture.Until(() => GameObject.Find("ConnectGUI")?.GetComponent<UIConnect>().CurrentFlag == UIConnect.ConnectFlag.Attendance && !Shown("LoadingBackObject"));
		GatewayFixture.Click("wait 0.5");
		User = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>();
		Assert.False(Shown("AttendancePopupObject"));
		Assert.Equal(1000, User.TotalGold);
		Assert.Equal(1000, GatewayFixture.Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void NewWeekShowsLastWeekThenTheAttendance()
	{
		ClientUserDataScript User = NewUserPaidDayOne();
		// Moving LeftConnectTime eight days back puts the last visit more than a week ago, so the
		// next start opens the last-week popup first.
		GatewayFixture.Sql("UPDATE HVZ_ClientBaseTableInfoTStore SET LeftConnectTime = DATE_FORMAT(NOW() - INTERVAL 8 DAY, '%Y-%m-%d %H:%i:%s') WHERE UniqueName = @a", User.UniqueID);
		GatewayFixture.Launch(strFolder);
		GatewayFixture.Until(() => Shown("LastWeekPopupObject"));

		Assert.False(Shown("AttendancePopupObject"));

		// Closing it opens the attendance, which counts day 2: gold goes from 1000 to 3000, a 2000
		// payment.
		GameObject.Find("BWDGUIManager").GetComponent<GameGUIManager>().OnDestroyLastWeekPopup();
		GatewayFixture.Until(() => Shown("AttendancePopupObject"));
		User = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>();
		GatewayFixture.Until(() => User.TotalGold == 3000);

		Assert.False(Shown("LastWeekPopupObject"));
		Assert.Equal(2, GatewayFixture.Saved("AttendanceCount", "HVZ_ClientBaseTableInfoTStore"));
		Assert.Equal(3000, GatewayFixture.Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void MailboxOpensWithItsPageAndClosesBackToTheLobby()
	{
		Lobby(false);

		Click("StartMenuGUI", "OnMailBoxClick");
		Assert.True(Shown("HeartMessageObject"));
		// Opening the mailbox also switches the connect page to its friend-message request.
		Assert.Equal(UIConnect.ConnectFlag.GetFriendMessage, GameObject.Find("ConnectGUI").GetComponent<UIConnect>().CurrentFlag);

		Click("MailboxGUI", "OnPopupClose");
		Assert.False(Shown("HeartMessageObject"));
		Assert.True(Shown("MainGoldLabel"));
	}

	[Fact]
	public void SecondMessageShowsAfterTheFirstIsClosed()
	{
		Lobby(false);
		GUI.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "first");
		// The second popup waits until the first is closed; only the first label shows.
		GUI.OpenMessagePopup(UIMessagePopup.PopupType.DEFAULT_MESSAGE, UIMessagePopup.PopupStyle.POPUP_OK, "second");
		EngineLoop.Run(0.5f);
		Assert.Equal("first", Text("MessagePopupLabel"));

		Click("UIMessagePopup(Clone)", "OnMessageOkClick");
		EngineLoop.Run(0.5f);
		Assert.Equal("second", Text("MessagePopupLabel"));
	}

	[Fact]
	public void GameStartsAfterTheLoadingAndThePauseMenuResumesIt()
	{
		Lobby(false);
		// Root.SetStartGame swaps the lobby for the game screen while data loads. GUI.SetStartGame
		// plus closing the connect popup then enters MainGameScene waiting to start.
		Root.SetStartGame();
		EngineLoop.Run(0.5f);

		Assert.False(Shown("MainGoldLabel"));
		Assert.True(Shown("MainHPSprite"));
		Assert.Equal(UIConnect.ConnectFlag.StartDataLoading, GameObject.Find("ConnectGUI").GetComponent<UIConnect>().CurrentFlag);

		GUI.SetStartGame();
		GUI.DestroyConnectPopup();
		Assert.Equal(MainRoot.SceneEventChangeReason.MainGameScene, MainRoot.MainSceneEventReason);
		Assert.Equal(MainRoot.MainGameEventChangeReason.StartWait, Root.MainGameEventReason);

		// The pause menu switches the scene reason to MenuScene; resuming restores MainGameScene
		// and removes the menu.
		GUI.OpenMainMenuPopup();
		EngineLoop.Run(0.5f);
		Assert.Equal(MainRoot.SceneEventChangeReason.MenuScene, MainRoot.MainSceneEventReason);

		Click("UIMainMenu(Clone)", "OnResumeClick");
		EngineLoop.Run(1.0f);
		Assert.Equal(MainRoot.SceneEventChangeReason.MainGameScene, MainRoot.MainSceneEventReason);
		Assert.False(Shown("MainMenuPopupObject"));
	}

	[Fact]
	public void SavedGameShowsTheResultWhichGoesBackToTheLobby()
	{
		Lobby(false);
		Root.SetStartGame();
		EngineLoop.Run(0.5f);
		GUI.SetStartGame();
		GUI.DestroyConnectPopup();

		// A success first sets the connect page to EndGame; moving on and closing that popup swaps
		// the game screen for the result within a frame.
		Root.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.SuccessScene);
		Assert.Equal(UIConnect.ConnectFlag.EndGame, GameObject.Find("ConnectGUI").GetComponent<UIConnect>().CurrentFlag);
		GUI.OnMovingMainGame();
		GUI.DestroyConnectPopup();
		EngineLoop.Frame();
		Assert.False(Shown("MainHPSprite"));
		Assert.True(Shown("ResultScoreLabel"));

		Click("ResultGUI", "OnMainSceneClick");
		EngineLoop.Run(0.5f);
		Assert.False(Shown("ResultScoreLabel"));
		Assert.True(Shown("MainGoldLabel"));
	}

	[Fact]
	public void LevelUpFromARestartClosesBeforeTheItemSelect()
	{
		Lobby(false);
		Root.SetStartGame();
		EngineLoop.Run(0.5f);
		GUI.SetStartGame();
		GUI.OnMovingMainGame();
		EngineLoop.Frame();
		// The level-up flag is set directly, so the restart opens the level-up popup over the item
		// select. Closing it leaves the item select showing.
		GameObject.Find("ResultGUI").GetComponent<UIResult>().bLevelUp = true;

		Click("ResultGUI", "OnRestartClick");
		EngineLoop.Run(0.5f);
		Assert.True(Shown("UserLevelLabel"));
		Assert.True(Shown("SelectInfoLabel"));

		Click("UILevelUp(Clone)", "OnPopupClose");
		EngineLoop.Frame();
		Assert.False(Shown("UserLevelLabel"));
		Assert.True(Shown("SelectInfoLabel"));
	}
}
