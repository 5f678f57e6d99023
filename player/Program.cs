using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part for this game. The settings folder
/// (Application.persistentDataPath) is the first argument or the GAME_SETTINGS_DIR setting.
/// Frames run at 30 a second of wall time while standard input lines are read and executed.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string strSettings = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SETTINGS_DIR");
		if (string.IsNullOrEmpty(strSettings))
		{
			System.Console.Error.WriteLine("usage: Player <settings-folder>   (or set GAME_SETTINGS_DIR)");
			return 2;
		}
		Directory.CreateDirectory(strSettings);

		Scenes.Start(Path.GetFullPath(strSettings));

		BlockingCollection<string> InputLines = new BlockingCollection<string>();
		Thread Reader = new Thread(() =>
		{
			string strLine;
			while ((strLine = System.Console.In.ReadLine()) != null)
			{
				InputLines.Add(strLine);
			}
			InputLines.CompleteAdding();
		});
		Reader.IsBackground = true;
		Reader.Start();

		Stopwatch Clock = Stopwatch.StartNew();
		double fNextFrame = 0;
		const double fFrameSec = 1.0 / 30.0;
		while (!Application.HasQuit)
		{
			string strLine;
			while (InputLines.TryTake(out strLine))
			{
				PlayerInput.Execute(strLine, System.Console.Out);
				if (Application.HasQuit)
				{
					break;
				}
			}
			if (InputLines.IsCompleted || Application.HasQuit)
			{
				break;
			}

			double fNow = Clock.Elapsed.TotalSeconds;
			if (fNow >= fNextFrame)
			{
				PlayerInput.RunFrame(System.Console.Out);
				fNextFrame += fFrameSec;
				if (fNextFrame < fNow)
				{
					fNextFrame = fNow;
				}
			}
			else
			{
				string strWaiting;
				int nSleep = (int)((fNextFrame - fNow) * 1000);
				if (InputLines.TryTake(out strWaiting, Math.Max(nSleep, 0)))
				{
					PlayerInput.Execute(strWaiting, System.Console.Out);
				}
			}
		}
		return 0;
	}
}
