using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GatewayFixture;

// Inviting, boasting to and gifting crystals to the messenger's friends, for a new account. The friend list
// is handed in on sign-in as the messenger's plug-in hands it: UserScoreTableScript.SetUserFriend with a result
// set; a friend with no user_id has not installed the game. No purchase passes billing.
public class FriendTests : IDisposable
{
	string strName = NewName();
	string strFriendID = NewName();
	ClientUserDataScript User;
	GameGUIManager GUIManager;

	public void Dispose()
	{
		Sql("DELETE FROM HVZ_InviteFriendTableInfoTStore WHERE UniqueName IN (@a, @b)", strName, strFriendID);
		MainRoot.NickName = string.Empty;
		MainRoot.Password = string.Empty;
		EngineLoop.Reset();
	}

	/// <summary>A new account, signed in with an installed friend and two (and nMoreFriends more) who have not installed the game, in the lobby.</summary>
	void Lobby(int nMoreFriends = 0)
	{
		Require();
		Launch(Directory.CreateTempSubdirectory("friend").FullName);
		Until(() => Shown("이용약관에 동의합니다."));
		UserScoreTableScript ScoreTable = GameObject.Find("UserInfomationData").GetComponent<UserScoreTableScript>();
		ScoreTable.SetUserFriend("#begin_result#user_id;nickname;profile_image_url;hashed_talk_user_id;message_blocked<br>;새친구;;h1;false<br>;둘째친구;;h3;false<br>" + string.Concat(Enumerable.Range(10, nMoreFriends).Select(i => ";친구" + i + ";;h" + i + ";false<br>")) + strFriendID + ";옛친구;;h2;false#end_result#");
		NewAccount(strName, "pass");
		User = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>();
		Until(() => User.TotalGold == 1000);
		Click("UIAttendance OnPopupClose");
		GUIManager = GameObject.Find("BWDGUIManager").GetComponent<GameGUIManager>();
	}

	// A tap on the row whose name label reads that text.
	static void TapRow(string strLabel)
	{
		GameObject Label = EngineLoop.AllObjects.First(Object => Object.name == "UserNameLabel" && Object.activeInHierarchy && Object.GetComponent<UILabel>().text == strLabel);
		Label.transform.parent.gameObject.SendMessage("OnInviteClick", SendMessageOptions.RequireReceiver);
		EngineLoop.Run(0.3f);
	}

	[Fact]
	public void InvitingAFriendWhoHasNotInstalledSavesTheInviteCounts()
	{
		Lobby();
		Click("StartMenuGUI OnAddFriendClick");
		Until(() => Shown("새친구"));
		// Every friend who has not installed the game is listed, though none has a user_id.
		Assert.True(Shown("둘째친구"));
		Assert.DoesNotContain(GameObject.Find("InviteFriendObject").GetComponentsInChildren<UILabel>(), Label => Label.text == "옛친구");
		TapRow("새친구");
		Assert.True(Shown("[64AAFF]새친구[-]님에게 카카오톡으로\n초대메세지를 보내시겠습니까?\n(정신력점수 +20점)"));
		Click("UIMessagePopup OnMessageYesClick");
		Until(() => Shown("초대메시지가 전송되었습니다.\n( 현재 초대 횟수 : 1/20 )"));

		Assert.Equal(1, Saved("InviteCount", "HVZ_ClientBaseTableInfoTStore"));
		Assert.Equal(1, Saved("DayInviteCount", "HVZ_ClientBaseTableInfoTStore"));
		Assert.Equal(20, Saved("DayInvitedBoxExp", "HVZ_ClientBaseTableInfoTStore"));
		Assert.True(Shown("1"));
	}

	[Fact]
	public void AnInvitedRowScrolledAwayAndBackIsBuiltOnce()
	{
		Lobby(30);
		Click("StartMenuGUI OnAddFriendClick");
		Until(() => Shown("새친구"));
		// Marked invited while the list is open, as the mail refresh marks a friend whose invite is on record.
		GameObject.Find("UserInfomationData").GetComponent<UserScoreTableScript>().InviteFriendUserTableList[0].bInvited = true;
		// Page 1 drops the first ten rows, page 0 builds them again.
		for (int i = 0; i < 2; i++)
		{
			Click("drag InvitePanel_ClipView 0 700");
			Click("drag InvitePanel_ClipView 0 -700");
		}

		Assert.Single(EngineLoop.AllObjects, Object => Object.name == "UserNameLabel" && Object.activeInHierarchy && Object.GetComponent<UILabel>().text == "새친구");
	}

