/*
 * Plays the intro sequence and then starts loading the game. A state field drives Update for the
 * timed steps and the steps that run once, and each tween's finish callback starts the next step.
 * The chain runs logo fade, black bar, title slide, VS flash, three dots and loading text. It ends
 * with either an asynchronous load of build index 1 or a call into MainRoot. Init, called from
 * Start, finds every object by name and sets the first state. Release hides everything and
 * deactivates the prefab object.
 */
using UnityEngine;
using System.Collections;

public class UIStartScene : MonoBehaviour {
	
	/// <summary>
	/// Each trigger state is replaced by its Clear state in the same frame its branch runs, so the
	/// branch fires once and the sequence then waits for tween callbacks.
	/// </summary>
	enum LoadingSceneState
	{
		None = 0,
		UserGrade,
		UserGradeClear,
		TitleAnimation,
		TitleAnimationClear,
		LoadingMainScene,
		LoadingMainSceneClear,
		TotalCount,
	}


    void Start()
    {
        Init();
    }
	
	// Update is called once per frame
	void Update () {

		// Waits the two seconds set by Init on the first image, then fades it out over one second.
		if(SceneFalg ==LoadingSceneState.UserGrade )
		{
			SceneLeftSec -= Time.smoothDeltaTime;
			
			if(SceneLeftSec <= 0)
			{
				SceneFalg = LoadingSceneState.UserGradeClear;
				
				TweenAlpha UserGradeTween = TweenAlpha.Begin(SceneBackSprite.transform.gameObject, 1.0f ,0.0f);
				UserGradeTween.eventReceiver = gameObject;
				// The callback is found by method name, so renaming OnlogoAlpha or the other
				// string-named handlers below breaks the chain.
				UserGradeTween.callWhenFinished = "OnlogoAlpha";
				
			}
		}
        if (SceneFalg == LoadingSceneState.TitleAnimation)
        {
			LoadingGUISoundScript.PlayBlackSound();
			
			SceneFalg = LoadingSceneState.TitleAnimationClear;
			SceneBlackSprite.enabled = true;

            TweenPosition BlackPosition = SceneBlackObject.GetComponent<TweenPosition>();
			// The black bar's position tween, taken from the scene object, calls OnBlackMoving
			// when it finishes.
			EventDelegate.Add(BlackPosition.onFinished, OnBlackMoving);
            BlackPosition.enabled = true;

        }
		if(SceneFalg == LoadingSceneState.LoadingMainScene)
		{
			SceneFalg = LoadingSceneState.LoadingMainSceneClear;

            // Without bFirstLoading the scene at build index 1 loads asynchronously; otherwise
            // MainRoot is told to handle StartLoadingScene.
            if (bFirstLoading == false)
            {
                StartCoroutine(LoadGamePlayAsync());
            }
            else
            {
                GameObject MainRootObject = GameObject.Find("MainRoot");
                MainRoot MainRootScript = MainRootObject.GetComponent<MainRoot>();
                MainRootScript.OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.StartLoadingScene);
            }
		}
    }

    IEnumerator LoadGamePlayAsync()
    {
        LoadingGamePlayOperation = Application.LoadLevelAsync(1);
        yield return LoadingGamePlayOperation;
    }

	/// <summary>
	/// Swaps the faded image to "log" and fades it and the compass in over two seconds;
	/// OnFinishAlpha then sets TitleAnimation for Update to pick up.
	/// </summary>
	public void OnlogoAlpha()
	{
        SceneCompassSprite.enabled = true;
		TweenAlpha.Begin(SceneCompassSprite.transform.gameObject, 2.0f, 1.0f);
		SceneBackSprite.spriteName = "log";
		SceneBackSprite.MakePixelPerfect();
		
		
		TweenAlpha SceneBackAlpha = TweenAlpha.Begin(SceneBackSprite.transform.gameObject, 2.0f ,1.0f);
		SceneBackAlpha.eventReceiver = gameObject;
		SceneBackAlpha.callWhenFinished = "OnFinishAlpha";
	}
	public void OnFinishAlpha()
	{
		
		SceneFalg = LoadingSceneState.TitleAnimation;
		
	}
	
	
	/// <summary>
	/// Fades the first black sprite out over 0.3 seconds while the second one stays visible, and
	/// the title slide follows.
	/// </summary>
	public void OnBlackMoving()
	{
		
		SceneBlackSprite2.enabled = true;
		
		TweenAlpha BlackTween = TweenAlpha.Begin(SceneBlackSprite.gameObject, 0.3f ,0);
		BlackTween.eventReceiver = gameObject;
		BlackTween.callWhenFinished = "OnFinishBlackAlpha";
		
	}
	public void OnFinishBlackAlpha()
	{
		LoadingGUISoundScript.PlayTitleSound();
		
		SceneTitleBackSprite.enabled = true;
		
		TweenPosition TitleTweenPosition = SceneTitleObject.GetComponent<TweenPosition>();
        TitleTweenPosition.eventReceiver = gameObject;
        TitleTweenPosition.callWhenFinished = "OnTitleTextMoving";
        TitleTweenPosition.enabled = true;
		
	}
	/// <summary>
	/// Shows the title and fades its backing out over 0.15 seconds; OnFinishTitleAlpha then flashes
	/// the VS backing in.
	/// </summary>
	public void OnTitleTextMoving()
	{
        SceneTitleSprite.enabled = true;

        TweenAlpha TitleTween = TweenAlpha.Begin(SceneTitleBackSprite.gameObject, 0.15f, 0);
		TitleTween.eventReceiver = gameObject;
		TitleTween.callWhenFinished = "OnFinishTitleAlpha";
	}
	public void OnFinishTitleAlpha()
	{
		LoadingGUISoundScript.PlayVSSound();
		
		SceneVStextBackSprite.enabled = true;
		TweenAlpha VsTween = TweenAlpha.Begin(SceneVStextBackSprite.gameObject, 0.15f, 1);
		VsTween.eventReceiver = gameObject;
		VsTween.callWhenFinished = "OnFinishVsAlpha";
        VsTween.enabled = true;
	}
	public void OnFinishVsAlpha()
	{
		SceneVStextBackSprite.enabled = false;
		
		OnFinishVsText();
	}
	
	
	/// <summary>
	/// Shows and fades in dot DotCount, then calls itself again until the third dot. With DotCount
	/// 0 or 1 it increments and chains back; at 2 it hands off to OnFinishDotAlpha, so dots 0, 1
	/// and 2 appear. Init resets DotCount so the sequence can replay.
	/// </summary>
	public void OnFinishVsText()
	{
		SceneDotSprite[DotCount].enabled = true;
		TweenAlpha DotTween = TweenAlpha.Begin(SceneDotSprite[DotCount].gameObject, 0.15f ,1);
		DotTween.eventReceiver = gameObject;
		
		if(DotCount < 2)
		{
			DotCount+=1;
			DotTween.callWhenFinished = "OnFinishVsText";
		}
		else
		{
			DotTween.callWhenFinished = "OnFinishDotAlpha";
		}
        DotTween.enabled = true;
	}
	
	public void OnFinishDotAlpha()
	{
		SceneHVZSprite.enabled = true;
		
		OnFinishHVZAlpha();
	}
	
	
	/// <summary>
	/// Shows the loading text and sets LoadingMainScene, which Update acts on in its next run.
	/// </summary>
	public void OnFinishHVZAlpha()
	{
		SceneTextBackSprite.enabled = true;
		
		SceneLoadingLabel.enabled = true;
		
		SceneLoadingLabel.text = "게임 데이터를 불러오는 중입니다.";
		
		SceneFalg = LoadingSceneState.LoadingMainScene;
	}

	UILabel GetLabelObjectComponent(string ObjectName)
	{
		GameObject LabelObject = GameObject.Find(ObjectName);
		
		return LabelObject.GetComponent<UILabel>();
	}
	UISprite GetSpriteObjectComponent(string ObjectName)
	{
		GameObject SpriteObject = GameObject.Find(ObjectName);
		
		return SpriteObject.GetComponent<UISprite>();
	}

    /// <summary>
    /// Stops the sequence. The black object returns to its start position so its slide can replay,
    /// the sprites and the panel are hidden, and the object named UIStartScenePrefab is
    /// deactivated.
    /// </summary>
    public void Release()
    {
        SceneFalg = LoadingSceneState.None;
        SceneBlackObject.transform.localPosition = new Vector3(1080, -150, 0);

        SceneTextBackSprite.enabled = false;
        SceneLoadingLabel.enabled = false;
        SceneBackSprite.enabled = false;
        Start15mark.enabled = false;
        Startviolence.enabled = false;
		SceneBlackSprite.enabled = false;
        SceneBlackSprite2.enabled = false;
        SceneVStextSprite.enabled = false;
        SceneVStextBackSprite.enabled = false;
        SceneTitleSprite.enabled = false;
        SceneTitleBackSprite.enabled = false;
        SceneHVZSprite.enabled = false;
        for (int i = 0; i < 3; i++)
        {
            SceneDotSprite[i].enabled = false;
        }
        ScenePanel.enabled = false;

        GameObject UIStartScenePrefab = GameObject.Find("UIStartScenePrefab");
        UIStartScenePrefab.SetActive(false);
    }

    /// <summary>
    /// Resets the state and timers, finds every object again by name and hides all but the first
    /// image. That image is set back to "CI" at full alpha because the sequence swaps it to "log".
    /// </summary>
    public void Init()
    {
        SceneFalg = LoadingSceneState.UserGrade;
        SceneLeftSec = 2.0f;
        DotCount = 0;
        ScenePanel.enabled = true;

        SceneBlackObject = GameObject.Find("SceneBlackObject");
        SceneTitleObject = GameObject.Find("SceneTitleObject");
        SceneVStextObject = GameObject.Find("SceneVStextObject");
        
        
        SceneTextBackSprite = GetSpriteObjectComponent("SceneTextBackSprite");
        SceneCompassSprite = GetSpriteObjectComponent("SceneCompassSprite");
        Start15mark = GetSpriteObjectComponent("Start15mark");
        Startviolence = GetSpriteObjectComponent("Startviolence");
        
        SceneLoadingLabel = GetLabelObjectComponent("SceneLoadingLabel");
        SceneBackSprite = GetSpriteObjectComponent("SceneBackSprite");
        
        SceneBlackSprite = GetSpriteObjectComponent("SceneBlackSprite");
        SceneBlackSprite2 = GetSpriteObjectComponent("SceneBlackSprite2");
        
        SceneVStextSprite = GetSpriteObjectComponent("SceneVStextSprite");
        SceneVStextBackSprite = GetSpriteObjectComponent("SceneVStextBackSprite");
        
        for(int i=0; i< 3; i++)
        {
            string ObjectName = "SceneDotSprite" + i;
            SceneDotSprite[i] = GetSpriteObjectComponent(ObjectName);
        }
        SceneTitleSprite = GetSpriteObjectComponent("SceneTitleSprite");
        SceneTitleBackSprite = GetSpriteObjectComponent("SceneTitleBackSprite");
        SceneHVZSprite = GetSpriteObjectComponent("SceneHVZSprite");
        SceneFKakaoSprite = GetSpriteObjectComponent("SceneFKakaoSprite");
        
        SceneBackSprite.spriteName = "CI";
        SceneBackSprite.MakePixelPerfect();
        SceneBackSprite.alpha = 1.0f;

        SceneBlackSprite.enabled = false;
        SceneBlackSprite2.enabled = false;
        SceneVStextSprite.enabled = false;
        SceneVStextBackSprite.enabled = false;
        SceneTitleSprite.enabled = false;
        SceneTitleBackSprite.enabled = false;
        SceneHVZSprite.enabled = false;
        SceneFKakaoSprite.enabled = false;
        for (int i = 0; i < 3; i++)
        {
            SceneDotSprite[i].enabled = false;
        }

		// The sound script comes from the object assigned in the inspector rather than from a
		// lookup by name.
		LoadingGUISoundScript = LoadingGUISoundObject.GetComponent<LoadingGUISound>();
	}
	

	
	private AsyncOperation LoadingGamePlayOperation;
	public UIPanel ScenePanel;
	private GameObject SceneBlackObject = null;
	private GameObject SceneTitleObject = null;
	private GameObject SceneVStextObject = null;
	public GameObject LoadingGUISoundObject;
	private LoadingGUISound LoadingGUISoundScript = null;
	private UISprite SceneTextBackSprite = null;
	private UISprite SceneCompassSprite = null;
	private UILabel SceneLoadingLabel = null;
	private UISprite SceneBackSprite = null;
    private UISprite Start15mark = null;
    private UISprite Startviolence = null;
	private UISprite SceneBlackSprite = null;
	private UISprite SceneBlackSprite2 = null;
	private UISprite SceneVStextSprite = null;
	private UISprite SceneVStextBackSprite = null;
	private UISprite SceneTitleSprite = null;
	private UISprite SceneTitleBackSprite = null;
	private UISprite SceneHVZSprite = null;
	private UISprite SceneFKakaoSprite = null;
	/// <summary>
	/// Three dot sprites, filled by Init from the objects named SceneDotSprite0 to SceneDotSprite2.
	/// </summary>
	private UISprite[] SceneDotSprite = new UISprite[3];

	private LoadingSceneState SceneFalg = LoadingSceneState.None;
	private float SceneLeftSec = 0;
	private int DotCount = 0;
	
	private bool bFirstLoading = false;
}
