/*
 * Tests the game's own classes (MainRoot, SqlTableEditor, UIConnect, UICashBuy, MySQLWrapper)
 * against the running gateway, which they reach through http_proxy. Most tests load scene 1 with
 * LoadGame and then start one request at a time. Step reports which connect step each answer leads
 * to. The wrapper tests read rows back through MySQLWrapper directly. NickName and Password are
 * static on MainRoot, so Dispose clears them to keep one test's account out of the next.
 */
using System;
using UnityEngine;
using Xunit;
using static GatewayFixture;
using Reason = MainRoot.ConnectDatabaseEventChangeReason;

// The gateway stand-in on MariaDB, its answers read by the game's own code. Needs the http_proxy that db/server.sh writes to <dir>/env.sh.
public class GatewayTests : IDisposable
{
	/// <summary>
	/// Base of every wrapper URL; NewWrapper appends the script's file name to it.
	/// </summary>
	const string Server = "http://www.game-server.example/xe/hvz_1/TStore/";

	public GatewayTests()
	{
		// Throws before any frame runs when the proxy is not set, so a missing gateway fails here
		// and not in a later wait.
		Require();
		EngineLoop.Reset();
	}

	public void Dispose()
	{
		MainRoot.NickName = string.Empty;
		MainRoot.Password = string.Empty;
		EngineLoop.Reset();
	}

	/// <summary>
	/// Puts a wrapper on a fresh GameObject and points it at one script, so the tests can read or
	/// write rows outside the game's own request flow.
	/// </summary>
	static MySQLWrapper NewWrapper(string strFile)
	{
		MySQLWrapper Wrapper = new GameObject("MySQLWrapper").AddComponent<MySQLWrapper>();
		Wrapper.MySQLCreateURL(Server + strFile);
		return Wrapper;
	}

