/*
 * Finds the GUI manager by scene-object name in Start and forwards the invite button click to it,
 * which opens the friend-invite popup.
 */
using UnityEngine;

public class UIKakaoInvite : MonoBehaviour
{
	private GameGUIManager GUIManagerScript;

	// Use this for initialization
	void Start ()
	{
		GameObject BWDGUIManager = GameObject.Find("BWDGUIManager");
		GUIManagerScript = BWDGUIManager.GetComponent<GameGUIManager>();
	}

	public void OnUserInviteClick()
	{
		GUIManagerScript.OpenInviteFriendPopup();
	}
}
