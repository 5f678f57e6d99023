/*
 * Option popup that shows and changes the music, effect and vibration settings and opens yes/no
 * prompts for account actions. SetOptionPopupPage must run before the click handlers: it caches
 * the three marker sprites, shows the game version, and places each marker from GameOptionManager.
 * Each toggle handler plays the click sound, moves its marker, sets the GameOptionManager flag and
 * saves 1 or 0 through MainRoot.ModifyXml, which keeps the setting, the marker and the saved value
 * together. The tutorial, support, logout and unregister handlers only open a message popup, each
 * with its own PopupType.
 */
using UnityEngine;

public class UIOption : MonoBehaviour {
	MainRoot MainRootScript;
	GameOptionManager OptionManagerScript;
	GameGUIManager GUIManagerScript;
	ClientUserDataScript ClientDataScript;
	
	UILabel AppCenterIDLabel;
	UILabel CurrentVersionLabel;
	
	/// <summary>
	/// Markers for BGM, FX and vibration at indexes 0, 1 and 2, filled by SetOptionPopupPage.
	/// </summary>
	UISprite[] OptionCheckSprite = new UISprite[3];
	
	// Use this for initialization
	void Start () {
		
		GameObject MainRootObject = GameObject.Find("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot>();
		GameObject OptionManagerObject = GameObject.Find("GameOptionInfomation");
		OptionManagerScript = OptionManagerObject.GetComponent<GameOptionManager>();
		GameObject TargetObject = GameObject.Find("BWDGUIManager");
		GUIManagerScript = TargetObject.GetComponent<GameGUIManager>();
		
		GameObject DataObject = GameObject.Find("ClientUserData");
		ClientDataScript = DataObject.GetComponent<ClientUserDataScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	UISprite GetSpriteObjectComponent(string ObjectName)
	{
		GameObject TargetObject = GameObject.Find(ObjectName);
		return TargetObject.GetComponent<UISprite>();
	}
	
	UILabel GetLabelObjectComponent(string ObjectName)
	{
		GameObject TargetObject = GameObject.Find(ObjectName);
		return TargetObject.GetComponent<UILabel>();
	}
	
	/// <summary>
	/// Clears only the two label references; the marker sprites stay cached.
	/// </summary>
	public void DestroyOptionPopupPage()
	{
		AppCenterIDLabel = null;
		CurrentVersionLabel = null;
	}
	
	public void OnPopupClose()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		
		// Closing goes through the GUI manager's ClosePrevPopup rather than a tween on this
		// object.
		GUIManagerScript.ClosePrevPopup(true);
	}
	
	public void OnBgmOnClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		
		// Uses the same marker positions as SetOptionPopupPage, so reopening the popup shows the
		// same state.
		OptionCheckSprite[0].transform.localPosition = new Vector3(-40.0f,0.0f,0.0f);
		
		OptionManagerScript.BGM_Play = true;
		
		// BGM is the only setting that also takes effect here, with MainRoot resuming or stopping
		// the music. FX and vibration only change their flag and saved value.
		MainRootScript.ResumeBGM();
		
		// Saved under BGM in /root/GameOption; the off handler writes 0.
		MainRootScript.ModifyXml("/root/GameOption", "BGM", 1);
	}
	
	public void OnBgmOffClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		
		OptionCheckSprite[0].transform.localPosition = new Vector3(100.0f,0.0f,0.0f);
		
		OptionManagerScript.BGM_Play = false;
		
		MainRootScript.StopBGM();
		
