/*
 * Shows the level-up popup. SetLevelUpPage finds the level label by name and writes the player's
 * level into it. The OK button plays a click sound and asks the GUI manager to close the popup. On
 * teardown, if the result screen flagged a rank change, the flag is cleared and the rank-change
 * popup opens next.
 */
using UnityEngine;

public class UILevelUp : MonoBehaviour
{
	private MainRoot MainRootScript;
	private GameGUIManager GUIManagerScript;	// GUI 매니저 크립트
	private ClientUserDataScript ClientDataScript;
	private UIResult UIResultScript;
	
	private UILabel UserLevelLabel;

	// Use this for initialization
	void Start ()
	{
		GameObject MainRoot = GameObject.Find("MainRoot");
		MainRootScript = MainRoot.GetComponent<MainRoot>();
		
		GameObject BWDGUIManager = GameObject.Find("BWDGUIManager");
		GUIManagerScript = BWDGUIManager.GetComponent<GameGUIManager>();
		
		GameObject ClientUserData = GameObject.Find("ClientUserData");
		ClientDataScript = ClientUserData.GetComponent<ClientUserDataScript>();

		GameObject ResultGUI = GameObject.Find("ResultGUI");
		UIResultScript = ResultGUI.GetComponent<UIResult>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	private UILabel GetLabelObjectComponent(string ObjectName)
	{
		GameObject CurrentObject = GameObject.Find(ObjectName);
		
		if (CurrentObject == null)
		{
			CurrentObject = null;
		}
		UILabel temporaryLabel = CurrentObject.GetComponent<UILabel>();
		return temporaryLabel;
	}
	
	// 레벨 업 팝업 파괴
	public void DestroyLevelUpPage()
	{
		// Clearing the flag before opening the popup means a second teardown does not open the
		// rank-change popup again.
		if(UIResultScript.bRankChange)
		{
			UIResultScript.bRankChange = false;
			GUIManagerScript.OpenUIRankChangePopup();
		}
		UserLevelLabel = null;
	}
	
	// 확인 버튼
	public void OnPopupClose()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIClickSound();
		
		GUIManagerScript.ClosePrevPopup(false);
	}
	
	// 레벨업 팝업 페이지 세팅
	public void SetLevelUpPage()
	{
		UserLevelLabel = GetLabelObjectComponent("UserLevelLabel");
		// For example, level 7 shows as "Lv. 7".
		UserLevelLabel.text = "Lv. " + ClientDataScript.PlayerLevel.ToString();
	}
}
