/*
 * Runs the start and login screen. Start caches the components. SetStartLoadingPage's first pass
 * releases UIStartScene, finds the background sprites and the loading label, creates the
 * UINickName prompt, and sets the scene event reason to ConnectDatabaseScene. Then either the
 * prompt opens or the stored nickname selects the user. Later passes, after logout or a guest
 * game, reuse those objects through SetStartLogin. The smaller public methods switch the text
 * background and loading label on or off for each login stage. OnGuestLogin hands control to
 * MainRoot.SetGuestGame.
 */
using UnityEngine;

public class UIStartLoading : MonoBehaviour
{
	MainRoot MainRootScript;
	GameGUIManager GUIManagerScript;
	ClientUserDataScript ClientDataScript;
	WeaponItemDataScript WeaponDataScript;
	UICondition	UIConditionScript;

	/// <summary>
	/// Starts out null. DestroyStartLoadingPage checks each element against null, so it also runs
	/// before SetStartLoadingPage has found them.
	/// </summary>
	UISprite StartBackSprite = null;
	UISprite StartBackBlackSprite;
	UISprite StartTextSprite;
	UISprite StartTextBackSprite;
	UISprite StartCompassSprite;
	UISprite StartFKakaoSprite;

	public UILabel LoadingLabel = null;
    /// <summary>
    /// Replaced by a fresh instance of the UINickName prefab on each full pass of
    /// SetStartLoadingPage.
    /// </summary>
    public GameObject NickName;

	enum LoginState
	{
		None,
		KakaoLogin,
		TotalCount,
	}

	LoginState enLoginState;

	private int nDrawTexture;
	private float fDrawDealySec;

	void Start()
	{
		GameObject MainRoot = GameObject.Find("MainRoot");
		this.MainRootScript = MainRoot.GetComponent<MainRoot>();

		GameObject GUIManager = GameObject.Find("BWDGUIManager");
		this.GUIManagerScript = GUIManager.GetComponent<GameGUIManager>();

		GameObject ClientData = GameObject.Find("ClientUserData");
		this.ClientDataScript = ClientData.GetComponent<ClientUserDataScript>();

		GameObject HeroWeaponData = GameObject.Find("HeroWeaponDataSettings");
		this.WeaponDataScript = HeroWeaponData.GetComponent<WeaponItemDataScript>();
		
		GameObject ConditionGUI = GameObject.Find("ConditionGUI");
		this.UIConditionScript = ConditionGUI.GetComponent<UICondition>();
	}
	
	void Update()
	{
		if(MainRoot.MainSceneEventReason >= MainRoot.SceneEventChangeReason.DownloadData &&
			MainRoot.MainSceneEventReason <= MainRoot.SceneEventChangeReason.RegularCheckFilesDownload)
		{
		}
	}

	public void SetStartLogin()
	{
		if(this.MainRootScript.bConditionPage == true)
		{
			// The login starts over from the prompt, as on a first start, and is an ordinary one.
			MainRoot.NickName = string.Empty;
			this.MainRootScript.bGuestLogin = false;
			MainRoot.MainSceneEventReason = MainRoot.SceneEventChangeReason.ConnectDatabaseScene;
			SetKakaoButton();
		}
		else
		{

		}
	}

	/// <summary>
	/// Hides the text background and shows the nickname prompt. Both objects must already be set by
	/// a full pass of SetStartLoadingPage.
	/// </summary>
	public void SetKakaoButton()
	{
		this.StartTextBackSprite.enabled = false;
		this.NickName.SetActive(true);
	}

	/// <summary>
	/// Shows the text background and the loading label with a message for this stage. OnKakaoLogin
	/// hides both again, and OnHasToken shows them with the login message.
	/// </summary>
	public void GetKakaoLocalUser()
	{
		this.StartTextBackSprite.enabled = true;
		this.LoadingLabel.enabled = true;
		this.LoadingLabel.text = "사용자 정보를 불러 오는 중입니다.";
	}

	public void OnKakaoLogin()
	{
		this.StartTextBackSprite.enabled = false;
		this.LoadingLabel.enabled = false;
	}

	public void OnHasToken()
	{
		this.StartTextBackSprite.enabled = true;
		this.LoadingLabel.enabled = true;
		this.LoadingLabel.text = "로그인 하는 중 입니다.";
	}

    public void OnGuestLogin()
    {
        // Setting bGuestLogin before SetGuestGame makes the next SetStartLoadingPage take its
        // reuse branch. SetStartLogin clears the flag again.
        MainRootScript.bGuestLogin = true;
        NickName.SetActive(false);
        MainRootScript.SetGuestGame();
    }