		MainRootScript.ModifyXml("/root/GameOption", "BGM", 0);
	}
	
	public void OnFXOnClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		
		OptionCheckSprite[1].transform.localPosition = new Vector3(-40.0f,0.0f,0.0f);
		
		OptionManagerScript.FX_Play = true;
		
		// Saved under FX; the off handler writes 0.
		MainRootScript.ModifyXml("/root/GameOption", "FX", 1);
	}
	
	public void OnFXOffClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		
		OptionCheckSprite[1].transform.localPosition = new Vector3(100.0f,0.0f,0.0f);
		
		OptionManagerScript.FX_Play = false;
		
		MainRootScript.ModifyXml("/root/GameOption", "FX", 0);
	}
	
	public void OnVibrateOnClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		
		OptionCheckSprite[2].transform.localPosition = new Vector3(-40.0f,0.0f,0.0f);
		
		OptionManagerScript.Vibration = true;
		
		// Saved under VIB; the off handler writes 0.
		MainRootScript.ModifyXml("/root/GameOption", "VIB", 1);
	}
	
	public void OnVibrateOffClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		
		OptionCheckSprite[2].transform.localPosition = new Vector3(100.0f,0.0f,0.0f);
		
		OptionManagerScript.Vibration = false;
		
		MainRootScript.ModifyXml("/root/GameOption", "VIB", 0);
	}
	
	/// <summary>
	/// Plays the click sound and does nothing else.
	/// </summary>
	public void OnReceiveClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();

	}
	
	public void OnTutorialClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		
		// Opens a TUTORIAL prompt with yes/no buttons; this handler does nothing further.
		GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.TUTORIAL, UIMessagePopup.PopupStyle.POPUP_YESNO , "튜토리얼을 진행하시겠습니까?");
	}
	
	public void OnSupportClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		
		GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.CUSTOM_SERVICE, UIMessagePopup.PopupStyle.POPUP_YESNO, "고객센터에 접속하시겠습니까?");
	}
	
	public void OnLogoutClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		
		
		GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.LOGOUT, UIMessagePopup.PopupStyle.POPUP_YESNO, "로그아웃 하시겠습니까?");
	}
	
	public void OnUnregisterClick()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		
		// The text uses NGUI colour markup: [FF0000] starts red text, [-] restores the previous
		// colour, and \n breaks lines.
		GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.UNREGISTER, UIMessagePopup.PopupStyle.POPUP_YESNO, "회원 탈퇴시 캐릭터, 골드, 크리스탈 등\n모든 정보가 영구 삭제됩니다.\n정말로 탈퇴하시겠습니까?\n\n[FF0000](탈퇴 요청 14일 후 모든 정보가 삭제됩니다.)[-]");
	}
	
	public void SetOptionPopupPage()
	{
		// The objects must be named OptionCheckSprite0 to OptionCheckSprite2 and be active,
		// because GameObject.Find skips inactive objects.
		for(int i=0;i<3;i++)
		{
			string sOptionCheckSpriteObject = "OptionCheckSprite" + i.ToString();
			
			OptionCheckSprite[i] = GetSpriteObjectComponent(sOptionCheckSpriteObject);
			//check on -40 , off 100
		}
		
		CurrentVersionLabel = GetLabelObjectComponent("CurrentVersionLabel");
		string strVersion= MainRootScript.CurrentGameVersion.ToString();
		
		// Puts a dot after the first and second digits, so 123 becomes 1.23 and then 1.2.3. The
		// version needs at least two digits for the second insert to fit.
		strVersion = strVersion.Insert(1, ".");
		strVersion = strVersion.Insert(3, ".");
		
		CurrentVersionLabel.text = strVersion;

		// Markers are placed from the current GameOptionManager flags, not read back from the
		// saved options.
		if(OptionManagerScript.BGM_Play == true)
		{
			OptionCheckSprite[0].transform.localPosition = new Vector3(-40.0f,0.0f,0.0f);
		}
		else
		{
			OptionCheckSprite[0].transform.localPosition = new Vector3(100.0f,0.0f,0.0f);
		}
		
		if(OptionManagerScript.FX_Play == true)
		{
			OptionCheckSprite[1].transform.localPosition = new Vector3(-40.0f,0.0f,0.0f);
		}
		else
		{
			OptionCheckSprite[1].transform.localPosition = new Vector3(100.0f,0.0f,0.0f);
		}
		
		if(OptionManagerScript.Vibration == true)
		{
			OptionCheckSprite[2].transform.localPosition = new Vector3(-40.0f,0.0f,0.0f);
		}
		else
		{
			OptionCheckSprite[2].transform.localPosition = new Vector3(100.0f,0.0f,0.0f);
		}
	}
}