	[Fact]
	public void ThirtiethInviteWithTheHunterHeldPaysTwentyThousandGold()
	{
		Lobby();
		User.InviteCount = 29;
		GameObject.Find("HeroDataSettings").GetComponent<CharacterStateScript>().CharacterState[(int)CharacterStateScript.WeaponCharacterType.TYPE_COWBOY].CharacterPurchase = 1;
		Click("StartMenuGUI OnAddFriendClick");
		Until(() => Shown("새친구"));
		TapRow("새친구");
		Click("UIMessagePopup OnMessageYesClick");
		Until(() => Shown("이미 Hunter를 보유중이므로\n20000 골드가 지급되었습니다."));
		Click("UIMessagePopup OnMessageOkClick");
		Click("wait 1");

		Assert.False(Shown("이미 Hunter를 보유중이므로\n20000 골드가 지급되었습니다."));
		Assert.Equal(21000, User.TotalGold);
		Assert.Equal(21000, Saved("TotalGold", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void TwentyInvitesADayIsTheLimit()
	{
		Lobby();
		User.DayInviteCount = 20;
		Click("StartMenuGUI OnAddFriendClick");
		Until(() => Shown("새친구"));
		TapRow("새친구");

		Assert.True(Shown("하루에 20명까지 초대하실 수 있습니다."));
		Click("UIMessagePopup OnMessageOkClick");
		Assert.Equal(0, Saved("InviteCount", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void BoastingToAFriendSavesTheMindPoints()
	{
		Lobby();
		// The result's rank change popup opens this list with its boast button (UIRankChange.OnRankChangeBoastClick).
		GUIManager.OpenBoastFriendPopup();
		Until(() => Shown("옛친구님에게 카카오톡으로"));
		Assert.False(Shown(strName + "님에게 카카오톡으로"));
		TapRow("옛친구님에게 카카오톡으로");
		Assert.True(Shown("[64AAFF]옛친구[-]님에게\n카카오톡 메세지로 자랑하시겠습니까?\n(정신력점수 +5점)"));
		Click("UIMessagePopup OnMessageYesClick");
		Until(() => Saved("DayBoastBoxExp", "HVZ_ClientBaseTableInfoTStore") == 5);

		Assert.Equal(5, Saved("OpenBoxCurrentExp", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void BoastPastTheDaysLimitEarnsAndSavesNothing()
	{
		Lobby();
		User.DayBoastBoxExp = User.TodayBoastMPPoint;
		GUIManager.OpenBoastFriendPopup();
		Until(() => Shown("옛친구님에게 카카오톡으로"));
		TapRow("옛친구님에게 카카오톡으로");
		Click("UIMessagePopup OnMessageYesClick");
		Click("wait 1");

		Assert.False(Shown("네트워크 오류가 발생하였습니다."));
		Assert.False(GameObject.Find("ConnectGUI").GetComponent<UIConnect>().isCalculating);
		Assert.Equal(0, User.OpenBoxCurrentExp);
		Assert.Equal(0, Saved("OpenBoxCurrentExp", "HVZ_ClientBaseTableInfoTStore"));
	}

	[Fact]
	public void CrystalGiftFailsAtBillingAndGivesNothing()
	{
		Lobby();
		Click("StartMenuGUI OnBuyCashClick");
		Click("CashBuyGUI OnGiftCashClick1");
		// The friend comes after the list's first rows: the list is dragged down a page of ten rows at a
		// time, as a user would, until its row is built.
		Transform Panel = GameObject.Find("GiftPanel_ClipView").transform;
		for (int nPage = 1; nPage <= 20 && !Shown("옛친구님에게 크리스탈을"); nPage++)
		{
			Panel.localPosition = new Vector3(0f, nPage * 560f, 0f);
			EngineLoop.Run(0.2f);
		}
		Until(() => Shown("옛친구님에게 크리스탈을"));
		TapRow("옛친구님에게 크리스탈을");
		Assert.True(Shown("옛친구님에게 크리스탈 10개를\n선물하시겠습니까?"));
		Click("UIMessagePopup OnMessageYesClick");
		Until(() => Shown("결제가 실패하였습니다."));

		Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*) FROM HVZ_InviteFriendTableInfoTStore WHERE UniqueName = @a", strFriendID)));
		Assert.Equal(0, Saved("TotalCash", "HVZ_ClientBaseTableInfoTStore"));
	}
}
