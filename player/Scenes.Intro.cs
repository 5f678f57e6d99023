/*
 * Builds scene 0 as one object tree: the NGUI root with its camera and a sound object, then the
 * intro page under that camera with its sprites, label and grouping objects. The page script's
 * references to its panel and its sound object are set in code. Designer data is applied last,
 * after every child object exists.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Scene 0: the NGUI root (kept into scene 1 by UIDestroyOnLoadScript) with its camera and the intro
	/// page UIStartScene, whose sequence ends by loading scene 1.
	/// </summary>
	static void BuildIntro()
	{
		GameObject UIRootObject = Obj(null, "UI Root", typeof(UIRoot), typeof(UIDestroyOnLoadScript));
		GameObject CameraObject = Obj(UIRootObject, "Camera", typeof(Camera));

		GameObject SoundObject = Obj(UIRootObject, "LoadingGUISound", typeof(AudioSource), typeof(LoadingGUISound));
		// The sound script gets the AudioSource on its own object. This is a reference, so the
		// page's JSON does not supply it.
		SoundObject.GetComponent<LoadingGUISound>().audioSource = SoundObject.GetComponent<AudioSource>();

		GameObject Page = Obj(CameraObject, "UIStartScenePrefab", typeof(UIPanel), typeof(UIStartScene));
		UIStartScene StartScene = Page.GetComponent<UIStartScene>();
		StartScene.ScenePanel = Page.GetComponent<UIPanel>();
		StartScene.LoadingGUISoundObject = SoundObject;

		Sprite(Page, "SceneBackSprite", "CI");
		Sprite(Page, "Start15mark", "15mark");
		Sprite(Page, "Startviolence", "violence");
		Off(Sprite(Page, "SceneCompassSprite", "compass"));
		Off(Sprite(Page, "SceneTextBackSprite", "text_back"));
		Off(Label(Page, "SceneLoadingLabel"));

		GameObject BlackObject = Obj(Page, "SceneBlackObject", typeof(TweenPosition));
		// The tween is added disabled, so it does not move the black group from the position set
		// on the next line until something enables it.
		BlackObject.GetComponent<TweenPosition>().enabled = false;
		BlackObject.transform.localPosition = new Vector3(1080, -150, 0);
		Sprite(BlackObject, "SceneBlackSprite", "black");
		Sprite(BlackObject, "SceneBlackSprite2", "black2");

		GameObject TitleObject = Obj(Page, "SceneTitleObject", typeof(TweenPosition));
		TitleObject.GetComponent<TweenPosition>().enabled = false;
		Sprite(TitleObject, "SceneTitleBackSprite", "title_back");
		Sprite(TitleObject, "SceneTitleSprite", "title");

		GameObject VSObject = Obj(Page, "SceneVStextObject");
		Sprite(VSObject, "SceneVStextSprite", "vs_text");
		Sprite(VSObject, "SceneVStextBackSprite", "vs_text_back");
		// Makes SceneDotSprite0, SceneDotSprite1 and SceneDotSprite2, all using the same "dot"
		// art.
		for (int i = 0; i < 3; i++)
		{
			Sprite(VSObject, "SceneDotSprite" + i, "dot");
		}
		Sprite(Page, "SceneHVZSprite", "hvz");
		Sprite(Page, "SceneFKakaoSprite", "kakao");

		// This must stay after all the calls above. Apply throws InvalidDataException for any
		// "child/path:Component" key whose child or component does not exist yet.
		DesignerData.Apply(Page, "UIStartScenePrefab");
	}
}
