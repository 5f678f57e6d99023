using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The start as a new user makes it: the intro, the terms, an ID and a password typed in, the account
// created on the gateway and the lobby showing it; a second start with the same settings logs in by itself.
public class PlayerTests
{
	[Fact]
	public void NewUserReachesTheLobbyAndTheNextStartLogsIn()
	{
		GatewayFixture.Require();
		string strSettings = Directory.CreateTempSubdirectory("player").FullName;
		string strName = GatewayFixture.NewName();
		StringWriter Output = new StringWriter();

		Launch(strSettings);
		GatewayFixture.Until(() => GatewayFixture.Shown("이용약관에 동의합니다."));
		PlayerInput.Execute("click ConditionGUI OnConditionOk", Output);
		GatewayFixture.Until(() => GatewayFixture.Shown("4~10 Please enter a username."));
		PlayerInput.Execute("wait 0.1", Output);
		PlayerInput.Execute("type UINickName " + strName, Output);
		PlayerInput.Execute("type UINickName pw" + strName, Output);
		GatewayFixture.Until(() => Lobby() != null);

		ClientUserDataScript User = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>();
		List<string> Screen = Lobby();
		Assert.Contains(Screen, Line => Line.EndsWith("/MainGoldLabel \"" + User.TotalGold.ToString("N0", CultureInfo.InvariantCulture) + "\""));
		Assert.Contains(Screen, Line => Line.EndsWith("/MainCashLabel \"0\""));
		Assert.Equal(strName, User.UniqueID);
		Assert.Equal("", Output.ToString());
		Assert.Contains("<UniqueName>" + strName + "</UniqueName>", File.ReadAllText(Path.Combine(strSettings, "hvzkakao_dataScript.xml")));

		Launch(strSettings);
		GatewayFixture.Until(() => Lobby() != null);
		Assert.Equal(strName, GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>().UniqueID);
	}

	// A fresh process: what the last run left in the scripts' static fields is gone.
	static void Launch(string strSettings)
	{
		EngineLoop.Reset();
		MainRoot.NickName = string.Empty;
		MainRoot.Password = string.Empty;
		MainRoot.MainSceneEventReason = MainRoot.SceneEventChangeReason.None;
		MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.None;
		Scenes.Start(strSettings);
	}

	// The screen once the lobby shows the player's level, else null.
	static List<string> Lobby()
	{
		List<string> Screen = PlayerInput.ScreenLines();
		return Screen.Exists(Line => Line.EndsWith("/MainLevelLabel \"1\"")) ? Screen : null;
	}
}
