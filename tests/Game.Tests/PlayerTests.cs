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

		GatewayFixture.Launch(strSettings);
		GatewayFixture.NewAccount(strName, "pw" + strName);
		GatewayFixture.Until(() => Lobby() != null);

		ClientUserDataScript User = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>();
		List<string> Screen = Lobby();
		Assert.Contains(Screen, Line => Line.EndsWith("/MainGoldLabel \"" + User.TotalGold.ToString("N0", CultureInfo.InvariantCulture) + "\""));
		Assert.Contains(Screen, Line => Line.EndsWith("/MainCashLabel \"0\""));
		Assert.Equal(strName, User.UniqueID);
		Assert.Contains("<UniqueName>" + strName + "</UniqueName>", File.ReadAllText(Path.Combine(strSettings, "hvzkakao_dataScript.xml")));

		GatewayFixture.Launch(strSettings);
		GatewayFixture.Until(() => Lobby() != null);
		Assert.Equal(strName, GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>().UniqueID);
	}

	// The screen once the lobby shows the player's level, else null.
	static List<string> Lobby()
	{
		List<string> Screen = PlayerInput.ScreenLines();
		return Screen.Exists(Line => Line.EndsWith("/MainLevelLabel \"1\"")) ? Screen : null;
	}
}
