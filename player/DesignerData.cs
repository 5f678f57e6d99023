using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The inspector values of the scene's components and of the prefabs, kept in data/ as JSON: one file
/// an object (or prefab), whose keys are "Component" for the object's own components and
/// "child/path:Component" for its children's. Reference fields (objects, components) are wired in code.
/// Animation clips in a component's fields are also added to the object's Animation.
/// </summary>
public static class DesignerData
{
	static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
	{
		ObjectCreationHandling = ObjectCreationHandling.Replace,
		MissingMemberHandling = MissingMemberHandling.Error,
	};

	static string strFolder;

	/// <summary>data/ beside the program, or the repository's data/ when run from a build folder.</summary>
	public static string Folder
	{
		get
		{
			if (strFolder == null)
			{
				string strDir = AppContext.BaseDirectory;
				strFolder = Path.Combine(strDir, "data");
				for (DirectoryInfo Dir = new DirectoryInfo(strDir); Dir != null; Dir = Dir.Parent)
				{
					string strCandidate = Path.Combine(Dir.FullName, "data");
					if (File.Exists(Path.Combine(strCandidate, "MainRoot.json")))
					{
						strFolder = strCandidate;
						break;
					}
				}
			}
			return strFolder;
		}
	}

	public static JObject Read(string strFile)
	{
		return JObject.Parse(File.ReadAllText(Path.Combine(Folder, strFile + ".json")));
	}

	/// <summary>Applies data/&lt;strFile&gt;.json to the object and its children.</summary>
	public static void Apply(GameObject Root, string strFile)
	{
		foreach (KeyValuePair<string, JToken> Pair in Read(strFile))
		{
			string strKey = Pair.Key;
			int nColon = strKey.LastIndexOf(':');
			string strPath = nColon >= 0 ? strKey.Substring(0, nColon) : string.Empty;
			string strComponent = nColon >= 0 ? strKey.Substring(nColon + 1) : strKey;
			Transform Target = strPath.Length == 0 ? Root.transform : Root.transform.Find(strPath);
			if (Target == null)
			{
				throw new InvalidDataException(strFile + ".json: no child " + strPath + " under " + Root.name);
			}
			Component Component = Target.gameObject.GetComponent(strComponent);
			if (Component == null)
			{
				throw new InvalidDataException(strFile + ".json: no " + strComponent + " on " + Target.name);
			}
			Populate(Component, Pair.Value);
		}
	}

	public static void Populate(object Target, JToken Data)
	{
		using (JsonReader Reader = Data.CreateReader())
		{
			JsonSerializer.Create(Settings).Populate(Reader, Target);
		}
		Component Component = Target as Component;
		if (Component != null)
		{
			AddClips(Component);
		}
	}

	/// <summary>Gives the object's Animation every clip held in the component's fields.</summary>
	static void AddClips(Component Component)
	{
		Animation Animation = Component.GetComponent<Animation>();
		if (Animation == null || Component is Animation)
		{
			return;
		}
		foreach (FieldInfo Field in Component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			object Value = Field.GetValue(Component);
			if (Value is AnimationClip)
			{
				AddClip(Animation, (AnimationClip)Value);
			}
			else if (Value is AnimationClip[])
			{
				foreach (AnimationClip Clip in (AnimationClip[])Value)
				{
					AddClip(Animation, Clip);
				}
			}
		}
	}

	static void AddClip(Animation Animation, AnimationClip Clip)
	{
		if (Clip != null && Animation[Clip.name] == null)
		{
			Animation.AddClip(Clip, Clip.name);
		}
	}
}
