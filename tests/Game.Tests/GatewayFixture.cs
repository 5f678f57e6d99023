using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// What the tests that reach the gateway share: the http_proxy setting that db/server.sh writes, the game scene
// built by the player's code, frames until an answer has been read, and fresh user names.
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
}