	UILabel GetLabelObjectComponent(string ObjectName)
	{
		GameObject LabelObject = GameObject.Find(ObjectName);
		return LabelObject.GetComponent<UILabel>();
	}

	/// <summary>
	/// Throws the same way when no active object has the given name.
	/// </summary>
	UISprite GetSpriteObjectComponent(string ObjectName)
	{
		GameObject SpriteObject = GameObject.Find(ObjectName);
		return SpriteObject.GetComponent<UISprite>();
	}
	
	/// <summary>
	/// Only disables the elements; nothing is destroyed, so SetStartLoadingPage can enable them
	/// again.
	/// </summary>
	public void DestroyStartLoadingPage()
	{			
		if(this.StartBackSprite != null) 
		{
			this.StartBackSprite.enabled = false;
		}

		if(this.StartBackBlackSprite != null) 
		{
			this.StartBackBlackSprite.enabled = false;
		}
	    
		if(this.StartTextSprite != null) 
		{
			this.StartTextSprite.enabled = false;
		}

		if(this.StartFKakaoSprite != null) 
		{
			this.StartFKakaoSprite.enabled = false;
		}

		if(this.StartTextBackSprite != null) 
		{
			this.StartTextBackSprite.enabled = false;
		}

		if(this.StartCompassSprite != null) 
		{
			this.StartCompassSprite.enabled = false;
		}

		if(this.LoadingLabel != null) 
		{
			this.LoadingLabel.enabled = false;
		}
	}

	public void SetStartLoadingPage()
	{
		// On logout, or when a guest game ends, the sprites and the nickname prompt made on the first
		// pass are reused, so this path needs an earlier full call; the start scene is not released again.
		if(this.MainRootScript != null && (this.MainRootScript.bLogout == true || this.MainRootScript.bGuestLogin == true))
		{
			this.StartBackSprite.enabled = true;
			this.StartBackBlackSprite.enabled = true;
			// MakePixelPerfect sizes the sprite to the native size of the newly set sprite.
			this.StartBackSprite.spriteName = "log";
			this.StartBackSprite.MakePixelPerfect();
			this.StartBackSprite.enabled = true;
			this.StartCompassSprite.enabled = true;
			SetStartLogin();
			return;
		}

		GameObject UIStartSceneObj = GameObject.Find("UIStartScenePrefab");
		UIStartScene UIStartSceneScript = UIStartSceneObj.GetComponent<UIStartScene>();
		// The start scene is released before the sprites and label are looked up.
		UIStartSceneScript.Release();

		this.StartBackSprite = this.GetSpriteObjectComponent("StartBackSprite");
		this.StartBackBlackSprite = this.GetSpriteObjectComponent("StartBackBlackSprite");
		this.StartTextSprite = this.GetSpriteObjectComponent("StartTextSprite");
		this.StartTextBackSprite = this.GetSpriteObjectComponent("StartTextBackSprite");
		this.StartTextBackSprite.enabled = false;
		this.StartCompassSprite = this.GetSpriteObjectComponent("StartCompassSprite");
		this.StartCompassSprite.enabled = false;
		this.LoadingLabel = this.GetLabelObjectComponent("LoadingLabel");
		this.LoadingLabel.enabled = false;

		this.StartBackSprite.enabled = true;
		this.StartBackBlackSprite.enabled = true;
		this.StartBackSprite.spriteName = "log";
		this.StartBackSprite.MakePixelPerfect();
		this.StartBackSprite.enabled = true;
		this.StartTextBackSprite.enabled = true;
		this.StartCompassSprite.enabled = true;
		this.LoadingLabel.enabled = true;
		this.LoadingLabel.text = "로그인 하는 중 입니다.";

        // Adds the prefab under the first UIRoot and keeps it hidden until SetKakaoButton shows
        // it.
        NickName = NGUITools.AddChild(UIRoot.list[0].gameObject, Resources.Load<GameObject>("Prefabs/GUIPrefab/UINickName")) as GameObject;
        NickName.SetActive(false);
		// The event reason is set in both cases below; only the branch decides what follows it.
		MainRoot.MainSceneEventReason = MainRoot.SceneEventChangeReason.ConnectDatabaseScene;
        // With no stored nickname the prompt is shown. Otherwise the prompt stays hidden and the
        // connect step goes straight to SelectedUser.
        if (MainRoot.NickName == string.Empty)
        {
            SetKakaoButton();
        }
        else
        {
            MainRoot.ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.SelectedUser;
        }
	}
}
