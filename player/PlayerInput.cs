using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The stand-in for the touch screen and the display: one command a line.
///   click &lt;object&gt; &lt;function&gt;   what an NGUI button does: SendMessage(function) to the object
///   type &lt;object&gt; &lt;text&gt;        sets the UIInput on the object and submits it
///                               (object#n: the n-th active object of that name, in screen's order)
///   drag &lt;object&gt; &lt;dx&gt; &lt;dy&gt;     drags that scroll view as a finger would (dy &gt; 0 brings lower rows up)
///   key &lt;KeyCode&gt;               the next frame's key press
///   touch &lt;x&gt; &lt;y&gt; down|up      the next frame's touch
///   wait &lt;seconds&gt;             runs frames for that much game time
///   screen                      prints every active label's text and sprite's name with its path,
///                               each playing sound, and each monster or bomb in view with its touch point
/// </summary>
public static class PlayerInput
{
	public static void Execute(string strLine, TextWriter Output)
	{
		string strTrim = strLine.Trim();
		if (strTrim.Length == 0 || strTrim.StartsWith("#"))
		{
			return;
		}
		string[] Words = strTrim.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
		string strCommand = Words[0].ToLowerInvariant();
		try
		{
			switch (strCommand)
			{
			case "wait":
				Wait(Words, Output);
				break;
			case "screen":
				Screen(Output);
				break;
			case "click":
				Click(Words, Output);
				break;
			case "type":
				Type(strTrim, Output);
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), Words[1], true));
				break;
			case "touch":
				Touch(Words);
				break;
			case "drag":
				Drag(strTrim, Output);
				break;
			default:
				Output.WriteLine("? unknown command: " + strCommand + " (click, type, drag, key, touch, wait, screen)");
				break;
			}
		}
		catch (Exception e) when (!(e is OutOfMemoryException))
		{
			Output.WriteLine("? " + strCommand + ": " + e.Message);
		}
		Output.Flush();
	}

	/// <summary>One frame; an exception that escapes the engine's frame is printed, not fatal.</summary>
	public static void RunFrame(TextWriter Output)
	{
		try
		{
			EngineLoop.Frame();
		}
		catch (Exception e) when (!(e is OutOfMemoryException))
		{
			Output.WriteLine("! frame: " + e);
		}
	}

	/// <summary>
	/// Runs the frames of that many seconds, paced to the clock as the display would be, so that
	/// what the game waits for outside (the server) has that time too.
	/// </summary>
	static void Wait(string[] Words, TextWriter Output)
	{
		float fSeconds = Words.Length > 1 ? float.Parse(Words[1], CultureInfo.InvariantCulture) : 1.0f;
		int nFrames = (int)Math.Round(fSeconds * 30.0f);
		System.Diagnostics.Stopwatch Clock = System.Diagnostics.Stopwatch.StartNew();
		for (int i = 0; i < nFrames && !Application.HasQuit; i++)
		{
			int nAhead = (int)(i * 1000.0 / 30.0 - Clock.Elapsed.TotalMilliseconds);
			if (nAhead > 0)
			{
				System.Threading.Thread.Sleep(nAhead);
			}
			RunFrame(Output);
		}
	}

	static void Click(string[] Words, TextWriter Output)
	{
		if (Words.Length < 3)
		{
			Output.WriteLine("? click <object> <function>");
			return;
		}
		GameObject Target = FindObject(Words[1]);
		if (Target == null)
		{
			Output.WriteLine("? no object " + Words[1]);
			return;
		}
		Target.SendMessage(Words[2].Trim(), SendMessageOptions.DontRequireReceiver);
	}

	static void Type(string strLine, TextWriter Output)
	{
		string[] Words = strLine.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
		if (Words.Length < 2)
		{
			Output.WriteLine("? type <object> <text>");
			return;
		}
		GameObject Target = FindObject(Words[1]);
		UIInput InputField = Target != null ? Target.GetComponent<UIInput>() : null;
		if (InputField == null)
		{
			Output.WriteLine("? no input field " + Words[1]);
			return;
		}
		InputField.value = Words.Length > 2 ? Words[2] : string.Empty;
		InputField.Submit();
	}

	static void Touch(string[] Words)
	{
		string[] Parts = string.Join(" ", Words.Skip(1)).Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float fX = float.Parse(Parts[0], CultureInfo.InvariantCulture);
		float fY = float.Parse(Parts[1], CultureInfo.InvariantCulture);
		bool bDown = Parts.Length < 3 || Parts[2].ToLowerInvariant() != "up";
		Input.SetTouch(fX, fY, bDown);
	}

	/// <summary>
	/// A finger on the scroll view, moved by (dx, dy) over frames of at most 20 units each, then lifted.
	/// </summary>
	static void Drag(string strLine, TextWriter Output)
	{
		string[] Words = strLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (Words.Length < 4)
		{
			Output.WriteLine("? drag <object> <dx> <dy>");
			return;
		}
		GameObject Target = FindObject(Words[1]);
		UIScrollView View = Target != null ? Target.GetComponent<UIScrollView>() : null;
		if (View == null)
		{
			Output.WriteLine("? no scroll view " + Words[1]);
			return;
		}
		Vector3 Move = new Vector3(float.Parse(Words[2], CultureInfo.InvariantCulture), float.Parse(Words[3], CultureInfo.InvariantCulture), 0.0f);
		int nFrames = Math.Max(1, (int)Math.Ceiling(Move.magnitude / 20.0f));
		View.Press(true);
		for (int i = 0; i < nFrames; i++)
		{
			View.MoveRelative(Move * (1.0f / nFrames));
			RunFrame(Output);
		}
		View.Press(false);
	}

	/// <summary>
	/// Every active label's text and every active sprite's name, with the object's path, one a line;
	/// then each playing sound {sound clip volume} and each monster or bomb in view {tag touch x y}.
	/// </summary>
	public static void Screen(TextWriter Output)
	{
		foreach (string strLine in ScreenLines())
		{
			Output.WriteLine(strLine);
		}
	}

	public static List<string> ScreenLines()
	{
		List<string> Lines = new List<string>();
		Camera View = Camera.main;
		foreach (GameObject Object in EngineLoop.AllObjects.ToList())
		{
			if (Object == null || !Object.activeInHierarchy)
			{
				continue;
			}
			UILabel Label = Object.GetComponent<UILabel>();
			if (Label != null && Label.enabled)
			{
				Lines.Add(PathOf(Object) + " \"" + (Label.text ?? string.Empty).Replace("\n", "\\n") + "\"");
			}
			UISprite Sprite = Object.GetComponent<UISprite>();
			if (Sprite != null && Sprite.enabled)
			{
				Lines.Add(PathOf(Object) + " [" + Sprite.spriteName + "]");
			}
			AudioSource Sound = Object.GetComponent<AudioSource>();
			if (Sound != null && Sound.isPlaying)
			{
				Lines.Add(PathOf(Object) + " {sound " + (Sound.clip != null ? Sound.clip.name : "-") + " " + Sound.volume.ToString(CultureInfo.InvariantCulture) + "}");
			}
			BoxCollider Box = Object.GetComponent<BoxCollider>();
			Vector3 Point = Box != null && Box.enabled && Object.tag.StartsWith("Mob") && View != null ? View.WorldToScreenPoint(Object.transform.position) : Vector3.zero;
			if (Point.z > 0 && Point.x >= 0 && Point.x <= UnityEngine.Screen.width && Point.y >= 0 && Point.y <= UnityEngine.Screen.height)
			{
				Lines.Add(PathOf(Object) + " {" + Object.tag + " touch " + Math.Round(Point.x) + " " + Math.Round(Point.y) + "}");
			}
		}
		return Lines;
	}

	public static string PathOf(GameObject Object)
	{
		string strPath = Object.name;
		Transform Parent = Object.transform.parent;
		while (Parent != null)
		{
			strPath = Parent.name + "/" + strPath;
			Parent = Parent.parent;
		}
		return strPath;
	}

	/// <summary>
	/// By name or by path (a path may leave out leading parents); a prefab's copy also answers to
	/// the prefab's name (UINickName for UINickName(Clone)). Active objects first; name#n is the
	/// n-th active one.
	/// </summary>
	public static GameObject FindObject(string strName)
	{
		GameObject Inactive = null;
		int nNth = 1;
		int nHash = strName.LastIndexOf('#');
		if (nHash > 0 && int.TryParse(strName.Substring(nHash + 1), out int nNumber))
		{
			nNth = nNumber;
			strName = strName.Substring(0, nHash);
		}
		int nFound = 0;
		foreach (GameObject Object in EngineLoop.AllObjects.ToList())
		{
			if (Object == null)
			{
				continue;
			}
			bool bMatch = Object.name == strName || Object.name == strName + "(Clone)";
			if (!bMatch && strName.Contains("/"))
			{
				string strPath = PathOf(Object);
				bMatch = strPath == strName || strPath.EndsWith("/" + strName);
			}
			if (!bMatch)
			{
				continue;
			}
			if (Object.activeInHierarchy && ++nFound == nNth)
			{
				return Object;
			}
			if (Inactive == null)
			{
				Inactive = Object;
			}
		}
		return nNth == 1 ? Inactive : null;
	}
}
