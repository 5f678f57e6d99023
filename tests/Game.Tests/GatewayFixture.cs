using System;
using System.IO;
using System.Linq;
using System.Threading;
using MySqlConnector;
using UnityEngine;
using Xunit;

// What the tests that reach the gateway share: the http_proxy setting that db/server.sh writes, the game scene
// built by the player's code, frames until an answer has been read, fresh user names, the player's input
// lines and the database rows.
static class GatewayFixture
{
	public static void Require()
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy")))
		{
			throw new InvalidOperationException("http_proxy is not set: run db/server.sh start <dir> and source <dir>/env.sh first");
		}
	}

	// Scene 1 with the loading sequence held (MainRoot drives it only in ConnectDatabaseScene), once its time request is answered.
	public static MainRoot LoadGame()
	{
		EngineLoop.Reset();
		MainRoot.MainSceneEventReason = MainRoot.SceneEventChangeReason.None;
		MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.Done;
		Application.persistentDataPath = Directory.CreateTempSubdirectory("gateway").FullName;
		EngineLoop.SceneLoader = Scenes.Build;
		Application.LoadLevel(1);
		EngineLoop.Frame();		// the scene is built at the end of this frame
		MainRoot Root = GameObject.Find("MainRoot").GetComponent<MainRoot>();
		Until(() => Root.DateTimeInit);
		return Root;
	}

	// Runs frames until the condition holds; the answers come over real HTTP, so this waits in real time (10 s at most).
	public static void Until(Func<bool> Done)
	{
		DateTime End = DateTime.Now.AddSeconds(10);
		while (!Done() && DateTime.Now < End)
		{
			EngineLoop.Frame();
			Thread.Sleep(2);
		}
		Assert.True(Done());
	}

	// Starts a request of the loading sequence and returns the step that its answer leads to.
	public static MainRoot.ConnectDatabaseEventChangeReason Step(Action Request)
	{
		MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.Done;
		Request();
		Until(() => MainRoot.ConnectEventReason != MainRoot.ConnectDatabaseEventChangeReason.Done);
		return MainRoot.ConnectEventReason;
	}

	public static bool Shown(string strText)
	{
		foreach (GameObject Object in EngineLoop.AllObjects)
		{
			UILabel Label = Object.GetComponent<UILabel>();
			if (Label != null && Object.activeInHierarchy && Label.text == strText)
			{
				return true;
			}
		}
		return false;
	}

	public static string NewName()
	{
		return "t" + Guid.NewGuid().ToString("N").Substring(0, 12);
	}

	// A fresh process on that settings folder: what the last run left in the scripts' static fields is gone.
	public static void Launch(string strSettings)
	{
		EngineLoop.Reset();
		MainRoot.NickName = string.Empty;
		MainRoot.Password = string.Empty;
		MainRoot.MainSceneEventReason = MainRoot.SceneEventChangeReason.None;
		MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.None;
		Scenes.Start(strSettings);
	}

	// A new account made through the terms and name pages; the lobby loads after this.
	public static void NewAccount(string strName, string strPassword)
	{
		Until(() => Shown("이용약관에 동의합니다."));
		Click("ConditionGUI OnConditionOk");
		Until(() => Shown("4~10 Please enter a username."));
		Click("wait 0.1");
		Click("type UINickName " + strName);
		Click("type UINickName " + strPassword);
	}

	// A line of input as the player reads it ("click" when no command is given); it must print nothing,
	// and nothing it sets going may throw (the engine prints what a handler throws and goes on).
	public static void Click(string strLine)
	{
		StringWriter Output = new StringWriter();
		StringWriter Printed = new StringWriter();
		TextWriter Console0 = Console.Out;
		string[] Commands = { "click", "type", "drag", "wait", "key", "screen" };
		Console.SetOut(Printed);
		try
		{
			PlayerInput.Execute(Commands.Contains(strLine.Split(' ')[0]) ? strLine : "click " + strLine, Output);
			PlayerInput.Execute("wait 0.3", Output);
		}
		finally
		{
			Console.SetOut(Console0);
			Console0.Write(Printed.ToString());
		}
		Assert.Equal("", Output.ToString());
		Assert.DoesNotContain("Exception: ", Printed.ToString());
	}

	// What the database holds in that column of the logged-in user's row.
	public static int Saved(string strColumn, string strTable)
	{
		string strName = GameObject.Find("ClientUserData").GetComponent<ClientUserDataScript>().UniqueID;
		return Convert.ToInt32(Sql("SELECT `" + strColumn + "` FROM `" + strTable + "` WHERE UniqueName = @a", strName));
	}

	// Runs a statement with the values as @a, @b, ...; returns the first column of its first row.
	public static object Sql(string strQuery, params object[] Values)
	{
		using (MySqlConnection Connection = new MySqlConnection("Server=" + Environment.GetEnvironmentVariable("GAME_DB_SOCKET") + ";Protocol=Unix;User ID=root;Database=compass2012"))
		{
			Connection.Open();
			MySqlCommand Command = new MySqlCommand(strQuery, Connection);
			for (int i = 0; i < Values.Length; i++)
			{
				Command.Parameters.AddWithValue("@" + (char)('a' + i), Values[i]);
			}
			return Command.ExecuteScalar();
		}
	}
}
