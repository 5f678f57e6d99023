/*
 * Handles closing an info popup: Start caches the GUI manager found by object name, and
 * OnPopupClose plays a click sound, then tells that manager to close the previous popup.
 */
using UnityEngine;

public class UIGameInfo : MonoBehaviour {
	private GameGUIManager GUIManagerScript;
	
	void Start () {
		GameObject GUIMangerObject = GameObject.Find("BWDGUIManager");
		GUIManagerScript = GUIMangerObject.GetComponent<GameGUIManager>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnPopupClose() {
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		GUIManagerScript.ClosePrevPopup(false);
	}
}
