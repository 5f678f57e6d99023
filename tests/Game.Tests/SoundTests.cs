using System.IO;
using UnityEngine;
using Xunit;
using static GatewayFixture;

// The interface sounds as a user hears them: a lobby button with effects on, then the options' effects switch,
// saved and read again at the next start.
public class SoundTests
{
	[Fact]
	public void LobbyClickPlaysItsClipAtFullVolumeAndTheSavedFxSwitchSilencesIt()
	{
		Require();
		string strSettings = Directory.CreateTempSubdirectory("sound").FullName;
		string strName = NewName();
		Launch(strSettings);
		NewAccount(strName, "pw" + strName);
		AudioSource Sound = InLobby();

		Click("StartMenuGUI OnOptionPress");
		Assert.Equal("Rock_Click", Sound.clip.name);
		Assert.Equal(1.0f, Sound.volume);

		Click("StartMenuGUI OnOptionClick");
		Click("UIOption OnFXOffClick");
		Click("UIOption OnPopupClose");
		Assert.Contains("<FX>0</FX>", File.ReadAllText(Path.Combine(strSettings, "hvzkakao_dataScript.xml")));

		Launch(strSettings);
		Sound = InLobby();
		Click("StartMenuGUI OnOptionPress");
		Assert.Null(Sound.clip);
		EngineLoop.Reset();
	}

	// The GUI sound's AudioSource once the lobby shows the day's attendance gold (its popup closed if it shows).
	static AudioSource InLobby()
	{
		Until(() => GameObject.Find("ClientUserData") != null);
		ClientUserDataScript User = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>();
		Until(() => User.TotalGold == 1000);
		if (GameObject.Find("UIAttendance(Clone)") != null)
		{
			Click("UIAttendance OnPopupClose");
		}
		return GameObject.Find("GUISound").GetComponent<GUISound>().audioSource;
	}
}