	[Fact]
	public void TimeAndGameInfoReachMainRoot()
	{
		MainRoot Root = LoadGame();
		SqlTableEditor Sql = Root.GetComponent<SqlTableEditor>();

		// LoadGame has already waited for DateTimeInit, so the server's time is in place; it must
		// lie within a minute either side of the local clock.
		Assert.InRange(Root.CurrentDateTime, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
		Assert.Equal(Reason.GetUserDatabase, Step(Sql.GetBaseTableInfo));
		Assert.False(Root.Inspect);
		Assert.Equal(Root.CurrentGameVersion, Root.ServerGameVersion);
	}

	[Fact]
	public void NewNameIsCreatedWithTheRowsTheGameUpdates()
	{
		MainRoot Root = LoadGame();
		SqlTableEditor Sql = Root.GetComponent<SqlTableEditor>();
		UIConnect Connect = GameObject.Find("ConnectGUI").GetComponent<UIConnect>();
		MainRoot.NickName = NewName();
		MainRoot.Password = "pass1";

		// An unknown name leads SelectUserInfomation to CreateUser, and creating the account fills
		// in a nonzero UserID. Selecting the same name again then finds the row and goes straight
		// to GetGameDatabase.
		Assert.Equal(Reason.CreateUser, Step(Sql.SelectUserInfomation));
		Assert.Equal(Reason.GetGameDatabase, Step(Sql.CreateUserDatabase));
		Assert.NotEqual(0u, GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>().UserID);
		Assert.Equal(Reason.GetGameDatabase, Step(Sql.SelectUserInfomation));

		// The start of a game updates the user's rows of three tables in one statement.
		Connect.isCalculating = true;
		// isCalculating is set before the call so that the wait below lasts until the threaded
		// query clears it; left false, the wait would pass at once.
		Connect.ThreadedStartGameQuery();
		Until(() => !Connect.isCalculating);
		// Fields come back as strings, so one game played reads as "1".
		MSWRecordSet Rs = NewWrapper("getdatabasetableinfo.php").Query("compass2012", "SELECT PlayGameCount FROM HVZ_ClientRecordInfoTStore WHERE UniqueName = '" + MainRoot.NickName + "'");
		Assert.True(Rs.Read());
		Assert.Equal("1", Rs.Fields["PlayGameCount"]);
	}

	[Fact]
	public void TakenNameIsRefused()
	{
		MainRoot Root = LoadGame();
		SqlTableEditor Sql = Root.GetComponent<SqlTableEditor>();
		MainRoot.NickName = NewName();
		MainRoot.Password = "pass1";
		Assert.Equal(Reason.GetGameDatabase, Step(Sql.CreateUserDatabase));

		// The second creation uses the same name with another password.
		MainRoot.Password = "pass2";
		Root.UIStartLoadingScript.NickName = new GameObject("UINickName");	// the name prompt, made by the loading page before the account step
		Root.UIStartLoadingScript.NickName.SetActive(false);
		// Done is set by hand so that finding Done afterwards shows the refusal did not move the
		// sequence on.
		MainRoot.ConnectEventReason = Reason.Done;
		Sql.CreateUserDatabase();

		Until(() => Shown("사용중이거나 잘못된 아이디입니다."));
		Assert.True(Root.UIStartLoadingScript.NickName.activeSelf);
		Assert.Equal(Reason.Done, MainRoot.ConnectEventReason);
	}

	[Fact]
	public void FailingStatementTakesTheNetworkErrorPath()
	{
		MainRoot Root = LoadGame();
		UIConnect Connect = GameObject.Find("ConnectGUI").GetComponent<UIConnect>();

		// The statement names a table that does not exist, so it fails, and the game should mark
		// itself disconnected and show its network error.
		Root.GetComponent<SqlTableEditor>().UpdateQueryString("UPDATE HVZ_NoSuchTable SET Value = 1");

		Until(() => Connect.isDisconnected);
		Until(() => Shown("네트워크 오류가 발생하였습니다."));
	}

	[Fact]
	public void BillingNeverAnswersPaid()
	{
		LoadGame();
		UICashBuy CashBuy = GameObject.Find("CashBuyGUI").GetComponent<UICashBuy>();

		// Even an empty form ends in the failure popup, because the billing answer is never read
		// as paid.
		CashBuy.StartCoroutine(CashBuy.RequestTStore(new WWWForm()));

		Until(() => Shown("결제가 실패하였습니다."));
	}

	[Fact]
	public void WrapperQueryReadsWhatNonQuerySaved()
	{
		MySQLWrapper Wrapper = NewWrapper("selectupdatequerywrapper.php");
		string strName = NewName();

		// NonQuery answers 0 on success even though two rows are inserted, so its result is not a
		// row count.
		Assert.Equal(0, Wrapper.NonQuery("compass2012", "INSERT INTO HVZ_InviteFriendTableInfoTStore (UniqueName, SendUniqueName, OperatorGiftGold, Invited) VALUES('" + strName + "', '운영자', '1000', '3'), ('" + strName + "', 'friend', '0', '5')"));
		// Ordering by InviteCountID returns the rows in the order they were inserted.
		MSWRecordSet Rs = Wrapper.Query("compass2012", "SELECT SendUniqueName, OperatorGiftGold, Invited FROM HVZ_InviteFriendTableInfoTStore WHERE UniqueName = '" + strName + "' ORDER BY InviteCountID");

		Assert.Equal(2, Rs.Rows.Count);
		Assert.True(Rs.Read());
		Assert.Equal("운영자", Rs.Fields["SendUniqueName"]);
		Assert.Equal("1000", Rs.Fields["OperatorGiftGold"]);
		Assert.True(Rs.Read());
		Assert.Equal("5", Rs.Fields["Invited"]);
	}

	[Fact]
	public void WrapperFailingStatementGivesNullAndMinusOne()
	{
		MySQLWrapper Wrapper = NewWrapper("selectupdatequerywrapper.php");

		// A failing statement makes Query return null and NonQuery return -1.
		Assert.Null(Wrapper.Query("compass2012", "SELECT * FROM HVZ_NoSuchTable"));
		Assert.Equal(-1, Wrapper.NonQuery("compass2012", "UPDATE HVZ_NoSuchTable SET Value = 1"));
	}
}
