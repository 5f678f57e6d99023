/*
 * Drives the lobby the way a player does, with one fresh account per test. The constructor
 * launches the game on a temporary settings folder, creates the account, waits for the attendance
 * gold to reach 1000 and closes that popup, so each test starts in the lobby with that total. A
 * test clicks buttons named as "Component Method" and waits with Until for the screen or data to
 * settle. It then checks stored rows through Saved and Sql. Dispose clears MainRoot's static name
 * and password and resets EngineLoop, so nothing carries into the next test's launch.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static GatewayFixture;

// The lobby's weapon upgrade with gold, the heart timer, message blocking and the MP box of the ranking, and
// the options' support page, logout and unregister, clicked as the player clicks them, for a new account.
public class LobbyTests : IDisposable
{
	/// <summary>
	/// Kept as a field because some tests launch again or read the settings file. Those steps must
	/// hit the same folder, and so the same stored login.
	/// </summary>
	string strSettings = Directory.CreateTempSubdirectory("lobby").FullName;
	/// <summary>
	/// Set only after the account exists. Tests read live totals from it or set values on it before
	/// they click.
	/// </summary>
	ClientUserDataScript User;

	public LobbyTests()
	{
		Require();
		Launch(strSettings);
		NewAccount(NewName(), "pass");
		User = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>();
		// The first day's attendance credits its gold once its stamp has shown; the popup closes after that.
		Until(() => User.TotalGold == 1000);
		Click("UIAttendance OnPopupClose");
	}

	public void Dispose()
	{
		// These login fields are static, so without clearing them the next test in the same
		// process would start with this account's name and password still set.
		MainRoot.NickName = string.Empty;
		MainRoot.Password = string.Empty;
		EngineLoop.Reset();
	}

	[Fact]
	public void GoldUpgradeThatSucceedsSpendsGoldAndTheMaterialAndRaisesTheLevel()
	{
		// One material and a rate of 100 is the setup for the success case; the failing test
		// passes 0 instead.
		OpenUpgrade(1, 100);
		Click("WeaponUpgradeGUI OnUpgradeGold");
		// The confirm popup must show its cost text before Yes is clicked.
		Assert.True(Shown("골드 강화는 실패할 확률이 있습니다.\n500골드를 사용하여 강화하시겠습니까?"));
		Click("UIMessagePopup OnMessageYesClick");
		Until(() => Shown("강화에 성공하였습니다."));

		// The expected numbers: level 1 goes to 2, gold goes from 1000 to 1000 - 500 = 500, the
		// single material drops to 0, and one success is recorded.
		Assert.Equal(2, Saved("HunterWeaponLevel0", "HVZ_ClientWeaponTableInfoTStore"));
		Assert.Equal(500, Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore"));
		Assert.Equal(0, Saved("MaterialQuantity0", "HVZ_ClientMaterialTableInfoTStore"));
		Assert.Equal(1, Saved("WeaponUpgradeSuccessCount", "HVZ_ClientRecordInfoTStore"));
	}

	[Fact]
	public void GoldUpgradeThatFailsStillSpendsBothThenLacksTheMaterial()
	{
		// A rate of 0 drives the upgrade into its failure branch.
		OpenUpgrade(1, 0);
		Click("WeaponUpgradeGUI OnUpgradeGold");
		Click("UIMessagePopup OnMessageYesClick");
		Until(() => Shown("강화에 실패하였습니다."));
		// Failure keeps level 1, yet gold still drops by 500, the one material is gone and a
		// failure is counted.
		Assert.Equal(1, Saved("HunterWeaponLevel0", "HVZ_ClientWeaponTableInfoTStore"));
		Assert.Equal(500, Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore"));
		Assert.Equal(0, Saved("MaterialQuantity0", "HVZ_ClientMaterialTableInfoTStore"));
		Assert.Equal(1, Saved("WeaponUpgradeFailedCount", "HVZ_ClientRecordInfoTStore"));
		// The result popup is closed first so the upgrade button can be clicked again.
		Click("UIMessagePopup OnMessageOkClick");

		// With no material left, the second try stops at the shortage message, and the live gold
		// stays at 500.
		Click("WeaponUpgradeGUI OnUpgradeGold");
		Assert.True(Shown("재료가 부족합니다."));
		Assert.Equal(500, User.TotalGold);
	}

	[Fact]
	public void SpentHeartIsSavedWithItsTimerAndComesBackWhenTheTimeHasPassed()
	{
		// MainRoot supplies both the game event reason and the game clock used to check the timer.
		MainRoot Root = GameObject.Find("MainRoot").GetComponent<MainRoot>();
		Click("StartMenuGUI OnReadyGameClick");
		Click("wait 1");
		Click("StartMenuGUI OnGameStartClick");
		Until(() => Root.MainGameEventReason == MainRoot.MainGameEventChangeReason.StartGame);
		// Starting a game takes one of the five hearts, so the stored total falls to 4.
		Until(() => Saved("TotalHeart", "HVZ_ClientBaseTableInfoTStore") == 4);
		// The refill timer's start is stored as text. It must lie 0 to 30 seconds before the
		// game's current clock.
		string strStart = (string)Sql("SELECT LeftHeartTime FROM HVZ_ClientBaseTableInfoTStore WHERE UniqueName = @a", User.UniqueID);
		Assert.InRange((Root.CurrentDateTime - Convert.ToDateTime(strStart)).TotalSeconds, 0, 30);

		Click("MainGameGUI OnPauseClick");
		Click("UIMainMenu OnSceneClick");
		Until(() => Shown("+4"));
		// The lobby countdown must read mm:ss between 07:00 and 08:59.
		Assert.Matches("^0[78]:[0-5][0-9]$", Label("MainLeftTimeLabel").text);

		// Running the engine for the whole refill period brings the heart back. The lobby then
		// shows +5 and the countdown label is disabled.
		EngineLoop.Run(User.StartCoinRefillSec);
		Assert.True(Shown("+5"));
		Assert.False(Label("MainLeftTimeLabel").enabled);
	}

	[Fact]
	public void OwnRankRowBlocksMessagesAndSavesIt()
	{
		// The player's row is in the week's ranking once it has a score this week, read at the next login.
		string strName = User.UniqueID;
		// Whole weeks counted from a fixed start day by integer division; 70 days after it gives
		// week 10. The row's CurrentWeeks must equal this for its score to count as this week's.
		int nWeek = (DateTime.Now - new DateTime(2013, 9, 26)).Days / 7;
		Sql("UPDATE HVZ_UserTableInfoTStore SET CurrentWeeks = @a, TotalScore = 12345 WHERE UniqueName = @b", nWeek, strName);
		// A relaunch on the same settings logs in again, and that login reads the edited row.
		Launch(strSettings);
		// The score of 12345 appears with a thousands separator.
		Until(() => Shown(strName) && Shown("12,345"));

		// The row is found through the label that holds the player's name; that label's parent is
		// the whole ranking row.
		GameObject Row = EngineLoop.AllObjects.First(Object => Object.name == "UserNameLabel" && Object.GetComponent<UILabel>().text == strName).transform.parent.gameObject;
		UISprite HeartState = Row.transform.Find("UserHeartObject/HeartStateSprite").GetComponent<UISprite>();
		Assert.Equal("heart_me_on", HeartState.spriteName);
		// Sent straight to the row, as a tap on its heart would be.
		Row.SendMessage("OnHeartStateClick", SendMessageOptions.RequireReceiver);
		// Half a second lets the confirm popup open.
		EngineLoop.Run(0.5f);
		Assert.True(Shown("수신 거부를 하면 친구들에게 하트를 받을수 없습니다.\n수신거부 하시겠습니까? "));
		Click("UIMessagePopup OnMessageYesClick");
		// The block is confirmed when the saved flag turns 1, and the row's sprite then switches
		// off.
		Until(() => Saved("userMessageBlocked", "HVZ_UserTableInfoTStore") == 1);
		Assert.Equal("heart_off", HeartState.spriteName);
	}

	[Fact]
	public void MpBoxOpensAndItsRewardIsSaved()
	{
		// One box to open; after opening, the stored count must be 0.
		User.OpenBoxCurrentCount = 1;
		Click("StartRankGUI OnMPBoxClick");
		Assert.True(Shown("정신력 상자를 뽑으시겠습니까?"));
		Click("UIMessagePopup OnMessageYesClick");
		// The reward is not fixed, so the test waits for an active label ending in the reward
		// suffix and reads the reward from it.
		Until(() => EngineLoop.AllObjects.Any(Object => Object.GetComponent<UILabel>() != null && Object.activeInHierarchy && Object.GetComponent<UILabel>().text.EndsWith("개를 얻었습니다.")));

		Assert.Equal(0, Saved("OpenBoxCurrentCount", "HVZ_ClientBaseTableInfoTStore"));
		string strText = EngineLoop.AllObjects.Select(Object => Object.GetComponent<UILabel>()).First(Label => Label != null && Label.text.EndsWith("개를 얻었습니다.")).text;
		// Group 1 holds the reward's name and group 2 its amount.
		Match Reward = Regex.Match(strText, "^(.+) (\\d+)개를 얻었습니다.$");
		// These are parallel arrays: the name at index i maps to column i and to that column's
		// value before the box. For example, index 2 starts at 5 hearts.
		string[] Names = { "골드", "크리스탈", "영웅의 심장", "철광석", "수정석", "화염석", "영혼석" };
		string[] Columns = { "TotalGold", "TotalCash", "TotalHeart", "MaterialQuantity0", "MaterialQuantity1", "MaterialQuantity2", "MaterialQuantity3" };
		int[] Before = { 1000, 0, 5, 0, 0, 0, 0 };
		int nIndex = Array.IndexOf(Names, Reward.Groups[1].Value);
		// Indexes 0 to 2 live in the base table, and 3 and up in the material table.
		string strTable = nIndex >= 3 ? "HVZ_ClientMaterialTableInfoTStore" : "HVZ_ClientBaseTableInfoTStore";
		// For example, a reward of 300 at index 0 expects 1000 + 300 = 1300 in TotalGold.
		Assert.Equal(Before[nIndex] + int.Parse(Reward.Groups[2].Value), Saved(Columns[nIndex], strTable));

		Click("UIMessagePopup OnMessageOkClick");
		// OK closes the box popup, so its object can no longer be found.
		Assert.Null(GameObject.Find("MPBoxPopupObject"));
	}

	[Fact]
	public void SupportPageOpensTheSupportAddress()
	{
		Click("StartMenuGUI OnOptionClick");
		Click("UIOption OnSupportClick");
		Assert.True(Shown("고객센터에 접속하시겠습니까?"));
		// Console output is captured only around the Yes click. The finally restores the real
		// writer even if the click throws.
		TextWriter Console0 = Console.Out;
		StringWriter Output = new StringWriter();
		Console.SetOut(Output);
		try
		{
			Click("UIMessagePopup OnMessageYesClick");
		}
		finally
		{
			Console.SetOut(Console0);
		}
		// The link opening is observed only through the line it writes to the console.
		Assert.Contains("OpenURL http://support.example/blog", Output.ToString());
	}

	[Fact]
	public void LogoutGoesBackToTheTermsThenThePromptWhoseLoginIsSaved()
	{
		// Kept so the first account can log back in later.
		string strFirst = User.UniqueID;
		string strSecond = NewName();
		Logout();
		// Logging out sets the terms flag in the settings file back to 0.
		Assert.Contains("<Condition>0</Condition>", File.ReadAllText(Path.Combine(strSettings, "hvzkakao_dataScript.xml")));
		NewAccount(strSecond, "pass");
		Until(() => Shown(strSecond));

		// Back to the first account, whose own row alone is on its ranking and whose name the settings keep.
		Logout();
		NewAccount(strFirst, "pass");
		Until(() => Shown(strFirst));
		// The second account's name must not appear on the first account's ranking.
		Assert.False(Shown(strSecond));
		Assert.Contains("<UniqueName>" + strFirst + "</UniqueName>", File.ReadAllText(Path.Combine(strSettings, "hvzkakao_dataScript.xml")));
	}

	/// <summary>
	/// Options, then logout, then confirm. Each logout test runs this before NewAccount.
	/// </summary>
	static void Logout()
	{
		Click("StartMenuGUI OnOptionClick");
		Click("UIOption OnLogoutClick");
		Click("UIMessagePopup OnMessageYesClick");
	}

	[Fact]
	public void UnregisterSavesItsTimeAndGoesBackToTheStart()
	{
		Click("StartMenuGUI OnOptionClick");
		Click("UIOption OnUnregisterClick");
		Click("UIMessagePopup OnMessageYesClick");
		// Unregistering returns to the terms screen.
		Until(() => Shown("이용약관에 동의합니다."));

		string strTime = (string)Sql("SELECT UnregisterTime FROM HVZ_ClientBaseTableInfoTStore WHERE UniqueName = @a", User.UniqueID);
		// The stored unregister time must be within one minute either way of the local clock.
		Assert.InRange((DateTime.Now - Convert.ToDateTime(strTime)).TotalMinutes, -1, 1);
		Assert.Contains("<Condition>0</Condition>", File.ReadAllText(Path.Combine(strSettings, "hvzkakao_dataScript.xml")));
	}

	// The hero shop's upgrade popup for the first weapon, with one of its material and the given chance of success.
	void OpenUpgrade(int nMaterial, int nProbRate)
	{
		// The material count and the success rate are set on the live data before the shop is
		// opened.
		WeaponItemDataScript Weapons = GameObject.Find("HeroWeaponDataSettings").GetComponent<WeaponItemDataScript>();
		Weapons.DicMaterialDataList[20100].Count = nMaterial;
		Weapons.DicWeaponDataList[101].WeaponUpgradeList[1].UpgradeProbRate = nProbRate;
		Click("StartMenuGUI OnCharacShopClick");
		Until(() => Shown("Hunter"));
		// The first weapon tile is selected by message; DontRequireReceiver skips silently if the
		// tile has no handler.
		GameObject.Find("WeaponItemPanel").GetComponentsInChildren<UIWeaponState>()[0].gameObject.SendMessage("OnWeaponClick", SendMessageOptions.DontRequireReceiver);
		Click("CharacShopGUI OnWeaponUpgradePopupClick");
	}

	static UILabel Label(string strName)
	{
		// GameObject.Find returns null for an unknown name, so the GetComponent call then throws.
		return GameObject.Find(strName).GetComponent<UILabel>();
	}
}
