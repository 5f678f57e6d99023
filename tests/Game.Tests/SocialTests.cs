/*
 * Each test makes a fresh account with Lobby (launch on its own settings folder, sign up, wait for
 * the attendance gold, close that popup), opens one lobby feature by clicks, and checks the labels
 * shown, the settings XML or the database rows. Rows the game reads at login (notices, the ranked
 * rival) are written before Lobby is called, and the others after it. Dispose deletes the rows
 * keyed by the two fresh names and clears the static login fields and the engine.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GatewayFixture;

// The lobby's notices, mailbox, missions, ranking, options, exit and game info, clicked as the player
// clicks them, for a new account. Other users are rows put in the database, as the gateway holds them.
public class SocialTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own settings folder, and
	/// the XML checks read only what that test wrote.
	/// </summary>
	string strSettings = Directory.CreateTempSubdirectory("social").FullName;
	string strName = NewName();
	string strRival = NewName();
	ClientUserDataScript User;

	public void Dispose()
	{
		// The rival row exists only if RankedRival ran; deleting by a name nobody holds removes
		// nothing.
		Sql("DELETE FROM HVZ_UserTableInfoTStore WHERE UniqueName = @a", strRival);
		Sql("DELETE FROM HVZ_InviteFriendTableInfoTStore WHERE UniqueName IN (@a, @b)", strName, strRival);
		MainRoot.NickName = string.Empty;
		MainRoot.Password = string.Empty;
		EngineLoop.Reset();
	}

	/// <summary>A new account made through the terms and name pages, in the lobby.</summary>
	void Lobby()
	{
		Require();
		Launch(strSettings);
		NewAccount(strName, "pass");
		User = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>();
		Until(() => Shown("Lv.1") && User.TotalGold == 1000);		// the attendance has paid what it saved
		Click("UIAttendance OnPopupClose");
	}

	[Fact]
	public void NoticesShowInTurnAndNotTodayIsSavedForTheFirst()
	{
		// The notice row is keyed by GameID, not by user, so every login sees it. It is set before
		// login, when the notices are read, and put back in the finally block as soon as the lobby
		// has loaded, even if the login fails.
		Sql("UPDATE HVZ_BaseTableInfoTStore SET NoticeInfo = @a WHERE GameID = 1", "http://notice.example/1.png,http://notice.example/2.png");
		try
		{
			Lobby();
		}
		finally
		{
			Sql("UPDATE HVZ_BaseTableInfoTStore SET NoticeInfo = @a WHERE GameID = 1", "");
		}
		Until(() => GameObject.Find("NoticeTodayObject") != null);
		// Only the first notice gets its not-today check. Its NoticeDay1 becomes the day of the
		// month (on the 14th, 14), while NoticeDay2 stays -1 after a plain close.
		Click("UINotice OnNoticeTodayCheckClick");
		Click("UINotice OnPopupCloseClick");
		Until(() => GameObject.Find("NoticeTodayObject") != null);
		Click("UINotice OnPopupCloseClick");

		Assert.Null(GameObject.Find("UINotice(Clone)"));
		string strXml = File.ReadAllText(Path.Combine(strSettings, "hvzkakao_dataScript.xml"));
		Assert.Contains("<NoticeDay1>" + DateTime.Now.Day + "</NoticeDay1>", strXml);
		Assert.Contains("<NoticeDay2>-1</NoticeDay2>", strXml);
	}

	[Fact]
	public void MailboxTakeOneCreditsTheGoldGiftAndDeletesIt()
	{
		Lobby();
		// The gold is read after the attendance has paid, so the expected total is relative: 1000
		// before the mail gives 1500 after it.
		int nGold = Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore");
		Sql("INSERT INTO HVZ_InviteFriendTableInfoTStore (UniqueName, SendUniqueName, OperatorGiftGold, Invited) VALUES (@a, @b, 500, 3)", strName, "운영자");
		Click("StartMenuGUI OnMailBoxClick");
		Until(() => Shown("운영자님이 골드를 500개 보내셨습니다."));
		Click("HeartMessage OnMailboxAddHeart");
		Until(() => Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore") == nGold + 500);

		// The delete can land after the gold update, so it is polled rather than asserted once.
		Until(() => Convert.ToInt32(Sql("SELECT COUNT(*) FROM HVZ_InviteFriendTableInfoTStore WHERE UniqueName = @a", strName)) == 0);
		Assert.False(Shown("운영자님이 골드를 500개 보내셨습니다."));
	}

	[Fact]
	public void MissionClaimPaysGoldAndSavesTheNextMissionOfTheChain()
	{
		Lobby();
		int nGold = Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore");
		// Ten kills meet the first mission in memory, with no game played.
		GameObject.Find("ClientUserRecordData").GetComponent<UserRecordDataScript>().ZombieKillCount = 10;
		Click("StartMenuGUI OnMissionClick");
		Until(() => Shown("(10/10)"));
		Click("Mission OnMissionTake");
		Until(() => Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore") == nGold + 100);

		// Splitting on commas makes this an exact entry match, so a value such as 1020 would not
		// count.
		Assert.Contains("102", ((string)Sql("SELECT MissionList FROM HVZ_ClientBaseTableInfoTStore WHERE UniqueName = @a", strName)).Split(','));
		Until(() => Shown("좀비 50마리를 잡아라"));
	}

	/// <summary>The rival on this week's ranking, and the lobby; returns the rival's row.</summary>
	GameObject RankedRival()
	{
		// Whole seven-day blocks since a fixed day: 20 days later gives 20 / 7 = 2. LastWeeks is
		// then three weeks behind CurrentWeeks.
		int nWeek = (DateTime.Now - new DateTime(2013, 9, 26)).Days / 7;
		// The rival scored this week but last played weeks before the last one.
		Sql("INSERT INTO HVZ_UserTableInfoTStore (UserID, UniqueName, LastSelectedWeapon, TotalScore, CurrentWeeks, LastWeeks, BestScore, BestKillCount) VALUES (FLOOR(1000000 + RAND() * 1000000000), @a, 101, 987654, @b, @b - 3, 987654, 77)", strRival, nWeek);
		Lobby();
		Until(() => Shown(strRival) && Shown("987,654"));
		// This lookup does not filter on activeInHierarchy, unlike Shown. The label's parent is
		// the row that takes the rank and heart messages.
		return EngineLoop.AllObjects.First(Object => Object.name == "UserNameLabel" && Object.GetComponent<UILabel>().text == strRival).transform.parent.gameObject;
	}

	[Fact]
	public void RankingListsTheWeekShowsAProfileAndSendsAHeart()
	{
		GameObject Row = RankedRival();
		// RequireReceiver makes a row without this handler an error; the run lets the popup open.
		Row.SendMessage("OnUserRankClick", SendMessageOptions.RequireReceiver);
		EngineLoop.Run(0.5f);
		// 77 is the BestKillCount inserted for the rival.
		Assert.True(Shown("77"));
		Click("UserInfoGUI OnPopupClose");
		EngineLoop.Run(0.5f);

		Row.SendMessage("OnHeartStateClick", SendMessageOptions.RequireReceiver);
		EngineLoop.Run(0.5f);
		Click("UIMessagePopup OnMessageYesClick");
		Until(() => Shown(strRival + "님에게 영웅의 심장을 보냈습니다."));
		// A sent heart is an invite-table row from the player to the rival with Invited = 1, and
		// it earns 3 mind points for the day.
		Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM HVZ_InviteFriendTableInfoTStore WHERE UniqueName = @a AND SendUniqueName = @b AND Invited = 1", strRival, strName)));
		Assert.Equal(3, Saved("DaySendHeartBoxExp", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void HeartPastTheDaysLimitIsSentAndSavesNoMindPoints()
	{
		GameObject Row = RankedRival();
		// Once the day's heart points are at the cap, the heart is still sent, but no points or
		// error follow.
		User.DaySendHeartBoxExp = User.TodaySendHeartMPPoint;
		Row.SendMessage("OnHeartStateClick", SendMessageOptions.RequireReceiver);
		EngineLoop.Run(0.5f);
		Click("UIMessagePopup OnMessageYesClick");
		Until(() => Shown(strRival + "님에게 영웅의 심장을 보냈습니다."));
		Click("wait 1");

		Assert.False(Shown("네트워크 오류가 발생하였습니다."));
		Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM HVZ_InviteFriendTableInfoTStore WHERE UniqueName = @a AND SendUniqueName = @b AND Invited = 1", strRival, strName)));
		Assert.Equal(0, User.OpenBoxCurrentExp);
		Assert.Equal(0, Saved("OpenBoxCurrentExp", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void OptionSwitchesAreSavedInTheSettingsFile()
	{
		Lobby();
		Click("StartMenuGUI OnOptionClick");
		Click("UIOption OnBgmOffClick");
		Click("UIOption OnFXOffClick");
		Click("UIOption OnVibrateOffClick");
		// FX is switched off and then on, so the file keeps the last switch: FX 1, with BGM and
		// VIB still 0.
		Click("UIOption OnFXOnClick");

		string strXml = File.ReadAllText(Path.Combine(strSettings, "hvzkakao_dataScript.xml"));
		Assert.Contains("<BGM>0</BGM>", strXml);
		Assert.Contains("<FX>1</FX>", strXml);
		Assert.Contains("<VIB>0</VIB>", strXml);
	}

	[Fact]
	public void EscapeOpensTheExitWhichResumesThenQuits()
	{
		Lobby();
		Click("key Escape");
		Assert.True(Shown("게임을 종료하시겠습니까?"));
		Click("UIExit OnResumeClick");
		Assert.False(Shown("게임을 종료하시겠습니까?"));

		Click("key Escape");
		Click("UIExit OnExitClick");
		Assert.True(Application.HasQuit);
	}

	[Fact]
	public void GameInfoOpensFromTheLobbyAndClosesBackToIt()
	{
		Lobby();
		Click("StartMenuGUI OnGameInfoClick");
		Assert.NotNull(GameObject.Find("GameInfoPopupObject"));

		Click("UIGameInfo OnPopupClose");
		Assert.Null(GameObject.Find("GameInfoPopupObject"));
		// The level label shown again means the lobby is back in front.
		Assert.True(Shown("Lv.1"));
	}
}
