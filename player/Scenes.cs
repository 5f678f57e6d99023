using System;
using UnityEngine;

/// <summary>
/// The scenes of the build settings, made in code: scene 0 is the intro, scene 1 the game. Every object
/// the scripts find by name is made here with the components they get from it, its designer data from
/// data/, and the prefabs the scripts load are registered.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// What the player does at launch: the settings folder becomes Application.persistentDataPath and
	/// scene 0 is loaded (its objects wake once the whole scene is there).
	/// </summary>
	public static void Start(string strSettingsFolder)
	{
		Application.persistentDataPath = strSettingsFolder;
		EngineLoop.SceneLoader = Build;
		Application.LoadLevel(0);
		EngineLoop.Frame();
	}

	public static void Build(int nIndex)
	{
		if (nIndex == 0)
		{
			BuildIntro();
		}
		else
		{
			BuildGame();
		}
	}

	//--------------------------------------------
	// Helpers
	//--------------------------------------------
	internal static GameObject Obj(GameObject Parent, string strName, params Type[] Components)
	{
		GameObject Object = new GameObject(strName);
		if (Parent != null)
		{
			Object.transform.parent = Parent.transform;
		}
		foreach (Type Component in Components)
		{
			Object.AddComponent(Component);
		}
		return Object;
	}

	/// <summary>A child that starts inactive (the scripts show it with SetActive).</summary>
	internal static GameObject Hidden(GameObject Parent, string strName, params Type[] Components)
	{
		GameObject Object = Obj(Parent, strName, Components);
		Object.SetActive(false);
		return Object;
	}

	internal static UILabel Label(GameObject Parent, string strName, string strText = "")
	{
		UILabel NewLabel = Obj(Parent, strName, typeof(UILabel)).GetComponent<UILabel>();
		NewLabel.text = strText;
		return NewLabel;
	}

	internal static UISprite Sprite(GameObject Parent, string strName, string strSpriteName = null)
	{
		UISprite NewSprite = Obj(Parent, strName, typeof(UISprite)).GetComponent<UISprite>();
		NewSprite.spriteName = strSpriteName ?? strName;
		return NewSprite;
	}

	/// <summary>A sprite drawn only when the scripts turn it on.</summary>
	internal static UISprite Off(UISprite Sprite)
	{
		Sprite.enabled = false;
		return Sprite;
	}

	internal static UILabel Off(UILabel Label)
	{
		Label.enabled = false;
		return Label;
	}

	/// <summary>A button: a sprite with a collider, the way NGUI buttons are made.</summary>
	internal static UISprite Button(GameObject Parent, string strName, string strSpriteName = null)
	{
		UISprite ButtonSprite = Sprite(Parent, strName, strSpriteName);
		ButtonSprite.gameObject.AddComponent<BoxCollider>();
		return ButtonSprite;
	}

	/// <summary>
	/// A prefab: registered before it is filled, so it stays out of the scene and never wakes itself.
	/// </summary>
	internal static GameObject Prefab(string strPath, string strName, params Type[] Components)
	{
		GameObject Root = new GameObject(strName);
		Resources.Register(strPath, Root);
		foreach (Type Component in Components)
		{
			Root.AddComponent(Component);
		}
		return Root;
	}
}
