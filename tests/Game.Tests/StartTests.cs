/*
 * Covers the path from the intro to the lobby, plus some helpers the game offers, each test on its
 * own temporary settings folder that Dispose deletes. The local Launch starts the fixture's
 * process and waits for MainRoot plus one frame. WriteSettings fakes a saved login so a launch
 * passes the terms. Type fills the name prompt one entry at a time: first the ID, then the
 * password. Tests that change shared gateway rows undo them in a finally.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static GatewayFixture;

// The start and the account: the intro, the settings file, the terms, the name prompt, the loading
// chain's maintenance and unregister stops, the guest game; and the calls offered to other code.
public class StartTests : IDisposable
{
	string strFolder = Directory.CreateTempSubdirectory("start").FullName;

	public StartTests()
	{
		Require();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		MainRoot.NickName = string.Empty;
		MainRoot.Password = string.Empty;
		// The folder goes with its settings file, so a later test cannot reuse it.
		Directory.Delete(strFolder, true);
	}

	string SettingsFile
	{
		get { return Path.Combine(strFolder, "hvzkakao_dataScript.xml"); }
	}

	// A fresh process on this settings folder, through the intro until scene 1 has started.
	void Launch()
	{
		GatewayFixture.Launch(strFolder);
		// Waits until MainRoot exists, then runs one frame more.
		Until(() => GameObject.Find("MainRoot") != null);
		EngineLoop.Frame();
	}

	void WriteSettings(string strName, string strPassword)
	{
		// Condition 1 marks the terms as agreed, so this launch skips the terms screen. BGM 0, FX
		// 1 and VIB 0 are the options the settings test reads back.
		File.WriteAllText(SettingsFile, "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?><root><GameOption><BGM>0</BGM><FX>1</FX><VIB>0</VIB><Condition>1</Condition>"
			+ "<NoticeDay1>-1</NoticeDay1><NoticeDay2>-1</NoticeDay2><UniqueName>" + strName + "</UniqueName><Password>" + strPassword + "</Password></GameOption></root>");
	}

	static void Type(string strText)
	{
		// The command's output is thrown away.
		PlayerInput.Execute("type UINickName " + strText, TextWriter.Null);
	}

	static bool Lobby()
	{
		// The lobby counts as reached once its level label shows 1.
		return PlayerInput.ScreenLines().Exists(Line => Line.EndsWith("/MainLevelLabel \"1\""));
	}

	static string UnregisterTime(string strName)
	{
		// Reads through the game's own MySQLWrapper rather than the fixture's Sql.
		return NewWrapperQuery("SELECT UnregisterTime FROM HVZ_ClientBaseTableInfoTStore WHERE UniqueName = '" + strName + "'", "UnregisterTime");
	}

	static string NewWrapperQuery(string strQuery, string strField)
	{
		MySQLWrapper Wrapper = new GameObject("MySQLWrapper").AddComponent<MySQLWrapper>();
		Wrapper.MySQLCreateURL("http://www.game-server.example/xe/hvz_1/TStore/getdatabasetableinfo.php");
		MSWRecordSet Rs = Wrapper.Query("compass2012", strQuery);
		// Returns null when no row matches, or else the first row's field as text.
		return Rs.Read() ? Rs.Fields[strField].ToString() : null;
	}

	[Fact]
	public void IntroPlaysItsTitleThenLoadsTheGameScene()
	{
		EngineLoop.Reset();
		// Scenes are started directly rather than through Launch, so the loading screen can be
		// seen before MainRoot exists.
		Scenes.Start(strFolder);

		Until(() => Shown("게임 데이터를 불러오는 중입니다."));
		Assert.Equal("log", GameObject.Find("SceneBackSprite").GetComponent<UISprite>().spriteName);
		Assert.True(GameObject.Find("SceneHVZSprite").GetComponent<UISprite>().enabled);
		Assert.Null(GameObject.Find("MainRoot"));

		Until(() => GameObject.Find("MainRoot") != null);
	}

	[Fact]
	public void SettingsFileIsWrittenWithDefaultsThenRead()
	{
		// With no file, the first launch writes defaults: music on, terms not agreed, notice days
		// -1 and an empty name. The terms screen then shows.
		Launch();
		string strXml = File.ReadAllText(SettingsFile);
		Assert.Contains("<BGM>1</BGM>", strXml);
		Assert.Contains("<Condition>0</Condition>", strXml);
		Assert.Contains("<NoticeDay1>-1</NoticeDay1>", strXml);
		Assert.Contains("<UniqueName />", strXml);
		Assert.True(Shown("이용약관에 동의합니다."));

		// A written file is read back into the static name and password and into the option flags,
		// and the terms screen stays hidden.
		WriteSettings("someone", "secret");
		Launch();
		Assert.Equal("someone", MainRoot.NickName);
		Assert.Equal("secret", MainRoot.Password);
		GameOptionManager Options = GameObject.Find("GameOptionInfomation").GetComponent<GameOptionManager>();
		Assert.False(Options.BGM_Play);
		Assert.True(Options.FX_Play);
		Assert.False(Options.Vibration);
		Assert.False(Shown("이용약관에 동의합니다."));
	}

	[Fact]
	public void TermsOkTakesClicksOnlyWithBothTicksAndIsSaved()
	{
		Launch();
		Until(() => Shown("이용약관에 동의합니다."));
		UISprite OkButton = GameObject.Find("ConditionButtonSprite").GetComponent<UISprite>();

		// The ticks start on, since other tests click OK straight away. The sequence turns check0
		// off, check1 off, check0 on and then check1 on; only then is OK enabled, and it turns
		// white.
		Click("ConditionGUI OnConditionCheck0");
		Assert.False(OkButton.collider.enabled);
		Assert.False(GameObject.Find("ConditionCheckSprite0").GetComponent<UISprite>().enabled);
		Click("ConditionGUI OnConditionCheck1");
		Click("ConditionGUI OnConditionCheck0");
		Assert.False(OkButton.collider.enabled);
		Click("ConditionGUI OnConditionCheck1");
		Assert.True(OkButton.collider.enabled);
		Assert.Equal(Color.white, OkButton.color);

		Click("ConditionGUI OnConditionOk");
		Assert.Contains("<Condition>1</Condition>", File.ReadAllText(SettingsFile));
	}

	[Fact]
	public void TakenNameAsksAgainAndTheNextNameIsSavedWithItsPassword()
	{
		string strTaken = NewName();
		string strName = NewName();
		// The name is inserted directly so the prompt must reject it; the finally removes the row
		// again.
		Sql("INSERT INTO HVZ_ClientBaseTableInfoTStore (UniqueName, Password) VALUES (@a, 'other1')", strTaken);
		try
		{
			Launch();
			Until(() => Shown("이용약관에 동의합니다."));
			Click("ConditionGUI OnConditionOk");
			Until(() => Shown("4~10 Please enter a username."));
			// One frame so the prompt is ready before typing.
			EngineLoop.Frame();
			// No ID at all asks again, as a taken one does.
			Type("");
			// This entry is the password for the empty ID.
			Type("mine1");
			Until(() => Shown("사용중이거나 잘못된 아이디입니다."));
			Assert.True(Shown("4~10 Please enter a username."));
			Click("UIMessagePopup OnMessageOkClick");

			// A taken ID still moves on to the password prompt. It is rejected only after the
			// password, and the settings never receive that name.
			Type(strTaken);
			Assert.True(Shown("4~8 Please enter a Password."));
			Type("mine1");

			Until(() => Shown("사용중이거나 잘못된 아이디입니다."));
			Until(() => Shown("4~10 Please enter a username."));
			Assert.DoesNotContain(strTaken, File.ReadAllText(SettingsFile));

			Type(strName);
			Type("pw" + strName);
			// A good ID and password end up in the settings file together.
			Until(() => File.ReadAllText(SettingsFile).Contains("<Password>pw" + strName + "</Password>"));
			Assert.Contains("<UniqueName>" + strName + "</UniqueName>", File.ReadAllText(SettingsFile));
		}
		finally
		{
			Sql("DELETE FROM HVZ_ClientBaseTableInfoTStore WHERE UniqueName = @a", strTaken);
		}
	}

	[Fact]
	public void MaintenanceShowsItsPopupAndStopsTheLoading()
	{
		WriteSettings(NewName(), "pass1");
		// Inspect = 1 sets the maintenance state in a row that all launches read. The finally sets
		// it back to 0.
		Sql("UPDATE HVZ_BaseTableInfoTStore SET Inspect = 1 WHERE GameID = 1");
		try
		{
			Launch();
			Until(() => Shown("지금은 점검중입니다.\n잠시 후 다시 접속해주세요."));
		}
		finally
		{
			Sql("UPDATE HVZ_BaseTableInfoTStore SET Inspect = 0 WHERE GameID = 1");
		}
		// After a further second, the connect chain reports Done while strLeftConnectTime stays
		// empty.
		EngineLoop.Run(1.0f);
		Assert.Equal(MainRoot.ConnectDatabaseEventChangeReason.Done, MainRoot.ConnectEventReason);
		Assert.Equal(string.Empty, GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>().strLeftConnectTime);

		Click("UIMessagePopup OnMessageOkClick");
		// OK on the maintenance popup quits the application.
		Assert.True(Application.HasQuit);
	}

	[Fact]
	public void UnregisteredAccountInside14DaysCanCancelAndGoOn()
	{
		MainRoot Root = LoadGame();
		string strName = NewName();
		MainRoot.NickName = strName;
		MainRoot.Password = "pass1";
		// The user's rows are created through the game's own editor before the unregister time is
		// set.
		Step(Root.GetComponent<SqlTableEditor>().CreateUserDatabase);
		// 13 days back, inside the 14-day window, in the text format the column holds.
		Sql("UPDATE HVZ_ClientBaseTableInfoTStore SET UnregisterTime = @a WHERE UniqueName = @b",
			DateTime.Now.AddDays(-13).ToString("yyyy-MM-dd HH:mm:ss"), strName);

		WriteSettings(strName, "pass1");
		Launch();
		Until(() => Shown("회원 탈퇴를 철회하시겠습니까?"));
		Click("UIMessagePopup OnMessageYesClick");

		Until(Lobby);
		// Cancelling stores "0" as the unregister time.
		Assert.Equal("0", UnregisterTime(strName));
	}

	[Fact]
	public void GuestGameStartsWithoutAnAccountAndAFallenGuestLogsInFromThePrompt()
	{
		Launch();
		Until(() => Shown("이용약관에 동의합니다."));
		Click("ConditionGUI OnConditionOk");
		Click("StartLoadingGUI OnGuestLogin");
		Until(() => MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.MainGameScene);

		// A guest skips the name prompt, leaves the settings name empty and has UserID 0.
		Assert.False(Shown("4~10 Please enter a username."));
		Assert.False(GameObject.Find("MainPauseSprite").GetComponent<UISprite>().enabled);
		Assert.Contains("<UniqueName />", File.ReadAllText(SettingsFile));
		Assert.Equal(0u, GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>().UserID);

		// Damage of 9999 ends the guest's game, which brings up the name prompt.
		GameObject.Find("MainGameGUI").GetComponent<UIMainGame>().CurrentPlayerScript.UpdateHitDamage(9999);
		Until(() => Shown("4~10 Please enter a username."));
		string strName = NewName();
		Type(strName);
		Type("pass1");
		Until(Lobby);
		// COUNT(*) comes back as a long, hence 1L.
		Assert.Equal(1L, Sql("SELECT COUNT(*) FROM HVZ_ClientBaseTableInfoTStore WHERE UniqueName = @a", strName));
		Assert.Contains("<UniqueName>" + strName + "</UniqueName>", File.ReadAllText(SettingsFile));
	}

	[Fact]
	public void ReadCSVGivesTheHeaderAsColumnsAndTheLinesAsRows()
	{
		string strFile = Path.Combine(strFolder, "table.csv");
		// Semicolon-separated: a header and two rows, with no trailing newline.
		File.WriteAllText(strFile, "ID;Name\n1;zombie\n2;mirra");

		MSWRecordSet Rs = MSWUtils.ReadCSV(strFile, ';');

		Assert.Equal(new[] { "ID", "Name" }, Rs.Columns);
		Assert.Equal(2, Rs.Rows.Count);
		// Two Reads move to the second row, whose Name is checked.
		Assert.True(Rs.Read());
		Assert.True(Rs.Read());
		Assert.Equal("mirra", Rs.Fields["Name"]);
	}

	[Fact]
	public void DebugLogShowsTheLastTenMessages()
	{
		EngineLoop.Reset();
		GameObject LogObject = new GameObject("MyDebug");
		MyDebug Log = LogObject.AddComponent<MyDebug>();
		Log.I_Label = LogObject.AddComponent<UILabel>();
		EngineLoop.Frame();

		// Eleven messages are sent; the first drops out, leaving m2 to m11, each ending with a
		// newline.
		for (int i = 1; i <= 11; i++)
		{
			MyDebug._DebugText("m" + i);
		}

		Assert.StartsWith("m2\nm3\n", Log.I_Label.text);
		Assert.EndsWith("m11\n", Log.I_Label.text);
	}
}
